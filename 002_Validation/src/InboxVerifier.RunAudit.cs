/*
 * Scores one task step by checking the single mail waiting in the Outlook outbox and reporting the
 * result. RunAudit reads the outbox through the shared OutlookConfigurator state and picks one of
 * three rule sets by StateHolder.AccessVersion. Each rule set awards up to five points: no
 * attachments, the recipient layout, two address fragments, and an ordered chain of fragments in
 * the body. Only a full five sets the pass flag. The points and the flag are then packed into a
 * digit string and handed to ResultReporter.Report under questionId.
 */
using System;
using Microsoft.Office.Interop.Outlook;

namespace Validation
{

    /// <summary>
    /// Verifies the outgoing mail prepared in a task step
    /// </summary>

    partial class InboxVerifier
    {

        #region Public Methods

        /// <summary>
        /// Check the mail waiting in the outbox
        /// </summary>
        /// <param name="questionId">The id the result is reported under</param>
        /// <returns>1 --> Success, 0 --> Failure</returns>
        public static int RunAudit(int questionId)
        {

            string oemail = "";
            int i = 0;
            // Pass flag: set to 1 only when check reaches 5, and used as the multiplier for every
            // score digit.
            int s = 0;
            // Running point total across the rule checks; each check adds at most 1, so one mail
            // can reach 5 at most.
            int check = 0;
            // Holds each match position in the body search chain. Every positive value becomes the
            // start position of the next search, so the fragments must appear in order.
            int temp = 0;
            // Collects the cleaned To addresses for the fragment checks that follow the recipient
            // loop.
            string toAddresses = "";
            // Counts fragment hits in To addresses. It is reset per mail, together with the CC and
            // BCC counts.
            int toMatches = 0;
            int bccCount = 0;
            int ccCount = 0;

            // Without a running Outlook instance the method returns 0 and never reports, so no
            // score string is sent at all.
            if (OutlookConfigurator.Application2 != null)
            {
                // Clears any folder left in the shared state by an earlier call before the outbox
                // is loaded.
                OutlookConfigurator.CurrentFolder = null;

                //Get the outbox folder
                OutlookConfigurator.CurrentFolder = OutlookConfigurator.NameSpace.GetDefaultFolder(OlDefaultFolders.olFolderOutbox);

                // Check if there is only 1 item in the outbox
                if (OutlookConfigurator.CurrentFolder.Items.Count != 1) return 0;

                // From here on the outbox holds exactly one item, so each version loop below runs
                // once and check reflects that single mail.
                check = 0;

                // Only one branch runs, chosen by AccessVersion. If none matches, check stays 0
                // and a zero score is still reported.
                if (StateHolder.AccessVersion == StringTable.Decode(36425))
                {
                    ///////  Check for the Outbox Item //////
                    for (i = 1; i <= OutlookConfigurator.CurrentFolder.Items.Count; i++)
                    {
                        // The empty catch swallows any failure, such as an item that is not a
                        // MailItem or a null subject or body. Points added before the failure are
                        // kept.
                        try
                        {
                            // Outlook collections are 1-based, hence the loop starting at 1. The
                            // cast throws for non-mail items, which the catch absorbs.
                            OutlookConfigurator.CurrentMailItem = (MailItem)(OutlookConfigurator.CurrentFolder.Items[i]);
                            // The subject is trimmed and lowercased before comparison, so case and
                            // surrounding spaces in the subject do not matter.
                            if (OutlookConfigurator.CurrentMailItem.Subject.Trim().ToLower() == StringTable.Decode(655145).ToLower())
                            {
                                //Check for the no attachement
                                if (OutlookConfigurator.CurrentMailItem.Attachments.Count == 0) check++;
                                // Called after the attachment point and before the recipients are
                                // read, so it acts on the mail already stored in the shared state.
                                PrepareCurrentMail();
                                // Zeroes the recipient counters so the point below depends only on
                                // this mail.
                                toMatches = 0; ccCount = 0; bccCount = 0;
                                // The recipient point and every To address collection happen only
                                // when there are exactly two recipients. With any other count,
                                // toAddresses stays empty and the two fragment points below cannot
                                // be earned.
                                if (OutlookConfigurator.CurrentMailItem.Recipients.Count == 2)
                                {
                                    for (int j = 1; j <= OutlookConfigurator.CurrentMailItem.Recipients.Count; j++)
                                    {
                                        // Recipient types are compared as ints against the
                                        // OlMailRecipientType values. Originator and other types
                                        // fall through to default and are ignored.
                                        switch (OutlookConfigurator.CurrentMailItem.Recipients[j].Type)
                                        {
                                            case (int)OlMailRecipientType.olTo:
                                                // Each To address has one decoded substring removed,
                                                // then is trimmed and lowercased before the fragment
                                                // tests.
                                                oemail = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[j].Address, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
                                                // toAddresses collects every To address text and is never
                                                // reset between items. The later fragment checks
                                                // look at that collected text.
                                                toAddresses += oemail;
                                                if (MaintenanceRunner.InStr(1, oemail, StringTable.Decode(178644), 1) > 0) toMatches++;
                                                // This recomputes the same cleaned address as above,
                                                // so toAddresses receives each To address twice and
                                                // the second fragment is tested on identical text.
                                                oemail = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[j].Address, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
                                                toAddresses += oemail;
                                                if (MaintenanceRunner.InStr(1, oemail, StringTable.Decode(651102), 1) > 0) toMatches++;
                                                break;
                                            case (int)OlMailRecipientType.olCC:
                                                ccCount++;
                                                break;
                                            case (int)OlMailRecipientType.olBCC:
                                                bccCount++;
                                                break;
                                            default:
                                                break;
                                        }

                                    }
                                    // Each To address can raise toMatches once per fragment it
                                    // contains. The point is given only for two matches with no CC
                                    // or BCC recipients.
                                    if (toMatches == 2 && ccCount == 0 && bccCount == 0) check++;
                                }
                                // These two points are independent of toMatches. A single To
                                // address that contains both fragments earns both points here.
                                if (MaintenanceRunner.InStr(1, toAddresses, StringTable.Decode(178644), 1) > 0) check++;
                                if (MaintenanceRunner.InStr(1, toAddresses, StringTable.Decode(651102), 1) > 0) check++;

                                // Get the message body text
                                oemail = MaintenanceRunner.Replace(MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Body, System.Environment.NewLine, "", 1, -1, 1), ((char)(160)).ToString(), "", 1, -1, 1).Trim().ToLower();
                                // The body must first contain the opening fragment anywhere,
                                // searched from position 1.
                                temp = MaintenanceRunner.InStr(1, oemail.ToLower(), StringTable.Decode(655180).ToLower(), 1);
                                if (temp > 0)
                                {
                                    // The remaining searches run on the body with a further
                                    // decoded substring removed. The first of them restarts at
                                    // position 1 rather than after the opening match.
                                    temp = MaintenanceRunner.InStr(1, MaintenanceRunner.Replace(oemail, StringTable.Decode(20656), "", 1, -1, 1), StringTable.Decode(654506), 1);
                                    if (temp > 0)
                                    {
                                        // Starting at the previous match position means this
                                        // fragment must occur at or after the earlier one. For
                                        // example, a first match at 40 makes this search begin at
                                        // 40.
                                        temp = MaintenanceRunner.InStr(temp, MaintenanceRunner.Replace(oemail, StringTable.Decode(20656), "", 1, -1, 1), StringTable.Decode(645517), 1);
                                        if (temp > 0)
                                        {
                                            temp = MaintenanceRunner.InStr(temp, MaintenanceRunner.Replace(oemail, StringTable.Decode(20656), "", 1, -1, 1), StringTable.Decode(651102), 1);
                                            if (temp > 0)
                                            {
                                                temp = MaintenanceRunner.InStr(temp, MaintenanceRunner.Replace(oemail, StringTable.Decode(20656), "", 1, -1, 1), StringTable.Decode(655249), 1);
                                                if (temp > 0)
                                                {
                                                    // These last two searches run on the body without
                                                    // the extra removal, while still starting from the
                                                    // position found in the stripped text.
                                                    temp = MaintenanceRunner.InStr(temp, oemail, StringTable.Decode(655272), 1);
                                                    if (temp > 0)
                                                    {
                                                        temp = MaintenanceRunner.InStr(temp, oemail, StringTable.Decode(655345), 1);
                                                        // The whole chain of seven fragments yields a single
                                                        // point. A missing or out-of-order fragment anywhere
                                                        // yields none.
                                                        if (temp > 0) check++;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                        }
                        catch { }
                    }

                }

                else if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    ///////  Check for the Outbox Item //////
                    for (i = 1; i <= OutlookConfigurator.CurrentFolder.Items.Count; i++)
                    {

                        try
                        {
                            OutlookConfigurator.CurrentMailItem = (MailItem)(OutlookConfigurator.CurrentFolder.Items[i]);
                            // The rule set for the second version differs from the first only in
                            // the subject text and the body fragments. The attachment and
                            // recipient rules are identical.
                            if (OutlookConfigurator.CurrentMailItem.Subject.Trim().ToLower() == StringTable.Decode(654340).ToLower())
                            {
                                //Check for the no attachement
                                if (OutlookConfigurator.CurrentMailItem.Attachments.Count == 0) check++;
                                PrepareCurrentMail();
                                toMatches = 0; ccCount = 0; bccCount = 0;
                                if (OutlookConfigurator.CurrentMailItem.Recipients.Count == 2)
                                {
                                    for (int j = 1; j <= OutlookConfigurator.CurrentMailItem.Recipients.Count; j++)
                                    {
                                        switch (OutlookConfigurator.CurrentMailItem.Recipients[j].Type)
                                        {
                                            case (int)OlMailRecipientType.olTo:
                                                oemail = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[j].Address, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
                                                toAddresses += oemail;
                                                if (MaintenanceRunner.InStr(1, oemail, StringTable.Decode(178644), 1) > 0) toMatches++;
                                                oemail = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[j].Address, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
                                                toAddresses += oemail;
                                                if (MaintenanceRunner.InStr(1, oemail, StringTable.Decode(651102), 1) > 0) toMatches++;
                                                break;
                                            case (int)OlMailRecipientType.olCC:
                                                ccCount++;
                                                break;
                                            case (int)OlMailRecipientType.olBCC:
                                                bccCount++;
                                                break;
                                            default:
                                                break;
                                        }

                                    }
                                    if (toMatches == 2 && ccCount == 0 && bccCount == 0) check++;
                                }
                                if (MaintenanceRunner.InStr(1, toAddresses, StringTable.Decode(178644), 1) > 0) check++;
                                if (MaintenanceRunner.InStr(1, toAddresses, StringTable.Decode(651102), 1) > 0) check++;

                                // Get the message body text
                                oemail = MaintenanceRunner.Replace(MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Body, System.Environment.NewLine, "", 1, -1, 1), ((char)(160)).ToString(), "", 1, -1, 1).Trim().ToLower();

                                // Two alternative openings are accepted: the second is searched
                                // only when the first is absent, as signalled by a result of 0.
                                temp = MaintenanceRunner.InStr(1, oemail, StringTable.Decode(654459), 1);
                                if (temp == 0) temp = MaintenanceRunner.InStr(1, oemail, StringTable.Decode(655470), 1);
                                if (temp > 0)
                                {
                                    temp = MaintenanceRunner.InStr(1, MaintenanceRunner.Replace(oemail, StringTable.Decode(20656), "", 1, -1, 1), StringTable.Decode(654506), 1);
                                    if (temp > 0)
                                    {
                                        temp = MaintenanceRunner.InStr(temp, MaintenanceRunner.Replace(oemail, StringTable.Decode(20656), "", 1, -1, 1), StringTable.Decode(645517), 1);
                                        if (temp > 0)
                                        {
                                            temp = MaintenanceRunner.InStr(temp, MaintenanceRunner.Replace(oemail, StringTable.Decode(20656), "", 1, -1, 1), StringTable.Decode(651102), 1);
                                            if (temp > 0)
                                            {
                                                temp = MaintenanceRunner.InStr(temp, MaintenanceRunner.Replace(oemail, StringTable.Decode(20656), "", 1, -1, 1), StringTable.Decode(654549), 1);
                                                if (temp > 0)
                                                {
                                                    temp = MaintenanceRunner.InStr(temp, oemail, StringTable.Decode(654588), 1);
                                                    if (temp > 0)
                                                    {
                                                        temp = MaintenanceRunner.InStr(temp, oemail, StringTable.Decode(654707), 1);
                                                        if (temp > 0) check++;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                        }
                        catch { }
                    }
                }

                else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                {
                    ///////  Check for the Outbox Item //////
                    for (i = 1; i <= OutlookConfigurator.CurrentFolder.Items.Count; i++)
                    {

                        try
                        {
                            OutlookConfigurator.CurrentMailItem = (MailItem)(OutlookConfigurator.CurrentFolder.Items[i]);
                            // Unlike the other branches, the decoded subject is compared without
                            // lowering it, so it can only match when the decoded text is already
                            // lowercase.
                            if (OutlookConfigurator.CurrentMailItem.Subject.Trim().ToLower() == StringTable.Decode(654424))
                            {
                                //Check for the no attachement
                                if (OutlookConfigurator.CurrentMailItem.Attachments.Count == 0) check++;
                                PrepareCurrentMail();
                                toMatches = 0; ccCount = 0; bccCount = 0;
                                if (OutlookConfigurator.CurrentMailItem.Recipients.Count == 2)
                                {
                                    for (int j = 1; j <= OutlookConfigurator.CurrentMailItem.Recipients.Count; j++)
                                    {
                                        switch (OutlookConfigurator.CurrentMailItem.Recipients[j].Type)
                                        {
                                            case (int)OlMailRecipientType.olTo:
                                                oemail = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[j].Address, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
                                                toAddresses += oemail;
                                                if (MaintenanceRunner.InStr(1, oemail, StringTable.Decode(178644), 1) > 0) toMatches++;
                                                oemail = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[j].Address, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
                                                toAddresses += oemail;
                                                if (MaintenanceRunner.InStr(1, oemail, StringTable.Decode(651102), 1) > 0) toMatches++;
                                                break;
                                            case (int)OlMailRecipientType.olCC:
                                                ccCount++;
                                                break;
                                            case (int)OlMailRecipientType.olBCC:
                                                bccCount++;
                                                break;
                                            default:
                                                break;
                                        }

                                    }
                                    if (toMatches == 2 && ccCount == 0 && bccCount == 0) check++;
                                }
                                if (MaintenanceRunner.InStr(1, toAddresses, StringTable.Decode(178644), 1) > 0) check++;
                                if (MaintenanceRunner.InStr(1, toAddresses, StringTable.Decode(651102), 1) > 0) check++;

                                // Get the message body text
                                oemail = MaintenanceRunner.Replace(MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Body, System.Environment.NewLine, "", 1, -1, 1), ((char)(160)).ToString(), "", 1, -1, 1).Trim().ToLower();
                                // This version's body chain is shorter, with an opening and then
                                // three ordered fragments, but it still earns only one point.
                                temp = MaintenanceRunner.InStr(1, oemail, StringTable.Decode(655027), 1);
                                if (temp > 0)
                                {
                                    // The first fragment of the chain is searched in the stripped
                                    // body from position 1, and each later search starts at the
                                    // previous match.
                                    temp = MaintenanceRunner.InStr(1, MaintenanceRunner.Replace(oemail, StringTable.Decode(20656), "", 1, -1, 1), StringTable.Decode(655088), 1);
                                    if (temp > 0)
                                    {
                                        temp = MaintenanceRunner.InStr(temp, MaintenanceRunner.Replace(oemail, StringTable.Decode(20656), "", 1, -1, 1), StringTable.Decode(645517), 1);
                                        if (temp > 0)
                                        {
                                            temp = MaintenanceRunner.InStr(temp, MaintenanceRunner.Replace(oemail, StringTable.Decode(20656), "", 1, -1, 1), StringTable.Decode(651102), 1);
                                            if (temp > 0) check++;
                                        }
                                    }

                                }
                            }
                        }
                        catch { }
                    }
                }

                // All five points are required. For example, a mail with one attachment that meets
                // every other rule scores check = 4 and s = 0.
                if (check == 5) s = 1;
                // Eight numeric parts are concatenated with no separator into the reported score
                // string.
                string[] scores = new string[8];
                // The first two parts mix s and check, so partial progress shows even when s is 0.
                // For example, check = 3 with s = 0 gives "6" and "9".
                scores[0] = (10 * s + 2 * check).ToString();
                // With check = 5 and s = 1, the eight parts are 20, 17, 9, 9, 6, 8, 1 and 4,
                // giving "2017996814". With check = 0 the string is "00000000".
                scores[1] = (2 * s + 3 * check).ToString();
                scores[2] = (9 * s).ToString();
                scores[3] = (9 * s).ToString();
                scores[4] = (6 * s).ToString();
                scores[5] = (8 * s).ToString();
                scores[6] = s.ToString();
                scores[7] = (4 * s).ToString();
                // Returns 1 only when Report returns true. The return value reflects the reporting
                // call, not whether the mail passed, so a failing mail that reports successfully
                // still returns 1.
                return (ResultReporter.Report(questionId, s, string.Concat(scores).Trim()) ? 1 : 0);
            }
            else
            {
                // No Outlook application is available: nothing is checked or reported.
                return 0;
            }
        }

        #endregion

    }
}
