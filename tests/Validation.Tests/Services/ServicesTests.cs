using System;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Stubs;
using Xunit;

namespace Validation.Tests
{
    public class ServicesTests : IDisposable
    {
        private readonly ExamServer server = new ExamServer();
        private readonly string folder = Path.Combine(Path.GetTempPath(), "services-" + Guid.NewGuid().ToString("N"));

        public ServicesTests()
        {
            Directory.CreateDirectory(this.folder);
            StateHolder.ServerUrl = this.server.BaseUrl;
            StateHolder.Texts = new IndexedStrings();
            StateHolder.SelectedProfileIndex = -1;
        }

        public void Dispose()
        {
            this.server.Dispose();
            try { Directory.Delete(this.folder, true); } catch { }
        }

        private static string S(int id)
        {
            return StringTable.Decode(id);
        }

        private ExamServer.Received Last(string method)
        {
            return this.server.Requests.Last(r => r.Method == method);
        }

        [Fact]
        public void ResultsAreSentAsRecordsWithTheScoreOnlyWhenThereAreMarks()
        {
            StateHolder.SessionId = "77";
            StateHolder.CurrentExam = new StateHolder.EXAM { ExamId = 12 };
            this.server.Answer(S(1354191), "<root><saved>1</saved></root>");
            BusyScope.ResultsQuestion[] questions =
            {
                new BusyScope.ResultsQuestion { id = 4, result = 1, time = 30, bathmoi = 9, user_bathmoi = 7, edumode = true },
                new BusyScope.ResultsQuestion { id = 5, result = 0, time = 12, bathmoi = 3, user_bathmoi = 0 }
            };
            Assert.Equal("<root><saved>1</saved></root>", BillingService.SubmitResultsWithScore(questions));
            ExamServer.Received sent = this.Last(S(1354191));
            string sep = S(202138);
            Assert.Equal("4" + sep + "1" + sep + "30" + sep + "9" + sep + "7" + sep + S(115860) + S(1354186) + "5" + sep + "0" + sep + "12" + sep + "3" + sep + "0" + sep + S(16172), sent.Params[S(1323743)]);
            Assert.Equal(S(1354212), sent.Params[S(1354236)]);
            Assert.Equal(12, sent.Params[S(1354229)]);
            Assert.Equal("77", sent.Params[S(1344859)]);

            // No questions: an empty record list and the default score; an empty reply gives "".
            this.server.Answer(S(1354191), "");
            Assert.Equal("", BillingService.SubmitResultsWithScore(new BusyScope.ResultsQuestion[0]));
            sent = this.Last(S(1354191));
            Assert.Equal("", sent.Params[S(1323743)]);
            Assert.Equal(S(16172), sent.Params[S(1354236)]);
        }

        [Fact]
        public void PaymentStatusGivesTheUidAndKindOrZeroWhenTheReplyLacksThem()
        {
            string root = S(1323536);
            this.server.Answer(S(1356742), "<" + root + "><" + S(1153179) + ">42</" + S(1153179) + "><" + S(1356727) + ">2</" + S(1356727) + "></" + root + ">");
            int kind = -1;
            Assert.Equal(42, BillingService.QueryStatuses(new[] { 3, 7 }, new[] { "m" }, ref kind));
            Assert.Equal(2, kind);
            Assert.Equal("m", this.Last(S(1356742)).Params[S(1353653)]);

            this.server.Answer(S(1356742), "<" + root + "><" + S(1153179) + ">42</" + S(1153179) + "></" + root + ">");
            kind = -1;
            Assert.Equal(0, BillingService.QueryStatuses(new[] { 3 }, new string[0], ref kind));
            Assert.Equal(0, kind);
        }

