/*
 * Scores three tasks by opening the same output document, reading named properties through
 * GetProperty on ScriptHost.Document2 and comparing them with values taken from StringTable. Which
 * checks apply depends on StateHolder.AccessVersion, matched against three table entries in an
 * else-if chain, so at most one branch runs and score ends as 0 or 1. Each method then passes the
 * task index, the score and a code string built only from multiples of the score to
 * ResultReporter.Report. The result of that call decides the method's 1 or 0. No method uses a
 * value left by another; each opens the document itself before reading.
 */
using System;

namespace Validation
{
    internal partial class ColorRuleChecker
    {
        /// <summary>
        /// Scores the first task as all or nothing. Every nested check for the installed version
        /// must hold, so score ends as 0 or 1. If the version matches no branch, score stays 0 and the
        /// task is reported as failed.
        /// </summary>
        public static int ScoreFirstPattern(int taskIndex)
        {
            // Starts at 0 and can rise only once, because the version branches below are exclusive
            // and each holds a single increment.
            int score = 0;
            // The path is a plain string concatenation with no separator added, so either
            // OutputFolder or the decoded name must supply it.
            DynamicCallSites.OpenDocument(StateHolder.OutputFolder + StringTable.Decode(812350));
            // This read runs once for every version, before any branch, and its result is never
            // used afterwards.
            object ignored = GetProperty(ScriptHost.Document2, StringTable.Decode(820375));
            // Filled only in the third version branch, where the lowercased property is searched
            // for substrings rather than compared whole.
            string value = "";
            if (StateHolder.AccessVersion == StringTable.Decode(36425))
            {
                // If the property text isn't numeric, double.Parse throws, and nothing in this
                // method catches it. The comparison is exact, so the parsed value must land on
                // exactly 2375.0.
                if (double.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(949228)).ToString()) == 2375.0)
                {
                    // A case-sensitive comparison here, unlike the lowercased comparisons used
                    // later in this file.
                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(949327)).ToString() == StringTable.Decode(330892))
                    {
                        if (GetProperty(ScriptHost.Document2, StringTable.Decode(949497)).ToString() == StringTable.Decode(16172))
                        {
                            // int.Parse needs whole-number text: "6" passes, while "6.0" throws a
                            // FormatException rather than failing the check.
                            if (int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(949667)).ToString()) == 6)
                            {
                                score++;
                            }
                        }
                    }
                }
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(1986))
            {
                // This version expects 359.6 instead of 2375.0. The equality is exact, so the
                // parsed text must produce the same double as the literal.
                if (double.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(949228)).ToString()) == 359.6)
                {
                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(949327)).ToString() == StringTable.Decode(330892))
                    {
                        if (GetProperty(ScriptHost.Document2, StringTable.Decode(949497)).ToString() == StringTable.Decode(16172))
                        {
                            if (int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(949667)).ToString()) == 6)
                            {
                                // Both sides are lowercased, so only this last check ignores case.
                                // It is the extra condition this version adds to the four shared
                                // checks.
                                if (GetProperty(ScriptHost.Document2, StringTable.Decode(949837)).ToString().ToLower() ==
                                    StringTable.Decode(950009).ToLower())
                                {
                                    score++;
                                }
                            }
                        }
                    }
                }
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(17179))
            {
                if (double.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(949228)).ToString()) == 2375.0)
                {
                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(949327)).ToString() == StringTable.Decode(330892))
                    {
                        if (GetProperty(ScriptHost.Document2, StringTable.Decode(949497)).ToString() == StringTable.Decode(16172))
                        {
                            if (int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(949667)).ToString()) == 6)
                            {
                                value = GetProperty(ScriptHost.Document2, StringTable.Decode(949837)).ToString().ToLower();
                                // Any one of three substrings is enough, so a longer value that
                                // merely contains one of them still passes.
                                if (value.Contains(StringTable.Decode(950024)) || value.Contains(StringTable.Decode(950043)) || value.Contains(StringTable.Decode(662534)))
                                {
                                    score++;
                                }
                            }
                        }
                    }
                }
            }
            // The third argument is built only from multiples of score, so it takes just two forms.
            // With score 0 every part is "0", giving "00000000"; with score 1 the parts 8, 5, 5, 4, 2,
            // 3, 2, 9 give "85542329".
            if (ResultReporter.Report(taskIndex, score, (score + score + score + score + score + score + score + score).ToString() + (score + score + score + score + score).ToString() + (score + score + score + score + score).ToString() + (score + score + score + score).ToString() + (score + score).ToString() + (score + score + score).ToString() + (score + score).ToString() + (score + score + score + score + score + score + score + score + score).ToString()))
            {
                // Returns 1 only when the recorder accepts the result. A failed record returns 0
                // even when score is 1.
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// Scores the second task as all or nothing, using six properties that must each equal an
        /// expected table value when case is ignored. In all three versions the first five expected
        /// values are the same entries. The sixth uses one entry in the first branch and a
        /// different one in the other two.
        /// </summary>
        public static int ScoreSecondPattern(int taskIndex)
        {
            // As in the first task, score can reach only 1, since a single branch runs and holds
            // one increment.
            int score = 0;
            // Opens the document again instead of relying on the first task's call, so this method
            // doesn't depend on call order within this file.
            DynamicCallSites.OpenDocument(StateHolder.OutputFolder + StringTable.Decode(812350));
            object ignored = GetProperty(ScriptHost.Document2, StringTable.Decode(820375));
            // The versions are tested in a different order than in ScoreFirstPattern. The outcome
            // doesn't depend on that order, because each branch matches one exact version value.
            if (StateHolder.AccessVersion == StringTable.Decode(1986))
            {
                if (GetProperty(ScriptHost.Document2, StringTable.Decode(950066)).ToString().ToLower() == StringTable.Decode(282810).ToLower())
                {
                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(950167)).ToString().ToLower() == StringTable.Decode(26118).ToLower())
                    {
                        if (GetProperty(ScriptHost.Document2, StringTable.Decode(950268)).ToString().ToLower() == StringTable.Decode(350244).ToLower())
                        {
                            if (GetProperty(ScriptHost.Document2, StringTable.Decode(950369)).ToString().ToLower() == StringTable.Decode(350231).ToLower())
                            {
                                if (GetProperty(ScriptHost.Document2, StringTable.Decode(944696)).ToString().ToLower() ==
                                    StringTable.Decode(350251).ToLower())
                                {
                                    // This expected value is the one place where this branch
                                    // differs from the two below, which compare against another
                                    // entry.
                                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(944797)).ToString().ToLower() ==
                                        StringTable.Decode(350266).ToLower())
                                    {
                                        score++;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(36425))
            {
                if (GetProperty(ScriptHost.Document2, StringTable.Decode(950066)).ToString().ToLower() == StringTable.Decode(282810).ToLower())
                {
                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(950167)).ToString().ToLower() == StringTable.Decode(26118).ToLower())
                    {
                        if (GetProperty(ScriptHost.Document2, StringTable.Decode(950268)).ToString().ToLower() == StringTable.Decode(350244).ToLower())
                        {
                            if (GetProperty(ScriptHost.Document2, StringTable.Decode(950369)).ToString().ToLower() == StringTable.Decode(350231).ToLower())
                            {
                                if (GetProperty(ScriptHost.Document2, StringTable.Decode(944696)).ToString().ToLower() ==
                                    StringTable.Decode(350251).ToLower())
                                {
                                    // From here on the second and third branches are identical, so
                                    // both versions accept the same value for the last property.
                                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(944797)).ToString().ToLower() ==
                                        StringTable.Decode(350283).ToLower())
                                    {
                                        score++;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(17179))
            {
                if (GetProperty(ScriptHost.Document2, StringTable.Decode(950066)).ToString().ToLower() == StringTable.Decode(282810).ToLower())
                {
                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(950167)).ToString().ToLower() == StringTable.Decode(26118).ToLower())
                    {
                        if (GetProperty(ScriptHost.Document2, StringTable.Decode(950268)).ToString().ToLower() == StringTable.Decode(350244).ToLower())
                        {
                            if (GetProperty(ScriptHost.Document2, StringTable.Decode(950369)).ToString().ToLower() == StringTable.Decode(350231).ToLower())
                            {
                                if (GetProperty(ScriptHost.Document2, StringTable.Decode(944696)).ToString().ToLower() ==
                                    StringTable.Decode(350251).ToLower())
                                {
                                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(944797)).ToString().ToLower() ==
                                        StringTable.Decode(350283).ToLower())
                                    {
                                        score++;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // With score 1 the parts 1, 6, 7, 5, 4, 4, 8, 1 give "16754481"; with score 0 the result
            // is "00000000".
            if (ResultReporter.Report(taskIndex, score, string.Concat(new string[]
                {
                    score.ToString(),
                    (score + score + score + score + score + score).ToString(),
                    (score + score + score + score + score + score + score).ToString(),
                    (score + score + score + score + score).ToString(),
                    (score + score + score + score).ToString(),
                    (score + score + score + score).ToString(),
                    (score + score + score + score + score + score + score + score).ToString(),
                    score.ToString()
                })))
            {
                // Reached only when Report returns true; with score 0 a true result still returns
                // 1.
                return 1;
            }
            // Covers both a zero score and a rejected report, so callers can't tell those cases
            // apart from the return value.
            return 0;
        }
        /// <summary>
        /// Scores the third task from a single property, whose expected answer depends on the
        /// version. As in the other tasks, score is at most 1.
        /// </summary>
        public static int ScoreThirdPattern(int taskIndex)
        {
            // Starts at 0; the three conditions below are in an else-if chain, so at most one
            // increment runs.
            int score = 0;
            DynamicCallSites.OpenDocument(StateHolder.OutputFolder + StringTable.Decode(812350));
            // As in the other tasks, this property is read before the checks and its value is
            // dropped.
            GetProperty(ScriptHost.Document2, StringTable.Decode(820375));
            // The non-short-circuit & evaluates both sides, so the property is read even when the
            // version doesn't match. A failing read would therefore throw before the version check
            // could rule this branch out.
            if (StateHolder.AccessVersion == StringTable.Decode(1986) & GetProperty(ScriptHost.Document2, StringTable.Decode(946692)).ToString().ToLower() == StringTable.Decode(950470).ToLower())
            {
                score++;
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(36425) & GetProperty(ScriptHost.Document2, StringTable.Decode(946692)).ToString().ToLower() == StringTable.Decode(950470).ToLower())
            {
                score++;
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(17179) & (GetProperty(ScriptHost.Document2, StringTable.Decode(946692)).ToString().ToLower() == StringTable.Decode(950521).ToLower() || GetProperty(ScriptHost.Document2, StringTable.Decode(946692)).ToString().ToLower() == StringTable.Decode(950572).ToLower()))
            {
                score++;
            }
            // With score 1 the fifth part is 10, so the parts 1, 5, 5, 4, 10, 1, 8, 7 give the
            // nine-character "155410187"; with score 0 the result is the eight-character "00000000".
            if (ResultReporter.Report(taskIndex, score, score.ToString() + (score + score + score + score + score).ToString() + (score + score + score + score + score).ToString() + (score + score + score + score).ToString() + (score + score + score + score + score + score + score + score + score + score).ToString() + score.ToString() + (score + score + score + score + score + score + score + score).ToString() + (score + score + score + score + score + score + score).ToString()))
            {
                // Reached only when Report returns true, as in the other two tasks.
                return 1;
            }
            // Returned for a zero score or a rejected report alike; the score itself is passed on
            // only through Report.
            return 0;
        }

    }
}
