/*
 * Grades two Outlook exercises by inspecting the single item in the default Outbox folder. Each
 * check casts that item to a mail item and awards points for a matching subject with no
 * attachments, a required recipient pattern and expected body text. It then turns the total into a
 * pass flag and a digit string passed to ResultReporter.Report. Both methods overwrite the shared
 * OutlookConfigurator.CurrentFolder and CurrentMailItem fields, so code reading them afterwards
 * sees the Outbox and the last mail examined. Some expected values depend on
 * StateHolder.AccessVersion, and every comparison string comes from StringTable.Decode.
 */
using System;
using Microsoft.Office.Interop.Outlook;


namespace Validation
{
    internal partial class InboxVerifier
    {
        /// <summary>
        /// Scores up to three points and returns 1 only when ResultReporter.Report succeeds. It
        /// returns 0 without reporting when Application2 is null or the Outbox does not hold
        /// exactly one item. A failed grade is still reported, with passed at zero.
        /// </summary>
        public static int CheckPrimaryMail(int questionId)
        {
            string text = "";
            int itemIndex = 0;
            int recipientIndex = 0;
            int score = 0;
            int passed = 0;
            int toCount = 0;
            int ccCount = 0;
            int bccCount = 0;
            bool calcSuccess;

            if (OutlookConfigurator.Application2 != null)
            { 
                OutlookConfigurator.CurrentFolder = null;
                OutlookConfigurator.CurrentFolder = OutlookConfigurator.NameSpace.GetDefaultFolder(OlDefaultFolders.olFolderOutbox);

                // This exit happens before Report is called, so an empty Outbox or one holding
                // several items produces no result at all.
                if (OutlookConfigurator.CurrentFolder.Items.Count != 1) { return 0; }
                score = 0;
                // Outlook item collections are 1-based, hence the inclusive loop starting at 1;
                // with the count already fixed at one, the body runs once.
                for (itemIndex = 1; itemIndex <= OutlookConfigurator.CurrentFolder.Items.Count; itemIndex++)  
                {
                    // Any exception from the cast or a property read, such as a non-mail item or a
                    // null Subject hitting Trim, is swallowed, and score keeps whatever it reached
                    // before the throw.
                    try
                    {      
                        OutlookConfigurator.CurrentMailItem = (MailItem)OutlookConfigurator.CurrentFolder.Items[itemIndex];
                        // The trimmed, lowercased subject must equal the decoded value exactly; on
                        // a mismatch the item earns nothing and score stays 0.
                        if (OutlookConfigurator.CurrentMailItem.Subject.Trim().ToLower() == StringTable.Decode(313353).ToLower())
                        {
                            if (OutlookConfigurator.CurrentMailItem.Attachments.Count == 0) 
                            {
                                score++;
                            }
                            PrepareCurrentMail();
                            toCount = 0;
                            ccCount = 0;
                            bccCount = 0;

                            // Exactly two recipients are required; with any other count this point
                            // is skipped, but the body can still score.
                            if (OutlookConfigurator.CurrentMailItem.Recipients.Count == 2)
                            {
                                recipientIndex = 1;
                                while (recipientIndex <= OutlookConfigurator.CurrentMailItem.Recipients.Count)
                                {
                                    switch (OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Type)
                                    {
                                        case (int)OlMailRecipientType.olTo:
                                            // A To recipient can add up to two: one if its
                                            // normalized address contains the expected text, one
                                            // if its name contains any of three alternatives. The
                                            // else-if chain keeps the name from counting twice. A
                                            // hit is any InStr result above zero.
                                            text = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Address, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
                                            if (MaintenanceRunner.InStr(1, text, StringTable.Decode(645517), 1) > 0) { toCount++; }

                                            text = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Name, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
                                            if (MaintenanceRunner.InStr(1, text, StringTable.Decode(525541), 1) > 0) { toCount++; }
                                            else if (MaintenanceRunner.InStr(1, text, StringTable.Decode(653781), 1) > 0) { toCount++; }
                                            else if (MaintenanceRunner.InStr(1, text, StringTable.Decode(653824), 1) > 0) { toCount++; }
                                            break;
                                        case (int)OlMailRecipientType.olCC:
                                            // A CC recipient likewise adds at most two: one for
                                            // the address and one for a name matching either of
                                            // two alternatives.
                                            text = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Address, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
                                            if (MaintenanceRunner.InStr(1, text, StringTable.Decode(653867), 1) > 0) { ccCount++; }

                                            text = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Name, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
                                            if (MaintenanceRunner.InStr(1, text, StringTable.Decode(653914), 1) > 0) { ccCount++; }
                                            else if (MaintenanceRunner.InStr(1, text, StringTable.Decode(441051), 1) > 0) { ccCount++; }
                                            break;
                                        case (int)OlMailRecipientType.olBCC:
                                            // Any BCC recipient makes bccCount nonzero, which
                                            // fails the recipient point below.
                                            bccCount++;
                                            break;                                            
                                    }
                                    recipientIndex++;
                                }

                                // Example: one To recipient matching on address and name gives
                                // toCount 2, and one CC recipient matching both gives ccCount 2,
                                // so the point is earned. Two To recipients leave ccCount at 0 and
                                // fail.
                                if ((toCount == 2) && (ccCount == 2) && (bccCount == 0)) { score++; }
                            }

                            // Line breaks and non-breaking spaces (char 160) are removed before
                            // trimming and lowercasing, so matching does not depend on how the
                            // body is wrapped.
                            text = MaintenanceRunner.Replace(MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Body, System.Environment.NewLine, "", 1, -1, 1), Convert.ToChar(160).ToString(), "", 1, -1, 1).Trim().ToLower();  
                            // The first phrase scores regardless of version. Only when it is
                            // absent are the two alternates tried, each scoring only if
                            // AccessVersion equals its paired decoded value.
                            if (text.ToLower().Contains(StringTable.Decode(653947))) 
                            {
                                score++;
                            }
                            else
                            {
                                if (text.ToLower().Contains(StringTable.Decode(653976)))
                                {
                                    if (StateHolder.AccessVersion == StringTable.Decode(36425)) { score++; }
                                }                                
                                if (text.ToLower().Contains(StringTable.Decode(654013)))
                                {
                                    if (StateHolder.AccessVersion == StringTable.Decode(17179)) { score++; }
                                }
                            }                           
                        }

                    }
                    catch { }
                }
                // All three points are needed, so passed is only ever 0 or 1.
                if (score == 3) { passed++; };

                // The question id and the pass flag become Report's first two arguments.
                int LocLeft = questionId;
                int LocTop = passed;


                // Each term is a fixed multiple of passed and score, rendered in decimal and
                // concatenated; Trim has no effect on the digits. Example: passed 1, score 3 gives
                // 10,10,21,8,8,6,5,6, which is "10102188656". Passed 0, score 2 gives "42800000".
                string myWidth = String.Concat(
                (passed + passed + passed + passed + score + score).ToString()
                , (passed + passed + passed + passed + passed + passed + passed + score).ToString()
                , (passed + passed + passed + passed + passed + passed + passed + passed + passed + score + score + score + score).ToString()
                , (passed + passed + passed + passed + passed + passed + passed + passed).ToString()
                , (passed + passed + passed + passed + passed + passed + passed + passed).ToString()
                , (passed + passed + passed + passed + passed + passed).ToString()
                , (passed + passed + passed + passed + passed).ToString()
                , (passed + passed + passed + passed + passed + passed).ToString()
                ).Trim();

                // The return value reflects whether reporting succeeded, not the grade: a failed
                // check that reports successfully still returns 1.
                calcSuccess = ResultReporter.Report(LocLeft, LocTop, myWidth);
                if (calcSuccess) 
                {
                    return 1;
                }
                return 0;
            }
            return 0;

        }