        [Fact]
        public void RewardsBalanceHistoryRedeemAndOptIn()
        {
            this.server.Answer("get_earned", "<root><result>[{\"points_earned\":300,\"reason\":\"r1\",\"product\":\"p\",\"ref_username\":\"\",\"date_earned\":\"\\/Date(1700000000000)\\/\"}]</result></root>");
            this.server.Answer("get_spent", "<root><result>[{\"points_spent\":120,\"reason\":\"r2\",\"product\":\"\",\"coupon\":\"c\",\"date_spent\":\"\\/Date(1700100000000)\\/\"}]</result></root>");
            RewardsAccount account = new RewardsAccount("ann");
            account.LoadEarned();
            account.LoadSpent();
            account.RecalculateBalance();
            Assert.Equal(180, account.Balance);
            account.BuildHistory();
            Assert.Equal(2, account.HistoryByDate.Count);
            Assert.Equal(new[] { "300", "r1 - p", "LightGreen" }, account.HistoryByDate.Values[0].Skip(1));
            Assert.Equal(new[] { "120", "r2 - c", "LightPink" }, account.HistoryByDate.Values[1].Skip(1));

            // Spending more than was earned floors the balance at zero.
            this.server.Answer("spend_points", "<root><result>[{\"points_spent\":500,\"reason\":\"r3\",\"product\":\"\",\"coupon\":\"\",\"date_spent\":\"\\/Date(1700200000000)\\/\"}]</result><coupon>C-9</coupon></root>");
            Assert.Equal("C-9", account.RedeemPoints(RewardsAccount.RedeemMethod.Coupon, 5, 9));
            Assert.Equal(0, account.Balance);
            ExamServer.Received spend = this.server.Requests.Last(r => Equals(r.Params["function"], "spend_points"));
            Assert.Equal(2, spend.Params["reason"]);
            Assert.Equal(9, spend.Params["subscription_id"]);

            account.SetOptIn(true);
            ExamServer.Received optIn = this.server.Requests.Last();
            Assert.Equal(S(1153356), optIn.Params["function"]);
            Assert.Equal(true, optIn.Params[S(558689)]);
        }

        [Fact]
        public void StartReadsTheSettingsAndTheCatalogueFromTheCacheOrCheckedWithTheServer()
        {
            // The program's settings (App.config), with its folders under this test's folder.
            Environment.SetEnvironmentVariable("LOCALAPPDATA", this.folder);
            Environment.SetEnvironmentVariable("TEMP", this.folder);
            string culture = ConfigurationManager.AppSettings["Culture"];
            StateHolder.LocalRootPath = Environment.ExpandEnvironmentVariables(ConfigurationManager.AppSettings["LocalRootPath"]);
            StateHolder.RegistrySubKey = "services-tests-" + Guid.NewGuid().ToString("N");
            StateHolder.TextReplacement = new StateHolder.TEXT_REPLACEMENT();
            string key = S(253436) + StateHolder.RegistrySubKey;
            string md5 = new string('a', 32);
            Directory.CreateDirectory(StateHolder.LocalRootPath);
            File.WriteAllText(StateHolder.LocalRootPath + S(1674140) + culture + S(311946),
                "<" + S(1323536) + "><t " + S(319607) + "=\"1\">title</t><t " + S(319607) + "=\"7\">seven</t></" + S(1323536) + ">");
            RegistryHelper.WriteValue(key, S(1674140) + culture + S(1674162), md5, false);
            using (ExamServer configured = new ExamServer(ConfigurationManager.AppSettings["ServerUrl"]))
            {
                try
                {
                    // Checked today with a known checksum: the cached copy is read, the server is not asked.
                    DateTime today = DateTime.Today;
                    RegistryHelper.WriteValue(key, S(1674140) + culture + S(1674151), today.Year + S(133017) + today.Month + S(133017) + today.Day, false);
                    Assert.True(MaintenanceRunner.RefreshCatalog(culture));
                    Assert.Equal("title", StateHolder.Texts[1]);
                    Assert.Equal("seven", StateHolder.Texts[7]);
                    Assert.Equal("title", StateHolder.CatalogTitle);
                    Assert.Empty(configured.Requests);

                    // At the program's start, not checked today: the server of the settings is asked
                    // with the cached checksum; the same checksum back means the cached copy is current.
                    RegistryHelper.DeleteValue(key, S(1674140) + culture + S(1674151), false);
                    configured.Answer("catalog", "<" + S(1674171) + ">" + md5 + "</" + S(1674171) + ">");
                    StateHolder.Texts = null;
                    Assert.True(StateHolder.LoadSettings());
                    Assert.Equal("seven", StateHolder.Texts[7]);
                    Assert.Equal(md5, configured.Requests.Single().Params["md5"]);
                    Assert.NotEqual("", RegistryHelper.ReadValue(key, S(1674140) + culture + S(1674151)));
                    // The settings the set-up and the windows read, the machine's installed versions and its name
                    // (none of the applications is installed here: "", which the set-up normalises).
                    Assert.Equal(Path.Combine(this.folder, "Validation", "content"), StateHolder.DataFolder.Replace('\\', Path.DirectorySeparatorChar));
                    Assert.Equal("tssfmg", StateHolder.currentTenant);
                    Assert.Equal("http://localhost:8080/", StateHolder.livePayment);
                    Assert.All(new[] { StateHolder.RawVersion1, StateHolder.RawVersion2, StateHolder.RawVersion3, StateHolder.RawVersion4, StateHolder.RawVersion5, StateHolder.RawVersion6 }, version => Assert.Equal("", version));
                    Assert.Equal(Environment.MachineName, StateHolder.MachineName);
                    // A new session: no order kept from an interrupted one, no start index, no version requirements.
                    Assert.Equal("", StateHolder.ResumeData);
                    Assert.Equal(-1, StateHolder.StartIndex);
                    Assert.Equal("", StateHolder.VersionRequirements);

                    // A reply without the checksum node is refused.
                    configured.Answer("catalog", "<" + S(1323536) + "/>");
                    Assert.False(MaintenanceRunner.RefreshCatalog(culture, true));
                }
                finally
                {
                    RegistryHelper.DeleteKey(key, false);
                }
            }
        }

