/*
 * Declares the data types nested in the partial DynamicBinder class: enums for access bits and
 * item modes, and field-only structs for records, grouped samples, item options and results. None
 * of them holds logic or checks.
 */
using System.Collections.Generic;

namespace Validation
{
  public partial class DynamicBinder
  {
    public delegate object ValueProvider();
    /// <summary>
    /// Each named value is a distinct bit, so combinations such as Read | Write (3) can be stored
    /// even though they have no name.
    /// </summary>
    public enum AccessFlags : uint
    {
      None = 0u,
      Read = 1u,
      Write = 2u,
      Execute = 4u
    }
    public struct ScanState
    {
      public int Position;
      public bool IsActive;
    }
    public struct ItemOptions
    {
      public string Name;
      public bool IsEnabled;
      public bool IsVisible;
      public bool IsReadOnly;
      public bool IsRequired;
      public bool IsHidden;
      public string Description;
    }
    public struct RecordGroup
    {
      public string GroupName;
      public SampleRecord[] Samples;
    }
    /// <summary>
    /// Numbering starts at 1, so a default ItemMode field, as in a new SampleRecord, holds 0, which
    /// matches no named value.
    /// </summary>
    public enum ItemMode : uint
    {
      Primary = 1u,
      Secondary = 2u,
      Tertiary = 3u
    }
    public struct SampleRecord
    {
      public int FirstValue;
      public int SecondValue;
      public int ThirdValue;
      public int FourthValue;
      public ItemMode Mode;
      public AccessFlags Access;
      public double Weight;
      public int Rank;
    }
    /// <summary>
    /// The values skip numbers, so casting an arbitrary int can give a value with no name.
    /// </summary>
    public enum OfficeAppFlags : int
    {
      Code1 = 1,
      Code2 = 2,
      Code3 = 3,
      Code4 = 4,
      Code5 = 5,
      Code6 = 6,
      Code7 = 7,
      Code8 = 8,
      Code9 = 9,
      Code10 = 10,
      Code11 = 11,
      Code12 = 12,
      Code13 = 13,
      Code15 = 15,
      Code16 = 16,
      Code17 = 17,
      Code18 = 18,
      Code19 = 19,
      Code20 = 20,
      Code26 = 26,
      Code30 = 30,
      Code95 = 95,
      Code300 = 300,
      Code9501 = 9501,
      Code9502 = 9502,
      Code9503 = 9503,
      Code9504 = 9504
    }
    /// <summary>
    /// Items is left null in a default instance, and Total is stored on its own, so it need not
    /// equal Items.Count.
    /// </summary>
    public struct ResultCollection
    {
      public List<Answer> Items;
      public int Total;
      public string Message;
      public int Status;
    }
  }
}
