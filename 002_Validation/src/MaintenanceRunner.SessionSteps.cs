using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Web.Script.Serialization;
using System.Xml;

namespace Validation
{
    /// <summary>
    /// The steps the session flows (ActivateSubscription, PrepareTestSession, LoadQuiz) take that
    /// nothing else uses.
    /// </summary>
    public static partial class MaintenanceRunner
    {
        private static XmlDocument AskServer(string handler, string function, Dictionary<string, object> parameters, string busyText)
        {
            ELBERA.JSON_REQUEST request = new ELBERA.JSON_REQUEST(handler, function);
            request.AddParameter("function", function);
            foreach (KeyValuePair<string, object> parameter in parameters)
            {
                request.AddParameter(parameter.Key, parameter.Value);
            }
            return new ExamWebClient().SendRequest(StringTable.Decode(1153123), request, true, busyText);
        }

        /// <summary>Keeps the level and software the session is prepared for.</summary>
        private static void SetLevelAndSoftware(int level, int software)
        {
            StateHolder.Level = level;
            StateHolder.Software = software;
        }

        /// <summary>
        /// Rolls back option changes that were not saved: the exam-mode and feedback options
        /// recorded before a saved project replaced them. With clear set the record is dropped.
        /// </summary>
        private static void RestoreSettings(bool clear)
        {
            if (StateHolder.PreviousOptions != null && StateHolder.PreviousOptions.Count >= 2)
            {
                RequestOptions.QuizOptions.ExamMode = StateHolder.PreviousOptions[0];
                RequestOptions.QuizOptions.ImmediateFeedback = StateHolder.PreviousOptions[1];
            }
            if (clear)
            {
                StateHolder.PreviousOptions = null;
            }
            StateHolder.Preferences.Dirty = false;
        }

        private static string SettingsKey(int level, int software, int unit, int foreas)
        {
            return StringTable.Decode(253436) + StateHolder.RegistrySubKey + "\\" + level + "_" + software + "_" + unit + "_" + foreas;
        }

        /// <summary>
        /// Reads the quiz options kept for this level, software, unit and foreas. Returns false
        /// when none were kept; with writeDefaults set the current options are then kept instead.
        /// </summary>
        private static bool ReadSettings(int level, int software, int unit, int foreas, bool writeDefaults, bool use64BitView)
        {
            string key = SettingsKey(level, software, unit, foreas);
            if (!RegistryHelper.ValueExists(key, "TimeLimit", use64BitView))
            {
                if (writeDefaults)
                {
                    RegistryHelper.WriteValue(key, "TimeLimit", RequestOptions.QuizOptions.TimeLimit, use64BitView);
                    RegistryHelper.WriteValue(key, "ExamMode", RequestOptions.QuizOptions.ExamMode ? 1 : 0, use64BitView);
                    RegistryHelper.WriteValue(key, "ImmediateFeedback", RequestOptions.QuizOptions.ImmediateFeedback ? 1 : 0, use64BitView);
                    RegistryHelper.WriteValue(key, "ShuffleQuestions", RequestOptions.QuizOptions.ShuffleQuestions ? 1 : 0, use64BitView);
                }
                return false;
            }
            RequestOptions.QuizOptions.TimeLimit = RegistryHelper.ReadValue(key, "TimeLimit", use64BitView);
            RequestOptions.QuizOptions.ExamMode = RegistryHelper.ReadValue(key, "ExamMode", use64BitView) != 0;
            RequestOptions.QuizOptions.ImmediateFeedback = RegistryHelper.ReadValue(key, "ImmediateFeedback", use64BitView) != 0;
            RequestOptions.QuizOptions.ShuffleQuestions = RegistryHelper.ReadValue(key, "ShuffleQuestions", use64BitView) != 0;
            return true;
        }

        /// <summary>
        /// Makes the database folder ready for Access tasks: it is created when missing, and with
        /// removeLocks set the lock files left by an earlier run are deleted.
        /// </summary>
        private static void PrepareAccess(bool removeLocks)
        {
            if (string.IsNullOrEmpty(StateHolder.DatabasePath))
            {
                return;
            }
            Directory.CreateDirectory(StateHolder.DatabasePath);
            if (removeLocks)
            {
                foreach (string lockFile in Directory.GetFiles(StateHolder.DatabasePath, "*.ldb").Concat(Directory.GetFiles(StateHolder.DatabasePath, "*.laccdb")))
                {
                    try { File.Delete(lockFile); } catch (IOException) { }
                }
            }
        }