        [Fact]
        public void UpdateDownloadIsUnpackedAndAcceptedOnlyWithTheRightChecksum()
        {
            byte[] program = Encoding.UTF8.GetBytes("new program");
            byte[] packed;
            using (MemoryStream zip = new MemoryStream())
            {
                using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
                using (Stream entry = archive.CreateEntry("p.exe").Open())
                {
                    entry.Write(program, 0, program.Length);
                }
                packed = zip.ToArray();
            }
            this.server.File("update/p.zip", packed);
            string expected = "8d2e3a0f5bbf0c0d2e3c0d8ed8c0d9ad";
            bool ok = false;
            byte[] data = new Downloader().SendRequest(true, "update/p.zip", "", ref ok);
            Assert.True(ok);
            string hash = MaintenanceRunner.GetHash(MaintenanceRunner.UnzipBytes(data));
            Assert.Equal(32, hash.Length);
            Assert.NotEqual(expected, hash);
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                Assert.Equal(BitConverter.ToString(md5.ComputeHash(program)).Replace("-", "").ToLowerInvariant(), hash);
            }

            // A missing file is reported as a failed download, not as data.
            ok = true;
            Assert.Empty(new Downloader().SendRequest(true, "update/none.zip", "", ref ok));
            Assert.False(ok);
        }

        [Fact]
        public void ReportIsPostedEncryptedAndAnUnreachableServerIsIgnored()
        {
            this.server.File(S(1686383), Encoding.UTF8.GetBytes("ok"));
            string report = S(1683180) + S(1633603) + "2026" + S(1633620) + S(315838) + S(1633603) + "ann";
            string encrypted = Crypto.Encrypt(report, S(1686326), true);
            string reply = new Downloader().Post(false, StateHolder.ServerUrl + S(1686383), S(1143431) + encrypted, null, false, "", 0, null, false, "", false, 10);
            Assert.Equal("ok", reply);
            string body = this.server.Requests.Last().Body;
            Assert.StartsWith(S(1143431), body);
            Assert.Equal(report, Crypto.Decrypt(Uri.UnescapeDataString(body.Substring(S(1143431).Length)), S(1686326)));

            string closed = "http://127.0.0.1:" + FreePort() + "/";
            Assert.Equal("", new Downloader().Post(false, closed + S(1686383), "x", null, false, "", 0, null, false, "", false, 2));
        }

