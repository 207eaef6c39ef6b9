using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml;
using ELBERA;

namespace Validation
{
    internal static partial class BillingService
    {
        /// <summary>
        /// Reads one text node under the reply's root, or null when the reply or node is missing.
        /// </summary>
        internal static string ReadNode(XmlDocument response, string name)
        {
            if (response == null)
            {
                return null;
            }
            XmlNode node = response.SelectSingleNode("root/" + name);
            return node == null ? null : node.InnerText;
        }

        /// <summary>
        /// Asks the server for the newest version. When it is newer than the running one the token
        /// says so, and with notify set StateHolder.VersionText takes the new version. With quiet
        /// set a failed connection gives an empty token instead of throwing.
        /// </summary>
        public static BusyScope.BusyToken CheckForUpdates(bool notify, bool quiet)
        {
            BusyScope.BusyToken token = new BusyScope.BusyToken();
            JSON_REQUEST request = new JSON_REQUEST(StringTable.Decode(1153085), "version");
            request.AddParameter("function", "check_updates");
            request.AddParameter("version", StateHolder.version);
            XmlDocument response;
            try
            {
                response = new ExamWebClient().SendRequest(StringTable.Decode(1153123), request, !quiet, StateHolder.Texts[564]);
            }
            catch (System.Net.WebException)
            {
                if (quiet)
                {
                    return token;
                }
                throw;
            }
            string latest = ReadNode(response, "version");
            Version latestVersion;
            if (latest != null && Version.TryParse(latest, out latestVersion) && latestVersion.CompareTo(MemoryCleaner.AppVersion) > 0)
            {
                token.UpdateAvailable = true;
                token.Version = latest;
                if (notify)
                {
                    StateHolder.VersionText = latest;
                }
            }
            return token;
        }

        /// <summary>
        /// Sends an error report (subject and text) to the server; the answer is not read.
        /// </summary>
        public static void Report(string subject, string text, bool showBusy)
        {
            JSON_REQUEST request = new JSON_REQUEST(StringTable.Decode(1153085), "log");
            request.AddParameter("function", "log_error");
            request.AddParameter("subject", subject);
            request.AddParameter("text", text);
            request.AddParameter("user_id", StateHolder.UserId);
            new ExamWebClient().SendRequest(StringTable.Decode(1153123), request, showBusy, StateHolder.Texts[240]);
        }

        /// <summary>
        /// Sends an invitation test's answer for the entry: its id, score and result text.
        /// </summary>
        public static string SubmitInvitation(string invitationCode, DynamicBinder.Answer entry)
        {
            JSON_REQUEST request = new JSON_REQUEST(StringTable.Decode(313353), "invitation");
            request.AddParameter("function", "submit_invitation");
            request.AddParameter("code", invitationCode);
            request.AddParameter("entry_id", entry.Id);
            request.AddParameter("score", entry.Score);
            request.AddParameter("result", entry.Result);
            XmlDocument response = new ExamWebClient().SendRequest(StringTable.Decode(1153123), request, true, StateHolder.Texts[240]);
            return response == null ? "" : response.InnerXml;
        }

        /// <summary>
        /// The question ids the user listed for the product, from the reply's item nodes; empty
        /// when there is no reply.
        /// </summary>
        public static List<int> LoadUserList(StateHolder.PRODUCT product)
        {
            List<int> ids = new List<int>();
            JSON_REQUEST request = new JSON_REQUEST(StringTable.Decode(272259), "user_list");
            request.AddParameter("function", "user_list");
            request.AddParameter("product_id", product.ProductID);
            request.AddParameter("subscription_id", product.SubscriptionID);
            XmlDocument response = new ExamWebClient().SendRequest(StringTable.Decode(1153123), request, true, StateHolder.Texts[514]);
            if (response != null)
            {
                foreach (XmlNode node in response.SelectNodes("root/list/item"))
                {
                    int id;
                    if (int.TryParse(node.InnerText, out id))
                    {
                        ids.Add(id);
                    }
                }
            }
            return ids;
        }

        /// <summary>
        /// Clears the values kept from the last payment submission before a new session.
        /// </summary>
        public static void ResetCounters()
        {
            StateHolder.LastCreatedUid = 0;
            StateHolder.LastOrkwtikotita = 0;
            StateHolder.LastEidos = 0;
            StateHolder.LastKostos = 0;
        }

