using Validation;
using System;
using System.Linq;










using System.Net.Mail;


namespace Validation
{
    internal partial class CheckRunner
    {
/// <summary>
/// Returns 1 only when ResultReporter.Report accepts the result, and 0 otherwise. k ends as the
/// task score, 0 or 1.
/// </summary>
public static int CheckMail7(int taskId)
{
  pollTimer.Tick -= new EventHandler(OnPollTick);
  pollTimer.Tick += new EventHandler(OnPollTick);
  int d, e, k = 0, q = 0;
  string s = "";
  Validation.CommandDispatcher.ParseResult v;  v = default(Validation.CommandDispatcher.ParseResult);
  Validation.CommandDispatcher.RecordInfo x;  x = default(Validation.CommandDispatcher.RecordInfo);
  // In Error mode the client's open folders are scanned. In Warning mode a mail store is read
  // through CommandDispatcher instead.
  if (Validation.StateHolder.Mode == (Validation.Difficulty.ExcelKind.Error))
  {
    Validation.SearchLog.Clear();
    Validation.SearchLog.Add(
       Validation.StringTable.Decode(765667));
    d = 0;
    for (; d < Validation.StateHolder.Folders.Length; d++)
    {
      // Only folders whose lower-cased name equals one of the two decoded names are searched.
      // Every other folder is skipped.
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
      // The scan then goes on with the next item, and k keeps its value.
      try
      {
        e = 0;
        for (; e < System.Linq.Enumerable.Count(Validation.StateHolder.Folders[d].Items);
          e++)
        {
          try
          {
          // Each AccessVersion has its own rules. Here the subject test is case-sensitive. The
          // recipient only has to contain the expected text. The one attachment's lower-cased name
          // must match exactly.
          if (Validation.StateHolder.AccessVersion == 
            (Validation.StringTable.Decode(17179)))
          {
            if (!Validation.StateHolder.Folders[d].Items[e].Subject.Contains(
              Validation.StringTable.Decode(116349)))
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
            k = 1;
            s = Validation.StringTable.Decode(192754);
            // Leaves the item loop; the check on k then also leaves the folder loop.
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
            k = 1;
            s = Validation.StringTable.Decode(192754);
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
                    k = 1;
                    s = Validation.StringTable.Decode(192754);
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

        // Stops at the first folder that holds a matching message.
        if (k == 1)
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
    if ((Validation.StateHolder.FolderKind == 
      (Validation.Difficulty.PrinterStates.Withdrawn)) 
      || (Validation.StateHolder.FolderKind == 
      (Validation.Difficulty.PrinterStates.Protected)))
    {
      v = QueryState(
        Validation.CommandDispatcher.WorkState.Running, "");
      if (v.Status == 1)
      {
        // Status 1 gives s = "6". The report string below is built from it.
        s = (v.Status * 6).ToString();

        if (Validation.StateHolder.AccessVersion == 
          (Validation.StringTable.Decode(17179)))
        {
          x = FindRecord(
            Validation.CommandDispatcher.WorkState.Running, "",
            Validation.StringTable.Decode(116349), 1);
        }
        else
        {
          x = FindRecord(
            Validation.CommandDispatcher.WorkState.Running, "",
            Validation.StringTable.Decode(28612), 1);
        }
        if (x.Size == 0)
        {
          Validation.CommandDispatcher.LoadRecord(ref x);

          // The message must have this URL and exactly one attachment.
          if (((x.Url.ToLower().Trim()) == (Validation.StringTable.Decode(768001)))
            && (x.Offset == 1))
          {
            if (Validation.MaintenanceRunner.InStr(1, x.Tags[0],
              Validation.StringTable.Decode(523364), 1) > 0)
            {
              // Either of the two texts in the first tag is enough.
              if ((Validation.MaintenanceRunner.InStr(1, x.Tags[0],
                Validation.StringTable.Decode(768765), 1) > 0)
                || Validation.MaintenanceRunner.InStr(1, x.Tags[0],
                Validation.StringTable.Decode(16022), 1) > 0)
              {
                Validation.CommandDispatcher.ReleaseFolder();
                Validation.MemoryCleaner.Refresh();
                k++;
              }
            }
          }

        }
      }
    }
    else
    {
      // Frees any open folder and resets the cursor before the folder lookup.
      Validation.CommandDispatcher.ReleaseFolder();
      Validation.MemoryCleaner.Refresh();
      Validation.CommandDispatcher.ResetCursor();

      if (Validation.StateHolder.AccessVersion == (Validation.StringTable.Decode(1986)))
      {
        q = Validation.CommandDispatcher.FindFolder(Validation.StringTable.Decode(645326));
      }
      else if (Validation.StateHolder.AccessVersion == (
        Validation.StringTable.Decode(36425)))
      {
        q = Validation.CommandDispatcher.FindFolder(Validation.StringTable.Decode(645347));
      }
      else if (Validation.StateHolder.AccessVersion == (
        Validation.StringTable.Decode(17179)))
      {
        q = Validation.CommandDispatcher.FindFolder(Validation.StringTable.Decode(645360));
      }
      // If the folder is not found, the method returns here and no result is reported.
      if (q == -1)
      {
        return 0;
      }
      e = 0;
      Validation.CommandDispatcher.SelectFolder(Validation.CommandDispatcher.FolderList[q].Id);
      d = 1;
      // Rows are read from index 1 up to and including GetUpperBound(0).
      while (d <= Validation.CommandDispatcher.PropertyTable.GetUpperBound(0))
      {
        if (Validation.CommandDispatcher.PropertyTable[d].Info.Kind == 
          Validation.StringTable.Decode(766140))
        {
          if (Validation.CommandDispatcher.PropertyTable[d].Info.Name.ToLower().Trim() == 
            Validation.StringTable.Decode(668817))
          {
            if ((Validation.CommandDispatcher.PropertyTable[d].Info.Subject == 
              Validation.StringTable.Decode(116349)) || (Validation.CommandDispatcher.PropertyTable[d].Info.Subject.ToLower() == 
              Validation.StringTable.Decode(28612)))
            {
              if (Validation.CommandDispatcher.PropertyTable[d].Info.Recipient.ToLower().Trim() ==
                Validation.StringTable.Decode(652972))
              {
                // s is overwritten for every candidate row. It becomes "6" below only if a row
                // passed.
                s = Validation.CommandDispatcher.GetPropertyText(d);
                if (Validation.CommandDispatcher.PropertyTable[d].HasAttachment)
                {
                  if (Validation.MaintenanceRunner.InStr(1, s,
                     Validation.StringTable.Decode(768772), 1) > 0)
                  {
                    if (Validation.MaintenanceRunner.InStr(1, s,
                     Validation.StringTable.Decode(768811), 1) > 0)
                    {
                      if (Validation.MaintenanceRunner.InStr(1, s,
                     Validation.StringTable.Decode(768824), 1) > 0)
                      {
                        // All four texts must appear in the message text. Once any row sets e,
                        // later rows cannot clear it.
                        if (Validation.MaintenanceRunner.InStr(1, s,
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
        s = (e * 6).ToString();
        k++;
      }

    }

    // In these folder kinds the folder is freed once the check is done.
    if ((Validation.StateHolder.FolderKind == 
      (Validation.Difficulty.PrinterStates.Withdrawn))
      || (Validation.StateHolder.FolderKind == 
      (Validation.Difficulty.PrinterStates.Protected)))
    {
      Validation.CommandDispatcher.ReleaseFolder();
      Validation.MemoryCleaner.Refresh();
    }
  }

  // With k = 1 and s = "6" the string is "461616116161116111". With k = 0 and s empty it is twelve
  // zeros.
  if (Validation.ResultReporter.Report(taskId, k, 
    ((k + k + k + k).ToString()+s + k.ToString()+s + k.ToString()+s.ToString() + k.ToString() + k.ToString() + s + k.ToString() + s + k.ToString() + k.ToString() + k.ToString() + s + k.ToString() + k.ToString() + k.ToString()).ToString().Trim()))
  {
    return 1;
  }
  return 0;
}
    }
}
