/*
 * Grades a task by checking the single item in the Outlook outbox. A mail whose trimmed,
 * lower-cased subject matches a table string earns one point each for: having no attachments,
 * having one To recipient whose address and name both match expected fragments, having a body that
 * contains a phrase chosen by AccessVersion, and requesting a read receipt. Only the full four
 * points set score to 1. Passed and score are then folded into a detail string for
 * ResultReporter.Report. The method returns 0 if Outlook is unavailable.
 */
using System;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Validation
{
    internal partial class InboxVerifier
    {
        public static int VerifyReadReceiptMail(int taskId)
        {
            string text = "";
            int passed = 0;
            int score = 0;
            int toMatches = 0;
            int ccCount = 0;
            int bccCount = 0;

            if (OutlookConfigurator.Application2 == null)
            {
                return 0;
            }

            OutlookConfigurator.CurrentFolder = null;
            OutlookConfigurator.CurrentFolder = OutlookConfigurator.NameSpace.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderOutbox);
            // Any outbox count other than one fails at once, so the loop below only ever inspects
            // a single item.
            if (OutlookConfigurator.CurrentFolder.Items.Count != 1)
            {
                return 0;
            }

            for (int index = 1; index <= OutlookConfigurator.CurrentFolder.Items.Count; index++)
            {
                // A non-mail item makes the cast throw, and the empty catch swallows that or any
                // later error; points added before the failure stay counted.
                try
                {
                    OutlookConfigurator.CurrentMailItem = (Outlook.MailItem)OutlookConfigurator.CurrentFolder.Items[index];
                    Outlook.MailItem mail = OutlookConfigurator.CurrentMailItem;
                    // A subject mismatch skips the item, leaving passed at 0 and so score at 0.
                    if (mail.Subject.Trim().ToLower() != StringTable.Decode(313353).ToLower())
                    {
                        continue;
                    }

                    if (mail.Attachments.Count == 0)
                    {
                        passed++;
                    }

                    PrepareCurrentMail();
                    toMatches = 0;
                    ccCount = 0;
                    bccCount = 0;

                    // Two or more recipients of any type forfeit the recipient point. With exactly
                    // one, CC or BCC counts can only rise if that sole recipient is CC or BCC,
                    // which also leaves toMatches at 0.
                    if (mail.Recipients.Count == 1)
                    {
                        for (int recipientIndex = 1; recipientIndex <= mail.Recipients.Count; recipientIndex++)
                        {
                            Outlook.Recipient recipient = mail.Recipients[recipientIndex];
                            switch ((Outlook.OlMailRecipientType)recipient.Type)
                            {
                                case Outlook.OlMailRecipientType.olTo:
                                    // The same fragment is stripped from both the address and the
                                    // display name before each search, so matches are made on the
                                    // remaining text.
                                    text = MaintenanceRunner.Replace(recipient.Address, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
                                    if (MaintenanceRunner.InStr(1, text, StringTable.Decode(645517), 1) > 0)
                                    {
                                        toMatches++;
                                    }

                                    text = MaintenanceRunner.Replace(recipient.Name, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
                                    // The first alternative counts only under one specific
                                    // AccessVersion; the other two count under any version.
                                    bool nameMatches =
                                        (MaintenanceRunner.InStr(1, text, StringTable.Decode(525541), 1) > 0 && StateHolder.AccessVersion == StringTable.Decode(1986))
                                        || MaintenanceRunner.InStr(1, text, StringTable.Decode(654044), 1) > 0
                                        || MaintenanceRunner.InStr(1, text, StringTable.Decode(651505), 1) > 0;
                                    if (nameMatches)
                                    {
                                        toMatches++;
                                    }
                                    break;
                                case Outlook.OlMailRecipientType.olCC:
                                    ccCount++;
                                    break;
                                case Outlook.OlMailRecipientType.olBCC:
                                    bccCount++;
                                    break;
                            }
                        }

                        // toMatches reaches 2 only when the address check and the name check both
                        // hit for the one To recipient.
                        if (toMatches == 2 && ccCount == 0 && bccCount == 0)
                        {
                            passed++;
                        }
                    }

                    // Removing line breaks and non-breaking spaces lets the expected phrase match
                    // even when the body wraps it across lines.
                    text = MaintenanceRunner.Replace(MaintenanceRunner.Replace(mail.Body, Environment.NewLine, "", 1, -1, 1), "\u00A0", "", 1, -1, 1).Trim().ToLower();

                    // At most one branch runs; an AccessVersion matching none of the three earns
                    // no body point.
                    if (StateHolder.AccessVersion == StringTable.Decode(36425))
                    {
                        if (MaintenanceRunner.InStr(1, text.ToLower(), StringTable.Decode(653976).ToLower(), 1) > 0)
                        {
                            passed++;
                        }
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    {
                        if (MaintenanceRunner.InStr(1, text, StringTable.Decode(653947), 1) > 0)
                        {
                            passed++;
                        }
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        if (MaintenanceRunner.InStr(1, text, StringTable.Decode(654013), 1) > 0)
                        {
                            passed++;
                        }
                    }

                    if (mail.ReadReceiptRequested)
                    {
                        passed++;
                    }
                }
                catch
                {
                }
            }

            // For example, a mail with an attachment but otherwise correct gives passed = 3, so
            // score stays 0.
            if (passed == 4)
            {
                score++;
            }

            // With passed = 4 and score = 1 the parts are 26, 24, 11, 6, 5, 9, 5, 10, joined as
            // "262411659510". With passed = 3 and score = 0 the result is "1212300000".
            string[] details =
            {
                (score * 10 + passed * 4).ToString(),
                (score * 8 + passed * 4).ToString(),
                (passed + score * 7).ToString(),
                (score * 6).ToString(),
                (score * 5).ToString(),
                (score * 9).ToString(),
                (score * 5).ToString(),
                (score * 10).ToString()
            };

            // The return value reflects only whether reporting succeeded, not whether the task
            // passed. A score of 0 that is reported successfully still returns 1.
            if (ResultReporter.Report(taskId, score, string.Concat(details).Trim()))
            {
                return 1;
            }

            return 0;
        }
    }
}
