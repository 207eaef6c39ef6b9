using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml;

namespace Validation
{
    /// <summary>
    /// The helpers the exam run and the program's own windows use: times, the question text box,
    /// the page list, the page XML, the result summary, the recheck and the checks on the machine.
    /// </summary>
    public static partial class MaintenanceRunner
    {
        /// <summary>Who asks IsSystemDarkMode; the program's own windows pass None.</summary>
        public enum ServiceCode
        {
            None
        }

        /// <summary>
        /// A time in seconds as hours, minutes and seconds (3725 gives 1:02:05), or without hours
        /// as minutes and seconds (62:05).
        /// </summary>
        public static string FormatTime(int seconds, bool withHours)
        {
            TimeSpan time = TimeSpan.FromSeconds(Math.Max(0, seconds));
            if (withHours)
            {
                return string.Format("{0}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
            }
            return string.Format("{0:00}:{1:00}", (int)time.TotalMinutes, time.Seconds);
        }

        /// <summary>
        /// Shows text in the box: RTF text as formatted text, anything else as plain text.
        /// </summary>
        public static void SetRTF(RichTextBox box, string text)
        {
            text = text ?? "";
            TextRange range = new TextRange(box.Document.ContentStart, box.Document.ContentEnd);
            if (text.TrimStart().StartsWith("{\\rtf", StringComparison.Ordinal))
            {
                using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(text)))
                {
                    range.Load(stream, DataFormats.Rtf);
                }
            }
            else
            {
                range.Text = text;
            }
        }