        /// <summary>
        /// Fills item from the server's chart item record; false when there is no reply or no
        /// record.
        /// </summary>
        public static bool LoadItem(int code, ref Models.ItemRecord item)
        {
            JSON_REQUEST request = new JSON_REQUEST("RealDataSolutionHandler.ashx", "item");
            request.AddParameter("function", "get_item");
            request.AddParameter("code", code);
            request.AddParameter("version", StateHolder.AccessVersion);
            XmlDocument response = new ExamWebClient().SendRequest(StringTable.Decode(1153123), request, true, StateHolder.Texts[516]);
            XmlNode node = response == null ? null : response.SelectSingleNode("root/item");
            if (node == null)
            {
                return false;
            }
            item.Code = code;
            item.Flag = MaintenanceRunner.ToInt(InnerText(node, "flag"));
            item.Duration = MaintenanceRunner.ToInt(InnerText(node, "duration"));
            item.Label = InnerText(node, "label");
            item.Title = InnerText(node, "title").Trim();
            item.Width = MaintenanceRunner.ToInt(InnerText(node, "width"));
            item.Height = MaintenanceRunner.ToInt(InnerText(node, "height"));
            return true;
        }

        private static string InnerText(XmlNode node, string name)
        {
            XmlNode child = node.SelectSingleNode(name);
            return child == null ? "" : child.InnerText;
        }

        /// <summary>
        /// The set-up XML of the test the user opened, or "" when there is no reply.
        /// </summary>
        public static string GetTestSetup()
        {
            JSON_REQUEST request = new JSON_REQUEST(StringTable.Decode(313353), "setup");
            request.AddParameter("function", "test_setup");
            request.AddParameter("user_id", StateHolder.UserId);
            request.AddParameter("test_id", StateHolder.TestId);
            XmlDocument response = new ExamWebClient().SendRequest(StringTable.Decode(1153123), request, true, StateHolder.Texts[757]);
            return response == null ? "" : response.InnerXml;
        }

        /// <summary>
        /// The text catalogue dirName as XML text, or "" when the server has no newer copy than
        /// the one whose checksum is md5 (or no reply).
        /// </summary>
        public static string DownloadXml(string dirName, string md5)
        {
            JSON_REQUEST request = new JSON_REQUEST(StringTable.Decode(1153085), "catalog");
            request.AddParameter("function", "catalog");
            request.AddParameter("name", dirName);
            request.AddParameter("md5", md5);
            XmlDocument response = new ExamWebClient().SendRequest(StringTable.Decode(1153123), request, false, "");
            return response == null ? "" : response.InnerXml;
        }

        /// <summary>
        /// Asks whether the current subscription is a trial; StateHolder.IsTrial keeps the answer
        /// ("1" or "0"), and a missing answer counts as a trial. The session the server opens for it
        /// (its id, "" when none is given) is the one the results are sent with (StateHolder.SessionId).
        /// </summary>
        public static void CheckSubscription()
        {
            JSON_REQUEST request = new JSON_REQUEST(StringTable.Decode(272259), "subscription");
            request.AddParameter("function", "subscription");
            request.AddParameter("subscription_id", StateHolder.SubscriptionId);
            request.AddParameter("user_id", StateHolder.UserId);
            XmlDocument response = new ExamWebClient().SendRequest(StringTable.Decode(1153123), request, true, StateHolder.Texts[514]);
            string trial = ReadNode(response, "trial");
            StateHolder.IsTrial = trial == "0" ? "0" : "1";
            StateHolder.SessionId = ReadNode(response, "session") ?? "";
        }

        /// <summary>
        /// Turns the tree ids of a project's tasks, joined by the list separator (with one after the
        /// last), into the JSON array of the trees with no task counted yet, e.g. 5 sep 7 sep becomes
        /// [{"id":5},{"id":7}].
        /// </summary>
        public static string Encode(string trees)
        {
            string[] parts = trees.Split(new string[] { StringTable.Decode(202138) }, StringSplitOptions.RemoveEmptyEntries);
            return "[" + string.Join(",", parts.Select(id => "{\"id\":" + id + "}").ToArray()) + "]";
        }

        /// <summary>
        /// Sends the user's rating of the program.
        /// </summary>
        public static void SubmitRating(int rating)
        {
            JSON_REQUEST request = new JSON_REQUEST(StringTable.Decode(1153085), "rating");
            request.AddParameter("function", "rating");
            request.AddParameter("rating", rating);
            request.AddParameter("user_id", StateHolder.UserId);
            new ExamWebClient().SendRequest(StringTable.Decode(1153123), request, false, "");
        }
    }
}
