/*
 * Builds and sends the results upload request for a finished test, and separately fetches the
 * score of a stored result. SubmitResults flattens each category's question results into one
 * delimited text summary and turns the typing results of questions whose category_id is 94 into
 * JSON. It then adds session, test-type, LTI, machine and voucher parameters taken from the shared
 * StateHolder and sends the request through ExamWebClient, returning the response XML or "" when
 * no response comes back. On the way it stops both shared stopwatches and clears IsLtiLaunch, so a
 * later call sends the LTI fields only if that flag is set again. GetResultScore sends result id,
 * token and state, then reads one nested node's text from the reply, returning "" on any failure.
 */
using System.Web;
using System.Xml;
using System.Collections.Generic;
using System;
using System.Linq;
using ELBERA;
namespace Validation
{
    internal static partial class BillingService
    {
        /// <summary>
        /// Neither results.subcats, any category's q array nor sessionNames may be null, since
        /// their Length is read outside any try block; an empty subcats array still produces a
        /// summary whose category count is 0.
        /// </summary>
        public static string SubmitResults(BusyScope.ResultsUpload results, string[] sessionNames)
        {            
            JSON_REQUEST request = new JSON_REQUEST(StringTable.Decode(313353), StringTable.Decode(1143985));
            string summary = "";
            string categories = "";
            for (int categoryIndex = 0; categoryIndex < results.subcats.Length; categoryIndex++)
            {
                // Built fresh for each category, so a category's answers hold only its own
                // questions.
                string answers = "";
                for (int questionIndex = 0; questionIndex < results.subcats[categoryIndex].q.Length; questionIndex++)
                {
                    // The question separator is added only before the second and later questions.
                    // Two questions give q1 text, separator, q2 text, with nothing leading or
                    // trailing.
                    if (answers.Length > 0)
                    {
                        answers += StringTable.Decode(1354429);
                    }
                    // Each question writes id, result, time, bathmoi and user_bathmoi, each
                    // followed by the same field separator, then an edumode marker, then mos_data.
                    answers = answers + results.subcats[categoryIndex].q[questionIndex].id.ToString() + StringTable.Decode(202138);
                    answers = answers + results.subcats[categoryIndex].q[questionIndex].result.ToString() + StringTable.Decode(202138);
                    answers = answers + results.subcats[categoryIndex].q[questionIndex].time.ToString() + StringTable.Decode(202138);
                    answers = answers + results.subcats[categoryIndex].q[questionIndex].bathmoi.ToString() + StringTable.Decode(202138);
                    answers = answers + results.subcats[categoryIndex].q[questionIndex].user_bathmoi.ToString() + StringTable.Decode(202138);
                    if (results.subcats[categoryIndex].q[questionIndex].edumode)
                    {
                        answers += StringTable.Decode(1354436);
                    }
                    else
                    {
                        answers += StringTable.Decode(1354443);
                    }
                    // mos_data is appended raw with no separator after it; a null value adds no
                    // text, because string concatenation treats null as empty.
                    answers += results.subcats[categoryIndex].q[questionIndex].mos_data;
                }
                // Categories are separated the same way as questions, with their own separator
                // placed only between entries.
                if (categories.Length > 0)
                {
                    categories += StringTable.Decode(1354448);
                }
                // The category header is Id, ParentId and Name joined by the field separator and
                // closed by a distinct terminator; the category's question text follows directly.
                categories += results.subcats[categoryIndex].subcategory_id.Id.ToString() + StringTable.Decode(202138) + results.subcats[categoryIndex].subcategory_id.ParentId.ToString() + StringTable.Decode(202138) + results.subcats[categoryIndex].subcategory_id.Name + StringTable.Decode(1354457);
                categories += answers;
            }
            // Both shared stopwatches are stopped here before the summary is assembled; nothing in
            // this method restarts them.
            StateHolder.TestStopwatch.Stop();
            StateHolder.QuestionStopwatch.Stop();
            // The summary header is the category count, elapsed time, total score and max score,
            // closed by its own terminator. Three categories give a header starting with "3"
            // followed by the field separator, and the category text is appended after the
            // terminator.
            summary = results.subcats.Length.ToString() + StringTable.Decode(202138) + StateHolder.ElapsedTime + StringTable.Decode(202138) + StateHolder.TotalScore.ToString() + StringTable.Decode(202138) + StateHolder.MaxScore.ToString() + StringTable.Decode(1354464);
            summary += categories;
            request.AddParameter(StringTable.Decode(1323743), summary);
            // A second pass over the same questions collects TypingResults only for questions with
            // category_id 94. When none match, the JSON parameter is left out entirely rather than
            // sent as an empty list.
            List<BusyScope.TypingResults> typingResults = new List<BusyScope.TypingResults>();
            for (int categoryIndex = 0; categoryIndex < results.subcats.Length; categoryIndex++)
            {
                for (int questionIndex = 0; questionIndex < results.subcats[categoryIndex].q.Length; questionIndex++)
                {
                    if (results.subcats[categoryIndex].q[questionIndex].category_id == 94)
                    {
                        typingResults.Add(results.subcats[categoryIndex].q[questionIndex].TypingResults);
                    }
                }
            }
            if (typingResults.Count > 0)
            {
                request.AddParameter(StringTable.Decode(1354475), new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(typingResults));
            }
            // The wrong-test flag is sent as the integer 1 or 0.
            request.AddParameter(StringTable.Decode(310134), (results.isWrongTest ? 1 : 0));
            request.AddParameter(StringTable.Decode(1354504), StateHolder.UserId);
            request.AddParameter(StringTable.Decode(1354523), StateHolder.TestId);
            request.AddParameter(StringTable.Decode(1354548), StateHolder.CenterId);
            request.AddParameter(StringTable.Decode(1354571), StateHolder.ExamId);
            request.AddParameter(StringTable.Decode(1354592), StateHolder.AccessVersion);
            request.AddParameter(StringTable.Decode(1354318), StateHolder.AppVersion);
            // Each session name is checked against five prefixes in order, and the first match
            // wins. If that module's suffix is non-empty, the name becomes name + opener + suffix
            // + closer; otherwise, or when no prefix matches, it is copied unchanged.
            string[] taggedSessions = new string[sessionNames.Length];
            try
            {
                for (int sessionIndex = 0; sessionIndex < sessionNames.Length; sessionIndex++)
                {
                    if (sessionNames[sessionIndex].StartsWith(StringTable.Decode(4375)))
                    {
                        if (!StateHolder.FirstModuleSuffix.Equals(""))
                        {
                            taggedSessions[sessionIndex] = sessionNames[sessionIndex] + StringTable.Decode(1354609) + StateHolder.FirstModuleSuffix + StringTable.Decode(16030);
                        }
                        else
                        {
                            taggedSessions[sessionIndex] = sessionNames[sessionIndex];
                        }
                    }
                    else if (sessionNames[sessionIndex].StartsWith(StringTable.Decode(425711)))
                    {
                        if (!StateHolder.SecondModuleSuffix.Equals(""))
                        {
                            taggedSessions[sessionIndex] = sessionNames[sessionIndex] + StringTable.Decode(1354609) + StateHolder.SecondModuleSuffix + StringTable.Decode(16030);
                        }
                        else
                        {
                            taggedSessions[sessionIndex] = sessionNames[sessionIndex];
                        }
                    }
                    else if (sessionNames[sessionIndex].StartsWith(StringTable.Decode(1354616)))
                    {
                        if (!StateHolder.ThirdModuleSuffix.Equals(""))
                        {
                            taggedSessions[sessionIndex] = sessionNames[sessionIndex] + StringTable.Decode(1354609) + StateHolder.ThirdModuleSuffix + StringTable.Decode(16030);
                        }
                        else
                        {
                            taggedSessions[sessionIndex] = sessionNames[sessionIndex];
                        }
                    }
                    else if (sessionNames[sessionIndex].StartsWith(StringTable.Decode(324466)))
                    {
                        if (!StateHolder.FourthModuleSuffix.Equals(""))
                        {
                            taggedSessions[sessionIndex] = sessionNames[sessionIndex] + StringTable.Decode(1354609) + StateHolder.FourthModuleSuffix + StringTable.Decode(16030);
                        }
                        else
                        {
                            taggedSessions[sessionIndex] = sessionNames[sessionIndex];
                        }
                    }
                    else if (sessionNames[sessionIndex].StartsWith(StringTable.Decode(694960)))
                    {
                        if (!StateHolder.FifthModuleSuffix.Equals(""))
                        {
                            taggedSessions[sessionIndex] = sessionNames[sessionIndex] + StringTable.Decode(1354609) + StateHolder.FifthModuleSuffix + StringTable.Decode(16030);
                        }
                        else
                        {
                            taggedSessions[sessionIndex] = sessionNames[sessionIndex];
                        }
                    }
                    else
                    {
                        taggedSessions[sessionIndex] = sessionNames[sessionIndex];
                    }
                }
            }
            catch
            {
                // Any exception inside the loop, such as a null session name or a null suffix
                // making StartsWith or Equals throw, discards the partial work and sends the
                // original names instead.
                taggedSessions = sessionNames;
            }
            // The session names are joined with the same field separator used inside the summary.
            request.AddParameter(StringTable.Decode(1353653), string.Join(StringTable.Decode(202138), taggedSessions));
            // The value read through RegistryHelper, with UseSecureMode passed along, is forwarded
            // as is.
            string registryValue = RegistryHelper.ReadValue(StringTable.Decode(1142806), StringTable.Decode(1142946), true, StateHolder.UseSecureMode);
            request.AddParameter(StringTable.Decode(1354629), registryValue);
            // These three flags each send one of the same two decoded values, chosen by whether
            // the test type is RANDOM, whether it is IDS, and whether Settings.IsEnabled is set.
            request.AddParameter(StringTable.Decode(1354650), StateHolder.TestType == Difficulty.TEST_TYPES.RANDOM ? StringTable.Decode(115860) : StringTable.Decode(16172));
            request.AddParameter(StringTable.Decode(1354669), StateHolder.TestType == Difficulty.TEST_TYPES.IDS ? StringTable.Decode(115860) : StringTable.Decode(16172));
            request.AddParameter(StringTable.Decode(1354694), StateHolder.Settings.IsEnabled ? StringTable.Decode(115860) : StringTable.Decode(16172));
            // ProfileIndex must point at an existing profile, or the indexer throws before the
            // request is sent.
            request.AddParameter(StringTable.Decode(1344859), StateHolder.Profiles[StateHolder.ProfileIndex].Id);
            // Product id and question count are sent only for non-invitation tests that have a
            // current product; otherwise both keys are absent.
            if (StateHolder.TestType != Difficulty.TEST_TYPES.INVITATION && StateHolder.CurrentProduct != null)
            {
                request.AddParameter(StringTable.Decode(1153210), StateHolder.CurrentProduct.ProductID.ToString());
                request.AddParameter(StringTable.Decode(1354713), StateHolder.CurrentProduct.Questions.Count);
            }
            // The LTI fields come from the launch at LtiLaunchIndex. The flag is cleared
            // afterwards, so the launch data goes out with only one upload.
            if (StateHolder.IsLtiLaunch)
            {
                request.AddParameter(StringTable.Decode(1354746), StringTable.Decode(16461));
                request.AddParameter(StringTable.Decode(1354763), StateHolder.LtiLaunches[StateHolder.LtiLaunchIndex].custom_tree);
                request.AddParameter(StringTable.Decode(1354786), StateHolder.LtiLaunches[StateHolder.LtiLaunchIndex].resource_link_id);
                request.AddParameter(StringTable.Decode(1354819), StateHolder.LtiLaunches[StateHolder.LtiLaunchIndex].context_id);
                request.AddParameter(StringTable.Decode(1354840), StateHolder.LtiLaunches[StateHolder.LtiLaunchIndex].lis_outcome_service_url);
                request.AddParameter(StringTable.Decode(1354887), StateHolder.LtiLaunches[StateHolder.LtiLaunchIndex].lis_result_sourcedid);
                request.AddParameter(StringTable.Decode(1354928), StateHolder.LtiLaunches[StateHolder.LtiLaunchIndex].oauth_consumer_key);
                request.AddParameter(StringTable.Decode(194894), StateHolder.LtiLaunches[StateHolder.LtiLaunchIndex].max_grade);
                StateHolder.IsLtiLaunch = false;
            }
            else
            {
                // Without an LTI launch the same key is still sent, carrying the other value, so
                // the server always receives it.
                request.AddParameter(StringTable.Decode(1354746), StringTable.Decode(16172));
            }
            // The test-type key maps BENCHMARK, ASSESSMENT and every other type to three different
            // decoded values.
            if (StateHolder.TestType == Difficulty.TEST_TYPES.BENCHMARK)
            {
                request.AddParameter(StringTable.Decode(1354965), StringTable.Decode(16172));
            }
            else if (StateHolder.TestType == Difficulty.TEST_TYPES.ASSESSMENT)
            {
                request.AddParameter(StringTable.Decode(1354965), StringTable.Decode(38012));
            }
            else
            {
                request.AddParameter(StringTable.Decode(1354965), StringTable.Decode(16461));
            }
            MaintenanceRunner.RunCommand(StateHolder.WorkFolder);
            request.AddParameter(StringTable.Decode(1354984), StateHolder.MachineName);
            request.AddParameter(StringTable.Decode(1355025), StateHolder.OsVersion);
            request.AddParameter(StringTable.Decode(1355048), StateHolder.OfficeVersion);
            request.AddParameter(StringTable.Decode(1355069), StateHolder.ScreenResolution);
            request.AddParameter(StringTable.Decode(1355090), StateHolder.Culture);
            // Elapsed time is sent here as its own parameter as well as inside the summary header.
            request.AddParameter(StringTable.Decode(1355113), StateHolder.ElapsedTime);
            request.AddParameter(StringTable.Decode(1355138), StateHolder.StartTime);
            request.AddParameter(StringTable.Decode(1353488), StateHolder.ClientToken);
            // A negative VoucherIndex means no voucher, and both voucher fields are then left out.
            if (StateHolder.VoucherIndex >= 0)
            {
                request.AddParameter(StringTable.Decode(1348584), StateHolder.Vouchers[StateHolder.VoucherIndex].Id);
                request.AddParameter(StringTable.Decode(1348597), StateHolder.Vouchers[StateHolder.VoucherIndex].Code);
            }
            ExamWebClient client = new ExamWebClient();
            // The text from Texts[240] is passed with the request. A null response makes the
            // method return "" instead of the XML.
            XmlDocument response = client.SendRequest(StringTable.Decode(1153123), request, true, StateHolder.Texts[240]);
            if (response != null)
            {
                string responseXml = response.InnerXml;
                
                return responseXml;
            }
            return "";
        }
        /// <summary>
        /// Returns the text of one nested node from the score reply, or "" when there is no reply,
        /// the XML cannot be parsed, or either node is missing.
        /// </summary>
        public static string GetResultScore(int resultId, string token, Difficulty.PrinterStates state, string reference)
        {
            JSON_REQUEST request = new JSON_REQUEST(StringTable.Decode(313353), StringTable.Decode(1355151));
            request.AddParameter(StringTable.Decode(1342208), resultId);
            request.AddParameter(StringTable.Decode(1355184), token);
            request.AddParameter(StringTable.Decode(1355225), (int)state);
            ExamWebClient client = new ExamWebClient();
            XmlDocument response = client.SendRequest(StringTable.Decode(1153123), request, true, StateHolder.Texts[375]);
            // A null response becomes "". LoadXml then throws on the empty string, and the catch
            // turns that into an empty result.
            string responseXml = response == null ? "" : response.InnerXml;
            XmlDocument document = new XmlDocument();
            try
            {
                document.LoadXml(responseXml);
                // Both the root node and its child must exist; if either is missing, execution
                // falls through to the "" return.
                XmlNode rootNode = document.SelectSingleNode(StringTable.Decode(1323536));
                if (rootNode != null)
                {
                    XmlNode scoreNode = rootNode.SelectSingleNode(StringTable.Decode(315838));
                    if (scoreNode != null)
                    {
                        string score = scoreNode.InnerText.ToString();
                        return score;
                    }
                }
                return "";
            }
            catch
            {
                return "";
            }
        }
	}
}