        /// <summary>
        /// Loads the user's products from the server (JSON in the reply's result node) into
        /// StateHolder.CurrentUser; false when there is no reply.
        /// </summary>
        internal static bool LoadUserSubscriptions()
        {
            XmlDocument response = AskServer(StringTable.Decode(272259), "user_products", new Dictionary<string, object> { { "user_id", StateHolder.UserId } }, StateHolder.Texts[514]);
            XmlNode result = response == null ? null : response.SelectSingleNode("root/result");
            if (result == null)
            {
                return false;
            }
            if (StateHolder.CurrentUser == null)
            {
                StateHolder.CurrentUser = new StateHolder.USER { Uid = StateHolder.UserId, UserName = StateHolder.UserName };
            }
            StateHolder.CurrentUser.UserProducts = new JavaScriptSerializer().Deserialize<List<StateHolder.PRODUCT>>(result.InnerText);
            return true;
        }

        /// <summary>
        /// Asks the server for the questions of the items picked (in session order) and fills
        /// savedItems with them; false when there is no reply. With onlyOpen set, items already
        /// done are not asked for.
        /// </summary>
        private static bool LoadSavedItems(BusyScope.AnswerItem[] items, ref BusyScope.SavedItem[] savedItems, bool onlyOpen)
        {
            string ids = string.Join(",", items.Where(item => !onlyOpen || !item.IsDone).Select(item => item.Id.ToString()).ToArray());
            XmlDocument response = AskServer(StringTable.Decode(313353), "saved_items", new Dictionary<string, object> { { "items", ids }, { "language", StateHolder.AccessVersion } }, StateHolder.Texts[173]);
            XmlNode list = response == null ? null : response.SelectSingleNode("root/items");
            if (list == null)
            {
                return false;
            }
            List<BusyScope.SavedItem> loaded = new List<BusyScope.SavedItem>();
            foreach (XmlNode node in list.SelectNodes("item"))
            {
                BusyScope.SavedItem item = new BusyScope.SavedItem();
                item.QuestionId = ToInt(node.SelectSingleNode("id") == null ? "" : node.SelectSingleNode("id").InnerText);
                item.Category = ToInt(node.SelectSingleNode("category") == null ? "" : node.SelectSingleNode("category").InnerText);
                item.Origin = ToInt(node.SelectSingleNode("origin") == null ? "" : node.SelectSingleNode("origin").InnerText);
                item.RequiresPayment = node.SelectSingleNode("paid") != null && ParseBool(node.SelectSingleNode("paid").InnerText);
                item.Files = node.SelectNodes("file").Cast<XmlNode>().Select(file => new BusyScope.SavedFile
                {
                    Kind = file.Attributes["kind"] == null ? "" : file.Attributes["kind"].Value,
                    Name = file.InnerText
                }).ToArray();
                loaded.Add(item);
            }
            savedItems = loaded.ToArray();
            return true;
        }

        /// <summary>
        /// Asks which days of the control matrix the test covers and keeps them as the question
        /// list (ids joined by commas); false when the server gives no days.
        /// </summary>
        private static bool LoadMatrixDays(int testId, int weekId, int metricId, int roleColumn, bool includeDone, bool quiet)
        {
            XmlDocument response;
            try
            {
                response = AskServer(StringTable.Decode(313353), "matrix_days", new Dictionary<string, object>
                {
                    { "test_id", testId }, { "week_id", weekId }, { "metric_id", metricId }, { "role_column", roleColumn }, { "include_done", includeDone }
                }, StateHolder.Texts[757]);
            }
            catch (System.Net.WebException)
            {
                if (quiet)
                {
                    return false;
                }
                throw;
            }
            XmlNodeList days = response == null ? null : response.SelectNodes("root/days/day");
            if (days == null || days.Count == 0)
            {
                return false;
            }
            StateHolder.QuestionList = string.Join(",", days.Cast<XmlNode>().Select(day => day.InnerText).ToArray());
            return true;
        }