        /// <summary>
        /// Follows the same flow as CheckPrimaryMail but needs three recipients, all of type To,
        /// and scores up to six points. A pass requires all six.
        /// </summary>
        public static int CheckAlternateMail(int questionId)
        {            
            string text = "";
            int itemIndex = 0;
            int recipientIndex = 0;
            int score = 0;
            int passed = 0;
            string addresses = "";
            int toMatches = 0;
            int ccCount = 0;
            int bccCount = 0;
            bool calcSuccess;

            if (OutlookConfigurator.Application2 != null)
            {
                OutlookConfigurator.CurrentFolder = null;
                OutlookConfigurator.CurrentFolder = OutlookConfigurator.NameSpace.GetDefaultFolder(OlDefaultFolders.olFolderOutbox);

                // As in the other check, anything but exactly one Outbox item returns 0 without
                // reporting.
                if (OutlookConfigurator.CurrentFolder.Items.Count != 1) { return 0; }
                score = 0;
                for (itemIndex = 1; itemIndex <= OutlookConfigurator.CurrentFolder.Items.Count; itemIndex++)
                {
                    try
                    {
                        OutlookConfigurator.CurrentMailItem = (MailItem)OutlookConfigurator.CurrentFolder.Items[itemIndex];
                        if (OutlookConfigurator.CurrentMailItem.Subject.Trim().ToLower() == StringTable.Decode(313353).ToLower())
                        {
                            if (OutlookConfigurator.CurrentMailItem.Attachments.Count == 0) 
                            {
                                score++;
                            }
                            PrepareCurrentMail();
                            // Reset per item. addresses accumulates the normalized To addresses
                            // for the three address checks that follow the loop.
                            addresses = "";
                            toMatches = 0;                            
                            ccCount = 0;
                            bccCount = 0;

                            // Only with exactly three recipients is addresses built; otherwise it
                            // stays empty, so the three address points below are lost as well.
                            if (OutlookConfigurator.CurrentMailItem.Recipients.Count == 3)
                            {
                                recipientIndex = 1;
                                while (recipientIndex <= OutlookConfigurator.CurrentMailItem.Recipients.Count)
                                {
                                    switch (OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Type)
                                    {
                                        case (int)OlMailRecipientType.olTo:
                                            // Every To recipient is tested against all three
                                            // expected addresses and all three name patterns, and
                                            // its address is appended three times. With three
                                            // correct recipients each pattern hits once, giving
                                            // toMatches 6.
                                            text = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Address, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
                                            addresses += text;
                                            if (MaintenanceRunner.InStr(1, text, StringTable.Decode(645517), 1) > 0) { toMatches++; }

                                            text = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Name, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
                                            // The first name alternative counts only under one
                                            // specific AccessVersion; when it does not count, the
                                            // fallback alternative is tested instead.
                                            if (MaintenanceRunner.InStr(1, text, StringTable.Decode(525541), 1) > 0 && StateHolder.AccessVersion == StringTable.Decode(1986)) { toMatches++; }
                                            else if (MaintenanceRunner.InStr(1, text, StringTable.Decode(654044), 1) > 0) { toMatches++; }

                                            text = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Address, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
                                            addresses += text;
                                            if (MaintenanceRunner.InStr(1, text, StringTable.Decode(317816), 1) > 0) { toMatches++; }

                                            text = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Name, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
                                            if (MaintenanceRunner.InStr(1, text, StringTable.Decode(654085), 1) > 0 && StateHolder.AccessVersion == StringTable.Decode(1986)) { toMatches++; }
                                            else if (MaintenanceRunner.InStr(1, text, StringTable.Decode(651301), 1) > 0) { toMatches++; }

                                            text = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Address, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
                                            addresses += text;
                                            if (MaintenanceRunner.InStr(1, text, StringTable.Decode(653867), 1) > 0) { toMatches++; }

                                            text = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Name, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
                                            if (MaintenanceRunner.InStr(1, text, StringTable.Decode(653914), 1) > 0 && StateHolder.AccessVersion == StringTable.Decode(1986)) { toMatches++; }
                                            else if (MaintenanceRunner.InStr(1, text, StringTable.Decode(654128), 1) > 0) { toMatches++; }
                                            break;
                                        case (int)OlMailRecipientType.olCC:
                                            ccCount++;
                                            break;
                                        case (int)OlMailRecipientType.olBCC:
                                            bccCount ++;                                            
                                            break;
                                    }
                                    recipientIndex++;
                                }
                                // This point needs six matches and no CC or BCC recipient, even if
                                // the matches already reach six.
                                if (toMatches == 6 && ccCount == 0 && bccCount == 0) { score++; }
                            }

                            // Each expected address found anywhere in addresses earns one point,
                            // whichever recipient carried it.
                            if (MaintenanceRunner.InStr(1, addresses, StringTable.Decode(645517), 1) > 0) { score++; }
                            if (MaintenanceRunner.InStr(1, addresses, StringTable.Decode(317816), 1) > 0) { score++; }
                            if (MaintenanceRunner.InStr(1, addresses, StringTable.Decode(653867), 1) > 0) { score++; }

                            // Uses the same body normalization as CheckPrimaryMail: newlines and
                            // char 160 removed, then trimmed and lowercased.
                            text = MaintenanceRunner.Replace(MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Body, System.Environment.NewLine, "", 1, -1, 1), Convert.ToChar(160).ToString(), "", 1, -1, 1).Trim().ToLower();

                            // Only one body phrase is checked, chosen by AccessVersion. A version
                            // matching none of the three decoded values earns no body point, which
                            // caps score at five and fails the check.
                            if (StateHolder.AccessVersion == StringTable.Decode(36425))
                            {
                                if (MaintenanceRunner.InStr(1, text.ToLower(), StringTable.Decode(653976).ToLower(), 1) > 0) { score++; }
                            }
                            else if (StateHolder.AccessVersion == StringTable.Decode(1986))
                            {
                                if (MaintenanceRunner.InStr(1, text, StringTable.Decode(653947), 1) > 0) { score++; }
                            }
                            else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                            {
                                if (MaintenanceRunner.InStr(1, text, StringTable.Decode(654013), 1) > 0) { score++; }
                            }
                        }

                    }
                    catch { }
                }
                // Only a full six sets passed to 1.
                if (score == 6) { passed++; };

                int LocLeft = questionId;
                int LocTop = passed;


                // Example: passed 1, score 6 gives 8,3,8,25,8,33,10,2, which is "83825833102".
                // Passed 0, score 5 gives "000200200".
                String myWidth = String.Concat(
                            (passed + passed + passed + passed + passed + passed + passed + passed).ToString()
                            , (passed + passed + passed).ToString()
                            , (passed + passed + passed + passed + passed + passed + passed + passed).ToString()
                            , (passed + score + score + score + score).ToString()
                            , (passed + passed + passed + passed + passed + passed + passed + passed).ToString()
                            , (score + score + score + score + passed + passed + passed + passed + passed + passed + passed + passed + passed).ToString()
                            , (passed + passed + passed + passed + passed + passed + passed + passed + passed + passed).ToString()
                            , (passed + passed).ToString()
                        ).Trim();

                // As in CheckPrimaryMail, 1 means Report succeeded, not that the check passed.
                calcSuccess = ResultReporter.Report(LocLeft, LocTop, myWidth);
                if (calcSuccess)
                {
                    return 1;
                }
                return 0;
            }
            return 0;

        }
    }
}
