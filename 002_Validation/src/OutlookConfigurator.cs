using System;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Validation
{
    /// <summary>
    /// Holds the Outlook session the mailbox checks read: the application, its MAPI namespace and
    /// the folder and item a check is looking at. Run grades one entry of AppType 8.
    /// </summary>
    public static class OutlookConfigurator
    {
        public enum ConfigStatus { Pending }

        public static Outlook.Application Application2;
        public static Outlook.NameSpace NameSpace;
        public static Outlook.MAPIFolder CurrentFolder;
        public static Outlook.MailItem CurrentMailItem;
        public static Outlook.ContactItem CurrentContact;
        public static Outlook.DistListItem CurrentDistList;
        public static bool IsConfigured;
        public static ConfigStatus Status;

        /// <summary>
        /// Grades entry entryId with the InboxVerifier check it stands for (5000 + its case
        /// below). Outlook is attached to when it runs and no application is set yet, and the
        /// checks read the namespace of the application set. An id with no check returns 0.
        /// </summary>
        public static int Run(int entryId)
        {
            if (Application2 == null)
            {
                try
                {
                    Application2 = (Outlook.Application)System.Runtime.InteropServices.Marshal.GetActiveObject(StringTable.Decode(260539));
                }
                catch
                {
                }
            }
            if (Application2 != null)
            {
                InboxVerifier.ConnectOutlook();
            }
            try
            {
                switch (checked(entryId - 5000))
                {
                    case 0:
                        return InboxVerifier.EvaluateInboxMessages(5000);
                    case 1:
                        return InboxVerifier.EvaluateAttachedMessages(5001);
                    case 2:
                        return InboxVerifier.EvaluateDraftMessages(5002);
                    case 3:
                        return InboxVerifier.CheckContactDuplicatesWithFallback(5003);
                    case 4:
                        return InboxVerifier.CheckContactDuplicatesInBothFolders(5004);
                    case 5:
                        return InboxVerifier.CheckDistListDuplicates(5005);
                    case 6:
                        return InboxVerifier.CheckDistListPresence(5006);
                    case 7:
                        return InboxVerifier.VerifyReadReceiptMail(5007);
                    case 8:
                        return InboxVerifier.VerifyOutbox(5008);
                    case 9:
                        return InboxVerifier.ScoreOutbox(5009);
                    case 10:
                        return InboxVerifier.RunAudit(5010);
                    case 11:
                        return InboxVerifier.ValidateOutboxMails(5011);
                    case 12:
                        return InboxVerifier.ScoreOutboxThreeRecipients(5012);
                    case 13:
                        return InboxVerifier.ValidateOutbox(5013);
                    case 14:
                        return InboxVerifier.RunLastNameEmailCheck(5014);
                    case 15:
                        return InboxVerifier.RunLastNamePhoneCheck(5015);
                    case 16:
                        return InboxVerifier.RunEmailOnlyCheck(5016);
                    case 17:
                        return InboxVerifier.RunFaxPhoneCheck(5017);
                    case 18:
                        return InboxVerifier.CheckPrimaryMail(5018);
                    case 19:
                        return InboxVerifier.CheckAlternateMail(5019);
                }
            }
            catch
            {
            }
            return 0;
        }

        /// <summary>
        /// Quits Outlook and lets go of every object taken from it, so the next session attaches
        /// afresh.
        /// </summary>
        public static void Close()
        {
            try
            {
                if (Application2 != null)
                {
                    Application2.Quit();
                }
            }
            catch
            {
            }
            CurrentMailItem = null;
            CurrentContact = null;
            CurrentDistList = null;
            CurrentFolder = null;
            NameSpace = null;
            Application2 = null;
        }
    }
}
