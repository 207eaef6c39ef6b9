using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace ELBERA
{
    /// <summary>
    /// One request to the exam server: the handler it goes to, the method the handler runs, and the
    /// named parameters, sent as a JSON body. A parameter added twice keeps the last value.
    /// </summary>
    public class JSON_REQUEST
    {
        public string Handler;
        public string Method;
        public Dictionary<string, object> Parameters = new Dictionary<string, object>();

        public JSON_REQUEST(string handler, string method)
        {
            this.Handler = handler;
            this.Method = method;
        }

        public void AddParameter(string name, object value)
        {
            this.Parameters[name] = value;
        }

        /// <summary>
        /// The body sent to the server: the method and the parameters, e.g.
        /// {"method":"m","params":{"a":1}}.
        /// </summary>
        public string ToJson()
        {
            Dictionary<string, object> body = new Dictionary<string, object>();
            body["method"] = this.Method;
            body["params"] = this.Parameters;
            return new JavaScriptSerializer().Serialize(body);
        }
    }
}
