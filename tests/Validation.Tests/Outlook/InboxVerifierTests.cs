using Microsoft.Office.Interop.Outlook;
using Xunit;

namespace Validation.Tests
{
    // Each test fills an Outlook stand-in, runs an entry through OutlookConfigurator.Run and reads
    // what was recorded on the entry being graded.
    public class InboxVerifierTests
    {
        private static NameSpace NewOutlook()
        {
            ApplicationClass app = new ApplicationClass();
            OutlookConfigurator.Application2 = app;
            StateHolder.ResultIndex = 0;
            StateHolder.AccessVersion = StringTable.Decode(1986);
            return app.GetNamespace(StringTable.Decode(260578));
        }

        private static DynamicBinder.Answer Run(int entryId, int returned)
        {
            DynamicBinder.Entries = new[] { new DynamicBinder.Answer { Id = entryId } };
            Assert.Equal(returned, OutlookConfigurator.Run(entryId));
            return DynamicBinder.Entries[0];
        }

        private static void AssertRecorded(DynamicBinder.Answer entry, int score, string result)
        {
            Assert.True(entry.IsCompleted);
            Assert.Equal(score, entry.Score);
            Assert.Equal(result, entry.Result);
        }

        [Fact]
        public void OutboxMailWithReadReceipt()
        {
            NameSpace session = NewOutlook();
            MailItem mail = (MailItem)session.GetDefaultFolder(OlDefaultFolders.olFolderOutbox).Items.Add();
            mail.Subject = " " + StringTable.Decode(313353) + " ";
            mail.Body = StringTable.Decode(653947) + "\r\n" + StringTable.Decode(1);
            mail.Recipients.Add(StringTable.Decode(525541)).Address = StringTable.Decode(645517);
            mail.ReadReceiptRequested = true;
            AssertRecorded(Run(5007, 1), 1, "262411659510");

            // Without the read receipt three of the four points remain and the mail fails.
            mail.ReadReceiptRequested = false;
            AssertRecorded(Run(5007, 1), 0, "1212300000");
        }

        [Fact]
        public void OutboxMailCountsOnlyOneWaitingMail()
        {
            NameSpace session = NewOutlook();
            session.GetDefaultFolder(OlDefaultFolders.olFolderOutbox).Items.Add();
            session.GetDefaultFolder(OlDefaultFolders.olFolderOutbox).Items.Add();
            DynamicBinder.Answer entry = Run(5007, 0);
            Assert.False(entry.IsCompleted);

            // No Outlook attached: nothing is graded.
            OutlookConfigurator.Application2 = null;
            entry = Run(5007, 0);
            Assert.False(entry.IsCompleted);
        }

        [Fact]
        public void InboxMailWithAttachmentByValue()
        {
            NameSpace session = NewOutlook();
            MailItem mail = (MailItem)session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Items.Add();
            mail.Subject = StringTable.Decode(28612);
            mail.Recipients.Add(StringTable.Decode(652972));
            Attachment attachment = mail.Attachments.Add(System.IO.Path.Combine("docs", StringTable.Decode(523364)));
            AssertRecorded(Run(5001, 1), 1, "2521514622");

            // An attachment linked by reference loses a point.
            attachment.Type = OlAttachmentType.olByReference;
            AssertRecorded(Run(5001, 1), 0, "1612000000");
        }

        [Fact]
        public void DraftsScoredOneByOne()
        {
            NameSpace session = NewOutlook();
            MAPIFolder drafts = session.GetDefaultFolder(OlDefaultFolders.olFolderDrafts);
            MailItem first = (MailItem)drafts.Items.Add();
            MailItem second = (MailItem)drafts.Items.Add();
            foreach (MailItem draft in new[] { first, second })
            {
                draft.Subject = StringTable.Decode(653770);
                draft.Body = StringTable.Decode(646554);
                draft.Recipients.Add(StringTable.Decode(652897));
            }
            // Two correct drafts pass.
            AssertRecorded(Run(5002, 1), 1, "14171938573");

            // Two drafts each partly right (two points, then one) do not add up to a pass.
            first.Body = "";
            second.Body = "";
            second.Attachments.Add(StringTable.Decode(1));
            AssertRecorded(Run(5002, 1), 0, "23400000");
        }

        [Fact]
        public void OutboxBodyAfterRemovedText()
        {
            NameSpace session = NewOutlook();
            MailItem mail = (MailItem)session.GetDefaultFolder(OlDefaultFolders.olFolderOutbox).Items.Add();
            mail.Subject = StringTable.Decode(656221);
            mail.Attachments.Add(StringTable.Decode(656270));
            mail.Recipients.Add(StringTable.Decode(653914)).Address = StringTable.Decode(653867);
            // The body starts with the text the search removes, so the full and the reduced body
            // have different offsets.
            string removed = StringTable.Decode(20656);
            mail.Body = removed + removed + removed + StringTable.Decode(656311) + StringTable.Decode(654506) + StringTable.Decode(317816)
                + StringTable.Decode(651102) + StringTable.Decode(656360) + StringTable.Decode(656399) + StringTable.Decode(656496);
            AssertRecorded(Run(5013, 1), 1, "1081056565");

            // A phrase ahead of the two before it is out of order.
            mail.Body = StringTable.Decode(656311) + StringTable.Decode(654506) + StringTable.Decode(317816) + removed + removed + removed
                + StringTable.Decode(656399) + StringTable.Decode(651102) + StringTable.Decode(656360) + StringTable.Decode(656496);
            AssertRecorded(Run(5013, 1), 0, "60000000");
        }

        [Fact]
        public void ContactEnteredOnce()
        {
            NameSpace session = NewOutlook();
            MAPIFolder contacts = session.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
            ContactItem contact = (ContactItem)contacts.Items.Add();
            contact.LastName = StringTable.Decode(661134);
            contact.FirstName = StringTable.Decode(661176);
            contact.Email1Address = StringTable.Decode(661198);
            // A distribution list among the contacts is passed over.
            ((DistListItem)contacts.Items.Add(OlItemType.olDistributionListItem)).DLName = StringTable.Decode(661134);
            AssertRecorded(Run(5016, 1), 1, "139184945");

            ContactItem twice = (ContactItem)contacts.Items.Add();
            twice.LastName = contact.LastName;
            twice.FirstName = contact.FirstName;
            twice.Email1Address = contact.Email1Address;
            AssertRecorded(Run(5016, 1), 0, "80000000");
        }

        [Fact]
        public void DistributionListDeleted()
        {
            NameSpace session = NewOutlook();
            MAPIFolder deleted = session.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems);
            ((DistListItem)deleted.Items.Add(OlItemType.olDistributionListItem)).DLName = StringTable.Decode(272380);
            AssertRecorded(Run(5005, 1), 1, "86855811");

            // The list still in the contacts folder: no result is recorded.
            MAPIFolder contacts = session.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
            ((DistListItem)contacts.Items.Add(OlItemType.olDistributionListItem)).DLName = StringTable.Decode(272380);
            Assert.False(Run(5005, 0).IsCompleted);
        }
    }
}
