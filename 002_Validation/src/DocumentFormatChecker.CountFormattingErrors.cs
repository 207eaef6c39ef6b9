/*
 * Grades a Word document by opening a version-specific file, saving two copies of it, and then
 * checking each paragraph's text and formatting against expected strings that depend on
 * StateHolder.AccessVersion. Each paragraph matched by its text records a "found" mark through
 * MaintenanceRunner.MarkPassed, and a correct alignment or indent adds points. A wrong alignment
 * or indent instead appends a failure message. After the loop a second document is opened, and the
 * score is zeroed if the override is locked. In batch mode, or for one StateHolder.Kind2 value,
 * the result is then either reported at full marks or printed together with the collected errors.
 */
using System;
using System.Windows;
using Microsoft.Win32;
using Excel = Microsoft.Office.Interop.Excel;
using Outlook = Microsoft.Office.Interop.Outlook;
using Word = Microsoft.Office.Interop.Word;
using PPT = Microsoft.Office.Interop.PowerPoint;
using MSProject = Microsoft.Office.Interop.MSProject;
namespace Validation
{
 public partial class DocumentFormatChecker
 {
  /// <summary>
  /// Returns the counted score, or the entry's MaxScore when errors are empty in reporting mode, or
  /// 0 when that report fails. It reads and writes shared state in StateHolder, MissingArgs and
  /// MaintenanceRunner.
  /// </summary>
  public static int CountFormattingErrors(int questionId)
  {
   string errors="";
   int score=0;
   string openSuffix="";
   string copySuffix="";
   // The three-way choice sets two suffixes. openSuffix completes the name of the document opened
   // below, and copySuffix completes the second SaveAs target.
   if(StateHolder.AccessVersion==StringTable.Decode(1986))
   {
    openSuffix=StringTable.Decode(260467);
    copySuffix=StringTable.Decode(36412);
   }
   else if(StateHolder.AccessVersion==StringTable.Decode(17179))
   {
    openSuffix=StringTable.Decode(1476739);
    copySuffix=StringTable.Decode(36447);
   }
   else
   {
    openSuffix=StringTable.Decode(1476756);
    copySuffix=StringTable.Decode(36430);
   }
   string text="";
   MemoryCleaner.Refresh();
   // The four flags add the same suffix to the file name; the version-specific name openSuffix is chosen
   // above.
   if(OpenDocument(ref MissingArgs.ActiveDocument,StateHolder.DatabasePath+StringTable.Decode(172243)+openSuffix+MaintenanceRunner.Choose(UseAlternateWorkbookA||HideComments||IncludeNotes||CompactOutput,StringTable.Decode(367282),"")))
   {
    // Both SaveAs calls sit in one try, so a failure in the first skips the second. The exception
    // is swallowed and grading still goes ahead.
    try
    {
     object save=StateHolder.DatabasePath+StringTable.Decode(1500561);
     ((Word._Document)MissingArgs.ActiveDocument).SaveAs(save,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing);
     save=StateHolder.DatabasePath+StringTable.Decode(172243)+copySuffix;
     ((Word._Document)MissingArgs.ActiveDocument).SaveAs(save,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing);
    }
    catch
    {
    }
    bool prepared = PrepareDocument(ref MissingArgs.ActiveDocument);
    score=0;
    errors="";
    // An exception thrown while reading any paragraph ends the loop, but the points gathered up to
    // that paragraph are kept.
    try
    {
     foreach (Word.Paragraph paragraph in ((Word._Document)MissingArgs.ActiveDocument).Paragraphs)
     {
      // Spaces (Chr(32)) are removed after CleanText, and every comparison below lowercases both
      // sides. For example, "Ab C" is compared as "abc".
      text=MaintenanceRunner.Replace(MaintenanceRunner.CleanText(paragraph.Range.Text,false),MaintenanceRunner.Chr(32),"",1,-1,1);
      // Each check records a text mark (here 1607) whenever the text matches, but points come only
      // from the format test that follows.
      if(StateHolder.AccessVersion!=StringTable.Decode(17179))
      {
       if(text.ToLower()==StringTable.Decode(1125201).ToLower())
       {
        MaintenanceRunner.MarkPassed(1607,true,false);
        if(((Word._ParagraphFormat)paragraph.Format).Alignment==Word.WdParagraphAlignment.wdAlignParagraphCenter)
        {
         score+=1;
         MaintenanceRunner.MarkPassed(1606,true,false);
        }
        else
        {
         errors+=MaintenanceRunner.FailMessage(1606,false,false,-1);
        }
       }
      }
      else
      {
       if(text.ToLower()==StringTable.Decode(1129344).ToLower())
       {
        MaintenanceRunner.MarkPassed(1607,true,false);
        if(((Word._ParagraphFormat)paragraph.Format).Alignment==Word.WdParagraphAlignment.wdAlignParagraphCenter)
        {
         score+=1;
         MaintenanceRunner.MarkPassed(1606,true,false);
        }
        else
        {
         errors+=MaintenanceRunner.FailMessage(1606,false,false,-1);
        }
       }
      }
      // This block and the one after it match different texts but record the same marks, 1609 and
      // 1608. Two matching right-aligned paragraphs therefore add two points.
      if(StateHolder.AccessVersion!=StringTable.Decode(17179))
      {
       if((text.ToLower()==StringTable.Decode(1127267).ToLower()&&StateHolder.AccessVersion==StringTable.Decode(1986))||text.ToLower()==StringTable.Decode(1127348).ToLower())
       {
        MaintenanceRunner.MarkPassed(1609,true,false);
        if(((Word._ParagraphFormat)paragraph.Format).Alignment==Word.WdParagraphAlignment.wdAlignParagraphRight)
        {
         score+=1;
         MaintenanceRunner.MarkPassed(1608,true,false);
        }
        else
        {
         errors+=MaintenanceRunner.FailMessage(1608,false,false,-1);
        }
       }
      }
      else
      {
       // In this version the match is a prefix test with StartsWith and no lowercasing, so it is
       // case-sensitive, unlike the other checks.
       if(text.StartsWith(StringTable.Decode(1527176)))
       {
        MaintenanceRunner.MarkPassed(1609,true,false);
        if(((Word._ParagraphFormat)paragraph.Format).Alignment==Word.WdParagraphAlignment.wdAlignParagraphRight)
        {
         score+=1;
         MaintenanceRunner.MarkPassed(1608,true,false);
        }
        else
        {
         errors+=MaintenanceRunner.FailMessage(1608,false,false,-1);
        }
       }
      }
      if(StateHolder.AccessVersion!=StringTable.Decode(17179))
       {
        if((text.ToLower()==StringTable.Decode(1127421).ToLower()&&StateHolder.AccessVersion==StringTable.Decode(1986))||text.ToLower()==StringTable.Decode(1127969).ToLower())
        {
         MaintenanceRunner.MarkPassed(1609,true,false);
         if(((Word._ParagraphFormat)paragraph.Format).Alignment==Word.WdParagraphAlignment.wdAlignParagraphRight)
         {
          score+=1;
          MaintenanceRunner.MarkPassed(1608,true,false);
         }
         else
         {
          errors+=MaintenanceRunner.FailMessage(1608,false,false,-1);
         }
        }
       }
       else
       {
        if(text.ToLower()==StringTable.Decode(1527322).ToLower())
        {
         MaintenanceRunner.MarkPassed(1609,true,false);
         if(((Word._ParagraphFormat)paragraph.Format).Alignment==Word.WdParagraphAlignment.wdAlignParagraphRight)
         {
          score+=1;
          MaintenanceRunner.MarkPassed(1608,true,false);
         }
         else
         {
          errors+=MaintenanceRunner.FailMessage(1608,false,false,-1);
         }
        }
       }
      if(StateHolder.AccessVersion!=StringTable.Decode(17179))
      {
       if(text.ToLower()==StringTable.Decode(1128477).ToLower())
       {
        MaintenanceRunner.MarkPassed(1611,true,false);
        if(((Word._ParagraphFormat)paragraph.Format).Alignment==Word.WdParagraphAlignment.wdAlignParagraphCenter)
        {
         score+=1;
         MaintenanceRunner.MarkPassed(1610,true,false);
        }
        else
        {
         errors+=MaintenanceRunner.FailMessage(1610,false,false,-1);
        }
       }
      }
      else
      {
       if(text.ToLower()==StringTable.Decode(1129537).ToLower())
       {
        MaintenanceRunner.MarkPassed(1611,true,false);
        if(((Word._ParagraphFormat)paragraph.Format).Alignment==Word.WdParagraphAlignment.wdAlignParagraphCenter)
        {
         score+=1;
         MaintenanceRunner.MarkPassed(1610,true,false);
        }
        else
        {
         errors+=MaintenanceRunner.FailMessage(1610,false,false,-1);
        }
       }
      }
      // Outside version 17179, the text match alone adds one point and an indent of at least 30
      // adds another. In version 17179 the text alone adds nothing and the indent adds two. Either
      // way a paragraph can add at most two points.
      if(StateHolder.AccessVersion!=StringTable.Decode(17179))
      {
       if((text.ToLower()==StringTable.Decode(1128546).ToLower()&&StateHolder.AccessVersion==StringTable.Decode(1986))||text.ToLower()==StringTable.Decode(1128920).ToLower())
       {
        score+=1;
        MaintenanceRunner.MarkPassed(1613,true,false);
        if(((Word._ParagraphFormat)paragraph.Format).FirstLineIndent>=30)
        {
         score+=1;
         MaintenanceRunner.MarkPassed(1612,true,false);
        }
        else
        {
         errors+=MaintenanceRunner.FailMessage(1612,false,false,-1);
        }
       }
      }
      else
      {
       if(text.ToLower()==StringTable.Decode(1129743).ToLower())
       {
        MaintenanceRunner.MarkPassed(1613,true,false);
        if(((Word._ParagraphFormat)paragraph.Format).FirstLineIndent>=30)
        {
         score+=2;
         MaintenanceRunner.MarkPassed(1612,true,false);
        }
        else
        {
         errors+=MaintenanceRunner.FailMessage(1612,false,false,-1);
        }
       }
      }
      // The middle alternative has no version condition, so that text scores in every version.
      if((text.ToLower()==StringTable.Decode(1129176).ToLower()&&StateHolder.AccessVersion==StringTable.Decode(1986))||(text.ToLower()==StringTable.Decode(1129261).ToLower())||(text.ToLower()==StringTable.Decode(1130063).ToLower()&&StateHolder.AccessVersion==StringTable.Decode(17179)))
      {
       score+=1;
       MaintenanceRunner.MarkPassed(1614,true,false);
      }
      // Because && binds tighter than ||, the second text scores in every version and only the
      // third is limited to version 17179. The next three checks follow the same pattern.
      if((text.ToLower()==StringTable.Decode(1130152).ToLower()&&StateHolder.AccessVersion==StringTable.Decode(1986))||(text.ToLower()==StringTable.Decode(1130203).ToLower()||text.ToLower()==StringTable.Decode(1130244).ToLower()&&StateHolder.AccessVersion==StringTable.Decode(17179)))
      {
       score+=1;
       MaintenanceRunner.MarkPassed(1615,true,false);
      }
      if((text.ToLower()==StringTable.Decode(1130275).ToLower()&&StateHolder.AccessVersion==StringTable.Decode(1986))||(text.ToLower()==StringTable.Decode(1130324).ToLower()||text.ToLower()==StringTable.Decode(1130363).ToLower()&&StateHolder.AccessVersion==StringTable.Decode(17179)))
      {
       score+=1;
       MaintenanceRunner.MarkPassed(1616,true,false);
      }
      if((text.ToLower()==StringTable.Decode(1130422).ToLower()&&StateHolder.AccessVersion==StringTable.Decode(1986))||(text.ToLower()==StringTable.Decode(1130517).ToLower()||text.ToLower()==StringTable.Decode(1130606).ToLower()&&StateHolder.AccessVersion==StringTable.Decode(17179)))
      {
       score+=1;
       MaintenanceRunner.MarkPassed(1617,true,false);
      }
      if((text.ToLower()==StringTable.Decode(1130661).ToLower()&&StateHolder.AccessVersion==StringTable.Decode(1986))||(text.ToLower()==StringTable.Decode(1130710).ToLower()||text.ToLower()==StringTable.Decode(1130761).ToLower()&&StateHolder.AccessVersion==StringTable.Decode(17179)))
      {
       score+=1;
       MaintenanceRunner.MarkPassed(1618,true,false);
      }
      // Like the alignment checks above, this records mark 1620 on a text match and gives a point
      // only if the paragraph is justified.
      if((text.ToLower()==StringTable.Decode(1130812).ToLower()&&StateHolder.AccessVersion==StringTable.Decode(1986))||(text.ToLower()==StringTable.Decode(1131254).ToLower()||text.ToLower()==StringTable.Decode(1131640).ToLower()&&StateHolder.AccessVersion==StringTable.Decode(17179)))
      {
       MaintenanceRunner.MarkPassed(1620,true,false);
       if(((Word._ParagraphFormat)paragraph.Format).Alignment==Word.WdParagraphAlignment.wdAlignParagraphJustify)
       {
        score+=1;
        MaintenanceRunner.MarkPassed(1619,true,false);
       }
       else
       {
        errors+=MaintenanceRunner.FailMessage(1619,false,false,-1);
       }
      }
     }
    }
    catch
    {
    }
   }
   else
   {
    // When the first document cannot be opened, no paragraph is checked and score stays 0.
    errors=MaintenanceRunner.FinalizeErrors(errors,ref MaintenanceRunner.SharedFlags);
   }
   // Whether or not grading ran, another document is opened, with the same optional suffix rule as
   // the first open.
   bool reopened=OpenDocument(ref MissingArgs.ActiveDocument,StateHolder.DatabasePath+StringTable.Decode(1500512)+MaintenanceRunner.Choose(UseAlternateWorkbookA||HideComments||IncludeNotes||CompactOutput,StringTable.Decode(367282),""));
   // A locked override forces the score to 0 no matter what the loop counted.
   if(MissingArgs.Overrides.Locked)
   {
    score=0;
   }
   // Any score other than the entry's MaxScore finalizes the errors. For example, with a MaxScore
   // of 12, a score of 11 takes this path.
   if(score!=DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore)
   {
    errors=MaintenanceRunner.FinalizeErrors(errors,ref MaintenanceRunner.SharedFlags);
   }
   // Outside batch mode and this Kind2 value, the raw score is returned without reporting,
   // printing or closing Office sessions.
   if(StateHolder.Kind2==StringTable.Decode(175247)||StateHolder.IsBatch)
   {
    // An empty error string with no lock reports the full MaxScore rather than the counted score.
    if(errors==""&&!MissingArgs.Overrides.Locked)
    {
     MaintenanceRunner.CloseOfficeSessions();
     score=DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore;
     // The return value of Report decides whether the caller gets the score or 0.
     if(ResultReporter.Report(questionId,score,score.ToString()+errors))
     {
      return score;
     }
     else
     {
      return 0;
     }
    }
    else
    {
     // The Word application and document are passed to PrintDocument together with the errors and
     // score. The sessions are closed afterwards, and the counted score is returned.
     errors=MaintenanceRunner.FinalizeErrors(errors,ref MaintenanceRunner.SharedFlags);
     object application=MissingArgs.WordApplication,document=MissingArgs.ActiveDocument;
     MaintenanceRunner.PrintDocument(ref application,ref document,errors,score,true,true);
     MaintenanceRunner.CloseOfficeSessions();
     return score;
    }
   }
   else
   {
    return score;
   }
  }
 }
}
