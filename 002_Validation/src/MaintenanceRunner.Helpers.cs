using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    /// <summary>
    /// The helpers every check uses: the text functions the checks were written with (1-based
    /// positions, as in Basic), the record of the steps a check passed and the failure messages it
    /// builds for the others, files and processes, dates, colours and sizes.
    /// </summary>
    public static partial class MaintenanceRunner
    {
        // ---- Text ---------------------------------------------------------------------------

        private static string Text(object value)
        {
            return value == null ? "" : value.ToString();
        }

        /// <summary>
        /// The 1-based position of find in text at or after position start, 0 when it is not there.
        /// compare 1 ignores case, 0 compares exactly.
        /// </summary>
        public static int InStr(int start, object text, object find, int compare = 0)
        {
            string s = Text(text);
            string f = Text(find);
            if (start < 1 || start > s.Length + 1)
                return 0;
            int index = s.IndexOf(f, start - 1, compare == 1 ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
            return index + 1;
        }

        /// <summary>
        /// text with find replaced by replacement, taken from position start (the part before it is
        /// dropped, as in Basic); count limits the replacements, -1 replaces all; compare 1 ignores case.
        /// </summary>
        public static string Replace(object text, object find, object replacement, int start = 1, int count = -1, int compare = 0)
        {
            string s = Text(text);
            string f = Text(find);
            string r = Text(replacement);
            if (start > 1)
                s = start > s.Length ? "" : s.Substring(start - 1);
            if (f.Length == 0 || count == 0)
                return s;
            StringComparison comparison = compare == 1 ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            StringBuilder result = new StringBuilder();
            int position = 0;
            int done = 0;
            while (count < 0 || done < count)
            {
                int found = s.IndexOf(f, position, comparison);
                if (found < 0)
                    break;
                result.Append(s, position, found - position).Append(r);
                position = found + f.Length;
                done++;
            }
            return result.Append(s.Substring(position)).ToString();
        }

        /// <summary>length characters of text from the 1-based position start; all the rest when length is below 0.</summary>
        public static string Mid(object text, int start, int length = -1)
        {
            string s = Text(text);
            if (start < 1)
                start = 1;
            if (start > s.Length)
                return "";
            if (length < 0 || start - 1 + length > s.Length)
                return s.Substring(start - 1);
            return s.Substring(start - 1, length);
        }

        public static string Left(object text, int length)
        {
            string s = Text(text);
            return length >= s.Length ? s : s.Substring(0, Math.Max(0, length));
        }

        public static string Right(object text, int length)
        {
            string s = Text(text);
            return length >= s.Length ? s : s.Substring(s.Length - Math.Max(0, length));
        }

        public static string Chr(int code)
        {
            return ((char)code).ToString();
        }

        /// <summary>The code of the first character, 0 for empty text.</summary>
        public static int Asc(object text)
        {
            string s = Text(text);
            return s.Length == 0 ? 0 : s[0];
        }

        /// <summary>-1, 0 or 1 as a sorts before, with or after b; compare 1 ignores case.</summary>
        public static int StrComp(object a, object b, int compare = 0)
        {
            int result = string.Compare(Text(a), Text(b), compare == 1 ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
            return Math.Sign(result);
        }

        /// <summary>The highest index of the array, -1 for an empty or missing one.</summary>
        public static int UpperBound(Array values)
        {
            return values == null ? -1 : values.GetUpperBound(0);
        }

        /// <summary>whenTrue when condition holds, otherwise whenFalse.</summary>
        public static T Choose<T>(bool condition, T whenTrue, T whenFalse)
        {
            return condition ? whenTrue : whenFalse;
        }

        /// <summary>The leading whole number of the value (after spaces), 0 when there is none.</summary>
        public static int ToInt(object value)
        {
            if (value is int)
                return (int)value;
            if (value is double || value is float || value is decimal)
                return (int)Math.Round(Convert.ToDouble(value));
            Match match = Regex.Match(Text(value), @"^\s*[-+]?\d+");
            int number;
            return match.Success && int.TryParse(match.Value.Trim(), out number) ? number : 0;
        }

        public static bool IsNumeric(string text)
        {
            double number;
            return double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out number);
        }

        /// <summary>
        /// Basic's Like: ? is one character, * any run, # one digit, [abc] / [!abc] / [a-z] a class.
        /// </summary>
        public static bool IsLike(string text, string pattern)
        {
            StringBuilder regex = new StringBuilder("^");
            for (int i = 0; i < pattern.Length; i++)
            {
                char c = pattern[i];
                if (c == '?') regex.Append('.');
                else if (c == '*') regex.Append(".*");
                else if (c == '#') regex.Append(@"\d");
                else if (c == '[')
                {
                    int close = pattern.IndexOf(']', i + 1);
                    if (close < 0) { regex.Append(@"\["); continue; }
                    string set = pattern.Substring(i + 1, close - i - 1);
                    regex.Append('[').Append(set.StartsWith("!") ? "^" + Regex.Escape(set.Substring(1)).Replace(@"\-", "-") : Regex.Escape(set).Replace(@"\-", "-")).Append(']');
                    i = close;
                }
                else regex.Append(Regex.Escape(c.ToString()));
            }
            return Regex.IsMatch(text ?? "", regex.Append('$').ToString(), RegexOptions.Singleline);
        }

        /// <summary>
        /// The text without the control marks Office puts in document text (paragraph, cell and
        /// line marks, field codes), with non-breaking spaces made plain and the ends trimmed.
        /// With keepLineBreaks, line breaks stay as "\r\n".
        /// </summary>
        public static string CleanText(object text, bool keepLineBreaks = false)
        {
            StringBuilder result = new StringBuilder();
            foreach (char c in Text(text).Replace("\r\n", "\n").Replace('\r', '\n').Replace('\v', '\n'))
            {
                if (c == '\n')
                    result.Append(keepLineBreaks ? "\r\n" : " ");
                else if (c == '\u00a0')
                    result.Append(' ');
                else if (!char.IsControl(c) || c == '\t')
                    result.Append(c);
            }
            return result.ToString().Trim();
        }

        /// <summary>The address with %xx escapes decoded; with plusAsSpace a + is read as a space.</summary>
        public static string DecodeUrl(object url, bool plusAsSpace)
        {
            string s = Text(url);
            if (plusAsSpace)
                s = s.Replace('+', ' ');
            try
            {
                return Uri.UnescapeDataString(s);
            }
            catch (UriFormatException)
            {
                return s;
            }
        }

        /// <summary>True when the text matches the regular expression pattern, ignoring case.</summary>
        public static bool ContainsPattern(object text, string pattern)
        {
            return Regex.IsMatch(Text(text), pattern, RegexOptions.IgnoreCase);
        }

        /// <summary>True when sequence occurs in data.</summary>
        public static bool ContainsSequence(byte[] data, byte[] sequence)
        {
            if (data == null || sequence == null || sequence.Length == 0)
                return false;
            for (int i = 0; i + sequence.Length <= data.Length; i++)
            {
                int j = 0;
                while (j < sequence.Length && data[i + j] == sequence[j])
                    j++;
                if (j == sequence.Length)
                    return true;
            }
            return false;
        }

        /// <summary>The whole file read with the given encoding, "" when it cannot be read.</summary>
        public static string ReadAllText(string path, Encoding encoding = null)
        {
            try
            {
                return File.ReadAllText(path, encoding ?? Encoding.Default);
            }
            catch (IOException)
            {
                return "";
            }
            catch (UnauthorizedAccessException)
            {
                return "";
            }
        }

        /// <summary>Reads a property of an application object by name, late bound.</summary>
        public static object GetProperty(object target, string name)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.GetMember(CSharpBinderFlags.None, name, typeof(MaintenanceRunner), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        /// <summary>
        /// Sorts the objects by the named property, in ascending or, with descending, falling order,
        /// in place, so the array keeps its element type; an empty slot (slot zero of an array used
        /// from 1) sorts as the lowest.
        /// </summary>
        public static void SortByProperty(ref object[] items, string property, bool descending)
        {
            IEnumerable<object> sorted = descending
                ? items.OrderByDescending(item => item == null ? null : GetProperty(item, property))
                : items.OrderBy(item => item == null ? null : GetProperty(item, property));
            Array.Copy(sorted.ToArray(), items, items.Length);
        }

        // ---- Steps and failure messages ----------------------------------------------------

        /// <summary>One step a check marked while grading the current entry.</summary>
        public struct RecordSettings
        {
            public int Step;
            public bool Passed;
            public bool Required;
            public string Message;
        }

        /// <summary>
        /// The steps of the entry being graded, one slot each from 1 (slot 0 is not used), in the
        /// order they were first marked or failed.
        /// </summary>
        public static RecordSettings[] Records = new RecordSettings[1];
        /// <summary>The same slots as Records: 1 for a step passed, 0 for one failed or not reached.</summary>
        public static int[] SharedFlags = new int[1];
        /// <summary>The values a check put aside for its next message, by placeholder.</summary>
        private static readonly List<KeyValuePair<string, string>> MessageArguments = new List<KeyValuePair<string, string>>();
        /// <summary>The entry whose steps are being recorded.</summary>
        private static int flagsEntryId;

        private static int Slot(int step)
        {
            if (Records == null || Records.Length == 0)
                Records = new RecordSettings[1];
            for (int i = 1; i < Records.Length; i++)
                if (Records[i].Step == step)
                    return i;
            Array.Resize(ref Records, Records.Length + 1);
            Records[Records.Length - 1].Step = step;
            if (SharedFlags == null || SharedFlags.Length < Records.Length)
                Array.Resize(ref SharedFlags, Records.Length);
            return Records.Length - 1;
        }

        /// <summary>Starts the flags of entry entryId: one cleared slot for each step recorded so far.</summary>
        public static void LoadFlags(int entryId, ref int[] flags)
        {
            flagsEntryId = entryId;
            flags = new int[Records == null || Records.Length == 0 ? 1 : Records.Length];
        }

        /// <summary>Starts a check: the message values put aside by an earlier check are dropped.</summary>
        public static void Initialize()
        {
            MessageArguments.Clear();
        }

        /// <summary>
        /// Records that the check reached step: passed or not. A required step is one the whole task
        /// rests on. Returns the step's slot.
        /// </summary>
        public static int MarkPassed(int step, bool passed, bool required = false)
        {
            int slot = Slot(step);
            Records[slot].Passed = passed;
            Records[slot].Required |= required;
            SharedFlags[slot] = passed ? 1 : 0;
            return slot;
        }

        /// <summary>Records the step in the given flags (which may be SharedFlags itself) as well; returns its slot.</summary>
        public static int MarkPassed(int step, ref int[] flags, bool passed)
        {
            int slot = MarkPassed(step, passed, false);
            if (flags == null)
                flags = new int[slot + 1];
            if (flags.Length <= slot)
                Array.Resize(ref flags, slot + 1);
            flags[slot] = passed ? 1 : 0;
            return slot;
        }

        /// <summary>
        /// Puts a value aside for the next failure message: it replaces placeholder there. first
        /// starts a new set, dropping the values put aside before. Returns how many values are held.
        /// </summary>
        public static int AddDetail(bool first, string placeholder, object value)
        {
            if (first)
                MessageArguments.Clear();
            MessageArguments.Add(new KeyValuePair<string, string>(placeholder ?? "", Text(value)));
            return MessageArguments.Count;
        }

        /// <summary>
        /// Records step as failed and returns its message line: the message text held for the step
        /// (its number when it has none), with the values put aside by AddDetail in place of their
        /// placeholders when withArguments is set, numbered with item when item is 0 or more. The
        /// values are dropped afterwards unless keepArguments is set.
        /// </summary>
        public static string FailMessage(int step, bool withArguments = false, bool keepArguments = false, int item = -1)
        {
            int slot = MarkPassed(step, false, false);
            string message = string.IsNullOrEmpty(Records[slot].Message) ? step.ToString() : Records[slot].Message;
            if (withArguments)
            {
                foreach (KeyValuePair<string, string> argument in MessageArguments)
                {
                    if (argument.Key.Length > 0 && message.Contains(argument.Key))
                        message = message.Replace(argument.Key, argument.Value);
                    else
                        message = message + " " + argument.Value;
                }
            }
            if (!keepArguments)
                MessageArguments.Clear();
            if (item >= 0)
                message = (item + 1).ToString() + ". " + message;
            return message + Environment.NewLine;
        }

        /// <summary>
        /// The feedback of a check: one line per failed step, repeated lines dropped, and a line for
        /// each step marked required that was not passed. A check that recorded no step at all (its
        /// document could not be opened) fails as a whole: its line is the entry's number, as a step
        /// without a message gives its number. flags get a slot for every recorded step.
        /// </summary>
        public static string FinalizeErrors(string failures, ref int[] flags)
        {
            List<string> lines = new List<string>();
            foreach (string line in (failures ?? "").Replace("\r\n", "\n").Split('\n'))
            {
                string trimmed = line.Trim();
                if (trimmed.Length > 0 && !lines.Contains(trimmed))
                    lines.Add(trimmed);
            }
            for (int i = 1; i < Records.Length; i++)
            {
                string step = Records[i].Step.ToString();
                if (Records[i].Required && !Records[i].Passed && !lines.Contains(step))
                    lines.Add(step);
            }
            if (lines.Count == 0 && Records.Length < 2)
                lines.Add(flagsEntryId.ToString());
            if (flags == null || flags.Length < Records.Length)
                Array.Resize(ref flags, Records.Length);
            for (int i = 1; i < Records.Length; i++)
                if (!Records[i].Passed)
                    flags[i] = 0;
            return string.Join(Environment.NewLine, lines);
        }

        /// <summary>Takes the steps of the chosen item as the check's outcome; returns how many steps passed.</summary>
        public static int CommitResult(int item)
        {
            int passed = 0;
            for (int i = 1; i < Records.Length && i < SharedFlags.Length; i++)
            {
                Records[i].Passed = SharedFlags[i] == 1;
                if (Records[i].Passed)
                    passed++;
            }
            return passed;
        }

        /// <summary>
        /// Keeps the outcome of entry entryId on the entry itself: the state it ended in, the
        /// language version it was graded in and the session. An entry that is not loaded is skipped.
        /// </summary>
        public static void SaveResult(int entryId, string version, Difficulty.PrinterStates state, string sessionId)
        {
            if (DynamicBinder.Entries == null)
                return;
            foreach (DynamicBinder.Answer entry in DynamicBinder.Entries)
            {
                if (entry != null && entry.Id == entryId)
                {
                    entry.State = (int)state;
                    entry.Version = version;
                    entry.SessionId = sessionId;
                }
            }
        }

        /// <summary>
        /// Prints the document the feedback belongs to, with the feedback and the score written to
        /// the log first; with closeApplication the application is quit afterwards.
        /// </summary>
        public static void PrintDocument(ref object application, ref object document, string feedback, int score, bool print, bool closeApplication)
        {
            WriteLog(score.ToString() + Environment.NewLine + feedback);
            if (print && document != null)
                ((dynamic)document).PrintOut();
            if (closeApplication && application != null && !ReferenceEquals(application, document))
            {
                ((dynamic)application).Quit();
                application = null;
            }
        }

        // ---- Files, folders and processes ---------------------------------------------------

        /// <summary>Deletes the file, or the folder with all it holds; force clears read-only first. Missing paths are skipped.</summary>
        public static void DeleteFile(string path, bool force)
        {
            try
            {
                if (File.Exists(path))
                {
                    if (force)
                        File.SetAttributes(path, FileAttributes.Normal);
                    File.Delete(path);
                }
                else if (Directory.Exists(path))
                {
                    DeleteFolder(path, true);
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        /// <summary>Deletes the folder (with all below it when recursive); true when it is gone afterwards.</summary>
        public static bool DeleteFolder(string path, bool recursive)
        {
            try
            {
                if (Directory.Exists(path))
                    Directory.Delete(path, recursive);
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            return !Directory.Exists(path);
        }

        /// <summary>Makes the folder exist and be empty.</summary>
        public static void PrepareFolder(string path)
        {
            DeleteFolder(path, true);
            Directory.CreateDirectory(path);
        }

        public static void CopyFile(string source, string target, bool overwrite)
        {
            string folder = Path.GetDirectoryName(target);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            File.Copy(source, target, overwrite);
        }

        public static long GetFileSize(string path)
        {
            return new FileInfo(path).Length;
        }

        /// <summary>The MD5 of the file as lower-case hex, null when the file cannot be read.</summary>
        public static string FileHash(string path)
        {
            try
            {
                using (MD5 md5 = MD5.Create())
                using (FileStream stream = File.OpenRead(path))
                {
                    return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
                }
            }
            catch (IOException)
            {
                return null;
            }
            catch (UnauthorizedAccessException)
            {
                return null;
            }
        }

        /// <summary>The folder the program works in, ending with a separator.</summary>
        public static string GetWorkingDirectory()
        {
            string folder = Environment.CurrentDirectory;
            return folder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? folder : folder + Path.DirectorySeparatorChar;
        }

        public static System.Drawing.Image LoadBitmap(string path)
        {
            return System.Drawing.Image.FromFile(path);
        }

        /// <summary>
        /// Sets key in section of a settings (.ini) file, creating file and section when missing; a
        /// null value removes the key.
        /// </summary>
        public static void WriteSetting(string file, string section, string key, string value)
        {
            List<string> lines = File.Exists(file) ? File.ReadAllLines(file).ToList() : new List<string>();
            string header = "[" + section + "]";
            int start = lines.FindIndex(l => l.Trim().Equals(header, StringComparison.OrdinalIgnoreCase));
            if (start < 0)
            {
                if (value == null)
                    return;
                lines.Add(header);
                start = lines.Count - 1;
            }
            int end = start + 1;
            while (end < lines.Count && !lines[end].TrimStart().StartsWith("["))
                end++;
            int existing = -1;
            for (int i = start + 1; i < end; i++)
            {
                int equals = lines[i].IndexOf('=');
                if (equals > 0 && lines[i].Substring(0, equals).Trim().Equals(key, StringComparison.OrdinalIgnoreCase))
                    existing = i;
            }
            if (value == null)
            {
                if (existing >= 0)
                    lines.RemoveAt(existing);
            }
            else if (existing >= 0)
                lines[existing] = key + "=" + value;
            else
                lines.Insert(end, key + "=" + value);
            string folder = Path.GetDirectoryName(file);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            File.WriteAllLines(file, lines);
        }

        /// <summary>Adds a time-stamped line to the program's log (StateHolder.LogPath) and to the console.</summary>
        public static void WriteLog(string text)
        {
            string line = DateTime.Now.ToString("s") + " " + text;
            Console.WriteLine(line);
            if (string.IsNullOrEmpty(StateHolder.LogPath))
                return;
            try
            {
                File.AppendAllText(StateHolder.LogPath, line + Environment.NewLine);
            }
            catch (IOException)
            {
            }
        }

        /// <summary>Ends every process of that name; true when there was one.</summary>
        public static bool CloseProcess(string name)
        {
            bool found = false;
            foreach (Process process in Process.GetProcessesByName(name))
            {
                found = true;
                try
                {
                    process.Kill();
                    process.WaitForExit(5000);
                }
                catch (InvalidOperationException)
                {
                }
                catch (System.ComponentModel.Win32Exception)
                {
                }
            }
            return found;
        }

        public static bool CloseProcess(string[] names)
        {
            bool found = false;
            foreach (string name in names)
                found |= CloseProcess(name);
            return found;
        }

        /// <summary>Starts a program (or opens a document) with the arguments; with wait, returns when it has ended.</summary>
        public static void RunCommand(string file, string arguments = "", bool wait = false)
        {
            using (Process process = Process.Start(new ProcessStartInfo(file, arguments ?? "") { UseShellExecute = true }))
            {
                if (wait && process != null)
                    process.WaitForExit();
            }
        }

        public static void Wait(int milliseconds)
        {
            System.Threading.Thread.Sleep(milliseconds);
        }

        /// <summary>Whether the program is busy with a task; set while a task is being prepared or graded.</summary>
        public static bool IsBusy;

        public static void SetBusy(bool busy)
        {
            IsBusy = busy;
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int FindWindowEx(int parent, int childAfter, string className, string windowName);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int GetWindowText(int hWnd, StringBuilder text, int maxCount);

        /// <summary>The text of the first child window of that class.</summary>
        public static string GetChildWindowText(int parent, string className)
        {
            int child = FindWindowEx(parent, 0, className, null);
            StringBuilder text = new StringBuilder(1024);
            if (child != 0)
                GetWindowText(child, text, text.Capacity);
            return text.ToString();
        }

        // ---- Dates, colours and sizes --------------------------------------------------------

        public static DateTime CurrentDate()
        {
            return DateTime.Now;
        }

        /// <summary>When the running test started, from its stopwatch; now when no test runs.</summary>
        public static DateTime GetTestStartTime()
        {
            Stopwatch watch = StateHolder.TestStopwatch ?? StateHolder.TestTimer;
            return watch == null ? DateTime.Now : DateTime.Now - watch.Elapsed;
        }

        private static DateTime ParseDate(object date)
        {
            DateTime value;
            return DateTime.TryParse(Text(date), CultureInfo.CurrentCulture, DateTimeStyles.None, out value) ? value : DateTime.MinValue;
        }

        public static int GetDay(object date)
        {
            return ParseDate(date).Day;
        }

        public static int GetMonth(object date)
        {
            return ParseDate(date).Month;
        }

        public static int GetYear(object date)
        {
            return ParseDate(date).Year;
        }

        /// <summary>The name of an Office colour (a BGR number), or its #RRGGBB text when it has none; lowerCase gives it in lower case.</summary>
        public static string ColorName(int color, bool lowerCase)
        {
            System.Drawing.Color value = System.Drawing.ColorTranslator.FromOle(color);
            string name = ColorToHex(color, false);
            foreach (System.Drawing.KnownColor known in Enum.GetValues(typeof(System.Drawing.KnownColor)))
            {
                System.Drawing.Color candidate = System.Drawing.Color.FromKnownColor(known);
                if (!candidate.IsSystemColor && candidate.A == 255 && candidate.R == value.R && candidate.G == value.G && candidate.B == value.B)
                {
                    name = candidate.Name;
                    break;
                }
            }
            return lowerCase ? name.ToLowerInvariant() : name;
        }

        /// <summary>An Office colour (a BGR number) as #RRGGBB.</summary>
        public static string ColorToHex(int color, bool lowerCase)
        {
            System.Drawing.Color value = System.Drawing.ColorTranslator.FromOle(color);
            string hex = "#" + value.R.ToString("X2") + value.G.ToString("X2") + value.B.ToString("X2");
            return lowerCase ? hex.ToLowerInvariant() : hex;
        }

        public static double PointsToCentimeters(object points)
        {
            return Convert.ToDouble(points) / 72.0 * 2.54;
        }

        public static double PointsToInches(object points)
        {
            return Convert.ToDouble(points) / 72.0;
        }

        /// <summary>The angle at (x2, y2) between the lines to (x1, y1) and to (x3, y3), in degrees.</summary>
        public static double AngleBetween(float x1, float y1, float x2, float y2, float x3, float y3)
        {
            double first = Math.Atan2(y1 - y2, x1 - x2);
            double second = Math.Atan2(y3 - y2, x3 - x2);
            double degrees = Math.Abs(first - second) * 180.0 / Math.PI;
            return degrees > 180.0 ? 360.0 - degrees : degrees;
        }

        /// <summary>
        /// Readies the file at path that a check is about to open in the program of its kind: a
        /// read-only, hidden or system mark left on it is cleared, so that the program can open it.
        /// kindValue receives the kind. A missing file is left alone.
        /// </summary>
        public static void TrackFile(Difficulty.FileKinds kind, ref object kindValue, string path)
        {
            kindValue = kind;
            if (File.Exists(path))
            {
                File.SetAttributes(path, File.GetAttributes(path) & ~(FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.System));
            }
        }
    }
}
