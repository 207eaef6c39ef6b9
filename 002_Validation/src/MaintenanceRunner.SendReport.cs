using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
namespace Validation
{
    public static partial class MaintenanceRunner
    {
        /// <summary>
        /// Shutdown path: removes leftover folders, builds a diagnostic report, posts it encrypted,
        /// optionally posts a result note, then restores the desktop, closes every window and ends
        /// the process. Every step is wrapped so that a failure in one does not stop the later
        /// steps, and the method never returns normally because it ends with Environment.Exit.
        /// </summary>
        public static void SendReport(string userName, string resultNote = "")
        {
            // Each folder delete is guarded on its own, so a locked or missing folder leaves the
            // other two deletes and the report unaffected.
            if (Directory.Exists(StateHolder.LocalRootPath + StringTable.Decode(315771)))
            {
                try
                {
                    Directory.Delete(StateHolder.LocalRootPath + StringTable.Decode(315771), recursive: true);
                }
                catch { }
            }
            if (Directory.Exists(StateHolder.LocalRootPath + StringTable.Decode(1683136)))
            {
                try
                {
                    Directory.Delete(StateHolder.LocalRootPath + StringTable.Decode(1683136), recursive: true);
                }
                catch { }
            }
            if (Directory.Exists(StateHolder.LocalRootPath + StringTable.Decode(1683157)))
            {
                try
                {
                    Directory.Delete(StateHolder.LocalRootPath + StringTable.Decode(1683157), recursive: true);
                }
                catch { }
            }
            // The outer catch covers the whole report and upload block. Any unexpected failure
            // there, such as an index out of range or a null path, skips the rest of the report
            // but still reaches the desktop restore and exit below.
            try
            {
                try
                {
                    // Status text and background shutdown come before the report so the user sees
                    // progress while the slow data collection and network calls run.
                    ShowMessage(StateHolder.StatusTexts.ClosingMessage, hide: false);
                    BackgroundTasks.StopAll();
                    // A logger is created here only when none exists and the run is neither demo
                    // nor offline, so the log entry count further down can still be reported.
                    if (StateHolder.Checks == null && !StateHolder.IsDemo && !StateHolder.IsOffline)
                    {
                        StateHolder.Checks = new FileLogger();
                    }
                }
                catch { }
                string joined;
                int index;
                // Only the first character of each path is used as the drive letter, which assumes
                // both paths start with a drive letter. A UNC or relative path gives a character
                // that DriveInfo rejects, and the whole report is then skipped by the outer catch.
                string systemDrive = MemoryCleaner.StartupPath.Substring(0, 1);
                string dataDrive = StateHolder.OutputFolder.Substring(0, 1);
                DriveInfo systemDriveInfo = new DriveInfo(systemDrive);
                DriveInfo dataDriveInfo = new DriveInfo(dataDrive);
                NetworkInfo network = new NetworkInfo();
                // Each line of the report is a key, the value separator, then the value. Lines are
                // joined with the line separator. Field order is fixed by the sequence of
                // statements below, so moving a line changes where that field appears in the
                // posted report.
                string report = "";
                string valueSeparator = StringTable.Decode(1633603);
                string lineSeparator = StringTable.Decode(1633620);
                report = report + StringTable.Decode(1683180) + valueSeparator + CurrentDate().ToString(StringTable.Decode(311385));
                // Only the first field is prefixed without a line separator. Every later field
                // starts with one, so the report has no leading separator.
                string[] userParts = [report, lineSeparator, StringTable.Decode(315838), valueSeparator, userName];
                report = string.Concat(userParts);
                string[] processParts = [report, lineSeparator, StringTable.Decode(279759), valueSeparator, MemoryCleaner.ProcessId.ToString()];
                report = string.Concat(processParts);
                string[] osParts = new string[5]
                {
                    report,
                    lineSeparator,
                    StringTable.Decode(178340),
                    valueSeparator,
                    null
                };
                osParts[4] = Environment.OSVersion.Version.ToString();
                report = string.Concat(osParts);
                string[] programParts = [report, lineSeparator, StringTable.Decode(1683191), valueSeparator, string.Join(StringTable.Decode(202138), StateHolder.InstalledPrograms)];
                report = string.Concat(programParts);
                string[] runningParts = [report, lineSeparator, StringTable.Decode(1683224), valueSeparator, string.Join(StringTable.Decode(202138), StateHolder.RunningProcesses)];
                report = string.Concat(runningParts);
                string[] accessParts = [report, lineSeparator, StringTable.Decode(1683267), valueSeparator, StateHolder.AccessVersion];
                report = string.Concat(accessParts);
                string[] officeParts = [report, lineSeparator, StringTable.Decode(1683314), valueSeparator, StateHolder.OfficeVersion];
                report = string.Concat(officeParts);
                string[] runtimeParts = [report, lineSeparator, StringTable.Decode(1683349), valueSeparator, GetRuntimeInfo().ToString()];
                report = string.Concat(runtimeParts);
                string[] groupParts = [report, lineSeparator, StringTable.Decode(1683382), valueSeparator, CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator];
                report = string.Concat(groupParts);
                string[] decimalParts = new string[5]
                {
                    report,
                    lineSeparator,
                    StringTable.Decode(1683419),
                    valueSeparator,
                    null
                };
                decimalParts[4] = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                report = string.Concat(decimalParts);
                report = report + lineSeparator + StringTable.Decode(1683454) + valueSeparator + CultureInfo.CurrentCulture.TextInfo.ListSeparator;
                // The log count is optional. A failure reading it drops only this one field.
                try
                {
                    if (StateHolder.Checks != null)
                    {
                        string[] logParts = [report, lineSeparator, StringTable.Decode(1683483), valueSeparator, StateHolder.Checks.GetEntryCount().ToString()];
                        report = string.Concat(logParts);
                    }
                }
                catch { }
                // Drive free space is read without its own guard, so an unready drive aborts the
                // report.
                string[] memoryParts = [report, lineSeparator, StringTable.Decode(1683516), valueSeparator, new MachineInfo().GetMemorySize().ToString()];
                report = string.Concat(memoryParts);
                string[] systemDriveParts = [report, lineSeparator, StringTable.Decode(1683541), valueSeparator, systemDriveInfo.Name, StringTable.Decode(1635173), systemDriveInfo.AvailableFreeSpace.ToString()];
                report = string.Concat(systemDriveParts);
                string[] dataDriveParts = [report, lineSeparator, StringTable.Decode(1683594), valueSeparator, dataDriveInfo.Name, StringTable.Decode(1635173), dataDriveInfo.AvailableFreeSpace.ToString()];
                report = string.Concat(dataDriveParts);
                // Network fields are added only when ReadNetworkInfo returns true, and a thrown
                // error drops just this group. MacAddress is written under two different keys.
                try
                {
                    if (ProcessTextReader.ReadNetworkInfo(network))
                    {
                        report = report + lineSeparator + StringTable.Decode(1683649) + valueSeparator + network.HostName;
                        report = report + lineSeparator + StringTable.Decode(1683692) + valueSeparator + network.IpAddress;
                        report = report + lineSeparator + StringTable.Decode(1683743) + valueSeparator + network.MacAddress;
                        report = report + lineSeparator + StringTable.Decode(1683774) + valueSeparator + network.MacAddress;
                        report = report + lineSeparator + StringTable.Decode(1683813) + valueSeparator + network.Gateway;
                        report = report + lineSeparator + StringTable.Decode(1683854) + valueSeparator + network.DnsServer;
                    }
                }
                catch { }
                report = report + lineSeparator + StringTable.Decode(1683903) + valueSeparator + StateHolder.DpiScaleX;
                report = report + lineSeparator + StringTable.Decode(1683938) + valueSeparator + StateHolder.DpiScaleY;
                string[] screenParts = [report, lineSeparator, StringTable.Decode(1683973), valueSeparator, SystemParameters.PrimaryScreenWidth.ToString(), StringTable.Decode(367282), SystemParameters.PrimaryScreenHeight.ToString()];
                report = string.Concat(screenParts);
                report = report + lineSeparator + StringTable.Decode(1684014) + valueSeparator + StateHolder.UserId;
                report = report + lineSeparator + StringTable.Decode(1684033) + valueSeparator + RequestOptions.ServerVersion;
                report = report + lineSeparator + StringTable.Decode(1684066) + valueSeparator + StateHolder.SessionNumber;
                report = report + lineSeparator + StringTable.Decode(1684099) + valueSeparator + StateHolder.TestNumber;
                report = report + lineSeparator + StringTable.Decode(1684136) + valueSeparator + StateHolder.TestName;
                report = report + lineSeparator + StringTable.Decode(1684157) + valueSeparator + StateHolder.ServerUrl;
                // LanguageIndex, ModeIndex and TaskIndex are used as array indexes with no range
                // check. An out-of-range value throws and skips the upload.
                report = report + lineSeparator + StringTable.Decode(1684178) + valueSeparator + StateHolder.LanguageNames[StateHolder.LanguageIndex];
                report = report + lineSeparator + StringTable.Decode(1684199) + valueSeparator + StateHolder.ModeNames[StateHolder.ModeIndex];
                report = report + lineSeparator + StringTable.Decode(1684222) + valueSeparator + StateHolder.CurrentSession.State;
                report = report + lineSeparator + StringTable.Decode(1684287) + valueSeparator + RequestOptions.ClientName;
                report = report + lineSeparator + StringTable.Decode(1684310) + valueSeparator + RequestOptions.ClientCode;
                report = report + lineSeparator + StringTable.Decode(1684333) + valueSeparator + RequestOptions.Language;
                report = report + lineSeparator + StringTable.Decode(1684358) + valueSeparator + RequestOptions.Region;
                report = report + lineSeparator + StringTable.Decode(1684381) + valueSeparator + RequestOptions.QuizOptions.QuestionCount;
                report = report + lineSeparator + StringTable.Decode(1684404) + valueSeparator + RequestOptions.QuizOptions.Title;
                report = report + lineSeparator + StringTable.Decode(1684435) + valueSeparator + StateHolder.IsPractice;
                report = report + lineSeparator + StringTable.Decode(1684472) + valueSeparator + StateHolder.CenterName;
                report = report + lineSeparator + StringTable.Decode(1684505) + valueSeparator + StateHolder.StartCount;
                report = report + lineSeparator + StringTable.Decode(1684550) + valueSeparator + StateHolder.AutoSave;
                report = report + lineSeparator + StringTable.Decode(1684599) + valueSeparator + StateHolder.ShowTimer;
                report = report + lineSeparator + StringTable.Decode(1684658) + valueSeparator + StateHolder.AllowReview;
                report = report + lineSeparator + StringTable.Decode(1684721) + valueSeparator + StateHolder.FullScreen;
                report = report + lineSeparator + StringTable.Decode(1684774) + valueSeparator + StateHolder.LockKeyboard;
                report = report + lineSeparator + StringTable.Decode(1684815) + valueSeparator + StateHolder.UseProxy;
                report = report + lineSeparator + StringTable.Decode(1684860) + valueSeparator + StateHolder.ProxyAddress;
                report = report + lineSeparator + StringTable.Decode(1684883) + valueSeparator + StateHolder.ProxyPort;
                report = report + lineSeparator + StringTable.Decode(1684906) + valueSeparator + StateHolder.ExamFolder;
                report = report + lineSeparator + StringTable.Decode(1684953) + valueSeparator + StateHolder.ResultsFolder;
                report = report + lineSeparator + StringTable.Decode(1684996) + valueSeparator + StateHolder.TemplateFolder;
                report = report + lineSeparator + StringTable.Decode(1685053) + valueSeparator + StateHolder.TimeOffset;
                report = report + lineSeparator + StringTable.Decode(1685096) + valueSeparator + StateHolder.ErrorCount;
                report = report + lineSeparator + StringTable.Decode(1685141) + valueSeparator + StateHolder.WarningCount;
                report = report + lineSeparator + StringTable.Decode(1685182) + valueSeparator + StateHolder.RetryCount;
                report = report + lineSeparator + StringTable.Decode(1685223) + valueSeparator + RequestOptions.QuizOptions.TimeLimit;
                report = report + lineSeparator + StringTable.Decode(1685244) + valueSeparator + RequestOptions.QuizOptions.ImmediateFeedback;
                report = report + lineSeparator + StringTable.Decode(1685265) + valueSeparator + StateHolder.IsTrial;
                // The task status is written as its numeric enum value rather than its name.
                string[] taskParts = [report, lineSeparator, StringTable.Decode(1685292), valueSeparator, ((int)StateHolder.Tasks[StateHolder.TaskIndex].Status).ToString()];
                report = string.Concat(taskParts);
                report = report + lineSeparator + StringTable.Decode(1685321) + valueSeparator + StateHolder.TaskCount;
                report = report + lineSeparator + StringTable.Decode(1685344) + valueSeparator + LicenseChecker.LicenseState;
                // Answer results are concatenated with no separator between them. If every result
                // prints as a single character, three answers give a string of three characters.
                joined = "";
                if (StateHolder.Answers != null)
                {
                    for (index = 0; index < StateHolder.Answers.Length; index++)
                    {
                        joined += StateHolder.Answers[index].Result.ToString();
                    }
                }
                report = report + lineSeparator + StringTable.Decode(1685399) + valueSeparator + joined;
                joined = "";
                // A null Warnings list yields an empty value, but the key is still written.
                if (StateHolder.Warnings != null)
                {
                    joined = string.Join(StringTable.Decode(202138), StateHolder.Warnings);
                }
                report = report + lineSeparator + StringTable.Decode(1685430) + valueSeparator + joined;
                report = report + lineSeparator + StringTable.Decode(1685459) + valueSeparator + RegistryHelper.ReadValue(StringTable.Decode(1142806), StringTable.Decode(1142946), true, StateHolder.UseSecureMode);
                report = report + lineSeparator + StringTable.Decode(1685518) + valueSeparator + StateHolder.IsAdmin;
                report = report + lineSeparator + StringTable.Decode(1685569) + valueSeparator + StateHolder.HasNetwork;
                string[] loginParts = [report, lineSeparator, StringTable.Decode(1685620), valueSeparator, RequestOptions.LoggedIn.ToString()];
                report = string.Concat(loginParts);
                report = report + lineSeparator + StringTable.Decode(1685641) + valueSeparator + StateHolder.MachineName;
                report = report + lineSeparator + StringTable.Decode(1685662) + valueSeparator + StateHolder.UserName;
                report = report + lineSeparator + StringTable.Decode(1685691) + valueSeparator + StateHolder.DomainName;
                report = report + lineSeparator + StringTable.Decode(1685724) + valueSeparator + StateHolder.OfficePath;
                report = report + lineSeparator + StringTable.Decode(1685759) + valueSeparator + StateHolder.WordPath;
                report = report + lineSeparator + StringTable.Decode(1685786) + valueSeparator + StateHolder.ExcelPath;
                report = report + lineSeparator + StringTable.Decode(1685815) + valueSeparator + StateHolder.PowerPointPath;
                report = report + lineSeparator + StringTable.Decode(1685844) + valueSeparator + StateHolder.AccessPath;
                report = report + lineSeparator + StringTable.Decode(1685873) + valueSeparator + StateHolder.OutlookPath;
                report = report + lineSeparator + StringTable.Decode(1685912) + valueSeparator + StateHolder.BrowserPath;
                report = report + lineSeparator + StringTable.Decode(1685943) + valueSeparator + StateHolder.TempPath;
                report = report + lineSeparator + StringTable.Decode(1685974) + valueSeparator + StateHolder.DatabasePath;
                report = report + lineSeparator + StringTable.Decode(1686007) + valueSeparator + StateHolder.LocalRootPath;
                report = report + lineSeparator + StringTable.Decode(1686040) + valueSeparator + StateHolder.LogPath;
                report = report + lineSeparator + StringTable.Decode(1686083) + valueSeparator + StateHolder.ConfigPath;
                report = report + lineSeparator + StringTable.Decode(1686112) + valueSeparator + StateHolder.CachePath;
                report = report + lineSeparator + StringTable.Decode(1686149) + valueSeparator + StateHolder.DownloadPath;
                report = report + lineSeparator + StringTable.Decode(1686194) + valueSeparator + StateHolder.ImagePath;
                report = report + lineSeparator + StringTable.Decode(1686223) + valueSeparator + StateHolder.BackupPath;
                report = report + lineSeparator + StringTable.Decode(1686260) + valueSeparator + MemoryCleaner.StartupPath;
                string encrypted;
                Downloader downloader;
                // Error messages are added only when the list has at least one entry. Each message
                // is followed by the same terminator, including the last one.
                if (StateHolder.ErrorMessages != null && StateHolder.ErrorMessages.Count > 0)
                {
                    report = report + lineSeparator + StringTable.Decode(1686305) + valueSeparator;
                    for (int i = 0; i < StateHolder.ErrorMessages.Count; i++)
                    {
                        report = report + StateHolder.ErrorMessages[i] + StringTable.Decode(176617);
                    }
                }
                // The text is converted from the default code page to UTF-8 bytes and then decoded
                // again with the default code page before encryption. The encrypted string
                // therefore depends on the machine's ANSI code page.
                Encoding encoding = Encoding.Default;
                byte[] bytes = Encoding.Convert(Encoding.Default, Encoding.UTF8, Encoding.Default.GetBytes(report));
                encrypted = Crypto.Encrypt(encoding.GetString(bytes), StringTable.Decode(1686326), true);
                downloader = new Downloader();
                try
                {
                    bool hidden = false;
                    // The upload failing or timing out, with 10 as the last argument, is
                    // swallowed. The response is not inspected.
                    string url = StateHolder.ServerUrl + StringTable.Decode(1686383);
                    downloader.Post(hidden, url, StringTable.Decode(1143431) + encrypted, null, false, "", 0, null, false, "", false, 10);
                }
                catch { }
                // The second post is sent only for a positive ExamId and a non-empty note. With
                // the default empty note, nothing is sent. It reuses the report variable, and the
                // first report has already been posted at this point.
                if (StateHolder.ExamId > 0 && resultNote != "")
                {
                    // Texts is indexed at 710 directly, so it must hold at least 711 entries or
                    // this block is skipped.
                    report = StateHolder.ExamId.ToString() + lineSeparator + StateHolder.UserId.ToString() + lineSeparator + StateHolder.Texts[710] + lineSeparator + resultNote;
                    Encoding secondEncoding = Encoding.Default;
                    byte[] secondBytes = Encoding.Convert(Encoding.Default, Encoding.UTF8, Encoding.Default.GetBytes(report));
                    encrypted = Crypto.Encrypt(secondEncoding.GetString(secondBytes), StringTable.Decode(1686326), true);
                    try
                    {
                        // The same Downloader instance is reused for the result notice and posts
                        // to a different endpoint with the same key and prefix as the report.
                        downloader.Post(verberg: false, StateHolder.ServerUrl + StringTable.Decode(1686430), StringTable.Decode(1143431) + encrypted, null, false, "", 0, null, false, "", false, 10);
                    }
                    catch { }
                }
            }
            catch { }
            // The desktop is restored after the network calls and before windows close, whether or
            // not the report succeeded.
            EnvironmentRestorer.Restore();
            if (Application.Current != null)
            {
                try
                {
                    // Each Close is guarded on its own so that one window failing to close does
                    // not leave the others open. The outer catch covers the collection being
                    // modified while windows close.
                    foreach (var item in Application.Current.Windows)
                    {
                        System.Windows.Window window = (System.Windows.Window)item;
                        try
                        {
                            window.Close();
                        }
                        catch { }
                    }
                }
                catch { }
            }
            try
            {
                // The release runs after the windows are closed, so the handle taken from the main
                // window may already be destroyed. Any error here is ignored.
                WindowNative.ReleaseWindow(new WindowInteropHelper((System.Windows.Window)MainWindowAccess.Instance).Handle);
            }
            catch { }
            // The 500 ms pause gives the cleanup time to take effect before the process ends.
            if (ShellState.NeedsRestore())
            {
                CleanUpBeforeExit();
                Thread.Sleep(millisecondsTimeout: 500);
            }
            try
            {
                // Environment.Exit(1) follows Shutdown so that the process ends immediately with
                // code 1 rather than waiting for the dispatcher. If Application.Current is null,
                // the first call throws and Exit is never reached.
                Application.Current.Shutdown();
                Environment.Exit(1);
            }
            catch { }
        }
    }
}
