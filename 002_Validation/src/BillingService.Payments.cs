/*
 * Builds ELBERA.JSON_REQUEST objects for billing calls and sends each one through a new
 * ExamWebClient to the same decoded endpoint. It then turns the XmlDocument reply into a raw
 * string, an int, an array or a ref result. SubmitPayment copies its arguments into StateHolder,
 * and its data argument becomes AccessVersion. QueryStatuses, LoadEntries and GetTransactionId
 * send whatever AccessVersion last held. A null reply becomes an empty string, so the parsing
 * methods fail at LoadXml and fall back to a default (0, -1 or an empty array) through a catch
 * that discards the exception.
 */
using System;
using System.Xml;
using System.Windows;

namespace Validation
{
    static partial class BillingService
    {
        /// <summary>
        /// Sends the amount with StateHolder.AccountId and PaymentId, and ignores the reply. The
        /// third SendRequest argument is false here and in SubmitPayment, while every query method
        /// below passes true.
        /// </summary>
        public static void ReportAmount(double amount)
        {
            ELBERA.JSON_REQUEST requestDoc = new ELBERA.JSON_REQUEST(StringTable.Decode(272259), StringTable.Decode(1356618));
            requestDoc.AddParameter(StringTable.Decode(1355656), StateHolder.AccountId);
            requestDoc.AddParameter(StringTable.Decode(1153179), StateHolder.PaymentId);
            requestDoc.AddParameter(StringTable.Decode(257349), amount);

            ExamWebClient srv = new ExamWebClient();
            srv.SendRequest(StringTable.Decode(1153123), requestDoc, false, StateHolder.Texts[376]);
        }
        /// <summary>
        /// Returns the integer from the reply child whose key ReportAmount also uses for PaymentId.
        /// It returns 0 when that node is absent, when the reply carries an error, or when anything
        /// throws.
        /// </summary>
        public static int SubmitPayment(int created_uid, int orkwtikotita, int eidos, int kostos, string data)
        {
            StateHolder.CurrentAction = StringTable.Decode(1356444);
            ELBERA.JSON_REQUEST requestDoc = new ELBERA.JSON_REQUEST(StringTable.Decode(272259), StringTable.Decode(1356665));
            requestDoc.AddParameter(StringTable.Decode(1354504), created_uid);
            requestDoc.AddParameter(StringTable.Decode(1354523), orkwtikotita);
            requestDoc.AddParameter(StringTable.Decode(1354548), eidos);
            requestDoc.AddParameter(StringTable.Decode(1354571), kostos);
            requestDoc.AddParameter(StringTable.Decode(1354592), data);
            // The license parameters are added only when a license is loaded, and the first
            // subscription item's description is sent lower-cased.
            if(StateHolder.License != null)
            {
                requestDoc.AddParameter(StringTable.Decode(1356700), StateHolder.License.SubscriptionItems[0].EnotitaDescription.ToLower());
                requestDoc.AddParameter(StringTable.Decode(1356727), StateHolder.License.RunsOn);
            }
            // SyncStrategy is sent as its int value, and ActiveModules is joined with a decoded
            // separator under the same key that GetCodes uses.
            requestDoc.AddParameter(StringTable.Decode(310318), (int)StateHolder.SyncStrategy);
            requestDoc.AddParameter(StringTable.Decode(1353653), String.Join(StringTable.Decode(202138), StateHolder.ActiveModules));
            // The values are cached after the request is built but before it is sent, so
            // StateHolder changes even if SendRequest throws.
            StateHolder.LastCreatedUid = created_uid;
            StateHolder.LastOrkwtikotita = orkwtikotita;
            StateHolder.LastEidos = eidos;
            StateHolder.LastKostos = kostos;
            StateHolder.AccessVersion = data;
            ExamWebClient srv = new ExamWebClient();
            XmlDocument retDoc = srv.SendRequest(StringTable.Decode(1153123), requestDoc, false, StateHolder.Texts[375]);
            // An empty string makes LoadXml throw, so a null reply ends in the catch and the final
            // return 0.
            string ret = ((retDoc == null)?"":retDoc.InnerXml);
            XmlDocument returnDoc = new XmlDocument();
            try
            {
                returnDoc.LoadXml(ret);

                XmlNode docNode = returnDoc.SelectSingleNode(StringTable.Decode(1323536));
                if (docNode != null)
                {
                    XmlNode eNode = docNode.SelectSingleNode(StringTable.Decode(1153179));
                    if (eNode != null)
                    {
                        // The error branch is checked only when this node is missing. Non-numeric
                        // text makes Convert.ToInt32 throw, which also ends in return 0.
                        return Convert.ToInt32(eNode.InnerText);
                    }
                    XmlNode errorNode = docNode.SelectSingleNode(StringTable.Decode(1003751));
                    if (errorNode != null)
                    {
                        XmlNode errorTypeNode = errorNode.SelectSingleNode(StringTable.Decode(1355225));
                        if (errorTypeNode != null)
                        {
                            int err_code = Convert.ToInt32(errorTypeNode.InnerText);
                            string descr = "";
                            // The box appears only when TryGetErrorDescription returns false, with
                            // descr placed after two blank lines. When it returns true nothing is
                            // shown, and either way the method returns 0.
                            if (!MaintenanceRunner.TryGetErrorDescription(err_code, ref descr))
                            {
                                MessageBoxResult er = MessageBox.Show(StateHolder.Texts[891] + Environment.NewLine + Environment.NewLine + descr, StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return 0;
        }
        /// <summary>
        /// Returns the integer from one reply node and writes a second reply node into eidos. On
        /// any failure it returns 0, and eidos stays 0 unless the request itself threw.
        /// </summary>
        public static int QueryStatuses(int[] all_uids, string[] st_empl_4rm_uids, ref int eidos)
        {
            StateHolder.CurrentAction = StringTable.Decode(1356479);
            ELBERA.JSON_REQUEST requestDoc = new ELBERA.JSON_REQUEST(StringTable.Decode(272259), StringTable.Decode(1356742));
            requestDoc.AddParameter(StringTable.Decode(1354592), StateHolder.AccessVersion);
            int i;
            string s_all_uids = "";
            for (i = 0; i < all_uids.Length; i++)
            {
                s_all_uids += all_uids[i].ToString() + StringTable.Decode(33192);
            }
            if (s_all_uids.Length > 0)
            {
                s_all_uids = s_all_uids.Substring(0, s_all_uids.Length - 1);
            }
            // st_empl_4rm_uids goes under the key and separator that SubmitPayment and GetCodes
            // use for ActiveModules.
            requestDoc.AddParameter(StringTable.Decode(1353653), String.Join(StringTable.Decode(202138), st_empl_4rm_uids));
            requestDoc.AddParameter(StringTable.Decode(311702), s_all_uids);
            ExamWebClient srv = new ExamWebClient();
            XmlDocument retDoc = srv.SendRequest(StringTable.Decode(1153123), requestDoc, true, StateHolder.Texts[375]);
            string ret = ((retDoc == null) ? "" : retDoc.InnerXml);
            // eidos is reset only after the request, so if SendRequest throws, the caller's value
            // is left unchanged.
            eidos = 0;
            XmlDocument returnDoc = new XmlDocument();
            try
            {
                returnDoc.LoadXml(ret);

                XmlNode docNode = returnDoc.SelectSingleNode(StringTable.Decode(1323536));
                if (docNode != null)
                {
                    // Both nodes must exist. A missing one raises NullReferenceException, which
                    // the catch turns into 0. fin_uid is read first, so a bad eidos node still
                    // leaves eidos at 0.
                    int fin_uid = Convert.ToInt32(docNode.SelectSingleNode(StringTable.Decode(1153179)).InnerText);
                    eidos = Convert.ToInt32(docNode.SelectSingleNode(StringTable.Decode(1356727)).InnerText);
                    return fin_uid;
                }
                else
                {
                    // ΣΦΑΛΜΑ: Κάτι δεν πήγε καλά
                    return 0;
                }
            }
            catch
            {
                // ΣΦΑΛΜΑ: Κάτι δεν πήγε καλά
                return 0;
            }
        }
        /// <summary>
        /// Sends the same parameters as QueryStatuses under a different decoded action, and fills
        /// ret_sysst with one ResultItem per child of the reply node.
        /// </summary>
        public static void LoadEntries(int[] all_uids, string[] st_empl_4rm_uids, ref BenchmarkResults.ResultItem[] ret_sysst)
        {
            ELBERA.JSON_REQUEST requestDoc = new ELBERA.JSON_REQUEST(StringTable.Decode(272259), StringTable.Decode(1356789));
            requestDoc.AddParameter(StringTable.Decode(1354592), StateHolder.AccessVersion);
            int i;
            string s_all_uids = "";
            for (i = 0; i < all_uids.Length; i++)
            {
                s_all_uids += all_uids[i].ToString() + StringTable.Decode(33192);
            }
            if (s_all_uids.Length > 0)
            {
                s_all_uids = s_all_uids.Substring(0, s_all_uids.Length - 1);
            }
            requestDoc.AddParameter(StringTable.Decode(1353653), String.Join(StringTable.Decode(202138), st_empl_4rm_uids));
            requestDoc.AddParameter(StringTable.Decode(311702), s_all_uids);
            ExamWebClient srv = new ExamWebClient();
            XmlDocument retDoc = srv.SendRequest(StringTable.Decode(1153123), requestDoc, true, StateHolder.Texts[375]);
            string ret = ((retDoc == null) ? "" : retDoc.InnerXml);
            // The caller's array is replaced only after SendRequest returns. If it throws, the
            // caller keeps its old array; if the reply is null or unparsable, the caller gets an
            // empty array.
            ret_sysst = new BenchmarkResults.ResultItem[0];
            XmlDocument returnDoc = new XmlDocument();
            try
            {
                returnDoc.LoadXml(ret);

                XmlNode docNode = returnDoc.SelectSingleNode(StringTable.Decode(1323536));
                if (docNode != null)
                {
                    foreach (XmlNode pNode in docNode.ChildNodes)
                    {
                        // The array grows by one copy per child. If a child fails to convert, the
                        // element already added for it stays in place with whatever was set before
                        // the throw, and earlier entries are kept.
                        Array.Resize(ref ret_sysst, ret_sysst.Length + 1);
                        ret_sysst[ret_sysst.Length - 1].Uid = Convert.ToInt32(pNode.SelectSingleNode(StringTable.Decode(1356820)).InnerText);
                        ret_sysst[ret_sysst.Length - 1].Status = Convert.ToInt32(pNode.SelectSingleNode(StringTable.Decode(1356727)).InnerText);
                    }
                }
            }
            catch
            {
            }

        }
        /// <summary>
        /// Sends the template flag, the payment reference and its Value converted to int, and
        /// returns the raw reply XML or an empty string.
        /// </summary>
        public static string SendConfirmation(bool use_cal_template, BenchmarkResults.PaymentInfo cssr)
        {
            ELBERA.JSON_REQUEST requestDoc = new ELBERA.JSON_REQUEST(StringTable.Decode(313353), StringTable.Decode(1356827));
            requestDoc.AddParameter(StringTable.Decode(1356842), use_cal_template);
            requestDoc.AddParameter(StringTable.Decode(1356867), cssr.Reference);
            requestDoc.AddParameter(StringTable.Decode(1356880), Convert.ToInt32(cssr.Value));
            ExamWebClient srv = new ExamWebClient();
            XmlDocument retDoc = srv.SendRequest(StringTable.Decode(1153123), requestDoc, true, StateHolder.Texts[389]);
            if (retDoc != null) { return retDoc.InnerXml; }
            else { return ""; }
        }
        /// <summary>
        /// Sends a request with no parameters and returns the reply XML unparsed, or an empty
        /// string when there is none.
        /// </summary>
        public static string GetAccountInfo()
        {
            ELBERA.JSON_REQUEST requestDoc = new ELBERA.JSON_REQUEST(StringTable.Decode(172457), StringTable.Decode(310119));
            ExamWebClient srv = new ExamWebClient();
            XmlDocument retDoc = srv.SendRequest(StringTable.Decode(1153123), requestDoc, true, StateHolder.Texts[510]);
            if (retDoc != null) { return retDoc.InnerXml; }
            else { return ""; }
        }
        /// <summary>
        /// Asks for the profile of StateHolder.UserUid. GetSubscriptionStatus sends the same request
        /// for the selected entry in StateHolder.Users.
        /// </summary>
        public static string GetUserProfile()
        {
            ELBERA.JSON_REQUEST requestDoc = new ELBERA.JSON_REQUEST(StringTable.Decode(272259), StringTable.Decode(1356903));
            requestDoc.AddParameter(StringTable.Decode(1344859), StateHolder.UserUid);
            ExamWebClient srv = new ExamWebClient();
            XmlDocument retDoc = srv.SendRequest(StringTable.Decode(1153123), requestDoc, true, StateHolder.Texts[514]);
            if (retDoc != null) { return retDoc.InnerXml; }
            else { return ""; }
        }
        /// <summary>
        /// StateHolder.CurrentUserIndex must be a valid index into StateHolder.Users, or the
        /// indexer throws before any request is sent.
        /// </summary>
        public static string GetSubscriptionStatus()
        {
            ELBERA.JSON_REQUEST requestDoc = new ELBERA.JSON_REQUEST(StringTable.Decode(272259), StringTable.Decode(1356903));
            requestDoc.AddParameter(StringTable.Decode(1344859), StateHolder.Users[StateHolder.CurrentUserIndex].Uid);
            ExamWebClient srv = new ExamWebClient();
            XmlDocument retDoc = srv.SendRequest(StringTable.Decode(1153123), requestDoc, true, StateHolder.Texts[514]);
            if (retDoc != null) { return retDoc.InnerXml; }
            else { return ""; }
        }
        /// <summary>
        /// Sends a request with no parameters and returns the raw reply XML, or an empty string
        /// when there is none.
        /// </summary>
        public static string GetPlanList()
        {
            ELBERA.JSON_REQUEST requestDoc = new ELBERA.JSON_REQUEST(StringTable.Decode(272259), StringTable.Decode(1356934));
            ExamWebClient srv = new ExamWebClient();
            XmlDocument retDoc = srv.SendRequest(StringTable.Decode(1153123), requestDoc, true, StateHolder.Texts[514]);
            if (retDoc != null) { return retDoc.InnerXml; }
            else { return ""; }
        }
        /// <summary>
        /// Returns one int per child of a nested reply node, in document order, or an empty array
        /// when the reply or either node is missing. This parser and GetTransactionId look for a
        /// different root node than SubmitPayment and QueryStatuses.
        /// </summary>
        public static int[] GetCodes()
        {
            int[] ret = new int[0];
            ELBERA.JSON_REQUEST requestDoc = new ELBERA.JSON_REQUEST(StringTable.Decode(272259), StringTable.Decode(1356955));
            requestDoc.AddParameter(StringTable.Decode(1353653), String.Join(StringTable.Decode(202138), StateHolder.ActiveModules));
            ExamWebClient srv = new ExamWebClient();
            XmlDocument retDoc = srv.SendRequest(StringTable.Decode(1153123), requestDoc, true, StateHolder.Texts[249]);
            string retStr = ((retDoc == null) ? "" : retDoc.InnerXml);
            XmlDocument repXml = new XmlDocument();
            try
            {
                repXml.LoadXml(retStr);
                XmlNode docNode = repXml.SelectSingleNode(StringTable.Decode(315814));
                if (docNode != null)
                {
                    XmlNode unitNode = docNode.SelectSingleNode(StringTable.Decode(1356972));
                    if (unitNode != null)
                    {
                        // The array is allocated before conversion. If the third of five children
                        // is not numeric, the catch lets it return {a, b, 0, 0, 0}.
                        ret = new int[unitNode.ChildNodes.Count];
                        for (int i = 0; i < unitNode.ChildNodes.Count; i++)
                        {
                            ret[i] = Convert.ToInt32(unitNode.ChildNodes[i].InnerText);
                        }
                    }
                }
            }
            catch
            {
            }
            return ret;
        }
        /// <summary>
        /// Sends AccessVersion and itemType and returns the integer in the reply node. It returns
        /// -1 when the node is missing or anything fails, so a real 0 from the reply is not read as
        /// failure.
        /// </summary>
        public static int GetTransactionId(string itemType)
        {
            ELBERA.JSON_REQUEST requestDoc = new ELBERA.JSON_REQUEST(StringTable.Decode(315952), StringTable.Decode(310119));
            requestDoc.AddParameter(StringTable.Decode(1356987), StateHolder.AccessVersion);
            requestDoc.AddParameter(StringTable.Decode(1357004), itemType);
            ExamWebClient srv = new ExamWebClient();
            XmlDocument retDoc = srv.SendRequest(StringTable.Decode(1153123), requestDoc, true, StateHolder.Texts[517]);
            string ret = ((retDoc == null) ? "" : retDoc.InnerXml);
            int var_ret = -1;
            XmlDocument repXml = new XmlDocument();
            try
            {
                repXml.LoadXml(ret);
                XmlNode docNode = repXml.SelectSingleNode(StringTable.Decode(315814));
                if (docNode != null)
                {
                    XmlNode varNode = docNode.SelectSingleNode(StringTable.Decode(1357021));
                    if (varNode != null)
                    {
                        var_ret = Convert.ToInt32(varNode.InnerText);
                    }
                }
            }
            catch
            {
            }
            return var_ret;
        }
    }
}