        /// <summary>
        /// Prepares the session of an all-days test the way the other tests' is prepared
        /// (PrepareTestSession): the server is asked for the questions of the days' question ids,
        /// and the session (the single all-days section, StateHolder.CurrentSections) is prepared
        /// from them with the test set-up's questions. False when there is no day, the server
        /// gives no questions, or the preparation fails.
        /// </summary>
        internal static bool FillAllDaysTest(ref DynamicBinder.Answer[] questions, int[] days, int testId, int weekId, int metricId, int roleColumn, string version)
        {
            BusyScope.SavedItem[] savedItems = new BusyScope.SavedItem[0];
            if (days.Length == 0 || !LoadSavedItems(days.Select(day => new BusyScope.AnswerItem { Id = day }).ToArray(), ref savedItems, false))
            {
                return false;
            }
            return PrepareTestSession(StateHolder.CurrentSections, ref savedItems, ref questions, testId, weekId, metricId, roleColumn, version);
        }

        /// <summary>
        /// True when the variant code is one of the version codes the installed program
        /// supports (the current mode or the sync strategy).
        /// </summary>
        private static bool IsSupportedVariant(int code)
        {
            return code != 0 && (code == (int)StateHolder.CurrentMode || code == (int)StateHolder.SyncStrategy);
        }

        /// <summary>Starts the session's stopwatches afresh.</summary>
        private static void InitializeTimers()
        {
            StateHolder.SessionWatch = new Stopwatch();
            StateHolder.SessionTimer = new Stopwatch();
            StateHolder.TaskStopwatch = new Stopwatch();
            StateHolder.TestStopwatch = Stopwatch.StartNew();
            StateHolder.QuestionStopwatch = Stopwatch.StartNew();
            StateHolder.ElapsedTimer = new Stopwatch();
        }

        /// <summary>True when the display was set up by the user (a full-screen setting is kept).</summary>
        private static bool HasDisplayOverride()
        {
            return !string.IsNullOrEmpty(StateHolder.FullScreen);
        }

        /// <summary>Closes the documents the program opened for the previous task.</summary>
        private static void CloseOpenDocuments()
        {
            PrintJob.ResetDocument();
            StateHolder.PageXml = null;
        }

        /// <summary>Forgets what the previous session left in memory.</summary>
        private static void ClearTemporaryState()
        {
            StateHolder.ErrorMessages = new List<string>();
            StateHolder.Warnings = new string[0];
            StateHolder.VisitedPages = new int[0];
            StateHolder.MaxVisitedIndex = 0;
            StateHolder.SkippedAhead = false;
        }

        /// <summary>
        /// The session can start only with texts loaded, a work folder and a trial or paid
        /// subscription known.
        /// </summary>
        private static bool CheckPrerequisites()
        {
            return StateHolder.Texts != null && !string.IsNullOrEmpty(StateHolder.LocalRootPath) && !string.IsNullOrEmpty(StateHolder.IsTrial);
        }

        /// <summary>
        /// Customises the order of the questions for the test's type: they follow their sections
        /// (ParentId); in a random test that is not a wrong-answers test (wrongMode), the questions
        /// of a section that is not repeated are put in a random order, while a repeated section's
        /// keep the set-up's order (Repeated picks the ordering). Nothing is dropped; false when
        /// there is no question.
        /// </summary>
        internal static bool ApplyTestMode(BusyScope.AnswerItem[] sections, ref BusyScope.SavedItem[] order, bool wrongMode)
        {
            List<int> sectionIds = sections.Select(section => section.Id).ToList();
            bool shuffle = StateHolder.TestType == Difficulty.TEST_TYPES.RANDOM && !wrongMode;
            Random random = new Random();
            order = order.Select((item, position) => new { item, key = shuffle && !item.Repeated ? random.Next() : position })
                .OrderBy(entry => sectionIds.IndexOf(entry.item.ParentId)).ThenBy(entry => entry.key).Select(entry => entry.item).ToArray();
            return order.Length > 0;
        }

        /// <summary>
        /// Puts the items in the order kept from the interrupted session (StateHolder.ResumeData:
        /// question ids joined by commas); items not listed follow in their order.
        /// </summary>
        private static void ApplySavedOrder(ref BusyScope.SavedItem[] savedItems)
        {
            if (string.IsNullOrEmpty(StateHolder.ResumeData))
            {
                return;
            }
            List<string> ids = StateHolder.ResumeData.Split(',').ToList();
            savedItems = savedItems.OrderBy(item =>
            {
                int index = ids.IndexOf(item.QuestionId.ToString());
                return index < 0 ? int.MaxValue : index;
            }).ToArray();
        }

        /// <summary>Takes the wait text down; with clearPending the pending text goes too.</summary>
        public static void CloseWaitWindow(bool clearPending)
        {
            StateHolder.StatusText = "";
            if (clearPending)
            {
                StateHolder.PendingText = "";
            }
        }
    }
}
