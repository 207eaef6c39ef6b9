using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace Validation
{
    public static partial class MaintenanceRunner
    {
        /// <summary>The product versions are normalised once per process (PrepareTestSession).</summary>
        private static bool VersionsPrepared;

        /// <summary>
        /// Shows a status line (StateHolder.StatusText) and, when step is not negative, the
        /// progress step of the preparation page. asBusy keeps the text as the pending text too.
        /// </summary>
        public static void ShowProgress(string text, bool asBusy, double step)
        {
            StateHolder.StatusText = text;
            if (asBusy)
            {
                StateHolder.PendingText = text;
            }
            if (step >= 0)
            {
                ProgressStep = step;
            }
        }

        /// <summary>The last progress step shown by ShowProgress.</summary>
        public static double ProgressStep;

        /// <summary>
        /// Shows a message as the status line; hide clears it instead.
        /// </summary>
        public static void ShowMessage(string text, bool hide)
        {
            StateHolder.StatusText = hide ? "" : text;
        }

        /// <summary>
        /// An address on the exam server for path; a path that is already absolute stays as it is.
        /// </summary>
        public static string GetServerAddress(string path)
        {
            Uri absolute;
            if (Uri.TryCreate(path, UriKind.Absolute, out absolute) && (absolute.Scheme == Uri.UriSchemeHttp || absolute.Scheme == Uri.UriSchemeHttps))
            {
                return path;
            }
            string baseUrl = StateHolder.ServerUrl ?? "";
            return baseUrl.TrimEnd('/') + "/" + path.TrimStart('/');
        }

        /// <summary>
        /// Ends a running copy of the updater so that its file can be replaced.
        /// </summary>
        private static void PrepareUpdater(string updaterName)
        {
            foreach (Process process in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(updaterName)))
            {
                try
                {
                    process.Kill();
                    process.WaitForExit(5000);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// The first file of a ZIP archive, or the content of a GZip stream.
        /// </summary>
        public static byte[] UnzipBytes(byte[] data)
        {
            using (MemoryStream input = new MemoryStream(data))
            using (MemoryStream output = new MemoryStream())
            {
                if (data.Length > 1 && data[0] == (byte)'P' && data[1] == (byte)'K')
                {
                    using (ZipArchive archive = new ZipArchive(input, ZipArchiveMode.Read))
                    using (Stream entry = archive.Entries[0].Open())
                    {
                        entry.CopyTo(output);
                    }
                }
                else
                {
                    using (GZipStream gzip = new GZipStream(input, CompressionMode.Decompress))
                    {
                        gzip.CopyTo(output);
                    }
                }
                return output.ToArray();
            }
        }

        /// <summary>
        /// The MD5 of the bytes as lower-case hex, as the update information gives it.
        /// </summary>
        public static string GetHash(byte[] data)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder text = new StringBuilder();
                foreach (byte b in md5.ComputeHash(data))
                {
                    text.Append(b.ToString("x2"));
                }
                return text.ToString();
            }
        }

        /// <summary>"1" or "true" (any case) is true; anything else is false.</summary>
        public static bool ParseBool(string text)
        {
            text = (text ?? "").Trim();
            return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>A flag of the question package: "1" or "true" is set.</summary>
        private static bool ParseFlag(string text)
        {
            return ParseBool(text);
        }

        /// <summary>0 is false, any other number true (test set-up flags).</summary>
        public static bool IsNonZero(int value)
        {
            return value != 0;
        }

        /// <summary>
        /// Makes a version text parseable by Version: keeps digits and dots, drops empty parts and
        /// pads to at least minParts + 1 parts, e.g. "16" with 1 gives "16.0".
        /// </summary>
        private static string NormalizeVersion(string text, int minParts)
        {
            StringBuilder kept = new StringBuilder();
            foreach (char c in text ?? "")
            {
                if (char.IsDigit(c) || c == '.')
                {
                    kept.Append(c);
                }
            }
            string[] parts = kept.ToString().Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>(parts);
            while (list.Count < minParts + 1)
            {
                list.Add("0");
            }
            return string.Join(".", list.ToArray());
        }

        /// <summary>The version of the runtime the program runs on.</summary>
        private static Version GetRuntimeInfo()
        {
            return Environment.Version;
        }

        /// <summary>
        /// Puts back what the program changed in the shell (ShellState) before it exits.
        /// </summary>
        private static void CleanUpBeforeExit()
        {
            ShellState.Restore();
        }

        /// <summary>
        /// Asks the exam server whether this installation is activated; only its licence answer
        /// "granted" counts, and no answer counts as not activated.
        /// </summary>
        public static bool IsActivated()
        {
            ELBERA.JSON_REQUEST request = new ELBERA.JSON_REQUEST(StringTable.Decode(1153085), "activation");
            request.AddParameter("function", "activation");
            request.AddParameter("user_id", StateHolder.UserId);
            request.AddParameter("machine", StateHolder.MachineName);
            try
            {
                XmlDocument response = new ExamWebClient().SendRequest(StringTable.Decode(1153123), request, false, "");
                XmlNode node = response == null ? null : response.SelectSingleNode("root/license");
                return node != null && node.InnerText == LicenseChecker.Granted;
            }
            catch (System.Net.WebException)
            {
                return false;
            }
        }

        /// <summary>
        /// Asks the payment service whether the paid item uid has been paid; reason gets the
        /// service's reason when not. No answer counts as unpaid.
        /// </summary>
        public static bool VerifyPayment(int uid, ref string reason)
        {
            ELBERA.JSON_REQUEST request = new ELBERA.JSON_REQUEST(StringTable.Decode(272259), "payment");
            request.AddParameter("function", "verify_payment");
            request.AddParameter("uid", uid);
            request.AddParameter("user_id", StateHolder.UserId);
            XmlDocument response = null;
            try
            {
                response = new ExamWebClient().SendRequest(StringTable.Decode(1153123), request, true, StateHolder.Texts[375]);
            }
            catch (System.Net.WebException ex)
            {
                reason = ex.Message;
                return false;
            }
            XmlNode paid = response == null ? null : response.SelectSingleNode("root/paid");
            if (paid != null && paid.InnerText == "1")
            {
                return true;
            }
            XmlNode why = response == null ? null : response.SelectSingleNode("root/reason");
            reason = why == null ? "" : why.InnerText;
            return false;
        }
            /// <summary>
        /// Reads the route configured for a task window under the program's registry key. status
        /// gets "" when a route is set and the missing value's name otherwise.
        /// </summary>
        public static bool LoadRoute(string name, ref string route, ref string status)
        {
            route = RegistryHelper.ReadValue(StringTable.Decode(253436) + StateHolder.RegistrySubKey, name);
            status = route == "" ? name : "";
            return route != "";
        }

        /// <summary>
        /// The interface text for a service error code (its number when there is none); true only
        /// for code 0, which is no error.
        /// </summary>
        public static bool TryGetErrorDescription(int code, ref string description)
        {
            description = StateHolder.Texts != null && StateHolder.Texts.Contains(code) ? StateHolder.Texts[code] : code.ToString();
            return code == 0;
        }

        /// <summary>Keeps the four texts of record index (StateHolder.Records).</summary>
        public static void SetRecordTexts(int index, string value1, string value2, string value3, string value4)
        {
            StateHolder.Records[index].Values = new string[] { value1, value2, value3, value4 };
        }
    }
}
