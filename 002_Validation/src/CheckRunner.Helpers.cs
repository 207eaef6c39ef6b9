using System;
using System.Collections.Generic;
using System.IO;
using System.Web.Script.Serialization;
using System.Windows.Threading;

namespace Validation
{
    internal partial class CheckRunner
    {
        private static readonly JavaScriptSerializer Serializer = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };

        static CheckRunner()
        {
            pollTimer = new DispatcherTimer();
        }

        /// <summary>
        /// Grades entry entryId with its check: the history and document checks of RunCheck keep
        /// their ids 7571-7577; the other checks are 7501 + their case below. An id with no check
        /// returns 0.
        /// </summary>
        public static int Dispatch(int entryId)
        {
            try
            {
                if (entryId >= 7571 && entryId <= 7577)
                {
                    return RunCheck(entryId);
                }
                switch (checked(entryId - 7501))
                {
                    case 0:
                        return CheckMail5(7501);
                    case 1:
                        return Run(7502);
                    case 2:
                        return CheckMailStatus(7503);
                    case 3:
                        return CheckMailStatusAndVersion(7504);
                    case 4:
                        return ScanMailbox(7505);
                    case 5:
                        return CheckMail(7506);
                    case 6:
                        return Evaluate(7507);
                    case 7:
                        return CheckInbox(7508);
                    case 8:
                        return RunCheck2(7509);
                    case 9:
                        return RunSearchCycle(7510);
                    case 10:
                        return RunCheck5(7511);
                    case 11:
                        return RunCheckWithDetails(7512);
                    case 12:
                        return RunCheck4(7513);
                    case 13:
                        return RunSearch(7514);
                    case 14:
                        return CheckMail3(7515);
                    case 15:
                        return CheckMail2(7516);
                    case 16:
                        return CheckMailAttachment(7517);
                    case 17:
                        return RunMailCheck(7518);
                    case 18:
                        return RunSearch2(7519);
                    case 19:
                        return Run2(7520);
                    case 20:
                        return RunCheck3(7521);
                }
            }
            catch
            {
            }
            return 0;
        }

        /// <summary>A tick of pollTimer ends the wait it was started for.</summary>
        private static void OnPollTick(object sender, EventArgs e)
        {
            pollTimer.Stop();
        }

        /// <summary>
        /// Opens a working folder of the desktop client's store, or its subfolder folder when one
        /// is named: Size 0 when it could be read (1 when not), Status the number of items in it
        /// (-1 when it is missing), Errors the number of them still marked (Id 1).
        /// </summary>
        public static CommandDispatcher.ParseResult QueryState(CommandDispatcher.WorkState state, string folder)
        {
            CommandDispatcher.ParseResult result = new CommandDispatcher.ParseResult();
            string directory = CommandDispatcher.StateFolder(state, folder);
            if (!Directory.Exists(directory))
            {
                result.Status = -1;
                result.Size = 1;
                return result;
            }
            foreach (string file in CommandDispatcher.ItemFiles(directory))
            {
                result.Status++;
                if (Convert.ToInt32(ItemField(file, "Id") ?? 0) == 1)
                {
                    result.Errors++;
                }
            }
            return result;
        }

        /// <summary>
        /// Looks in a working folder (or its subfolder folder) for the first item, from position
        /// start, whose subject is key (ignoring case; an empty key takes any item). Size is 0 when
        /// one is found and 1 when not; CommandDispatcher.LoadRecord reads the rest of it.
        /// </summary>
        public static CommandDispatcher.RecordInfo FindRecord(CommandDispatcher.WorkState state, string folder, string key, int start)
        {
            CommandDispatcher.RecordInfo record = new CommandDispatcher.RecordInfo { Size = 1 };
            string[] files = CommandDispatcher.ItemFiles(CommandDispatcher.StateFolder(state, folder));
            for (int i = Math.Max(start, 1); i <= files.Length; i++)
            {
                if (key == "" || string.Equals(Convert.ToString(ItemField(files[i - 1], "Subject")), key, StringComparison.OrdinalIgnoreCase))
                {
                    record.Size = 0;
                    record.Source = files[i - 1];
                    break;
                }
            }
            return record;
        }

        private static object ItemField(string file, string name)
        {
            Dictionary<string, object> item = Serializer.Deserialize<Dictionary<string, object>>(File.ReadAllText(file));
            object value;
            return item != null && item.TryGetValue(name, out value) ? value : null;
        }

        /// <summary>
        /// The value saved under key in a settings text: what follows the first occurrence of key
        /// up to the end of its line. "" when key is not there.
        /// </summary>
        private static string ExtractValue(string key, string text)
        {
            int position = text.IndexOf(key, StringComparison.Ordinal);
            if (key == "" || position < 0)
            {
                return "";
            }
            string value = text.Substring(position + key.Length);
            int end = value.IndexOfAny(new[] { '\r', '\n' });
            return end < 0 ? value : value.Substring(0, end);
        }

        /// <summary>A value as saved, without the spaces, quotes, separators and closing brackets around it.</summary>
        private static string CleanValue(string value)
        {
            return value.Trim().Trim('"', ',', ';', ':', '=', ']', '}', ' ', '\t');
        }

        /// <summary>A cleaned value with its escaped characters (\uXXXX, \", \\ ...) written out.</summary>
        public static string NormalizeValue(string value)
        {
            try
            {
                return System.Text.RegularExpressions.Regex.Unescape(CleanValue(value));
            }
            catch (ArgumentException)
            {
                return CleanValue(value);
            }
        }
    }
}
