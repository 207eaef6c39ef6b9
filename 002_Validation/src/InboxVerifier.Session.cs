namespace Validation
{
    internal partial class InboxVerifier
    {
        /// <summary>
        /// Opens the MAPI namespace of the attached Outlook into OutlookConfigurator.NameSpace, so
        /// that the default folders can be fetched from it.
        /// </summary>
        public static void ConnectOutlook()
        {
            OutlookConfigurator.NameSpace = OutlookConfigurator.Application2.GetNamespace(StringTable.Decode(260578));
        }

        /// <summary>
        /// Resolves the recipients of the mail being graded, so that each one's Address holds the
        /// address it was sent to before the recipient checks read it.
        /// </summary>
        public static void PrepareCurrentMail()
        {
            if (OutlookConfigurator.CurrentMailItem != null)
            {
                OutlookConfigurator.CurrentMailItem.Recipients.ResolveAll();
            }
        }
    }
}
