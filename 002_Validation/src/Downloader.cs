using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Validation
{
    /// <summary>
    /// Plain HTTP transfers for updates and reports: checks that a server answers, fetches a file
    /// and posts a form. While a transfer runs, StateHolder.StatusText shows the transfer unless it
    /// is hidden.
    /// </summary>
    public class Downloader
    {
        public int Timeout = 30000;

        /// <summary>
        /// True when a TCP connection to the address's host and port can be opened.
        /// </summary>
        public bool Connect(string address)
        {
            try
            {
                Uri uri = new Uri(address);
                using (TcpClient client = new TcpClient())
                {
                    IAsyncResult pending = client.BeginConnect(uri.Host, uri.Port, null, null);
                    if (!pending.AsyncWaitHandle.WaitOne(this.Timeout))
                    {
                        return false;
                    }
                    client.EndConnect(pending);
                    return client.Connected;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Fetches url (relative to the exam server when fromServer is set), or posts data to it
        /// when data is not empty, and returns the bytes received. ok tells whether it worked; on
        /// failure the result is empty.
        /// </summary>
        public byte[] SendRequest(bool fromServer, string url, string data, ref bool ok)
        {
            ok = false;
            if (fromServer)
            {
                url = MaintenanceRunner.GetServerAddress(url);
            }
            try
            {
                using (WebClient client = new WebClient())
                {
                    byte[] result = string.IsNullOrEmpty(data)
                        ? client.DownloadData(url)
                        : client.UploadData(url, Encoding.UTF8.GetBytes(data));
                    ok = true;
                    return result;
                }
            }
            catch (WebException)
            {
                return new byte[0];
            }
        }

        /// <summary>
        /// Posts data to url and returns the answer's text. contentType defaults to a form post;
        /// a proxy is used when useProxy is set; failures throw only when throwOnError is set and
        /// otherwise give "". timeoutSeconds bounds the whole transfer.
        /// </summary>
        public string Post(bool verberg, string url, string data, string contentType, bool useProxy, string proxyAddress, int proxyPort, ICredentials credentials, bool keepAlive, string referer, bool throwOnError, int timeoutSeconds)
        {
            string previousStatus = StateHolder.StatusText;
            if (!verberg)
            {
                StateHolder.StatusText = url;
            }
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = contentType ?? "application/x-www-form-urlencoded";
                request.Timeout = timeoutSeconds * 1000;
                request.KeepAlive = keepAlive;
                if (!string.IsNullOrEmpty(referer))
                {
                    request.Referer = referer;
                }
                if (useProxy)
                {
                    request.Proxy = new WebProxy(proxyAddress, proxyPort);
                }
                if (credentials != null)
                {
                    request.Credentials = credentials;
                }
                byte[] body = Encoding.UTF8.GetBytes(data ?? "");
                request.ContentLength = body.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (WebException)
            {
                if (throwOnError)
                {
                    throw;
                }
                return "";
            }
            finally
            {
                if (!verberg)
                {
                    StateHolder.StatusText = previousStatus;
                }
            }
        }
    }
}