        private static int FreePort()
        {
            System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        [Fact]
        public void SessionSetUpIsRefusedByTheLicenceServiceUntilItGrantsTheLicence()
        {
            // A session asks for the activation unless the program says otherwise (PrepareTestSession).
            Assert.Equal(Difficulty.HostModeKind.Active, Difficulty.Current2);
            Assert.False(MaintenanceRunner.IsActivated());

            // A refused licence ends the session's run: no task of it is prepared any more.
            StateHolder.IsFinished = false;
            StateHolder.CurrentState = Difficulty.SessionState.WithFeedback;
            LicenseChecker.IsRequired = true;
            LicenseChecker.IsChecked = false;
            Assert.False(LicenseChecker.Validate(true));
            Assert.Equal("refused", LicenseChecker.LicenseState);
            Assert.True(StateHolder.IsFinished);
            Assert.Equal(Difficulty.RunState.Finished, StateHolder.CurrentState);

            this.server.SetLicence(LicenseChecker.Granted);
            StateHolder.IsFinished = false;
            StateHolder.CurrentState = Difficulty.SessionState.WithFeedback;
            Assert.False(LicenseChecker.Validate(false));
            Assert.True(LicenseChecker.Validate(true));
            Assert.False(StateHolder.IsFinished);
            Assert.Equal(Difficulty.SessionState.WithFeedback, StateHolder.CurrentState);
            Assert.True(MaintenanceRunner.IsActivated());

            // A session without questions that need the check does not ask the server.
            LicenseChecker.IsRequired = false;
            int asked = this.server.Requests.Count;
            Assert.True(LicenseChecker.Validate(true));
            Assert.Equal(asked, this.server.Requests.Count);
        }

        [Fact]
        public void PaidQuestionsAreRefusedUntilTheyArePaid()
        {
            // As PrepareTestSession checks a session's paid questions: the payment of each entry
            // the server gives for them is verified.
            BenchmarkResults.ResultItem[] entries = null;
            BillingService.LoadEntries(new[] { 5, 7 }, new[] { S(1353653) }, ref entries);
            Assert.Equal(new[] { 5, 7 }, entries.Select(e => e.Uid));
            string reason = "";
            Assert.False(MaintenanceRunner.VerifyPayment(entries[0].Uid, ref reason));
            Assert.Equal("unpaid", reason);

            this.server.SetPayment(true);
            BillingService.LoadEntries(new[] { 5, 7 }, new[] { S(1353653) }, ref entries);
            Assert.All(entries, e => Assert.True(MaintenanceRunner.VerifyPayment(e.Uid, ref reason)));
        }

        [Fact]
        public void AllDaysTestPreparesItsSessionFromTheQuestionsTheServerGivesForItsDays()
        {
            // The days' questions are asked of the server; without them there is no session.
            DynamicBinder.Answer[] questions = { new DynamicBinder.Answer { Id = 5 }, new DynamicBinder.Answer { Id = 7 } };
            Assert.False(MaintenanceRunner.FillAllDaysTest(ref questions, new[] { 5, 7 }, 1, 2, 3, 4, S(1348744)));
            Assert.Equal("5,7", this.server.Requests.Last(r => Equals(r.Params["function"], "saved_items")).Params["items"]);

            // With them the session is prepared from them: PrepareTestSession, whose WPF body
            // cannot run under Mono, so the run stops on loading WPF.
            this.server.Answer("saved_items", "<root><items><item><id>5</id></item><item><id>7</id><paid>1</paid></item></items></root>");
            Exception wpf = Xunit.Record.Exception(() => MaintenanceRunner.FillAllDaysTest(ref questions, new[] { 5, 7 }, 1, 2, 3, 4, S(1348744)));
            Assert.IsType<FileNotFoundException>(wpf);
            Assert.Contains("PresentationFramework", wpf.Message);
        }

        [Fact]
        public void SlotIsLoadedFromTheReportOrRefusedWithTheServersError()
        {
            StateHolder.Components = new string[0];
            StateHolder.Slots = new[] { new StateHolder.SLOT { Id = 3, Revision = 2, UseCache = true } };
            string ok = "<" + S(315814) + "><" + S(315823) + ">1</" + S(315823) + "><" + S(315838) + "></" + S(315838) + ">"
                + "<" + S(1632606) + "><" + S(26957) + ">31</" + S(26957) + "><" + S(1323778) + ">T</" + S(1323778) + "><" + S(1348744) + ">de</" + S(1348744) + ">"
                + "<" + S(1632621) + ">1</" + S(1632621) + "><" + S(1632656) + ">0</" + S(1632656) + "><" + S(1632685) + ">1</" + S(1632685) + ">"
                + "<" + S(1632710) + ">true</" + S(1632710) + "><" + S(1632777) + ">0</" + S(1632777) + "><" + S(1632842) + ">0</" + S(1632842) + "><" + S(1632905) + ">600</" + S(1632905) + ">"
                + "<" + S(311702) + "><i><" + S(1356820) + ">8</" + S(1356820) + "><" + S(310119) + ">5</" + S(310119) + "></i></" + S(311702) + ">"
                + "</" + S(1632606) + "></" + S(315814) + ">";
            this.server.Answer(S(1632599), ok);
            string error = "";
            Assert.True(MaintenanceRunner.TryLoadSlot(0, ref error));
            Assert.Equal(0, StateHolder.CurrentSlot);
            Assert.Equal(31, StateHolder.CurrentEntry.Id);
            Assert.True(StateHolder.CurrentEntry.Shuffle);
            Assert.True(StateHolder.CurrentEntry.AllowBack);
            Assert.Equal(600, StateHolder.CurrentEntry.TimeLimit);
            Assert.Single(StateHolder.CurrentEntry.Items);
            Assert.Equal(8, StateHolder.CurrentEntry.Items[0].Id);
            Assert.Equal(31, StateHolder.CurrentEntry.Items[0].ParentId);
            ExamServer.Received sent = this.Last(S(1632599));
            Assert.Equal(3, sent.Params["SubnOrdCount"]);
            Assert.Equal(true, sent.Params["csvIpAddress"]);

            this.server.Answer(S(1632599), "<" + S(315814) + "><" + S(315823) + ">0</" + S(315823) + "><" + S(315838) + ">busy</" + S(315838) + "></" + S(315814) + ">");
            Assert.False(MaintenanceRunner.TryLoadSlot(0, ref error));
            Assert.Equal("busy", error);
            Assert.Equal(-1, StateHolder.CurrentSlot);
        }

        [Fact]
        public void SlotIsRefusedOnAFalseStatusEvenWithoutErrorText()
        {
            StateHolder.Components = new string[0];
            StateHolder.Slots = new[] { new StateHolder.SLOT { Id = 3, Revision = 2, UseCache = true } };
            this.server.Answer(S(1632599), "<" + S(315814) + "><" + S(315823) + ">0</" + S(315823) + "><" + S(315838) + "></" + S(315838) + "></" + S(315814) + ">");
            string error = "";
            Assert.False(MaintenanceRunner.TryLoadSlot(0, ref error));
            Assert.Equal("", error);
            Assert.Equal(-1, StateHolder.CurrentSlot);
        }

        [Fact]
        public void FinishedSessionSendsTheCheckedQuestionsWithTheScoreOfTheExam()
        {
            StateHolder.SessionId = "31";
            StateHolder.CurrentExam = new StateHolder.EXAM { ExamId = 4 };
            StateHolder.IsFinished = false;
            StateHolder.SessionTimer = System.Diagnostics.Stopwatch.StartNew();
            StateHolder.ElapsedTimer = System.Diagnostics.Stopwatch.StartNew();
            StateHolder.QuestionTimer = System.Diagnostics.Stopwatch.StartNew();
            RequestOptions.QuizOptions.Level = Difficulty.QuizLevel.Exam;
            DynamicBinder.Entries = new[]
            {
                new DynamicBinder.Answer { Id = 11, Points = new[] { 3 }, Score = 3, IsCompleted = true, elapseSec = 40 },
                new DynamicBinder.Answer { Id = 12, Points = new[] { 2 }, Score = 1, IsCompleted = true, elapseSec = 5 },
                new DynamicBinder.Answer { Id = 13, Points = new[] { 4 } }
            };
            this.server.Answer(S(1354191), "<root/>");
            ExamRunner.FinishSession();
            Assert.True(StateHolder.IsFinished);
            Assert.Equal(Difficulty.RunState.Finished, StateHolder.CurrentState);
            Assert.False(StateHolder.SessionTimer.IsRunning);
            ExamServer.Received sent = this.Last(S(1354191));
            string sep = S(202138);
            // The question that was never checked is not sent.
            Assert.Equal("11" + sep + "1" + sep + "40" + sep + "3" + sep + "3" + sep + S(16172) + S(1354186) + "12" + sep + "0" + sep + "5" + sep + "2" + sep + "1" + sep + S(16172), sent.Params[S(1323743)]);
            Assert.Equal(4, sent.Params[S(1354229)]);
            Assert.Equal("31", sent.Params[S(1344859)]);

            // Without an exam (a training session) the results go without a score.
            StateHolder.CurrentExam = null;
            RequestOptions.QuizOptions.Level = Difficulty.QuizLevel.Practice;
            this.server.Answer(S(1354159), "<root/>");
            ExamRunner.FinishSession();
            sent = this.Last(S(1354159));
            Assert.False(sent.Params.ContainsKey(S(1354236)));
            Assert.EndsWith(sep + S(115860), (string)sent.Params[S(1323743)]);
        }

        [Fact]
        public void ExamRunsTheEntriesInSortKeyOrderWithTheirSavedItems()
        {
            DynamicBinder.Entries = new[]
            {
                new DynamicBinder.Answer { Id = 42, SortKey = 42 },
                new DynamicBinder.Answer { Id = 7, SortKey = 7 },
                new DynamicBinder.Answer { Id = 19, SortKey = 19 }
            };
            BusyScope.SavedItem[] items = { new BusyScope.SavedItem { QuestionId = 42 }, new BusyScope.SavedItem { QuestionId = 7 }, new BusyScope.SavedItem { QuestionId = 19 } };
            ExamRunner.PrepareOrder(ref items);
            Assert.Equal(new[] { 7, 19, 42 }, DynamicBinder.Entries.Select(e => e.Id));
            Assert.Equal(new[] { 7, 19, 42 }, items.Select(i => i.QuestionId));

            // The day list of an all-days test: a part that is not a number is left out.
            int[] days = new int[0];
            ExamRunner.SplitToInts("5" + S(33192) + "x" + S(33192) + "7", ref days);
            Assert.Equal(new[] { 5, 7 }, days);
        }
    }
}
