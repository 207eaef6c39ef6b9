namespace Validation
{
    /// <summary>
    /// The browser's history as the web client keeps it: the pages visited, with what each showed
    /// and was sent, and the files downloaded.
    /// </summary>
    public class BrowserHistory
    {
        public Page[] Pages = new Page[0];
        public Page[] Downloads = new Page[0];

        /// <summary>One page visited or file downloaded. A value the history leaves out reads as "".</summary>
        public class Page
        {
            public string Title = "";
            public string Address = "";
            public string Category = "";
            public string Action = "";
            public string Status = "";
            public string Value = "";
            public string Content = "";
        }
    }
}
