/*
 * Scores one task by looking for a sent mail that matches a fixed subject, recipient and single
 * attachment, then passes the score to ResultReporter.Report and returns 1 only when Report
 * accepts it. In Error mode it walks StateHolder.Folders and their items directly. In Warning mode
 * it either queries a running record through QueryState, FindRecord and LoadRecord, or selects a
 * folder in CommandDispatcher and scans its PropertyTable rows. Folders held by CommandDispatcher
 * are released and memory refreshed around those queries.
 */
using Validation;
using System;
using System.Linq;










using System.Net.Mail;


namespace Validation
{
    internal partial class CheckRunner
    {
/// <summary>
/// Returns 1 only when ResultReporter.Report accepts the result, and 0 otherwise. score ends as the
/// task score, 0 or 1.
/// </summary>
public static int CheckMailAttachment(int taskId)
{
  // Removing the handler before adding it keeps OnPollTick subscribed at most once, however often
  // this check runs.
  pollTimer.Tick -= new EventHandler(OnPollTick);
  pollTimer.Tick += new EventHandler(OnPollTick);
  // d and e are reused: in Error mode they index folders and items; in the PropertyTable scan d is
  // the row index and e a found flag.
  int d, e, score = 0, folderIndex = 0;
  string resultText = "";
  Validation.CommandDispatcher.ParseResult folderState;  folderState = default(Validation.CommandDispatcher.ParseResult);
  Validation.CommandDispatcher.RecordInfo record;  record = default(Validation.CommandDispatcher.RecordInfo);
  // Any Mode other than Error or Warning skips every search, so Report gets score 0 and an empty
  // resultText.
  if (Validation.StateHolder.Mode == (Validation.Difficulty.ExcelKind.Error))
  {
    Validation.SearchLog.Clear();
    Validation.SearchLog.Add(
       Validation.StringTable.Decode(765667));
    d = 0;
    for (; d < Validation.StateHolder.Folders.Length; d++)
    {
      // A folder is searched only when its lowercased name equals one of two decoded names; every
      // other folder hits continue.
      if (!(((Validation.StateHolder.Folders[d].Name.ToLower()) 
        == (Validation.StringTable.Decode(766183)))))
      {
        if (!(((Validation.StateHolder.Folders[d].Name.ToLower()) 
          == (Validation.StringTable.Decode(766196)))))
        {
          continue;
        }
      }
      // An exception from any item, such as an empty recipient list at To[0], skips that item.
      // The scan then goes on with the next item, and score keeps its value.
      try
      {
        e = 0;
        for (; e < System.Linq.Enumerable.Count(Validation.StateHolder.Folders[d].Items);
          e++)
        {
          try
          {
          // The three AccessVersion branches test the same recipient, count and attachment name.
          // Only the first compares Subject case-sensitively against a different decoded text; the
          // other two lowercase the subject first.
          if (Validation.StateHolder.AccessVersion == 
            (Validation.StringTable.Decode(17179)))
          {
            if (!Validation.StateHolder.Folders[d].Items[e].Subject.Contains(
              Validation.StringTable.Decode(116349)))
            {
              continue;
            }
            // The recipient test reads only To[0], so later recipients are never checked.
            if (!Validation.StateHolder.Folders[d].Items[e].To[0].Address.ToLower().Trim().Contains(
              Validation.StringTable.Decode(652972)))
            {
              continue;
            }
            // Exactly one attachment is required; an item with two, even if one matches, is
            // skipped.
            if (System.Linq.Enumerable.Count(Validation.StateHolder.Folders[d].Items[e].Attachments) != 1)
            {
              continue;
            }
            if (!((Validation.StateHolder.Folders[d].Items[e].Attachments[0].Name.ToLower()) 
              == (Validation.StringTable.Decode(523364))))
            {
              continue;
            }
            score = 1;
            resultText = Validation.StringTable.Decode(192754);
            // Leaves the item loop; the check on score then also leaves the folder loop.
            break;
          }
          if (Validation.StateHolder.AccessVersion == 
            (Validation.StringTable.Decode(36425)))
          {
            if (!Validation.StateHolder.Folders[d].Items[e].Subject.ToLower().Contains(
              Validation.StringTable.Decode(28612)))
            {
              continue;
            }
            if (!Validation.StateHolder.Folders[d].Items[e].To[0].Address.ToLower().Trim().Contains(
              Validation.StringTable.Decode(652972)))
            {
              continue;
            }
            if (System.Linq.Enumerable.Count(Validation.StateHolder.Folders[d].Items[e].Attachments) != 1)
            {
              continue;
            }
            if (!((Validation.StateHolder.Folders[d].Items[e].Attachments[0].Name.ToLower()) 
              == (Validation.StringTable.Decode(523364))))
            {
              continue;
            }
            score = 1;
            resultText = Validation.StringTable.Decode(192754);
            break;
          }

          if (Validation.StateHolder.AccessVersion == 
            (Validation.StringTable.Decode(1986)))
          {
            if (Validation.StateHolder.Folders[d].Items[e].Subject.ToLower().Contains(
              Validation.StringTable.Decode(28612)))
            {
              if (Validation.StateHolder.Folders[d].Items[e].To[0].Address.ToLower().Trim().Contains(
                Validation.StringTable.Decode(652972)))
              {
                if (System.Linq.Enumerable.Count(Validation.StateHolder.Folders[d].Items[e].Attachments) == 1)
                {
                  if ((Validation.StateHolder.Folders[d].Items[e].Attachments[0].Name.ToLower()) 
                    == (Validation.StringTable.Decode(523364)))
                  {
                    score = 1;
                    resultText = Validation.StringTable.Decode(192754);
                    break;
                  }
                }
              }
            }
          }
          }
          catch
          {
          }
        }

        // score is 1 only after a match, so this stops the folder loop at the first matching item
        // in any searched folder.
        if (score == 1)
          break;
      }
      catch
      {
      }
    }
  }
  else if (Validation.StateHolder.Mode == 
    (Validation.Difficulty.ExcelKind.Warning))
  {
    // Withdrawn and Protected folder kinds use the record query path; every other kind scans
    // PropertyTable below.
    if ((Validation.StateHolder.FolderKind == 
      (Validation.Difficulty.PrinterStates.Withdrawn)) 
      || (Validation.StateHolder.FolderKind == 
      (Validation.Difficulty.PrinterStates.Protected)))
    {
      folderState = QueryState(
        Validation.CommandDispatcher.WorkState.Running, "");
      if (folderState.Status == 1)
      {
        // Status 1 gives resultText = "6". The report string below is built from it.
        resultText = (folderState.Status * 6).ToString();

        if (Validation.StateHolder.AccessVersion == 
          (Validation.StringTable.Decode(17179)))
        {
          // The subject passed to FindRecord depends on AccessVersion, using the same two decoded
          // texts as the Error mode branches.
          record = FindRecord(
            Validation.CommandDispatcher.WorkState.Running, "",
            Validation.StringTable.Decode(116349), 1);
        }
        else
        {
          record = FindRecord(
            Validation.CommandDispatcher.WorkState.Running, "",
            Validation.StringTable.Decode(28612), 1);
        }
        // Only a record whose Size is 0 is loaded and checked; any other size leaves score at 0.
        if (record.Size == 0)
        {
          Validation.CommandDispatcher.LoadRecord(ref record);

          if (((record.Url.ToLower().Trim()) == (Validation.StringTable.Decode(768001)))
            && (record.Offset == 1))
          {
            // Tags[0] must contain the decoded attachment name and at least one of two further
            // texts. An InStr result above 0 counts as found.
            if (Validation.MaintenanceRunner.InStr(1, record.Tags[0],
              Validation.StringTable.Decode(523364), 1) > 0)
            {
              if ((Validation.MaintenanceRunner.InStr(1, record.Tags[0],
                Validation.StringTable.Decode(768765), 1) > 0)
                || Validation.MaintenanceRunner.InStr(1, record.Tags[0],
                Validation.StringTable.Decode(16022), 1) > 0)
              {
                // The folder is released and memory refreshed before score is raised. The block at
                // the end of Warning mode repeats both calls for these folder kinds.
                Validation.CommandDispatcher.ReleaseFolder();
                Validation.MemoryCleaner.Refresh();
                score++;
              }
            }
          }

        }
      }
    }
    else
    {
      // Releasing, refreshing and resetting the cursor before FindFolder starts the lookup from a
      // fresh folder list.
      Validation.CommandDispatcher.ReleaseFolder();
      Validation.MemoryCleaner.Refresh();
      Validation.CommandDispatcher.ResetCursor();

      // If AccessVersion matches none of the three texts, folderIndex keeps its start value 0 and
      // FolderList[0] is selected.
      if (Validation.StateHolder.AccessVersion == (Validation.StringTable.Decode(1986)))
      {
        folderIndex = Validation.CommandDispatcher.FindFolder(Validation.StringTable.Decode(645326));
      }
      else if (Validation.StateHolder.AccessVersion == (
        Validation.StringTable.Decode(36425)))
      {
        folderIndex = Validation.CommandDispatcher.FindFolder(Validation.StringTable.Decode(645347));
      }
      else if (Validation.StateHolder.AccessVersion == (
        Validation.StringTable.Decode(17179)))
      {
        folderIndex = Validation.CommandDispatcher.FindFolder(Validation.StringTable.Decode(645360));
      }
      // A missing folder returns 0 at once, so ResultReporter.Report is not called for this task.
      if (folderIndex == -1)
      {
        return 0;
      }
      e = 0;
      Validation.CommandDispatcher.SelectFolder(Validation.CommandDispatcher.FolderList[folderIndex].Id);
      d = 1;
      // Rows run from 1 up to the upper bound inclusive, so row 0 is never checked. The loop does
      // not stop at a match; e only records that some row passed.
      while (d <= Validation.CommandDispatcher.PropertyTable.GetUpperBound(0))
      {
        if (Validation.CommandDispatcher.PropertyTable[d].Info.Kind == 
          Validation.StringTable.Decode(766140))
        {
          if (Validation.CommandDispatcher.PropertyTable[d].Info.Name.ToLower().Trim() == 
            Validation.StringTable.Decode(668817))
          {
            // Subject passes on an exact match with one decoded text or a lowercased match with
            // another.
            if ((Validation.CommandDispatcher.PropertyTable[d].Info.Subject == 
              Validation.StringTable.Decode(116349)) || (Validation.CommandDispatcher.PropertyTable[d].Info.Subject.ToLower() == 
              Validation.StringTable.Decode(28612)))
            {
              if (Validation.CommandDispatcher.PropertyTable[d].Info.Recipient.ToLower().Trim() ==
                Validation.StringTable.Decode(652972))
              {
                // resultText is overwritten for every candidate row. It becomes "6" below only if a row
                // passed.
                resultText = Validation.CommandDispatcher.GetPropertyText(d);
                // A row passes only if it has an attachment and its property text contains all
                // four decoded texts.
                if (Validation.CommandDispatcher.PropertyTable[d].HasAttachment)
                {
                  if (Validation.MaintenanceRunner.InStr(1, resultText,
                     Validation.StringTable.Decode(768772), 1) > 0)
                  {
                    if (Validation.MaintenanceRunner.InStr(1, resultText,
                     Validation.StringTable.Decode(768811), 1) > 0)
                    {
                      if (Validation.MaintenanceRunner.InStr(1, resultText,
                     Validation.StringTable.Decode(768824), 1) > 0)
                      {
                        if (Validation.MaintenanceRunner.InStr(1, resultText,
                     Validation.StringTable.Decode(768843), 1) > 0)
                        {
                          e = 1;
                        }
                      }
                    }
                  }
                }

              }
            }
          }
        }
        d++;
      }
      if (e == 1)
      {
        // e is 1 here, so resultText becomes "6" and score rises from 0 to 1.
        resultText = (e * 6).ToString();
        score++;
      }

    }

    // This runs whether or not the record matched, releasing the folder opened by QueryState and
    // FindRecord.
    if ((Validation.StateHolder.FolderKind == 
      (Validation.Difficulty.PrinterStates.Withdrawn))
      || (Validation.StateHolder.FolderKind == 
      (Validation.Difficulty.PrinterStates.Protected)))
    {
      Validation.CommandDispatcher.ReleaseFolder();
      Validation.MemoryCleaner.Refresh();
    }
  }

  // With score = 1 and resultText = "6" the string is "461616116161116111". With score = 0 and resultText empty it is twelve
  // zeros.
  if (Validation.ResultReporter.Report(taskId, score, 
    ((score + score + score + score).ToString()+resultText + score.ToString()+resultText + score.ToString()+resultText.ToString() + score.ToString() + score.ToString() + resultText + score.ToString() + resultText + score.ToString() + score.ToString() + score.ToString() + resultText + score.ToString() + score.ToString() + score.ToString()).ToString().Trim()))
  {
    // The score computed above is not returned directly; a rejected report returns 0 even when
    // score is 1.
    return 1;
  }
  return 0;
}
    }
}