        /// <summary>The box's content as RTF text.</summary>
        public static string GetRtf(RichTextBox box)
        {
            TextRange range = new TextRange(box.Document.ContentStart, box.Document.ContentEnd);
            using (MemoryStream stream = new MemoryStream())
            {
                range.Save(stream, DataFormats.Rtf);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>Adds the page index to the visited pages, once, keeping them in order.</summary>
        public static void MarkVisited(ref int[] pages, int index)
        {
            if (pages.Contains(index))
            {
                return;
            }
            pages = pages.Concat(new int[] { index }).OrderBy(page => page).ToArray();
        }

        /// <summary>
        /// The XML of a question as the installed version's package holds it (the same package
        /// layout PrepareTestSession reads for the access version); questionId -1 is the question
        /// being shown. Null when the package has no such question or its XML cannot be read.
        /// </summary>
        public static XmlNode LoadPageXml(int questionId)
        {
            if (questionId < 0)
            {
                questionId = DynamicBinder.Entries[StateHolder.ResultIndex].Id;
            }
            string dataPrefix = StateHolder.DataFolder + StringTable.Decode(1668044) + StateHolder.InstalledVersion;
            using (ArchiveReader archive = new ArchiveReader(dataPrefix + StringTable.Decode(315961), dataPrefix + StringTable.Decode(315968), StringTable.Decode(1668057), StringTable.Decode(1668146)))
            {
                Guid entryId = default(Guid);
                string entryName = StringTable.Decode(1668235) + questionId.ToString() + StringTable.Decode(315968);
                if (!archive.TryFindEntry(entryName, ref entryId))
                {
                    return null;
                }
                byte[] content = archive.ReadEntry(entryName, entryId, true);
                if (content.Length == 0)
                {
                    return null;
                }
                XmlDocument document = new XmlDocument();
                document.XmlResolver = null;
                try
                {
                    document.LoadXml(Encoding.UTF8.GetString(content));
                }
                catch (XmlException)
                {
                    return null;
                }
                return document;
            }
        }

        /// <summary>True when the file exists and another program holds it open.</summary>
        public static bool IsFileLocked(FileInfo file)
        {
            if (!file.Exists)
            {
                return false;
            }
            try
            {
                using (file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                }
                return false;
            }
            catch (IOException)
            {
                return true;
            }
        }

        /// <summary>True when a network connection is up.</summary>
        public static bool HasConnection()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }

        /// <summary>
        /// The test being run, for an error report: its type, title, language and the position of
        /// the question shown; withQuestions adds the ids of all its questions.
        /// </summary>
        public static string DescribeCurrentTest(bool withQuestions)
        {
            int count = DynamicBinder.Entries == null ? 0 : DynamicBinder.Entries.Length;
            string text = StateHolder.TestType.ToString() + ", " + StateHolder.TestTitle + ", " + StateHolder.AccessVersion + ", " + (StateHolder.ResultIndex + 1).ToString() + "/" + count.ToString();
            if (withQuestions && count > 0)
            {
                text += ", " + string.Join(" ", DynamicBinder.Entries.Select(entry => entry.Id.ToString()));
            }
            return text;
        }

        /// <summary>
        /// Whether the rewards can be shown: a user is signed in and their rewards account is loaded.
        /// </summary>
        public static bool IsAccessAllowed()
        {
            return StateHolder.CurrentUser != null && StateHolder.ApiClient != null;
        }

        /// <summary>
        /// Whether the Office in use (StateHolder.OfficeVersion, e.g. "15.0") is older than 16.0;
        /// false when the version is not known.
        /// </summary>
        public static bool IsLegacyMode()
        {
            Version version;
            return Version.TryParse(StateHolder.OfficeVersion, out version) && version.Major < 16;
        }

        /// <summary>Whether Windows shows apps in the dark theme (AppsUseLightTheme is 0).</summary>
        public static bool IsSystemDarkMode(ServiceCode service = ServiceCode.None)
        {
            string key = "Software\\Microsoft\\Windows\\CurrentVersion\\Themes\\Personalize";
            return RegistryHelper.ValueExists(key, "AppsUseLightTheme", false) && RegistryHelper.ReadValue(key, "AppsUseLightTheme", false) == 0;
        }

        /// <summary>
        /// Grades the question being answered once more (reQuery marks that it was rechecked), so a
        /// check that failed because the application had not yet saved gets a second chance; a
        /// better score replaces the attempt's score.
        /// </summary>
        public static void Recheck()
        {
            DynamicBinder.Answer entry = DynamicBinder.Entries[StateHolder.ResultIndex];
            entry.reQuery = 1;
            int score = Grader.Evaluate(StateHolder.ResultIndex, true);
            if (score > entry.attmpt)
            {
                entry.attmpt = score;
            }
        }

        /// <summary>
        /// Shows the score of the question just checked in the score window, until the user closes
        /// it (as the project branch shows its result dialog).
        /// </summary>
        public static void ShowSummary(int score, int maxScore, int questionId, int eventCount, int screenVideo)
        {
            Window window = new Window();
            window.Title = StateHolder.Texts[1];
            window.SizeToContent = SizeToContent.WidthAndHeight;
            window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            window.Topmost = true;
            window.Content = new TextBlock { Text = SummaryText(score, maxScore, questionId, eventCount, screenVideo), Margin = new Thickness(16) };
            ProgressCalculator.ScoreWindow = window;
            window.ShowDialog();
        }

        /// <summary>
        /// The summary's lines: the question, the score out of the points with its percentage, and
        /// the recorded steps and screen video when there are any.
        /// </summary>
        internal static string SummaryText(int score, int maxScore, int questionId, int eventCount, int screenVideo)
        {
            StringBuilder text = new StringBuilder();
            text.AppendLine(questionId.ToString());
            text.Append(score.ToString() + " / " + maxScore.ToString());
            if (maxScore > 0)
            {
                text.Append("  " + (score * 100.0 / maxScore).ToString("n1") + StringTable.Decode(26328));
            }
            if (eventCount > 0)
            {
                text.AppendLine();
                text.Append(eventCount.ToString());
            }
            if (screenVideo > 0)
            {
                text.AppendLine();
                text.Append(screenVideo.ToString());
            }
            return text.ToString();
        }
    }
}
