/*
 * Decides whether two optional components are in place by reading registry values and checking for
 * files under StateHolder.OutputFolder, and offers to run a setup program when one is registered
 * but its file is missing. CheckAddinSetup runs one check block for the HostKind that Mode holds
 * and packs the two outcomes into a small integer. The structs and enums after it are plain data
 * shapes that nest inside one another. FontFormat, ParagraphFormat and BorderSet are reused across
 * the cell, section and frame shapes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Media;

namespace Validation
{
internal partial class ScriptHost
{
#region 메소드
/// <summary>
/// Returns 0 when neither flag is set, 1 for basicReady only, 2 for fullReady only and 3 for both.
/// A flag becomes true only when a registry read is non-empty and the matching file exists. With
/// the default verify=false both blocks are skipped and the result is 0.
/// </summary>
public static int CheckAddinSetup(bool verify=false)
{
// Both flags start false, so any path that never reaches an assignment of true leaves them false.
// That includes every registry value reading as an empty string.
bool basicReady=false;
bool fullReady=false;
if(verify)
{
// This block only runs when Mode equals Basic, so it sets basicReady and never fullReady.
if(Mode==ScriptHost.HostKind.Basic)
{
// A component counts as registered when either of the two reads returns anything but an empty
// string.
if(RegistryHelper.ReadValue(StringTable.Decode(803629),StringTable.Decode(801303))!=""||RegistryHelper.ReadValue(StringTable.Decode(803773),StringTable.Decode(801303))!="")
{
// The path is built by plain concatenation, so any separator must come from OutputFolder or the
// decoded name.
if(!File.Exists(StateHolder.OutputFolder+StringTable.Decode(818810)))
{
basicReady=false;
// Message 892 has a placeholder replaced with a name for this component before it is shown.
// Choosing Yes only launches setup. basicReady stays false for this call, so the caller sees the
// component as not ready until the next check.
if(MessageBox.Show(StateHolder.Texts[892].Replace(StringTable.Decode(818905),StringTable.Decode(818924)),StateHolder.Texts[1],MessageBoxButton.YesNo,MessageBoxImage.Exclamation)==MessageBoxResult.Yes)
{
// The setup file is checked before launch. If it is absent, message 187 is shown instead and
// nothing runs.
if(File.Exists(GetPrimarySetupFolder()+StringTable.Decode(800586)))
{
MaintenanceRunner.RunCommand(GetPrimarySetupFolder()+StringTable.Decode(800586),"",false);
}
else
{
MessageBox.Show(StateHolder.Texts[187],StateHolder.Texts[1],MessageBoxButton.OK,MessageBoxImage.Hand);
}
}
}
else
{
basicReady=true;
}
}
else if(RegistryHelper.ReadValue(StringTable.Decode(803892),StringTable.Decode(804009))!=""||RegistryHelper.ReadValue(StringTable.Decode(804040),StringTable.Decode(804009))!="")
{
if(!File.Exists(StateHolder.OutputFolder+StringTable.Decode(818953)))
{
basicReady=false;
if(MessageBox.Show(StateHolder.Texts[892].Replace(StringTable.Decode(818905),StringTable.Decode(819040)),StateHolder.Texts[1],MessageBoxButton.YesNo,MessageBoxImage.Exclamation)==MessageBoxResult.Yes)
{
if(File.Exists(GetPrimarySetupFolder()+StringTable.Decode(800586)))
{
MaintenanceRunner.RunCommand(GetPrimarySetupFolder()+StringTable.Decode(800586),"",false);
}
else
{
MessageBox.Show(StateHolder.Texts[187],StateHolder.Texts[1],MessageBoxButton.OK,MessageBoxImage.Hand);
}
}
}
else
{
basicReady=true;
}
}
}
}
// This is a second, independent block. Mode is read again here and must equal Ready, so within one
// call Mode decides which of the two flags can become true.
if(verify)
{
if(Mode==ScriptHost.HostKind.Ready)
{
// Fifteen values are read against the same value name, and any single non-empty one is enough. The
// || chain stops at the first hit, so later keys are not read after a match.
if(RegistryHelper.ReadValue(StringTable.Decode(801165),StringTable.Decode(801303))!=""||RegistryHelper.ReadValue(StringTable.Decode(801344),StringTable.Decode(801303))!=""||RegistryHelper.ReadValue(StringTable.Decode(801457),StringTable.Decode(801303))!=""||RegistryHelper.ReadValue(StringTable.Decode(801595),StringTable.Decode(801303))!=""||RegistryHelper.ReadValue(StringTable.Decode(801934),StringTable.Decode(801303))!=""||RegistryHelper.ReadValue(StringTable.Decode(802499),StringTable.Decode(801303))!=""||RegistryHelper.ReadValue(StringTable.Decode(802612),StringTable.Decode(801303))!=""||RegistryHelper.ReadValue(StringTable.Decode(802725),StringTable.Decode(801303))!=""||RegistryHelper.ReadValue(StringTable.Decode(802838),StringTable.Decode(801303))!=""||RegistryHelper.ReadValue(StringTable.Decode(802951),StringTable.Decode(801303))!=""||RegistryHelper.ReadValue(StringTable.Decode(819061),StringTable.Decode(801303))!=""||RegistryHelper.ReadValue(StringTable.Decode(819174),StringTable.Decode(801303))!=""||RegistryHelper.ReadValue(StringTable.Decode(819287),StringTable.Decode(801303))!=""||RegistryHelper.ReadValue(StringTable.Decode(819400),StringTable.Decode(801303))!=""||RegistryHelper.ReadValue(StringTable.Decode(819513),StringTable.Decode(801303))!="")
{
if(!File.Exists(StateHolder.OutputFolder+StringTable.Decode(819626)))
{
fullReady=false;
if(MessageBox.Show(StateHolder.Texts[892].Replace(StringTable.Decode(818905),StringTable.Decode(819715)),StateHolder.Texts[1],MessageBoxButton.YesNo,MessageBoxImage.Exclamation)==MessageBoxResult.Yes)
{
// The full component's setup is looked up in the secondary setup folder, not the primary one.
if(File.Exists(GetSecondarySetupFolder()+StringTable.Decode(800586)))
{
MaintenanceRunner.RunCommand(GetSecondarySetupFolder()+StringTable.Decode(800586),"",false);
}
else
{
MessageBox.Show(StateHolder.Texts[187],StateHolder.Texts[1],MessageBoxButton.OK,MessageBoxImage.Hand);
}
}
}
else
{
fullReady=true;
}
}
else if(RegistryHelper.ReadValue(StringTable.Decode(819738),StringTable.Decode(801303))!=""||RegistryHelper.ReadValue(StringTable.Decode(801708),StringTable.Decode(801303))!=""||RegistryHelper.ReadValue(StringTable.Decode(819932),StringTable.Decode(801303))!=""||RegistryHelper.ReadValue(StringTable.Decode(801821),StringTable.Decode(801303))!="")
{
if(!File.Exists(StateHolder.OutputFolder+StringTable.Decode(819626)))
{
fullReady=false;
if(MessageBox.Show(StateHolder.Texts[892].Replace(StringTable.Decode(818905),StringTable.Decode(819715)),StateHolder.Texts[1],MessageBoxButton.YesNo,MessageBoxImage.Exclamation)==MessageBoxResult.Yes)
{
if(File.Exists(GetSecondarySetupFolder()+StringTable.Decode(800586)))
{
MaintenanceRunner.RunCommand(GetSecondarySetupFolder()+StringTable.Decode(800586),"",false);
}
else
{
MessageBox.Show(StateHolder.Texts[187],StateHolder.Texts[1],MessageBoxButton.OK,MessageBoxImage.Hand);
}
}
}
else
{
fullReady=true;
}
}
}
}
// Example: with Mode equal to Basic, a registered key and an existing file, basicReady is true and
// fullReady stays false, so the method returns 1.
if(basicReady&&fullReady)
{
return 3;
}
else if(fullReady)
{
return 2;
}
else if(basicReady)
{
return 1;
}
return 0;
}
#endregion

#region 구조체
public struct ApiResponse
{
public string Text;
public ScriptHost.FontFormat Font;
public int Index;
public int Count;
public string Value;
public string Kind;
public double Width;
public double Height;
public ScriptHost.BorderSet Borders;
public ScriptHost.ParagraphFormat Paragraph;
}
public struct CellNote
{
public string Content;
}
public struct ApiResult
{
public int Row;
public int Column;
public ScriptHost.EdgeSet Borders;
public int RowCount;
public int ColumnCount;
}
public struct PropertySet
{
public ScriptHost.Property[] Items;
}
public struct ParagraphFormat
{
public int LeftIndent;
public int RightIndent;
public bool KeepTogether;
public int FirstLineIndent;
public int SpaceBefore;
public int SpaceAfter;
public int LineSpacing;
public int Alignment;
public bool WidowControl;
public bool KeepWithNext;
public bool PageBreakBefore;
public int OutlineLevel;
public ScriptHost.Extent Spacing;
public ScriptHost.TabStop[] TabStops;
public int Style;
}
public struct ListFormat
{
public ScriptHost.FontFormat CharacterFormat;
public int Level;
public bool Numbered;
public ScriptHost.PropertySet[] Properties;
}
/// <summary>
/// This is shared by ParagraphFormat.TabStops and RowGrid.Rows.
/// </summary>
public struct TabStop
{
public int Position;
public int Alignment;
public int Leader;
public int Kind;
}
/// <summary>
/// Value is typed object, so numbers or booleans stored here are boxed and must be cast back by
/// whoever reads them.
/// </summary>
public struct Property
{
public string Name;
public object Value;
}
public struct TextRun
{
public string Text;
public ScriptHost.FontFormat Font;
}
public struct TableFormat
{
public ScriptHost.BorderSet Borders;
public int Rows;
public int Columns;
public int CellPadding;
public int CellSpacing;
public int Width;
public int Alignment;
public bool AutoFit;
}
/// <summary>
/// Collects a cell's text, formatting, note, link, list and borders in one value. RunCount and
/// PartCount sit beside the Runs and Parts arrays as separate fields.
/// </summary>
public struct Cell
{
public string Text;
public int RunCount;
public ScriptHost.TextRun[] Runs;
public ScriptHost.FontFormat Font;
public int Index;
public ScriptHost.CellNote Note;
public ScriptHost.ParagraphFormat Paragraph;
public ScriptHost.ListFormat List;
public ScriptHost.HyperlinkInfo Link;
public ScriptHost.BorderSet Borders;
public string Address;
public ScriptHost.RowGrid Grid;
public ScriptHost.TextPart[] Parts;
public int PartCount;
public ScriptHost.CellFormat Format;
}
/// <summary>
/// The tab stops of a paragraph, in the host's order.
/// </summary>
public struct RowGrid
{
public ScriptHost.TabStop[] Rows;
}
/// <summary>
/// A piece of a paragraph's text with the format it carries.
/// </summary>
public struct TextPart
{
public string Text;
public ScriptHost.PartFormat Format;
}
public struct PartFormat
{
public string FontName;
public double FontSize;
public int FontColor;
public int BackColor;
public bool Bold;
public bool Italic;
public int Underline;
public int Alignment;
public double Offset;
}
public struct CellFormat
{
public int Kind;
public int Size;
}
public struct Extent
{
public int Width;
public int Length;
}
public struct BorderSet
{
public ScriptHost.Border Top;
public ScriptHost.Border Bottom;
public ScriptHost.Border Left;
public ScriptHost.Border Right;
}
/// <summary>
/// This struct has the same field layout as FrameInfo, but the two are distinct types and can't be
/// assigned to each other.
/// </summary>
public struct SectionInfo
{
public ScriptHost.ParagraphFormat Paragraph;
public string Text;
public string Header;
public string Footer;
public ScriptHost.FontFormat CharacterFormat;
}
public struct Border
{
public int Style;
public int Width;
public int Color;
public int Spacing;
}
public struct Command
{
public string Name;
public bool Async;
public object[] Arguments;
}
public struct FrameInfo
{
public ScriptHost.ParagraphFormat Paragraph;
public string Text;
public string Header;
public string Footer;
public ScriptHost.FontFormat CharacterFormat;
}
public struct FontFormat
{
public string Family;
public bool Bold;
public bool Italic;
public int Size;
public int Color;
public int Highlight;
public int Underline;
public bool Strikeout;
public bool Superscript;
public int Spacing;
public bool Subscript;
public int Scale;
public int Position;
public int Kerning;
public bool Hidden;
public int Effect;
public bool SmallCaps;
public int Weight;
}
public struct HyperlinkInfo
{
public string Address;
public string SubAddress;
public bool NewWindow;
public int Start;
public int Length;
public string ScreenTip;
public int Kind;
public ScriptHost.PropertySet[] Properties;
}
/// <summary>
/// Mode is compared against these values to choose which check block runs. None matches neither
/// block, so CheckAddinSetup then returns 0.
/// </summary>
public enum HostKind
{
None=0,
Basic=1,
Ready=2,
}
/// <summary>
/// This extends the four outer edges of BorderSet with inside horizontal and vertical lines.
/// ApiResult uses it for table-wide borders.
/// </summary>
public struct EdgeSet
{
public ScriptHost.Border Top;
public ScriptHost.Border Bottom;
public ScriptHost.Border Left;
public ScriptHost.Border Right;
public ScriptHost.Border InsideHorizontal;
public ScriptHost.Border InsideVertical;
}
#endregion
}
}
