using System;
using System.Text;

namespace Validation
{
    /// <summary>
    /// Turns a path into a form that travels in a web address: the text's bytes in the encoding
    /// given (UTF-8 when none) as Base64.
    /// </summary>
    public class PathEncoder
    {
        private readonly Encoding encoding;

        public PathEncoder(Encoding encoding)
        {
            this.encoding = encoding ?? Encoding.UTF8;
        }

        public string Encode(string path)
        {
            return Convert.ToBase64String(this.encoding.GetBytes(path ?? ""));
        }
    }
}
