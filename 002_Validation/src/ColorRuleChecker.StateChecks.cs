/*
 * Three grading checks that each open the same document from StateHolder.OutputFolder and read
 * ScriptHost.Document2 only after OpenDocument. Each check then reads one property to get a name,
 * stores it in the shared ProcessTextReader.Content and looks up an element by that name. It
 * compares one of the element's properties against a few accepted values, ignoring case, and
 * scores 0 or 1. It passes that score and an eight-digit code derived from it to
 * ResultReporter.Report. CheckStateThree also writes ProcessTextReader.lastDetail, so these checks
 * overwrite state that other code may read.
 */
#nullable disable

using System;
using System.Windows;

#nullable disable
namespace Validation
{
  internal partial class ColorRuleChecker
  {
    /// <summary>
    /// Returns 1 when ResultReporter.Report returns true and 0 otherwise; index only ever ends at 0
    /// or 1.
    /// </summary>
    public static int CheckStateOne(int questionId)
    {
      int index = 0;
      object element = (object) null;
      DynamicCallSites.OpenDocument(StateHolder.OutputFolder + StringTable.Decode(812350));
      object mainWindow = GetProperty(ScriptHost.Document2, StringTable.Decode(820375));
      ProcessTextReader.Content = GetProperty(ScriptHost.Document2, StringTable.Decode(969349)).ToString();
      // The lookup key is built by placing the name just read between a fixed prefix and suffix,
      // so element depends on Content being set first.
      element = GetProperty(ScriptHost.Document2, StringTable.Decode(969472) + ProcessTextReader.Content + StringTable.Decode(16030));
      // Both sides are lowercased, so the comparison ignores case; any one of the four accepted
      // values raises index to 1.
      if (GetProperty(element, StringTable.Decode(969529)).ToString().ToLower() == StringTable.Decode(969554).ToLower() || GetProperty(element, StringTable.Decode(969529)).ToString().ToLower() == StringTable.Decode(969587).ToLower() || GetProperty(element, StringTable.Decode(969529)).ToString().ToLower() == StringTable.Decode(969620).ToLower() || GetProperty(element, StringTable.Decode(969529)).ToString().ToLower() == StringTable.Decode(969653).ToLower())
        ++index;
      // Each digit is a multiple of index: with index 1 the code is "29324633", with index 0 it is
      // "00000000".
      return ResultReporter.Report(questionId, index, ((index + index).ToString() + (index + index + index + index + index + index + index + index + index).ToString() + (index + index + index).ToString() + (index + index).ToString() + (index + index + index + index).ToString() + (index + index + index + index + index + index).ToString() + (index + index + index).ToString() + (index + index + index).ToString()).Trim()) ? 1 : 0;
    }

    public static int CheckStateTwo(int questionId)
    {
      int index = 0;
      object element = (object) null;
      DynamicCallSites.OpenDocument(StateHolder.OutputFolder + StringTable.Decode(812350));
      object mainWindow = GetProperty(ScriptHost.Document2, StringTable.Decode(820375));
      ProcessTextReader.Content = GetProperty(ScriptHost.Document2, StringTable.Decode(969722)).ToString();
      element = GetProperty(ScriptHost.Document2, StringTable.Decode(969472) + ProcessTextReader.Content + StringTable.Decode(16030));
      // Only two accepted values here, again compared without regard to case.
      if (GetProperty(element, StringTable.Decode(969529)).ToString().ToLower() == StringTable.Decode(969841).ToLower() || GetProperty(element, StringTable.Decode(969529)).ToString().ToLower() == StringTable.Decode(346345).ToLower())
        ++index;
      // With index 1 the code is "12321324"; with index 0 it is all zeros.
      return ResultReporter.Report(questionId, index, (index.ToString() + (index + index).ToString() + (index + index + index).ToString() + (index + index).ToString() + index.ToString() + (index + index + index).ToString() + (index + index).ToString() + (index + index + index + index).ToString()).Trim()) ? 1 : 0;
    }

    public static int CheckStateThree(int questionId)
    {
      int index = 0;
      DynamicCallSites.OpenDocument(StateHolder.OutputFolder + StringTable.Decode(812350));
      GetProperty(ScriptHost.Document2, StringTable.Decode(820375));
      ProcessTextReader.Content = GetProperty(ScriptHost.Document2, StringTable.Decode(969850)).ToString();
      // Takes the element's property text and replaces each character 34, the double quote, with a
      // fixed string before comparing.
      ProcessTextReader.lastDetail = MaintenanceRunner.Replace(GetProperty(GetProperty(ScriptHost.Document2, StringTable.Decode(969472) + ProcessTextReader.Content + StringTable.Decode(16030)), StringTable.Decode(969529)).ToString(), MaintenanceRunner.Chr(34), StringTable.Decode(32127), 1, -1, 1);
      // Then removes every space (character 32), so spacing differences in the text do not affect
      // the match.
      ProcessTextReader.lastDetail = MaintenanceRunner.Replace(ProcessTextReader.lastDetail, MaintenanceRunner.Chr(32), "", 1, -1, 1);
      // The accepted values depend on StateHolder.AccessVersion; if it matches none of the three
      // branches, index stays 0.
      if (StateHolder.AccessVersion == StringTable.Decode(1986))
      {
        if (ProcessTextReader.lastDetail.ToLower() == StringTable.Decode(969973).ToLower() || ProcessTextReader.lastDetail.ToLower() == StringTable.Decode(970018).ToLower())
          ++index;
      }
      else if (StateHolder.AccessVersion == StringTable.Decode(36425))
      {
        if (ProcessTextReader.lastDetail.ToLower() == StringTable.Decode(970083).ToLower() || ProcessTextReader.lastDetail.ToLower() == StringTable.Decode(970132).ToLower())
          ++index;
      }
      else if (StateHolder.AccessVersion == StringTable.Decode(17179) && (ProcessTextReader.lastDetail.ToLower() == StringTable.Decode(970197).ToLower() || ProcessTextReader.lastDetail.ToLower() == StringTable.Decode(970242).ToLower()))
        ++index;
      // With index 1 the code is "81336596"; with index 0 it is all zeros.
      return ResultReporter.Report(questionId, index, ((index + index + index + index + index + index + index + index).ToString() + index.ToString() + (index + index + index).ToString() + (index + index + index).ToString() + (index + index + index + index + index + index).ToString() + (index + index + index + index + index).ToString() + (index + index + index + index + index + index + index + index + index).ToString() + (index + index + index + index + index + index).ToString()).Trim()) ? 1 : 0;
    }
  }
}
