// Stand-in for the exam server (results, billing, rewards, texts, licence and updates), which
// cannot be reached here. It listens on loopback only; the program reaches it through its server
// setting (StateHolder.ServerUrl). It answers each request from what a test put in: Answer(name,
// xml) for a JSON request whose "function" parameter or method is name, File(path, bytes) for a
// plain GET or POST to a path. The licence question always gets "refused" and the payment question
// "unpaid", unless a test's own call sets another answer (SetLicence, SetPayment). The question for
// the payment entries of paid items (BillingService.LoadEntries) gets one entry for each item asked,
// with the same payment status.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;

namespace Stubs
{
    public sealed class ExamServer : IDisposable
    {
        /// <summary>One request as the server received it.</summary>
        public class Received
        {
            public string Path;
            public string HttpMethod;
            public string Body;
            public string Method;
            public Dictionary<string, object> Params = new Dictionary<string, object>();
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, string> answers = new Dictionary<string, string>();
        private readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
        private readonly List<Received> requests = new List<Received>();
        private readonly Thread thread;
        private string licence = "refused";
        private bool paid;

        public string BaseUrl { get; private set; }

        public ExamServer() : this(null)
        {
        }

        /// <summary>A server at the address given (the program's ServerUrl setting), or on a free loopback port.</summary>
        public ExamServer(string baseUrl)
        {
            if (baseUrl == null)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                baseUrl = "http://127.0.0.1:" + port + "/";
            }
            this.BaseUrl = baseUrl;
            this.listener.Prefixes.Add(this.BaseUrl);
            this.listener.Start();
            this.thread = new Thread(this.Serve) { IsBackground = true };
            this.thread.Start();
        }

        /// <summary>The XML answered to a JSON request with this function or method name.</summary>
        public void Answer(string name, string xml)
        {
            lock (this.answers) { this.answers[name] = xml; }
        }

        /// <summary>The bytes answered to a request for this path (relative to BaseUrl).</summary>
        public void File(string path, byte[] content)
        {
            lock (this.files) { this.files[path.TrimStart('/')] = content; }
        }

        public void SetLicence(string state)
        {
            this.licence = state;
        }

        public void SetPayment(bool isPaid)
        {
            this.paid = isPaid;
        }

        public List<Received> Requests
        {
            get { lock (this.requests) { return new List<Received>(this.requests); } }
        }

        private void Serve()
        {
            while (this.listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = this.listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    this.Handle(context);
                }
                catch (Exception)
                {
                    context.Response.StatusCode = 500;
                    context.Response.Close();
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            Received received = new Received();
            received.Path = context.Request.Url.AbsolutePath.TrimStart('/');
            received.HttpMethod = context.Request.HttpMethod;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                received.Body = reader.ReadToEnd();
            }
            byte[] answer = null;
            if ((context.Request.ContentType ?? "").StartsWith("application/json"))
            {
                Dictionary<string, object> body = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(received.Body);
                received.Method = body.ContainsKey("method") ? Convert.ToString(body["method"]) : "";
                if (body.ContainsKey("params") && body["params"] is Dictionary<string, object>)
                {
                    received.Params = (Dictionary<string, object>)body["params"];
                }
                string name = received.Params.ContainsKey("function") ? Convert.ToString(received.Params["function"]) : received.Method;
                string xml = null;
                if (name == "license" || name == "activation")
                {
                    xml = "<root><license>" + this.licence + "</license></root>";
                }
                else if (name == "verify_payment")
                {
                    xml = "<root><paid>" + (this.paid ? "1" : "0") + "</paid><reason>" + (this.paid ? "" : "unpaid") + "</reason></root>";
                }
                else if (name == Validation.StringTable.Decode(1356789))
                {
                    xml = this.PaymentEntries(received.Params.ContainsKey(Validation.StringTable.Decode(311702)) ? Convert.ToString(received.Params[Validation.StringTable.Decode(311702)]) : "");
                }
                else
                {
                    lock (this.answers) { this.answers.TryGetValue(name, out xml); }
                }
                answer = xml == null ? new byte[0] : Encoding.UTF8.GetBytes(xml);
            }
            else
            {
                lock (this.files) { this.files.TryGetValue(received.Path, out answer); }
                if (answer == null)
                {
                    context.Response.StatusCode = 404;
                }
            }
            lock (this.requests) { this.requests.Add(received); }
            if (answer != null)
            {
                context.Response.ContentLength64 = answer.Length;
                context.Response.OutputStream.Write(answer, 0, answer.Length);
            }
            context.Response.Close();
        }

        /// <summary>
        /// One entry (uid and payment status) for each item id asked. The ids come joined by the
        /// program's separator with the list's last character dropped, so the last part may end
        /// in what is left of the separator: each part counts by its leading digits.
        /// </summary>
        private string PaymentEntries(string ids)
        {
            string root = Validation.StringTable.Decode(1323536);
            string uidName = Validation.StringTable.Decode(1356820);
            string statusName = Validation.StringTable.Decode(1356727);
            StringBuilder xml = new StringBuilder("<" + root + ">");
            foreach (string part in ids.Split(new string[] { Validation.StringTable.Decode(33192) }, StringSplitOptions.RemoveEmptyEntries))
            {
                string uid = new string(part.Trim().TakeWhile(char.IsDigit).ToArray());
                if (uid != "")
                {
                    xml.Append("<entry><" + uidName + ">" + uid + "</" + uidName + "><" + statusName + ">" + (this.paid ? "1" : "0") + "</" + statusName + "></entry>");
                }
            }
            return xml.Append("</" + root + ">").ToString();
        }

        public void Dispose()
        {
            try
            {
                this.listener.Stop();
                this.listener.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
