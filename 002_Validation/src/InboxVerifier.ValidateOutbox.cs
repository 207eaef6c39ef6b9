/*
 * Grades one task by inspecting the Outlook Outbox through the shared OutlookConfigurator state,
 * which the method overwrites as it goes: CurrentFolder is pointed at the Outbox and
 * CurrentMailItem at the single queued message. StateHolder.AccessVersion picks one of three rule
 * sets. Each rule set awards up to three points: one for the subject plus attachment, one for the
 * recipient list, and one for keywords found in order in the body. The score becomes 1 only when
 * all three points are earned. It is passed with a derived digit string to ResultReporter.Report,
 * whose outcome decides the return value.
 */
namespace Validation
{
using System;
using Microsoft.Office.Interop.Outlook;


internal partial class InboxVerifier
{
    #region Functions
    /// <summary>
    /// Returns 1 only when the Outlook application is present, the Outbox holds exactly one item
    /// and ResultReporter.Report returns true; all other paths return 0. The return value reflects
    /// the report call, not the grade, so a reported score of 0 still returns 1.
    /// </summary>
    public static int ValidateOutbox(int questionId)
    {
        // d holds normalized text and is reused, first for recipient addresses and names and then
        // for the message body.
        string d = "";
        int e = 0;
        int k = 0;
        // q counts points earned for the single message, from 0 to 3; s is the final score and
        // only ever becomes 0 or 1.
        int q = 0;
        int s = 0;
        // v carries the position of the last keyword hit, so each body search can start from it.
        int v = 0;
        int toMatches = 0;
        int ccCount = 0;
        int bccCount = 0;
        
        // With no Outlook application every check is skipped and the method falls through to
        // return 0 without reporting anything.
        if (OutlookConfigurator.Application2 != null)
        {
            // CurrentFolder is shared state; it is cleared and then set to the default Outbox of
            // NameSpace, replacing whatever folder an earlier check left there.
            OutlookConfigurator.CurrentFolder = null;
            OutlookConfigurator.CurrentFolder = OutlookConfigurator.NameSpace.GetDefaultFolder(OlDefaultFolders.olFolderOutbox) ;

            // An Outbox that is empty or holds more than one item ends the check with 0 and no
            // report, so the loop below runs exactly once.
            if (OutlookConfigurator.CurrentFolder.Items.Count != 1)
            {
                return 0;
            }

            q = 0;

            // Outlook collections are indexed from 1, so e runs from 1 to Count inclusive.
            for (e = 1; e <= OutlookConfigurator.CurrentFolder.Items.Count; e++)
            {
                // Any exception inside is swallowed by the empty catch, for example a failed cast
                // for an item that is not a MailItem or a null Subject hitting Trim, so q keeps
                // whatever points were counted before the failure.
                try
                {
                    // The item is stored in the shared CurrentMailItem, which every check below
                    // reads.
                    OutlookConfigurator.CurrentMailItem = (Microsoft.Office.Interop.Outlook.MailItem)OutlookConfigurator.CurrentFolder.Items[e] ;

                    // Expected subject, attachment name, recipient texts and body keywords all
                    // depend on AccessVersion; if it equals none of the three decoded values, no
                    // branch runs and q stays 0.
                    if (StateHolder.AccessVersion == StringTable.Decode(1986)) {
                        // The subject is trimmed and lowercased and compared with the lowercased
                        // expected text, so case and surrounding spaces don't matter; a mismatch
                        // skips the attachment, recipient and body checks and leaves q at 0.
                        if (OutlookConfigurator.CurrentMailItem.Subject.Trim().ToLower() == StringTable.Decode(656221).ToLower() ) {
                            if (OutlookConfigurator.CurrentMailItem.Attachments.Count == 1) {
                                // The file name uses C# string equality, which is exact and
                                // case-sensitive, and is only tried when there is exactly one
                                // attachment.
                                if (OutlookConfigurator.CurrentMailItem.Attachments[1].FileName == StringTable.Decode(656270)) {
                                    q++ ;
                                }
                            }

                            // This is called even when the attachment check fails, so the
                            // recipients are resolved whenever the subject matches.
                            PrepareCurrentMail();

                            // The counters are reset here so that each branch starts its recipient
                            // check from zero.
                            toMatches = 0;
                            ccCount = 0;
                            bccCount = 0;
                            // Only a single recipient is accepted. That one recipient's address
                            // and name must both contain the expected text to reach toMatches == 2, so a
                            // match on only one of them scores nothing here.
                            if (OutlookConfigurator.CurrentMailItem.Recipients.Count == 1) {
                                for (k = 1; k <= OutlookConfigurator.CurrentMailItem.Recipients.Count; k++) {
                                    switch (OutlookConfigurator.CurrentMailItem.Recipients[k].Type) {
                                        case (int) OlMailRecipientType.olTo:
                                            // The address and then the name of a To recipient are
                                            // each cleaned by removing the
                                            // StringTable.Decode(32127) text, then trimmed and
                                            // lowercased, and searched for their expected text;
                                            // each hit adds one to toMatches.
                                            d = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[k].Address, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
                                            if (MaintenanceRunner.InStr(1, d, StringTable.Decode(653867), 1) > 0) {
                                                toMatches = toMatches + 1;
                                            }
                                            d = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[k].Name, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
                                            if (MaintenanceRunner.InStr(1, d, StringTable.Decode(653914), 1) > 0) {
                                                toMatches = toMatches + 1;
                                            }
                                        break;
                                        // A lone recipient of type CC or BCC lands here and leaves
                                        // toMatches at 0, so the recipient point is withheld.
                                        case (int) OlMailRecipientType.olCC:
                                            ccCount = ccCount + 1;
                                        break;
                                        case (int) OlMailRecipientType.olBCC:
                                            bccCount = bccCount + 1;
                                        break;
                                        default:
                                        break;
                                    }
                                }

                                // The recipient point needs the To address and name to match and
                                // no CC or BCC. With Recipients.Count fixed at 1, toMatches == 2 is enough
                                // to meet the whole rule.
                                if (toMatches == 2 && ccCount == 0 && bccCount == 0) {
                                    q++ ;
                                }
                            }
                            
                            // 本文判定
                            d = MaintenanceRunner.Replace(MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Body, Environment.NewLine, "", 1, -1, 1), Convert.ToChar(  160).ToString(), "", 1, -1, 1).Trim().ToLower();
                            // d was built from Body by removing Environment.NewLine sequences and
                            // character 160, the no-break space, then trimming and lowercasing, so
                            // line breaks inside a phrase don't block a match. Each later search
                            // passes the previous result as its start argument. Only the first,
                            // sixth and seventh keywords also have the Decode(20656) text stripped
                            // from the needle; the rest are searched as decoded.
                            v = MaintenanceRunner.InStr(1, MaintenanceRunner.Replace(d, StringTable.Decode(20656), "", 1, -1, 1), MaintenanceRunner.Replace(StringTable.Decode(656311), StringTable.Decode(20656), "", 1, -1, 1), 1);
                            if (v > 0 ) {
                                // Any result that is not above 0 stops the chain, and the body
                                // point is then not earned.
                                v = MaintenanceRunner.InStr(v, MaintenanceRunner.Replace(d, StringTable.Decode(20656), "", 1, -1, 1), StringTable.Decode(654506), 1);
                                if (v > 0 ) {
                                    v = MaintenanceRunner.InStr(v, MaintenanceRunner.Replace(d, StringTable.Decode(20656), "", 1, -1, 1), StringTable.Decode(317816), 1);
                                    if (v > 0 ) {
                                        v = MaintenanceRunner.InStr(v, MaintenanceRunner.Replace(d, StringTable.Decode(20656), "", 1, -1, 1), StringTable.Decode(651102), 1);
                                        if (v > 0 ) {
                                            v = MaintenanceRunner.InStr(v, MaintenanceRunner.Replace(d, StringTable.Decode(20656), "", 1, -1, 1), StringTable.Decode(656360), 1);
                                            if (v > 0 ) {
                                                // All keywords are searched in d after the
                                                // StringTable.Decode(20656) text has been removed
                                                // from it.
                                                v = MaintenanceRunner.InStr(v, MaintenanceRunner.Replace(d, StringTable.Decode(20656), "", 1, -1, 1), MaintenanceRunner.Replace(StringTable.Decode(656399), StringTable.Decode(20656), "", 1, -1, 1), 1);
                                                if (v > 0 ) {
                                                    v = MaintenanceRunner.InStr(v, MaintenanceRunner.Replace(d, StringTable.Decode(20656), "", 1, -1, 1), MaintenanceRunner.Replace(StringTable.Decode(656496), StringTable.Decode(20656), "", 1, -1, 1), 1);
                                                    if (v > 0 ) {
                                                        // The body point is the third one; together with the
                                                        // subject-and-attachment and recipient points it
                                                        // lets q reach 3.
                                                        q++ ;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    } else if (StateHolder.AccessVersion == StringTable.Decode(36425)) {
                        if (OutlookConfigurator.CurrentMailItem.Subject.Trim().ToLower() == StringTable.Decode(656529).ToLower()) {
                            if (OutlookConfigurator.CurrentMailItem.Attachments.Count == 1) {
                                if (OutlookConfigurator.CurrentMailItem.Attachments[1].FileName == StringTable.Decode(656576)) {
                                    q++ ;
                                }
                            }

                            PrepareCurrentMail();

                            toMatches = 0;
                            ccCount = 0;
                            bccCount = 0;
                            if (OutlookConfigurator.CurrentMailItem.Recipients.Count == 1) {
                                for (k = 1; k <= OutlookConfigurator.CurrentMailItem.Recipients.Count; k++) {
                                    switch (OutlookConfigurator.CurrentMailItem.Recipients[k].Type) {
                                        case (int) OlMailRecipientType.olTo:
                                            d = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[k].Address, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
                                            if (MaintenanceRunner.InStr(1, d, StringTable.Decode(653867), 1) > 0) {
                                                toMatches = toMatches + 1;
                                            }
                                            d = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[k].Name, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
                                            // The name text here is Decode(441051), the same one
                                            // the third variant uses.
                                            if (MaintenanceRunner.InStr(1, d, StringTable.Decode(441051), 1) > 0) {
                                                toMatches = toMatches + 1;
                                            }
                                        break;
                                        case (int) OlMailRecipientType.olCC:
                                            ccCount = ccCount + 1;
                                        break;
                                        case (int) OlMailRecipientType.olBCC:
                                            bccCount = bccCount + 1;
                                        break;
                                        default:
                                        break;
                                    }
                                }

                                if (toMatches == 2 && ccCount == 0 && bccCount == 0) {
                                    q++ ;
                                }
                            }

                            d = MaintenanceRunner.Replace(MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Body, Environment.NewLine, "", 1, -1, 1), Convert.ToChar(  160).ToString(), "", 1, -1, 1).Trim().ToLower();
                            // This variant's body check has six ordered keywords. All use d with
                            // the StringTable.Decode(20656) text removed.
                            v = MaintenanceRunner.InStr(1, MaintenanceRunner.Replace(d, StringTable.Decode(20656), "", 1, -1, 1), MaintenanceRunner.Replace(StringTable.Decode(656615), StringTable.Decode(20656), "", 1, -1, 1), 1);
                            if (v > 0 ) {
                                // The second, third and fourth keywords are shared with the first
                                // variant and, as there, are searched without stripping the
                                // Decode(20656) text.
                                v = MaintenanceRunner.InStr(v, MaintenanceRunner.Replace(d, StringTable.Decode(20656), "", 1, -1, 1), StringTable.Decode(654506), 1);
                                if (v > 0 ) {
                                    v = MaintenanceRunner.InStr(v, MaintenanceRunner.Replace(d, StringTable.Decode(20656), "", 1, -1, 1), StringTable.Decode(317816), 1);
                                    if (v > 0 ) {
                                        v = MaintenanceRunner.InStr(v, MaintenanceRunner.Replace(d, StringTable.Decode(20656), "", 1, -1, 1), StringTable.Decode(651102), 1);
                                        if (v > 0 ) {
                                            v = MaintenanceRunner.InStr(v, MaintenanceRunner.Replace(d, StringTable.Decode(20656), "", 1, -1, 1), MaintenanceRunner.Replace(StringTable.Decode(656664), StringTable.Decode(20656), "", 1, -1, 1), 1);
                                            if (v > 0 ) {
                                                v = MaintenanceRunner.InStr(v, MaintenanceRunner.Replace(d, StringTable.Decode(20656), "", 1, -1, 1), MaintenanceRunner.Replace(StringTable.Decode(656747), StringTable.Decode(20656), "", 1, -1, 1), 1);
                                                if (v > 0 ) {
                                                    q++ ;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    } else if (StateHolder.AccessVersion == StringTable.Decode(17179)) {
                        if (OutlookConfigurator.CurrentMailItem.Subject.Trim().ToLower() == StringTable.Decode(656756).ToLower() ) {
                            if (OutlookConfigurator.CurrentMailItem.Attachments.Count == 1) {
                                if (OutlookConfigurator.CurrentMailItem.Attachments[1].FileName == StringTable.Decode(656807)) {
                                    q++ ;
                                }
                            }

                            PrepareCurrentMail();

                            toMatches = 0;
                            ccCount = 0;
                            bccCount = 0;
                            if (OutlookConfigurator.CurrentMailItem.Recipients.Count == 1) {
                                for (k = 1; k <= OutlookConfigurator.CurrentMailItem.Recipients.Count; k++) {
                                    switch (OutlookConfigurator.CurrentMailItem.Recipients[k].Type) {
                                        case (int) OlMailRecipientType.olTo:
                                            d = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[k].Address, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
                                            if (MaintenanceRunner.InStr(1, d, StringTable.Decode(653867), 1) > 0) {
                                                toMatches = toMatches + 1;
                                            }
                                            d = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[k].Name, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
                                            if (MaintenanceRunner.InStr(1, d, StringTable.Decode(441051), 1) > 0) {
                                                toMatches = toMatches + 1;
                                            }
                                        break;
                                        case (int) OlMailRecipientType.olCC:
                                            ccCount = ccCount + 1;
                                        break;
                                        case (int) OlMailRecipientType.olBCC:
                                            bccCount = bccCount + 1;
                                        break;
                                        default:
                                        break;
                                    }
                                }

                                if (toMatches == 2 && ccCount == 0 && bccCount == 0) {
                                    q++ ;
                                }
                            }

                            d = MaintenanceRunner.Replace(MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Body, Environment.NewLine, "", 1, -1, 1), Convert.ToChar(  160).ToString(), "", 1, -1, 1).Trim().ToLower();
                            // The third variant checks only four ordered body keywords. All four
                            // are searched in the text after StringTable.Decode(20656) has been
                            // removed.
                            v = MaintenanceRunner.InStr(1, MaintenanceRunner.Replace(d, StringTable.Decode(20656), "", 1, -1, 1), MaintenanceRunner.Replace(StringTable.Decode(656830), StringTable.Decode(20656), "", 1, -1, 1), 1);
                            if (v > 0 ) {
                                // The second keyword here is Decode(655088) instead of the
                                // Decode(654506) used by the other variants; the last two keywords
                                // are shared with them.
                                v = MaintenanceRunner.InStr(v, MaintenanceRunner.Replace(d, StringTable.Decode(20656), "", 1, -1, 1), StringTable.Decode(655088), 1);
                                if (v > 0 ) {
                                    v = MaintenanceRunner.InStr(v, MaintenanceRunner.Replace(d, StringTable.Decode(20656), "", 1, -1, 1), StringTable.Decode(317816), 1);
                                    if (v > 0 ) {
                                        v = MaintenanceRunner.InStr(v, MaintenanceRunner.Replace(d, StringTable.Decode(20656), "", 1, -1, 1), StringTable.Decode(651102), 1);
                                        if (v > 0 ) {
                                            // Reaching here needs all four keywords found in
                                            // sequence.
                                            q++ ;
                                        }
                                    }
                                }
                            }
                        }
                    }
                } catch {
                }
            }

            // Partial credit counts for nothing: with q at 0, 1 or 2, s stays 0.
            if (q == 3) {
                s = s + 1 ;
            }

            // The third argument joins eight sums as decimal text: s + 3q, then 8s, 10s, 5s, 6s,
            // 5s, 6s and 5s. With q = 3 and s = 1 this gives 10, 8, 10, 5, 6, 5, 6, 5, which is
            // 1081056565. With q = 2 and s = 0 it gives 6 followed by seven zeros, 60000000. Trim
            // has nothing to remove from digits.
            if (ResultReporter.Report(questionId, s, ((s + q + q + q).ToString() + (s + s + s + s + s + s + s + s).ToString() + (s + s + s + s + s + s + s + s + s + s).ToString() + (s + s + s + s + s).ToString() + (s + s + s + s + s + s).ToString() + (s + s + s + s + s).ToString() + (s + s + s + s + s + s).ToString() + (s + s + s + s + s).ToString()).Trim())) {
                // 1 means the report call returned true; the grade itself travels in s.
                return 1;
            }
            
        }

        // Reached when the Outlook application is missing or Report returns false; the item-count
        // exit returns 0 earlier.
        return 0;
    }
    #endregion
}
}
