/*
 * Scores a user's Outlook mailbox for three tasks: a single inbox message, a single inbox message
 * with one attachment, and a message saved in Drafts. Each method fetches a default folder through
 * OutlookConfigurator, casts each item to a MailItem, and counts the checks that item passes:
 * attachments, a lone To recipient, body text and importance. A full score sets passed to 1, and
 * an eight-part code string is built from passed (and checks, in two methods) and handed to
 * ResultReporter.Report. The methods share OutlookConfigurator.CurrentFolder and CurrentMailItem,
 * and each overwrites them, so after a call they hold the last folder and item examined.
 */
using System;
using System.Linq;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Validation
{
    partial class InboxVerifier
    {
        /// <summary>
        /// Returns 1 only when Outlook is available, the inbox holds exactly one item, and
        /// ResultReporter.Report accepts the result. Every other path returns 0. The expected
        /// subject and body text depend on StateHolder.AccessVersion.
        /// </summary>
        public static int EvaluateInboxMessages(int taskId)
        {
            string text = "";
            int itemIndex = 0;
            int recipientIndex = 0;
            // checks counts the criteria passed, up to four here. passed becomes 1 only at a full
            // score, so every code part below is a multiple of 0 or 1.
            int checks = 0;
            int passed = 0;
            int toMatches = 0;
            int ccCount = 0;
            int bccCount = 0;
            // Without an Outlook application object nothing is read or reported, and the method
            // falls through to return 0.
            if (OutlookConfigurator.Application2 != null)
            {
                // Clearing the field first means a failing GetDefaultFolder leaves null rather
                // than the folder from an earlier call.
                OutlookConfigurator.CurrentFolder = null;
                OutlookConfigurator.CurrentFolder = OutlookConfigurator.NameSpace.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);

                // The inbox must hold exactly one item. With zero or several items the method
                // returns 0 before anything is reported.
                if (OutlookConfigurator.CurrentFolder.Items.Count != 1) { return 0; }

                checks = 0;
                // Each branch compares AccessVersion with a different decoded value. If none
                // matches, no item is examined, checks stays 0, and a failing result is still
                // reported.
                if (StateHolder.AccessVersion == StringTable.Decode(36425))
                {
                    // Outlook collections are 1-based, so the index runs from 1 to Count
                    // inclusive.
                    for (itemIndex = 1; itemIndex <= OutlookConfigurator.CurrentFolder.Items.Count; itemIndex++)
                    {
                        try
                        {
                            // An item that is not a MailItem makes the cast throw. The empty catch
                            // then skips the item, and any checks already counted for it are kept.
                            OutlookConfigurator.CurrentMailItem = (Outlook.MailItem)OutlookConfigurator.CurrentFolder.Items[itemIndex];
                            // The subject is trimmed and lowercased, and so is the decoded
                            // expected subject, so the match ignores case and outer spaces. Other
                            // subjects add nothing.
                            if (OutlookConfigurator.CurrentMailItem.Subject.ToString().Trim().ToLower() == StringTable.Decode(653591).ToLower())
                            {
                                // First check: the message must have no attachments.
                                if (OutlookConfigurator.CurrentMailItem.Attachments.Count == 0) { checks++; }

                                // This is called after the attachment check and before the
                                // recipients are read.
                                PrepareCurrentMail();
                                toMatches = 0;
                                ccCount = 0;
                                bccCount = 0;
                                // Second check: there must be exactly one recipient in total. With
                                // any other count, this check is skipped entirely.
                                if (OutlookConfigurator.CurrentMailItem.Recipients.Count == 1)
                                {
                                    for (recipientIndex = 1; recipientIndex <= OutlookConfigurator.CurrentMailItem.Recipients.Count; recipientIndex++)
                                    {
                                        // Recipient Type 1, 2 and 3 are To, CC and BCC in
                                        // Outlook's OlMailRecipientType. Other values are ignored.
                                        switch (OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Type)
                                        {
                                            case 1:
                                                // The address has one decoded substring removed,
                                                // then is trimmed and lowercased before it is
                                                // searched.
                                                text = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Address, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
                                                // A positive InStr result is taken as a match for
                                                // the expected address fragment.
                                                if (MaintenanceRunner.InStr(1, text, StringTable.Decode(652972), 1) > 0) { toMatches++; }
                                                break;
                                            case 2: ccCount++; break;
                                            case 3: bccCount++; break;
                                        }
                                    }
                                    // The recipient check passes only if the single recipient is a
                                    // matching To and there are no CC or BCC entries.
                                    if (toMatches == 1 && ccCount == 0 && bccCount == 0) { checks++; }
                                }

                                // The body has line breaks and non-breaking spaces (character 160)
                                // removed, then is trimmed and lowercased. This lets the expected
                                // phrase match across wrapped lines.
                                text = MaintenanceRunner.Replace((MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Body, Environment.NewLine, "", 1, -1, 1)), System.Convert.ToChar(160).ToString(), "", 1, -1, 1).Trim().ToLower();
                                // Third check: the body must contain the version-specific phrase.
                                if (MaintenanceRunner.InStr(1, text, StringTable.Decode(653610), 1) > 0) { checks++; }

                                // Fourth check: the message must be marked High importance.
                                if (OutlookConfigurator.CurrentMailItem.Importance == Outlook.OlImportance.olImportanceHigh) { checks++; }
                            }
                        }
                        catch { }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    // Same four checks as the first branch, with a different expected subject and
                    // body phrase.
                    for (itemIndex = 1; itemIndex <= OutlookConfigurator.CurrentFolder.Items.Count; itemIndex++)
                    {
                        try
                        {
                            OutlookConfigurator.CurrentMailItem = (Outlook.MailItem)OutlookConfigurator.CurrentFolder.Items[itemIndex];
                            if (OutlookConfigurator.CurrentMailItem.Subject.ToString().Trim().ToLower() == StringTable.Decode(653639).ToLower())
                            {
                                if (OutlookConfigurator.CurrentMailItem.Attachments.Count == 0) { checks++; }

                                PrepareCurrentMail();
                                toMatches = 0;
                                ccCount = 0;
                                bccCount = 0;
                                if (OutlookConfigurator.CurrentMailItem.Recipients.Count == 1)
                                {
                                    for (recipientIndex = 1; recipientIndex <= OutlookConfigurator.CurrentMailItem.Recipients.Count; recipientIndex++)
                                    {
                                        switch (OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Type)
                                        {
                                            case 1:
                                                text = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Address, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
                                                if (MaintenanceRunner.InStr(1, text, StringTable.Decode(652972), 1) > 0) { toMatches++; }
                                                break;
                                            case 2: ccCount++; break;
                                            case 3: bccCount++; break;
                                        }
                                    }
                                    if (toMatches == 1 && ccCount == 0 && bccCount == 0) { checks++; }
                                }

                                text = MaintenanceRunner.Replace((MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Body, Environment.NewLine, "", 1, -1, 1)), System.Convert.ToChar(160).ToString(), "", 1, -1, 1).Trim().ToLower();
                                if (MaintenanceRunner.InStr(1, text, StringTable.Decode(653660), 1) > 0) { checks++; }

                                if (OutlookConfigurator.CurrentMailItem.Importance == Outlook.OlImportance.olImportanceHigh) { checks++; }
                            }
                        }
                        catch { }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                {
                    // Same four checks again, with this version's own subject and body phrase.
                    for (itemIndex = 1; itemIndex <= OutlookConfigurator.CurrentFolder.Items.Count; itemIndex++)
                    {
                        try
                        {
                            OutlookConfigurator.CurrentMailItem = (Outlook.MailItem)OutlookConfigurator.CurrentFolder.Items[itemIndex];
                            if (OutlookConfigurator.CurrentMailItem.Subject.ToString().Trim().ToLower() == StringTable.Decode(653701).ToLower())
                            {
                                if (OutlookConfigurator.CurrentMailItem.Attachments.Count == 0) { checks++; }

                                PrepareCurrentMail();
                                toMatches = 0;
                                ccCount = 0;
                                bccCount = 0;
                                if (OutlookConfigurator.CurrentMailItem.Recipients.Count == 1)
                                {
                                    for (recipientIndex = 1; recipientIndex <= OutlookConfigurator.CurrentMailItem.Recipients.Count; recipientIndex++)
                                    {
                                        switch (OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Type)
                                        {
                                            case 1:
                                                text = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Address, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
                                                if (MaintenanceRunner.InStr(1, text, StringTable.Decode(652972), 1) > 0) { toMatches++; }
                                                break;
                                            case 2: ccCount++; break;
                                            case 3: bccCount++; break;
                                        }
                                    }
                                    if (toMatches == 1 && ccCount == 0 && bccCount == 0) { checks++; }
                                }

                                text = MaintenanceRunner.Replace((MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Body, Environment.NewLine, "", 1, -1, 1)), System.Convert.ToChar(160).ToString(), "", 1, -1, 1).Trim().ToLower();
                                if (MaintenanceRunner.InStr(1, text, StringTable.Decode(653724), 1) > 0) { checks++; }

                                if (OutlookConfigurator.CurrentMailItem.Importance == Outlook.OlImportance.olImportanceHigh) { checks++; }
                            }
                        }
                        catch { }
                    }
                }

                // Only a score of all four checks counts as a pass, so passed is 0 or 1.
                if (checks == 4) { passed++; }

                // Each part is a fixed multiple of passed. For example, passed = 1 gives 2, 10, 1,
                // 8, 10, 1, 7, 8, which concatenate to "2101810178". passed = 0 gives eight zeros.
                string[] parts = new string[8];
                parts[0] = (passed + passed).ToString();
                parts[1] = (passed + passed + passed + passed + passed + passed + passed + passed + passed + passed).ToString();
                parts[2] = passed.ToString();
                parts[3] = (passed + passed + passed + passed + passed + passed + passed + passed).ToString();
                parts[4] = (passed + passed + passed + passed + passed + passed + passed + passed + passed + passed).ToString();
                parts[5] = passed.ToString();
                parts[6] = (passed + passed + passed + passed + passed + passed + passed).ToString();
                parts[7] = (passed + passed + passed + passed + passed + passed + passed + passed).ToString();
                // The result is 1 only when Report returns true. It is reported whether or not the
                // task passed.
                if (ResultReporter.Report(taskId, passed, string.Concat(parts).Trim())) { return 1; }
            }

            return 0;
        }

        /// <summary>
        /// Checks the single inbox message for one attachment. It returns 1 only when
        /// ResultReporter.Report accepts the result, and no AccessVersion branching applies.
        /// </summary>
        public static int EvaluateAttachedMessages(int taskId)
        {
            string text = "";
            int itemIndex = 0;
            int recipientIndex = 0;
            int checks = 0;
            int passed = 0;
            int toMatches = 0;
            int ccCount = 0;
            int bccCount = 0;
            if (OutlookConfigurator.Application2 != null)
            {
                OutlookConfigurator.CurrentFolder = null;
                OutlookConfigurator.CurrentFolder = OutlookConfigurator.NameSpace.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);

                // As with the plain inbox task, any item count other than one returns 0
                // unreported.
                if (OutlookConfigurator.CurrentFolder.Items.Count != 1) { return 0; }

                checks = 0;
                // checks is not reset per item. The one-item guard above means only one message
                // contributes.
                for (itemIndex = 1; itemIndex <= OutlookConfigurator.CurrentFolder.Items.Count; itemIndex++)
                {
                    try
                    {
                        OutlookConfigurator.CurrentMailItem = (Outlook.MailItem)OutlookConfigurator.CurrentFolder.Items[itemIndex];
                        // Either of two subject forms is accepted. The first is trimmed and
                        // compared case-insensitively, and the second compares the lowercased raw
                        // subject with the decoded value as stored.
                        if (OutlookConfigurator.CurrentMailItem.Subject.Trim().ToLower() == StringTable.Decode(28612).ToLower()
                            || OutlookConfigurator.CurrentMailItem.Subject.ToLower().Equals(StringTable.Decode(653761)))
                        {
                            // The three attachment checks run only when there is exactly one
                            // attachment, so no attachments or several lose all three.
                            if (OutlookConfigurator.CurrentMailItem.Attachments.Count == 1)
                            {
                                checks++;
                                // The attachment's file name, lowercased, must equal the decoded
                                // name exactly.
                                if (OutlookConfigurator.CurrentMailItem.Attachments[1].FileName.ToString().ToLower() == StringTable.Decode(523364)) { checks++; }
                                // The attachment must be stored by value (a copied file), not as a
                                // reference or embedded item.
                                if (OutlookConfigurator.CurrentMailItem.Attachments[1].Type == Outlook.OlAttachmentType.olByValue) { checks++; }
                            }

                            PrepareCurrentMail();
                            toMatches = 0;
                            ccCount = 0;
                            bccCount = 0;
                            // The recipient rule is the same as in the inbox task: exactly one
                            // recipient, a matching To, and no CC or BCC.
                            if (OutlookConfigurator.CurrentMailItem.Recipients.Count == 1)
                            {
                                for (recipientIndex = 1; recipientIndex <= OutlookConfigurator.CurrentMailItem.Recipients.Count; recipientIndex++)
                                {
                                    switch (OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Type)
                                    {
                                        case 1:
                                            text = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Address, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
                                            if (MaintenanceRunner.InStr(1, text, StringTable.Decode(652972), 1) > 0) { toMatches++; }
                                            break;
                                        case 2: ccCount++; break;
                                        case 3: bccCount++; break;
                                    }
                                }
                                if (toMatches == 1 && ccCount == 0 && bccCount == 0) { checks++; }
                            }
                            // A matching subject alone earns this check, whatever the attachment
                            // and recipient results. A full score is therefore 3 attachment, plus
                            // 1 recipient, plus 1 subject, which equals 5.
                            checks++;
                        }
                    }
                    catch {}
                }

                // Only all five checks pass the task.
                if (checks == 5) { passed++; }

                // The first two parts also depend on checks. For a pass (checks 5, passed 1) the
                // parts are 25, 21, 5, 1, 4, 6, 2, 2, which concatenate to "2521514622".
                string[] parts = new string[8];
                parts[0] = (checks + checks + checks + checks + passed + passed + passed + passed + passed).ToString();
                parts[1] = (passed + passed + checks + checks + checks + passed + passed + passed + passed).ToString();
                parts[2] = (passed + passed + passed + passed + passed).ToString();
                parts[3] = passed.ToString();
                parts[4] = (passed + passed + passed + passed).ToString();
                parts[5] = (passed + passed + passed + passed + passed + passed).ToString();
                parts[6] = (passed + passed).ToString();
                parts[7] = (passed + passed).ToString();
                // The method returns 1 only if Report accepts, and the result is reported even
                // when the task failed.
                if (ResultReporter.Report(taskId, passed, string.Concat(parts).Trim())) { return 1; }
            }

            return 0;
        }

        /// <summary>
        /// Looks in the Drafts folder for a saved message with the expected subject and scores up
        /// to three checks. It returns 1 only when ResultReporter.Report accepts the result.
        /// </summary>
        public static int EvaluateDraftMessages(int taskId)
        {
            string text = "";
            int itemIndex = 0;
            int recipientIndex = 0;
            int checks = 0;
            int passed = 0;
            int toMatches = 0;
            int ccCount = 0;
            int bccCount = 0;
            if (OutlookConfigurator.Application2 != null)
            {
                OutlookConfigurator.CurrentFolder = null;
                // No item-count guard applies here. An empty Drafts folder leaves checks at 0, and
                // a failing result is still reported.
                OutlookConfigurator.CurrentFolder = OutlookConfigurator.NameSpace.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderDrafts);
                // checks is reset for each draft that matches the subject, and the scan stops once
                // one draft scores all three checks.
                checks = 0;
                // Several drafts may exist. The loop ends after the last item or as soon as a
                // matching draft reaches three checks.
                for (itemIndex = 1; itemIndex <= OutlookConfigurator.CurrentFolder.Items.Count && checks != 3; itemIndex++)
                {
                    try
                    {
                        OutlookConfigurator.CurrentMailItem = (Outlook.MailItem)OutlookConfigurator.CurrentFolder.Items[itemIndex];
                        // Two subject forms are accepted, as in the attachment task. Non-matching
                        // drafts leave checks unchanged.
                        if (OutlookConfigurator.CurrentMailItem.Subject.Trim().ToLower() == StringTable.Decode(653770).ToLower()
                            || OutlookConfigurator.CurrentMailItem.Subject.ToLower().Equals(StringTable.Decode(652886)))
                        {
                            // Resetting checks here means the final score belongs to the last
                            // matching draft scanned. For example, a matching draft scoring 2
                            // after no full scorer leaves checks at 2 and passed at 0.
                            checks = 0;
                            if (OutlookConfigurator.CurrentMailItem.Attachments.Count == 0) { checks++; }

                            PrepareCurrentMail();
                            toMatches = 0;
                            ccCount = 0;
                            bccCount = 0;
                            if (OutlookConfigurator.CurrentMailItem.Recipients.Count == 1)
                            {
                                for (recipientIndex = 1; recipientIndex <= OutlookConfigurator.CurrentMailItem.Recipients.Count; recipientIndex++)
                                {
                                    switch (OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Type)
                                    {
                                        case 1:
                                            // The address is trimmed and lowercased first and only
                                            // then has the decoded substring removed, which is the
                                            // reverse of the order used in the inbox methods.
                                            text = OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Address.Trim().ToLower();
                                            text = text.Replace(StringTable.Decode(32127), "");
                                            // Here the search uses string.Contains with its own
                                            // decoded fragment, instead of InStr.
                                            if (text.Contains(StringTable.Decode(652897))) { toMatches++; }
                                            break;
                                        case 2: ccCount++; break;
                                        case 3: bccCount++; break;
                                    }
                                }
                                if (toMatches == 1 && ccCount == 0 && bccCount == 0) { checks++; }
                            }

                            // Line breaks are removed before trimming and lowercasing, and
                            // non-breaking spaces are removed on the next line. Together these
                            // normalise wrapped body text.
                            text = OutlookConfigurator.CurrentMailItem.Body.Replace(Environment.NewLine, "").Trim().ToLower();
                            text = text.Replace(System.Convert.ToChar(160).ToString(), "");
                            // The && binds tighter than the ||. The first phrase passes for any
                            // version, and the second phrase passes only when AccessVersion equals
                            // the decoded value.
                            if (text.Contains(StringTable.Decode(646554)) || (StateHolder.AccessVersion == StringTable.Decode(17179)) && (text.Contains(StringTable.Decode(646577)))) { checks++; }
                        }
                    }
                    catch { }
                }

                // Only three checks from the same matching draft count as a pass.
                if (checks == 3) { passed++; }

                // For a pass (checks 3, passed 1) the parts are 14, 17, 19, 3, 8, 5, 7, 3, which
                // concatenate to "14171938573". The first three parts also vary with checks when
                // the task fails.
                string[] parts = new string[8];
                parts[0] = (passed + passed + passed + passed + passed + passed + passed + passed + checks + checks).ToString();
                parts[1] = (passed + passed + passed + passed + passed + passed + passed + passed + checks + checks + checks).ToString();
                parts[2] = (checks + checks + checks + checks + passed + passed + passed + passed + passed + passed + passed).ToString();
                parts[3] = (passed + passed + passed).ToString();
                parts[4] = (passed + passed + passed + passed + passed + passed + passed + passed).ToString();
                parts[5] = (passed + passed + passed + passed + passed).ToString();
                parts[6] = (passed + passed + passed + passed + passed + passed + passed).ToString();
                parts[7] = (passed + passed + passed).ToString();
                // As in the other methods, the method returns 1 only if Report accepts, and 0
                // otherwise or when Outlook is unavailable.
                if (ResultReporter.Report(taskId, passed, string.Concat(parts).Trim())) { return 1; }
            }

            return 0;
        }
    }
}
