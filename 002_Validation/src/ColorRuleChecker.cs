/*
 * Grades four rule sets against one output document, with each rule set handled by its own Count
 * method. Each method opens a file under StateHolder.OutputFolder and reads named properties
 * through GetProperty on ScriptHost.Document2. It compares those values with expected values
 * chosen by StateHolder.AccessVersion. The comparisons are nested, so the first mismatch skips the
 * rest and leaves the counter at 0, while passing them all raises it to exactly 1. The method then
 * builds a digit string from fixed multiples of that counter, passes the question number, counter
 * and string to ResultReporter.Report, and returns its boolean as 1 or 0.
 */
using System;

namespace Validation
{
    internal partial class ColorRuleChecker
    {
        /// <summary>
        /// Returns 1 when ResultReporter.Report accepts the result for questionNumber and 0
        /// otherwise. counter can never exceed 1, because each increment sits at the bottom of one
        /// of three mutually exclusive version branches.
        /// </summary>
        public static int CountFirstRuleSet(int questionNumber)
        {
            int counter = 0;

            // The open call comes before every property read in this method, and each Count method
            // repeats it rather than relying on an earlier call.
            DynamicCallSites.OpenDocument(StateHolder.OutputFolder + StringTable.Decode(812350));
            var latest_printer = GetProperty(ScriptHost.Document2, StringTable.Decode(820375));
            // Version codes are compared exactly, including case. A version that matches none of
            // the three branches leaves counter at 0, and that zero is still reported.
            if (StateHolder.AccessVersion == StringTable.Decode(1986))
            {
                // int.Parse throws if the property text is not a plain integer, and that exception
                // leaves the method before Report is called. Every text comparison below lowers
                // both sides, so case is ignored.
                if (int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(961483)).ToString()) == 3)
                {
                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(961559)).ToString().ToLower() == StringTable.Decode(348826).ToLower())
                    {
                        if (GetProperty(ScriptHost.Document2, StringTable.Decode(961508)).ToString().ToLower() == StringTable.Decode(348837).ToLower())
                        {
                            if (GetProperty(ScriptHost.Document2, StringTable.Decode(961610)).ToString().ToLower() == StringTable.Decode(135139).ToLower())
                            {
                                // The numeric property must equal exactly 500 in all three
                                // versions. Only the expected text values differ between branches.
                                if (int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(961661)).ToString()) == 500)
                                {
                                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(961760)).ToString().ToLower() == StringTable.Decode(961863).ToLower())
                                    {
                                        counter++;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(36425))
            {
                if (int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(961483)).ToString()) == 3)
                {
                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(961559)).ToString().ToLower() == StringTable.Decode(349026).ToLower())
                    {
                        if (GetProperty(ScriptHost.Document2, StringTable.Decode(961508)).ToString().ToLower() == StringTable.Decode(349039).ToLower())
                        {
                            if (GetProperty(ScriptHost.Document2, StringTable.Decode(961610)).ToString().ToLower() == StringTable.Decode(135420).ToLower())
                            {
                                if (int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(961661)).ToString()) == 500)
                                {
                                    // In this version the property value is lowered and then has a
                                    // decoded substring removed before the comparison. Only the
                                    // property side is stripped; the expected side is just
                                    // lowered.
                                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(961760)).ToString().ToLower().Replace(StringTable.Decode(92920), "") == StringTable.Decode(961900).ToLower())
                                    {
                                        counter++;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(17179))
            {
                // Unlike the other two versions, this branch accepts a count of three or more
                // rather than exactly three.
                if (int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(961483)).ToString()) >= 3)
                {
                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(961559)).ToString().ToLower() == StringTable.Decode(961945).ToLower())
                    {
                        if (GetProperty(ScriptHost.Document2, StringTable.Decode(961508)).ToString().ToLower() == StringTable.Decode(93913).ToLower())
                        {
                            if (GetProperty(ScriptHost.Document2, StringTable.Decode(961610)).ToString().ToLower() == StringTable.Decode(348260).ToLower())
                            {
                                if (int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(961661)).ToString()) == 500)
                                {
                                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(961760)).ToString().ToLower() == StringTable.Decode(961962).ToLower())
                                    {
                                        counter++;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Each term is counter times a fixed multiplier, and the terms are joined as text, not
            // added. With counter 0 the result is "00000000". With counter 1 it is
            // "9"+"4"+"1"+"7"+"10"+"5"+"10"+"2", giving "9417105102", because each tenfold term
            // contributes two digits.
            var number_of_minute_before_printing_tolerance = (counter + counter + counter + counter + counter + counter + counter + counter + counter).ToString()
                + (counter + counter + counter + counter).ToString()
                + counter.ToString()
                + (counter + counter + counter + counter + counter + counter + counter).ToString()
                + (counter + counter + counter + counter + counter + counter + counter + counter + counter + counter).ToString()
                + (counter + counter + counter + counter + counter).ToString()
                + (counter + counter + counter + counter + counter + counter + counter + counter + counter + counter).ToString()
                + (counter + counter).ToString();

            // The string holds only digits, so Trim leaves it unchanged. Report returning true
            // maps to 1 and false maps to 0, independent of whether counter itself was 0 or 1.
            if (ResultReporter.Report(questionNumber, counter, number_of_minute_before_printing_tolerance.ToString().Trim()))
                return 1;
            else return 0;
        }
        /// <summary>
        /// Follows the same flow as CountFirstRuleSet with a shorter chain: an integer count and
        /// two text properties. The expected values depend on the version.
        /// </summary>
        public static int CountSecondRuleSet(int questionNumber)
        {
            int counter = 0;

            DynamicCallSites.OpenDocument(StateHolder.OutputFolder + StringTable.Decode(812350));
            var latest_printer = GetProperty(ScriptHost.Document2, StringTable.Decode(820375));
            // The first two version codes share one set of expected values: a count of exactly 2
            // and two specific texts. Any version outside the three known codes scores 0.
            if (StateHolder.AccessVersion == StringTable.Decode(1986) || StateHolder.AccessVersion == StringTable.Decode(36425))
            {
                if (int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(961483)).ToString()) == 2)
                {
                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(961559)).ToString().ToLower() == StringTable.Decode(278474).ToLower())
                    {
                        if (GetProperty(ScriptHost.Document2, StringTable.Decode(961508)).ToString().ToLower() == StringTable.Decode(350671).ToLower())
                        {
                            counter++;
                        }
                    }
                }
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(17179))
            {
                // The third version expects a count of exactly 5 and different texts for the same
                // two properties.
                if (int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(961483)).ToString()) == 5)
                {
                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(961559)).ToString().ToLower() == StringTable.Decode(278457).ToLower())
                    {
                        if (GetProperty(ScriptHost.Document2, StringTable.Decode(961508)).ToString().ToLower() == StringTable.Decode(350612).ToLower())
                        {
                            counter++;
                        }
                    }
                }
            }

            // With counter 1 this joins 2, 6, 1, 2, 4, 1, 7, 3 into "26124173"; with counter 0 it
            // gives "00000000".
            var number_of_minute_before_printing_tolerance = (counter + counter).ToString()
                + (counter + counter + counter + counter + counter + counter).ToString()
                + counter.ToString()
                + (counter + counter).ToString()
                + (counter + counter + counter + counter).ToString()
                + counter.ToString()
                + (counter + counter + counter + counter + counter + counter + counter).ToString()
                + (counter + counter + counter).ToString();

            if (ResultReporter.Report(questionNumber, counter, number_of_minute_before_printing_tolerance.ToString().Trim()))
                return 1;
            else return 0;
        }
        /// <summary>
        /// Checks the count before looking at the version, then branches on the version only for
        /// the four text comparisons. This is the only method here that reads the property keyed by
        /// 962007.
        /// </summary>
        public static int CountThirdRuleSet(int questionNumber)
        {
            int counter = 0;

            DynamicCallSites.OpenDocument(StateHolder.OutputFolder + StringTable.Decode(812350));
            var latest_printer = GetProperty(ScriptHost.Document2, StringTable.Decode(820375));
            // The count must be exactly 4 for every version. Any other integer skips all text
            // checks and leaves counter at 0.
            if (int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(961483)).ToString()) == 4)
            {
                // Only this version code has its own expected texts. Every other AccessVersion
                // value falls to the else-if chain below, including one that matches none of the
                // known codes.
                if (StateHolder.AccessVersion == StringTable.Decode(17179))
                {
                    // The four properties are tested in order, and each must match its lowered
                    // expected value before the next is read.
                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(961559)).ToString().ToLower() == StringTable.Decode(350612).ToLower())
                    {
                        if (GetProperty(ScriptHost.Document2, StringTable.Decode(961508)).ToString().ToLower() == StringTable.Decode(350696).ToLower())
                        {
                            if (GetProperty(ScriptHost.Document2, StringTable.Decode(961610)).ToString().ToLower() == StringTable.Decode(350713).ToLower())
                            {
                                if (GetProperty(ScriptHost.Document2, StringTable.Decode(962007)).ToString().ToLower() == StringTable.Decode(278457).ToLower()) 
                                {
                                    counter++;
                                }
                            }                                
                        }
                    }
                }
                else if (GetProperty(ScriptHost.Document2, StringTable.Decode(961559)).ToString().ToLower() == StringTable.Decode(350858).ToLower())
                {
                    // Reached for any version other than the one tested above. The remaining three
                    // properties must still match, case-insensitively, for counter to become 1.
                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(961508)).ToString().ToLower() == StringTable.Decode(350841).ToLower())
                    {
                        if (GetProperty(ScriptHost.Document2, StringTable.Decode(961610)).ToString().ToLower() == StringTable.Decode(350887).ToLower())
                        {
                            if (GetProperty(ScriptHost.Document2, StringTable.Decode(962007)).ToString().ToLower() == StringTable.Decode(350824).ToLower())
                            {
                                counter++;
                            }
                        }
                    }
                }
            }

            // With counter 1 this joins 1, 3, 9, 6, 5, 1, 5, 9 into "13965159"; with counter 0 it
            // gives "00000000".
            var number_of_minute_before_printing_tolerance = counter.ToString()
                + (counter + counter + counter).ToString()
                + (counter + counter + counter + counter + counter + counter + counter + counter + counter).ToString()
                + (counter + counter + counter + counter + counter + counter).ToString()
                + (counter + counter + counter + counter + counter).ToString()
                + counter.ToString()
                + (counter + counter + counter + counter + counter).ToString()
                + (counter + counter + counter + counter + counter + counter + counter + counter + counter).ToString();

            // A zero counter is still passed to Report, so it sees failed checks as well as
            // passing ones.
            if (ResultReporter.Report(questionNumber, counter, number_of_minute_before_printing_tolerance.ToString().Trim()))
                return 1;
            else return 0;
        }
        /// <summary>
        /// Follows the same shape as CountFirstRuleSet: a count of exactly 3, three lowered text
        /// comparisons, and a fifth property compared without lowering.
        /// </summary>
        public static int CountFourthRuleSet(int questionNumber)
        {
            int counter = 0;

            DynamicCallSites.OpenDocument(StateHolder.OutputFolder + StringTable.Decode(812350));
            var latest_printer = GetProperty(ScriptHost.Document2, StringTable.Decode(820375));
            // The first and third version branches share the expected texts for the first and
            // third properties. They differ in the second property and in the case-sensitive fifth
            // one.
            if (StateHolder.AccessVersion == StringTable.Decode(36425))
            {
                if (int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(961483)).ToString()) == 3)
                {
                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(961559)).ToString().ToLower() == StringTable.Decode(273608).ToLower())
                    {
                        if (GetProperty(ScriptHost.Document2, StringTable.Decode(961508)).ToString().ToLower() == StringTable.Decode(273591).ToLower())
                        {
                            if (GetProperty(ScriptHost.Document2, StringTable.Decode(961610)).ToString().ToLower() == StringTable.Decode(962058).ToLower())
                            {
                                // Neither side is lowered here, so this property must match its
                                // expected text exactly, including case. A value that differs only
                                // in case leaves counter at 0.
                                if (GetProperty(ScriptHost.Document2, StringTable.Decode(962073)).ToString() == StringTable.Decode(354307))
                                {
                                    counter++;
                                }
                            }
                        }
                    }
                }
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(1986))
            {
                // This version expects the same count of 3 but its own texts for all four text
                // properties.
                if (int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(961483)).ToString()) == 3)
                {
                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(961559)).ToString().ToLower() == StringTable.Decode(273574).ToLower())
                    {
                        if (GetProperty(ScriptHost.Document2, StringTable.Decode(961508)).ToString().ToLower() == StringTable.Decode(273559).ToLower())
                        {
                            if (GetProperty(ScriptHost.Document2, StringTable.Decode(961610)).ToString().ToLower() == StringTable.Decode(962174).ToLower())
                            {
                                if (GetProperty(ScriptHost.Document2, StringTable.Decode(962073)).ToString() == StringTable.Decode(354377))
                                {
                                    counter++;
                                }
                            }
                        }
                    }
                }
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(17179))
            {
                // An integer count other than 3 skips the remaining checks and leaves counter at
                // 0.
                if (int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(961483)).ToString()) == 3)
                {
                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(961559)).ToString().ToLower() == StringTable.Decode(273608).ToLower())
                    {
                        if (GetProperty(ScriptHost.Document2, StringTable.Decode(961508)).ToString().ToLower() == StringTable.Decode(278589).ToLower())
                        {
                            if (GetProperty(ScriptHost.Document2, StringTable.Decode(961610)).ToString().ToLower() == StringTable.Decode(962058).ToLower())
                            {
                                if (GetProperty(ScriptHost.Document2, StringTable.Decode(962073)).ToString() == StringTable.Decode(354434))
                                {
                                    counter++;
                                }
                            }
                        }
                    }
                }
            }

            // With counter 1 this joins 6, 8, 1, 7, 8, 7, 2, 9 into "68178729"; with counter 0 it
            // gives "00000000".
            var number_of_minute_before_printing_tolerance = (counter + counter + counter + counter + counter + counter).ToString()
                + (counter + counter + counter + counter + counter + counter + counter + counter).ToString()
                + counter.ToString()
                + (counter + counter + counter + counter + counter + counter + counter).ToString()
                + (counter + counter + counter + counter + counter + counter + counter + counter).ToString()
                + (counter + counter + counter + counter + counter + counter + counter).ToString()
                + (counter + counter).ToString()
                + (counter + counter + counter + counter + counter + counter + counter + counter + counter).ToString();

            // Returns 1 only when Report returns true. Since counter is 0 or 1, the string passed
            // alongside it is always one of the two traced values above.
            if (ResultReporter.Report(questionNumber, counter, number_of_minute_before_printing_tolerance.ToString().Trim()))
                return 1;
            else return 0;
        }
    }
}
