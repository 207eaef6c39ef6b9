/*
 * Scores one question by inspecting state held in StateHolder, then reports that score. Each of
 * the two checks first re-registers OnPollTick on the shared pollTimer, then branches on
 * StateHolder.Channel. On the web channel it scans the items of two named folders in
 * StateHolder.Folders for one with a matching subject and first recipient. On the desktop channel
 * it opens an item through ItemPropertyReader and compares property values chosen by
 * StateHolder.AccessVersion and StateHolder.PrinterState. The score goes to ResultReporter.Report
 * with a scaled text form, and Report's answer decides whether the method returns 1 or 0;
 * CheckMailStatusAndVersion also requires a second desktop property to match.
 */
using System;
using System.Linq;

namespace Validation
{
    internal partial class CheckRunner
    {
        /// <summary>
        /// Returns 1 when ResultReporter.Report returns true and 0 otherwise. The score passed on
        /// is 2 after a web match and 1 after a desktop match. It stays 0 when nothing matches or
        /// no branch applies, such as a channel other than Web or Desktop, or an AccessVersion that
        /// none of the branches lists.
        /// </summary>
        public static int CheckMailStatus(int questionId)
        {
            // Takes OnPollTick off before subscribing it, so repeated calls leave one subscription.
            pollTimer.Tick -= new EventHandler(OnPollTick);
            pollTimer.Tick += new EventHandler(OnPollTick);

            // i, j and q are declared up front and reused across the branches; score is the only
            // value that reaches the report.
            int i = 0;
            int j = 0;
            int score = 0;
            int q = 0;

            // On the web channel score is assigned 2 outright rather than incremented, so a web
            // match reports 2 where a desktop match reports 1.
            if (StateHolder.Channel == Difficulty.ExcelKind.Web)
            {
                // SearchLog is cleared before the first entry is added, so each run starts the log
                // afresh.
                SearchLog.Clear();

                // The returned folders are not used below; the loop reads StateHolder.Folders
                // instead.
                StateHolder.MailFolder[] folders = SearchLog.GetFolders();

                SearchLog.Add(StringTable.Decode(765667));

                // This loop and the folder-name test sit outside any try, so a null Folders array
                // or a folder with a null Name throws to the caller instead of being skipped.
                for (i = 0; i < StateHolder.Folders.Length; i++)
                {
                    // Only the folder name is lowercased; the decoded table entries are compared
                    // as returned, so a match needs those entries to be lowercase themselves.
                    if (StateHolder.Folders[i].Name.ToLower() == StringTable.Decode(766183) || StateHolder.Folders[i].Name.ToLower() == StringTable.Decode(766196))
                    {
                        // An item that throws (for example one with no recipients, where To[0]
                        // throws, or a null Subject) is skipped, and the scan goes on with the
                        // next item.
                        try
                        {
                            // Items.Count() is evaluated again on every pass. j and score live
                            // outside the loop because the test after the loop reads score.
                            for (j = 0; j < StateHolder.Folders[i].Items.Count(); j++)
                            {
                                try
                                {
                                // Items are tested only when AccessVersion equals this entry; for
                                // any other version no item can match, and score stays 0 on the
                                // web channel.
                                if (StateHolder.AccessVersion == StringTable.Decode(17179))
                                {
                                    // Both the subject test and the recipient test must pass, and
                                    // both use case-sensitive Contains, unlike the lowercased
                                    // folder-name test.
                                    if (StateHolder.Folders[i].Items[j].Subject.Contains(StringTable.Decode(767410)))
                                    {
                                        // Only the first recipient is examined, so a match in a
                                        // later recipient is not counted.
                                        if (StateHolder.Folders[i].Items[j].To[0].DisplayName.Contains(StringTable.Decode(178411)))
                                        {
                                            // break leaves only the item loop; the score test
                                            // after it then leaves the folder loop, so the scan
                                            // stops at the first matching item in any qualifying
                                            // folder.
                                            score = 2;
                                            break;
                                        }
                                    }
                                }
                                }
                                catch { }
                            }

                            if (score == 2)
                            {
                                break;
                            }
                        }
                        catch { }
                    }
                }
            }
            else if (StateHolder.Channel == Difficulty.ExcelKind.Desktop)
            {
                // The desktop branches differ only in which entry they open and which value they
                // expect. An AccessVersion matching none of the three leaves score at 0.
                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    // For this version Primary and the default case expect the same value, while
                    // Secondary expects a different one.
                    if (StateHolder.PrinterState == Difficulty.PrinterStates.Primary)
                    {
                        // A fresh reader is created in each branch. Open returns an int that is
                        // tested for 0 to trigger the fallback and for a value above 0 before
                        // reading, so a negative result skips both the fallback and the
                        // comparison.
                        ItemPropertyReader reader = new ItemPropertyReader();
                        q = reader.Open(StringTable.Decode(778558), false);

                        // If the first entry cannot be opened (0), the second entry is tried; the
                        // other versions below open a single entry with no fallback.
                        if (q == 0)
                            q = reader.Open(StringTable.Decode(778591), false);

                        // q is passed back to GetProperty as the handle of the opened item.
                        if (q > 0)
                        {
                            // Both sides are lowercased, so the comparison ignores case. Nothing
                            // in the desktop branches catches exceptions, so anything thrown by
                            // the reader reaches the caller.
                            if (reader.GetProperty(q, StringTable.Decode(327271)).ToLower() == StringTable.Decode(778616).ToLower())
                                score++;
                        }
                    }
                    else if (StateHolder.PrinterState == Difficulty.PrinterStates.Secondary)
                    {
                        ItemPropertyReader reader = new ItemPropertyReader();
                        q = reader.Open(StringTable.Decode(778558), false);

                        if (q == 0)
                            q = reader.Open(StringTable.Decode(778591), false);

                        if (q > 0)
                        {
                            if (reader.GetProperty(q, StringTable.Decode(327271)).ToLower() == StringTable.Decode(778713).ToLower())
                                score++;
                        }
                    }
                    else
                    {
                        // Any PrinterState other than Primary or Secondary is handled like Primary
                        // here.
                        ItemPropertyReader reader = new ItemPropertyReader();
                        q = reader.Open(StringTable.Decode(778558), false);

                        if (q == 0)
                            q = reader.Open(StringTable.Decode(778591), false);

                        if (q > 0)
                        {
                            if (reader.GetProperty(q, StringTable.Decode(327271)).ToLower() == StringTable.Decode(778616).ToLower())
                                score++;

                        }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                {
                    // For this version only the second entry is opened, and again Primary and the
                    // default case share one expected value while Secondary has its own.
                    if (StateHolder.PrinterState == Difficulty.PrinterStates.Primary)
                    {
                        ItemPropertyReader reader = new ItemPropertyReader();
                        q = reader.Open(StringTable.Decode(778591), false);

                        if (q > 0)
                        {
                            if (reader.GetProperty(q, StringTable.Decode(327271)).ToLower() == StringTable.Decode(778808).ToLower())
                                score++;
                        }
                    }
                    else if (StateHolder.PrinterState == Difficulty.PrinterStates.Secondary)
                    {
                        ItemPropertyReader reader = new ItemPropertyReader();
                        q = reader.Open(StringTable.Decode(778591), false);

                        if (q > 0)
                        {
                            if (reader.GetProperty(q, StringTable.Decode(327271)).ToLower() == StringTable.Decode(778891).ToLower())
                                score++;
                        }
                    }
                    else
                    {
                        ItemPropertyReader reader = new ItemPropertyReader();
                        q = reader.Open(StringTable.Decode(778591), false);

                        if (q > 0)
                        {
                            if (reader.GetProperty(q, StringTable.Decode(327271)).ToLower() == StringTable.Decode(778808).ToLower())
                                score++;

                        }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                {
                    // For this version every printer state opens the same entry and expects the
                    // same value, so PrinterState does not change the result.
                    if (StateHolder.PrinterState == Difficulty.PrinterStates.Primary)
                    {
                        ItemPropertyReader reader = new ItemPropertyReader();
                        q = reader.Open(StringTable.Decode(778974), false);

                        if (q > 0)
                        {
                            if (reader.GetProperty(q, StringTable.Decode(327271)).ToLower() == StringTable.Decode(779007).ToLower())
                                score++;
                        }
                    }
                    else if (StateHolder.PrinterState == Difficulty.PrinterStates.Secondary)
                    {
                        ItemPropertyReader reader = new ItemPropertyReader();
                        q = reader.Open(StringTable.Decode(778974), false);

                        if (q > 0)
                        {
                            if (reader.GetProperty(q, StringTable.Decode(327271)).ToLower() == StringTable.Decode(779007).ToLower())
                                score++;
                        }
                    }
                    else
                    {
                        ItemPropertyReader reader = new ItemPropertyReader();
                        q = reader.Open(StringTable.Decode(778974), false);

                        if (q > 0)
                        {
                            if (reader.GetProperty(q, StringTable.Decode(327271)).ToLower() == StringTable.Decode(779007).ToLower())
                                score++;

                        }
                    }
                }
            }

            // The third argument is score added to itself eight times, that is score × 8 as text:
            // a desktop match gives "8", a web match "16", no match "0".
            if (ResultReporter.Report(questionId, score, (score + score + score + score + score + score + score + score).ToString().Trim()))
                return 1;
            return 0;
        }

        /// <summary>
        /// Follows the same channel and web logic as CheckMailStatus. On desktop, however, a point
        /// needs two properties of the opened item to match: the main property, plus a detail
        /// property whose expected value depends on PrinterState.
        /// </summary>
        public static int CheckMailStatusAndVersion(int questionId)
        {
            // Same subscription as in CheckMailStatus: one handler however often this runs.
            pollTimer.Tick -= new EventHandler(OnPollTick);
            pollTimer.Tick += new EventHandler(OnPollTick);
            int i = 0;
            int j = 0;
            int score = 0;

            int q = 0;
            // Both are assigned and read only after a successful Open; their empty initial values
            // are never compared.
            string propertyValue = "";
            string detailValue = "";

            // The web path matches the web scan in CheckMailStatus: the first matching item sets
            // score to 2 and stops both loops.
            if (StateHolder.Channel == Difficulty.ExcelKind.Web)
            {
                SearchLog.Clear();

                SearchLog.Add(StringTable.Decode(765667));

                for (i = 0; i < StateHolder.Folders.Length; i++)
                {
                    if (StateHolder.Folders[i].Name.ToLower() == StringTable.Decode(766183) || StateHolder.Folders[i].Name.ToLower() == StringTable.Decode(766196))
                    {
                        try
                        {
                            for (j = 0; j < StateHolder.Folders[i].Items.Count(); j++)
                            {
                                try
                                {
                                if (StateHolder.AccessVersion == StringTable.Decode(17179))
                                {
                                    if (StateHolder.Folders[i].Items[j].Subject.Contains(StringTable.Decode(767410)))
                                    {
                                        if (StateHolder.Folders[i].Items[j].To[0].DisplayName.Contains(StringTable.Decode(178411)))
                                        {
                                            score = 2;
                                            break;
                                        }
                                    }
                                }
                                }
                                catch { }
                            }

                            if (score == 2)
                            {
                                break;
                            }
                        }
                        catch { }
                    }
                }
            }
            else if (StateHolder.Channel == Difficulty.ExcelKind.Desktop)
            {
                // The first version tries the first entry with a fallback to the second, the next
                // version opens only the second, and the last opens only the third. Each version
                // expects its own main value, while the detail values are shared.
                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    // Primary and Secondary share one branch and are told apart only when the
                    // expected detail value is chosen.
                    if (StateHolder.PrinterState == Difficulty.PrinterStates.Primary || StateHolder.PrinterState == Difficulty.PrinterStates.Secondary)
                    {
                        ItemPropertyReader reader = new ItemPropertyReader();
                        q = reader.Open(StringTable.Decode(778558), false);

                        // The same open-with-fallback rule as in CheckMailStatus applies: 0 means
                        // try the second entry, and only a result above 0 is read.
                        if (q == 0)
                            q = reader.Open(StringTable.Decode(778591), false);

                        if (q > 0)
                        {
                            propertyValue = reader.GetProperty(q, StringTable.Decode(327271));
                            detailValue = reader.GetProperty(q, StringTable.Decode(644631));

                            // The detail property is checked only when the main property matches.
                            // A mismatch on either leaves score at 0, so the desktop maximum is 1.
                            if (propertyValue.ToLower() == StringTable.Decode(779106).ToLower())
                            {
                                // For example, under Primary, a matching main property and a
                                // detail equal to the Primary entry give score 1. The same detail
                                // under Secondary gives 0, because Secondary expects the other
                                // detail entry.
                                if (StateHolder.PrinterState == Difficulty.PrinterStates.Primary)
                                {
                                    if (detailValue.ToLower() == StringTable.Decode(779203).ToLower())
                                        score++;
                                }
                                else
                                {
                                    if (detailValue.ToLower() == StringTable.Decode(779254).ToLower())
                                        score++;
                                }
                            }
                        }
                    }
                    else
                    {
                        // This branch performs the same read but ignores PrinterState and always
                        // expects the detail value used for Secondary.
                        ItemPropertyReader reader = new ItemPropertyReader();
                        q = reader.Open(StringTable.Decode(778558), false);

                        if (q == 0)
                            q = reader.Open(StringTable.Decode(778591), false);

                        if (q > 0)
                        {
                            propertyValue = reader.GetProperty(q, StringTable.Decode(327271));
                            detailValue = reader.GetProperty(q, StringTable.Decode(644631));

                            if (propertyValue.ToLower() == StringTable.Decode(779106).ToLower())
                            {
                                if (detailValue.ToLower() == StringTable.Decode(779254).ToLower())
                                    score++;
                            }
                        }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                {
                    // Same structure as the previous version, but only the second entry is opened
                    // and a different main value is expected.
                    if (StateHolder.PrinterState == Difficulty.PrinterStates.Secondary || StateHolder.PrinterState == Difficulty.PrinterStates.Primary)
                    {
                        ItemPropertyReader reader = new ItemPropertyReader();
                        q = reader.Open(StringTable.Decode(778591), false);

                        if (q > 0)
                        {
                            propertyValue = reader.GetProperty(q, StringTable.Decode(327271));
                            detailValue = reader.GetProperty(q, StringTable.Decode(644631));

                            if (propertyValue.ToLower() == StringTable.Decode(779269).ToLower())
                            {
                                if (StateHolder.PrinterState == Difficulty.PrinterStates.Primary)
                                {
                                    if (detailValue.ToLower() == StringTable.Decode(779203).ToLower())
                                        score++;
                                }
                                else
                                {
                                    if (detailValue.ToLower() == StringTable.Decode(779254).ToLower())
                                        score++;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Other printer states again expect the Secondary detail value.
                        ItemPropertyReader reader = new ItemPropertyReader();
                        q = reader.Open(StringTable.Decode(778591), false);

                        if (q > 0)
                        {
                            propertyValue = reader.GetProperty(q, StringTable.Decode(327271));
                            detailValue = reader.GetProperty(q, StringTable.Decode(644631));

                            if (propertyValue.ToLower() == StringTable.Decode(779269).ToLower())
                            {
                                if (detailValue.ToLower() == StringTable.Decode(779254).ToLower())
                                    score++;
                            }
                        }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                {
                    // Same structure again, with the third entry opened and its own main value
                    // expected.
                    if (StateHolder.PrinterState == Difficulty.PrinterStates.Secondary || StateHolder.PrinterState == Difficulty.PrinterStates.Primary)
                    {
                        ItemPropertyReader reader = new ItemPropertyReader();
                        q = reader.Open(StringTable.Decode(778974), false);

                        if (q > 0)
                        {
                            propertyValue = reader.GetProperty(q, StringTable.Decode(327271));
                            detailValue = reader.GetProperty(q, StringTable.Decode(644631));

                            if (propertyValue.ToLower() == StringTable.Decode(779352).ToLower())
                            {
                                if (StateHolder.PrinterState == Difficulty.PrinterStates.Primary)
                                {
                                    if (detailValue.ToLower() == StringTable.Decode(779203).ToLower())
                                        score++;
                                }
                                else
                                {
                                    if (detailValue.ToLower() == StringTable.Decode(779254).ToLower())
                                        score++;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Other printer states expect the Secondary detail value here as well.
                        ItemPropertyReader reader = new ItemPropertyReader();
                        q = reader.Open(StringTable.Decode(778974), false);

                        if (q > 0)
                        {
                            propertyValue = reader.GetProperty(q, StringTable.Decode(327271));
                            detailValue = reader.GetProperty(q, StringTable.Decode(644631));

                            if (propertyValue.ToLower() == StringTable.Decode(779352).ToLower())
                            {
                                if (detailValue.ToLower() == StringTable.Decode(779254).ToLower())
                                    score++;
                            }
                        }
                    }
                }
            }

            // Here the text is score × 6: "6" for a desktop match, "12" for a web match, "0"
            // otherwise.
            if (ResultReporter.Report(questionId, score, (score + score + score + score + score + score).ToString().Trim()))
                return 1;
            return 0;
        }
    }
}
