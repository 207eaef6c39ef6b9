/*
 * Scores one Outlook exercise by reading the Outbox through the shared OutlookConfigurator state,
 * and it only goes on when exactly one item is there. That item can earn up to three points, but
 * only if its subject matches the expected text for the current StateHolder.AccessVersion. There
 * is one point for having no attachments, one for a single To recipient whose cleaned address
 * contains an expected fragment, and one for a body that holds a version-specific chain of phrases
 * in order. Three points give a score of 1. Points and score go to ResultReporter.Report, and the
 * method returns 1 only when that call succeeds.
 */
using System;
using System.Drawing;
using System.Windows;
using System.IO.Ports;
using System.IO.Compression;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Windows.Controls;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using Application = System.Windows.Forms.Application;
using TextBox = System.Windows.Controls.TextBox;
using Window = System.Windows.Window;
using Clipboard = System.Windows.Clipboard;
using DataFormats = System.Windows.DataFormats;
using MessageBox = System.Windows.MessageBox;
using Point = System.Drawing.Point;
namespace Validation
{
    partial class InboxVerifier
    {
        /// <summary>
        /// Returns 1 when the item was checked and ResultReporter.Report accepted the result,
        /// otherwise 0; taskId is used only as the first argument to Report, so a score of 0 can
        /// still be reported and yield 1 if Report returns true.
        /// </summary>
        public static int ScoreOutbox(int taskId)
        {
            // points counts criteria met by the mail item (0 to 3), score only ever becomes 0 or
            // 1, and position carries each phrase match forward as the start of the next search.
            string text="";int itemIndex=0;int recipientIndex=0;int points=0;int score=0;int position=0;int toCount=0;int ccCount=0;int bccCount=0;
            {
                // Without a running Outlook application the method returns 0 at once and never
                // calls Report.
                if( OutlookConfigurator.Application2!=null)
                {
                    // The shared CurrentFolder reference is cleared and then pointed at the
                    // default Outbox, so any later code reading OutlookConfigurator.CurrentFolder
                    // sees the Outbox.
                    OutlookConfigurator.CurrentFolder=null;OutlookConfigurator.CurrentFolder=
                        OutlookConfigurator.NameSpace.GetDefaultFolder(OlDefaultFolders.olFolderOutbox);
                    // Zero items or two or more items both return 0 without reporting, so an extra
                    // draft in the Outbox fails the task outright.
                    if(OutlookConfigurator.CurrentFolder.Items.Count!=1)
                    {
                        {
                            return 0;
                        }
                    }
                    {
                        // Outlook collections are 1-based, hence the loop from 1 to Count
                        // inclusive; given the check above it runs exactly once.
                        points=0;for(itemIndex=1;itemIndex<=OutlookConfigurator.CurrentFolder.Items.Count;itemIndex++)
                        {
                            // Any exception inside the item checks is swallowed by the empty catch
                            // below; points keep whatever was earned before the failure, and
                            // reporting still happens after the loop.
                            try
                            {
                                // A non-mail item in the Outbox makes this cast throw, so that
                                // item earns no points, yet Report is still called with points of
                                // 0.
                                OutlookConfigurator.CurrentMailItem=( MailItem)OutlookConfigurator.CurrentFolder.Items[itemIndex];
                                // Because && binds tighter than ||, this reads as three (version,
                                // subject) pairs, and the subject must match the one tied to the
                                // current version; a null Subject throws on Trim and is caught,
                                // leaving points at 0.
                                if( StateHolder.AccessVersion==StringTable.Decode(1986)
                                    && OutlookConfigurator.CurrentMailItem.Subject.Trim().ToLower()==StringTable.Decode(654340)
                                        .ToLower()||StateHolder.AccessVersion==StringTable.Decode(36425)
                                            &&OutlookConfigurator.CurrentMailItem.Subject.Trim().ToLower()==StringTable.Decode(654389)
                                                ||StateHolder.AccessVersion==StringTable.Decode(17179)
                                                    &&OutlookConfigurator.CurrentMailItem.Subject.Trim().ToLower()==StringTable.Decode(654424)
                                  )
                                {
                                    // The attachment point is independent of the recipient and
                                    // body checks, so an item can earn it while failing both
                                    // others.
                                    if(OutlookConfigurator.CurrentMailItem.Attachments.Count==0)
                                    {
                                        points++;
                                    }PrepareCurrentMail();toCount=0;ccCount=0;bccCount=0;
                                    // The recipient counters are reset per item, and only a
                                    // message with exactly one recipient is examined; with more
                                    // recipients the recipient point is never given, even if one
                                    // of them is correct.
                                    if(OutlookConfigurator.CurrentMailItem.Recipients.Count==1)
                                    {
                                        recipientIndex=1;while(recipientIndex<=OutlookConfigurator.CurrentMailItem.Recipients.Count)
                                        {
                                            // Recipient Type is an int here, so each enum member
                                            // is cast to int for the case labels.
                                            switch(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Type)
                                            {
                                                case(int)global::Microsoft.Office.Interop.Outlook.OlMailRecipientType.olTo:
                                                    // For a To recipient, a decoded fragment is stripped
                                                    // from the address before it is trimmed and
                                                    // lowercased, and the result is then searched for
                                                    // the expected address text.
                                                    text=MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Address
                                                        ,StringTable.Decode(32127),"",1,-1,1).Trim().ToLower();
                                                    // An InStr result above zero is treated as "found";
                                                    // zero means the expected text is absent.
                                                    if(MaintenanceRunner.InStr(1,text,StringTable.Decode(178644),1)>0)
                                                    {
                                                        toCount++;
                                                    }
                                                    break;
                                                // A CC or BCC recipient is only counted; with a
                                                // single recipient of either type toCount stays 0,
                                                // so the point below is not given.
                                                case(int)global::Microsoft.Office.Interop.Outlook.OlMailRecipientType.olCC:
                                                    ccCount++;break;
                                                case(int)global::Microsoft.Office.Interop.Outlook.OlMailRecipientType.olBCC:
                                                    bccCount++;break;
                                                // Recipient types other than To, CC and BCC are
                                                // ignored and affect none of the counters.
                                                default:
                                                    break;
                                            }recipientIndex++;
                                        }
                                        // With one recipient this only succeeds when that
                                        // recipient is a To address containing the expected text.
                                        if(toCount==1
                                            &&ccCount==0&&bccCount==0)
                                        {
                                            points++;
                                        }
                                    }
                                    // The body is flattened by removing line breaks and
                                    // non-breaking spaces and then lowercased, so an expected
                                    // phrase still matches when it was wrapped across lines or
                                    // typed with a non-breaking space.
                                    text=MaintenanceRunner.Replace(MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Body,
                                        Environment.NewLine,"",
                                            1,-1,1),
                                                '\u00A0'
                                                    .ToString(),
                                                    "",
                                                    1,-1,
                                                    1).Trim().ToLower();
                                    // The body check picks a phrase chain by version; the subject
                                    // test above already requires one of these three versions, so
                                    // one branch always runs once the item gets this far.
                                    if(StateHolder.AccessVersion==StringTable.Decode(1986))
                                    {
                                        // Only the first phrase is searched in the full flattened
                                        // text; every later phrase is searched in a copy with a
                                        // further decoded fragment removed.
                                        position=MaintenanceRunner.InStr(1
                                                ,text,StringTable.Decode(654459),1);
                                        if(position>0)
                                        {
                                            // The search restarts from 1 here, so the first phrase
                                            // does not fix a start point; ordering applies from
                                            // this phrase onward, because each later search begins
                                            // at the position of the previous match.
                                            position=MaintenanceRunner.InStr(1,
                                                MaintenanceRunner.Replace(text,StringTable.Decode(20656),"",
                                                    1,-1,1),
                                                        StringTable.Decode(654506),1);
                                            if(position>0)
                                            {
                                                // Example of the ordering rule: if the previous
                                                // phrase was found at 40, this search starts at 40,
                                                // so the phrase appearing only at 12 returns 0 and
                                                // the chain fails.
                                                position=MaintenanceRunner.InStr(position,MaintenanceRunner.Replace(text,
                                                    StringTable.Decode(20656),"",1,-1,1),
                                                        StringTable.Decode(645517),1);
                                                if(position>0)
                                                {
                                                    position=MaintenanceRunner.InStr(position,MaintenanceRunner.Replace(text,
                                                        StringTable.Decode(20656),"",
                                                            1,-1,1),StringTable.Decode(651102),1);
                                                    if(position>0)
                                                    {
                                                        position=MaintenanceRunner.InStr(position,MaintenanceRunner.Replace(text,
                                                                StringTable.Decode(20656),"",1,-1,1),StringTable.Decode(654549),1);
                                                        // The last two phrases are searched in the reduced
                                                        // copy too, with the fragment removed from them.
                                                        if(position>0)
                                                        {position=MaintenanceRunner.InStr(position,MaintenanceRunner.Replace(text,StringTable.Decode(20656),"",1,-1,1),
                                                            MaintenanceRunner.Replace(StringTable.Decode(654588),StringTable.Decode(20656),"",1,-1,1),1);
                                                            // The expected phrases in these last steps also have
                                                            // the fragment removed from them, so they are
                                                            // compared in the same reduced form as the searched
                                                            // copy.
                                                            if(position>0)
                                                            {position=MaintenanceRunner.InStr(position,MaintenanceRunner.Replace(text,StringTable.Decode(20656),"",1,-1,1),
                                                                MaintenanceRunner.Replace(StringTable.Decode(654707),StringTable.Decode(20656),"",1,-1,1),1);
                                                                if(position>0)
                                                                {
                                                                    // The body point is given only when all seven
                                                                    // searches in this chain succeed.
                                                                    points++;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    if(StateHolder.AccessVersion==StringTable.Decode(36425))
                                    {
                                        // This is the same chained search as the first version,
                                        // with its own opening and later phrases and again seven
                                        // steps, while sharing some middle phrases with the first
                                        // chain.
                                        position=MaintenanceRunner.InStr(1
                                                ,text,StringTable.Decode(654841),1);
                                        if(position>0)
                                        {
                                            position=MaintenanceRunner.InStr(1
                                            ,MaintenanceRunner.Replace(text,
                                                StringTable.Decode(20656),"",
                                                    1,-1,
                                                        1),
                                                            StringTable.Decode(654506),
                                                                1);
                                            if(position>0)
                                            {
                                                position=MaintenanceRunner.InStr(position,
                                                    MaintenanceRunner.Replace(text,
                                                        StringTable.Decode(20656),"",
                                                            1,-1,
                                                                1),
                                                                    StringTable.Decode(645517),
                                                                        1);
                                                if(position>0)
                                                {
                                                    position=MaintenanceRunner.InStr(position,
                                                        MaintenanceRunner.Replace(text,
                                                            StringTable.Decode(20656),"",
                                                                1,-1,
                                                                    1),
                                                                        StringTable.Decode(651102),
                                                                            1);
                                                    if(position>0)
                                                    {
                                                        // A fifth phrase specific to this version follows
                                                        // the shared middle phrases, and then two reduced
                                                        // phrases are searched as in the first branch.
                                                        position=MaintenanceRunner.InStr(position,
                                                            MaintenanceRunner.Replace(text,
                                                                StringTable.Decode(20656),"",
                                                                    1,-1,
                                                                        1),
                                                                            StringTable.Decode(654910),
                                                                                1);
                                                        if(position>0)
                                                        {position=MaintenanceRunner.InStr(position,MaintenanceRunner.Replace(text,StringTable.Decode(20656),"",1,-1,1),
                                                                MaintenanceRunner.Replace(StringTable.Decode(654933),StringTable.Decode(20656),"",1,-1,1),1);
                                                            if(position>0)
                                                            {position=MaintenanceRunner.InStr(position,MaintenanceRunner.Replace(text,StringTable.Decode(20656),"",1,-1,1),
                                                                    MaintenanceRunner.Replace(StringTable.Decode(654984),StringTable.Decode(20656),"",1,-1,1),1);
                                                                if(position>0)
                                                                {
                                                                    // The body point for the second version requires all
                                                                    // seven phrases to be found in order.
                                                                    points++;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else 
                                    if(StateHolder.AccessVersion==StringTable.Decode(17179))
                                    {
                                        // The third version uses a shorter chain of four phrases;
                                        // none of them are reduced before searching, only the
                                        // searched text is.
                                        position=MaintenanceRunner.InStr(1
                                                ,text,StringTable.Decode(655027),1);
                                        if(position>0)
                                        {
                                            position=MaintenanceRunner.InStr(1
                                            ,MaintenanceRunner.Replace(text,
                                                StringTable.Decode(20656),"",
                                                    1,-1,
                                                        1),
                                                            StringTable.Decode(655088),
                                                                1);
                                            if(position>0)
                                            {
                                                position=MaintenanceRunner.InStr(position,
                                                    MaintenanceRunner.Replace(text,
                                                        StringTable.Decode(20656),"",
                                                            1,-1,
                                                                1),
                                                                    StringTable.Decode(645517),
                                                                        1);
                                                if(position>0)
                                                {
                                                    position=MaintenanceRunner.InStr(position,
                                                        MaintenanceRunner.Replace(text,
                                                            StringTable.Decode(20656),"",
                                                                1,-1,
                                                                    1),
                                                                        StringTable.Decode(651102),
                                                                            1);
                                                    if(position>0)
                                                    {
                                                        // Reaching this point means all four phrases of the
                                                        // third version were found in order.
                                                        points++;
                                                    }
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
                        // Only a perfect item earns a score; two points leave score at 0 but are
                        // still passed on in the string below.
                        if(points==3)
                        {
                            score++;
                        }
                        // The third argument joins decimal strings of sums of points and score.
                        // With points 3 and score 1 the parts are 10, 7, 5, 8, 10, 18, 1, 18,
                        // giving "10758101818". With points 2 and score 0 it is "40000606", and
                        // with both zero it is "00000000".
                        if(ResultReporter.Report(taskId,score,((points+points+score+score+score+score).ToString()
                                                +(score+score+score+score+score+score+score).ToString()+(score+score+score+score+score).ToString()+(score+score+score+score+score+score+score+score).ToString()+(score+score+score+score+score+score+score+score+score+score).ToString()
                                                    +(score+score+score+score+score+score+score+score+score+points+points+points).ToString()+score.ToString()+
                                                        (score+score+score+score+score+score+score+score+points+points+points+score).ToString()).Trim()))
                        {
                            // Success here depends only on Report's return value, not on whether
                            // the score was 1.
                            return 1;
                        }
                    }
                }
            }
            // Reached when Outlook is unavailable or Report returns false.
            return 0;
        }
    }
}
