using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace Validation
{
    /// <summary>
    /// Client of the exam server. Every call posts an ELBERA.JSON_REQUEST to
    /// BaseUrl + service + "/" + handler and reads the XML the server answers. A failed connection
    /// throws (WebException); an empty or non-XML answer gives null.
    /// </summary>
    public class ExamWebClient
    {
        /// <summary>
        /// The server's address, from the program's settings (StateHolder.ServerUrl).
        /// </summary>
        public static string BaseUrl
        {
            get { return StateHolder.ServerUrl; }
        }

        public int Timeout = 30000;

        /// <summary>
        /// Posts the request. While it runs, StateHolder.StatusText shows busyText when showBusy is
        /// set, and the earlier status comes back afterwards.
        /// </summary>
        public XmlDocument SendRequest(string service, ELBERA.JSON_REQUEST request, bool showBusy, string busyText)
        {
            string previousStatus = StateHolder.StatusText;
            if (showBusy)
            {
                StateHolder.StatusText = busyText;
            }
            try
            {
                string baseUrl = BaseUrl ?? "";
                if (!baseUrl.EndsWith("/"))
                {
                    baseUrl += "/";
                }
                HttpWebRequest web = (HttpWebRequest)WebRequest.Create(baseUrl + service + "/" + request.Handler);
                web.Method = "POST";
                web.ContentType = "application/json; charset=utf-8";
                web.Timeout = this.Timeout;
                byte[] body = Encoding.UTF8.GetBytes(request.ToJson());
                web.ContentLength = body.Length;
                using (Stream stream = web.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
                string text;
                using (HttpWebResponse response = (HttpWebResponse)web.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    text = reader.ReadToEnd();
                }
                if (string.IsNullOrEmpty(text))
                {
                    return null;
                }
                XmlDocument document = new XmlDocument();
                document.XmlResolver = null;
                try
                {
                    document.LoadXml(text);
                }
                catch (XmlException)
                {
                    return null;
                }
                return document;
            }
            finally
            {
                if (showBusy)
                {
                    StateHolder.StatusText = previousStatus;
                }
            }
        }
    }
}
