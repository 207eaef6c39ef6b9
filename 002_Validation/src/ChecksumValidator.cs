/*
 * Opens a document from the output folder and counts how many expected item settings it holds,
 * using one of three key sets chosen by StateHolder.AccessVersion. Every value is read through
 * GetMember, either from ScriptHost.Document2 or from an item collection taken from it. The open
 * call must come first, because each later read goes through ScriptHost.Document2. Each branch
 * checks a document flag, walks the collection and adds one for each item that passes a
 * type-and-property test. A count of exactly three becomes a pass, and ResultReporter.Report
 * receives the task number, the 1 or 0 result and a digit code derived from it.
 */
namespace Validation
{
    internal partial class ChecksumValidator
    {
        /// <summary>
        /// Returns 1 only when ResultReporter.Report returns true, so the return value follows the
        /// reporter's answer rather than the pass or fail directly.
        /// </summary>
        public static int ValidateChecksum(int taskNumber)
        {
            // A single index variable is shared by all three version loops, and each loop resets
            // it to 0 before use.
            int index = 0;
            // score can only reach 1, because it is incremented at most once after all counting is
            // done.
            int score = 0;
            int matches = 0;
            // The file name is appended directly to OutputFolder, so that folder value must
            // already end with whatever separator the path needs.
            DynamicCallSites.OpenDocument(
               StateHolder.OutputFolder + StringTable.Decode(812350));
            // items stays null unless a branch's flag converts to true, and it is only read inside
            // that guarded block.
            object items = null;
            // These two reads are not stored, but they still run against the document before any
            // branch, so an exception here ends the method before any score is reported.
            GetMember((ScriptHost.Document2), StringTable.Decode(820375));
            GetMember((ScriptHost.Document2), StringTable.Decode(824737));
            matches = 0;
            // Exactly one version branch runs. If AccessVersion matches none of them, matches stays 0
            // and the step is reported as a fail.
            if (StateHolder.AccessVersion == StringTable.Decode(1986))
            {
                // The item collection is read only when this flag converts to true. Otherwise matches
                // stays 0, and Convert.ToBoolean throws on text that is not "True" or "False".
                if (System.Convert.ToBoolean(GetMember((ScriptHost.Document2),
                            StringTable.Decode(834365)).ToString()))
                {
                    // Each item's members are reached by a key built from a fixed prefix, the
                    // item's index and a member suffix; for index 2 that is the prefix, then "2",
                    // then the suffix.
                    items = GetMember((ScriptHost.Document2),
                            StringTable.Decode(834486));
                    // The loop runs from 0 to count minus 1, so an empty collection skips it and
                    // leaves matches at 0. int.Parse throws if the count is not a whole number.
                    for (index = 0; index <= int.Parse(GetMember(items,
                       StringTable.Decode(93794)).ToString()) - 1; index++)
                    {
                        // The item's type is read afresh for each of the three tests, and each
                        // test can add one to matches. Several items of the same kind can therefore each
                        // add to the count.
                        if (GetMember(items, StringTable.Decode(834624) + index.ToString()
                            + StringTable.Decode(825005)).ToString()
                            == StringTable.Decode(48207))
                        {
                            // This first test needs four things to agree: the item's type, a
                            // document-level value equal to that same type value, a boolean flag
                            // on the item, and the item's property value.
                            if (GetMember((ScriptHost.Document2),
                                StringTable.Decode(834647)).ToString()
                                == StringTable.Decode(48207))
                            {
                                // The flag text goes through Convert.ToBoolean, so anything other
                                // than a true or false string throws instead of simply failing the
                                // test.
                                if (System.Convert.ToBoolean(GetMember(items,
                                    StringTable.Decode(834624) + index.ToString()
                                    + StringTable.Decode(834861)).ToString()))
                                {
                                    // Both sides are lowered before comparing, so a stored value
                                    // that differs from the expected one only in letter case still
                                    // matches.
                                    if (GetMember(items, StringTable.Decode(834624) + index.ToString()
                                    + StringTable.Decode(834896)
                                    ).ToString().ToLower() == StringTable.Decode(828617).ToLower())
                                    {
                                        matches++;
                                    }
                                }
                            }
                        }
                        // The second and third tests check only the item's type and one property
                        // value; unlike the first test, they need no document-level value and no
                        // item flag.
                        if (GetMember(items, StringTable.Decode(834624) + index.ToString()
                            + StringTable.Decode(825005)).ToString()
                            == StringTable.Decode(71054))
                        {
                            if (GetMember(items, StringTable.Decode(834624) + index.ToString()
                            + StringTable.Decode(834896)
                            ).ToString().ToLower() == StringTable.Decode(834917).ToLower())
                            {
                                // An item can only add here if its type equals this test's value,
                                // so within one pass of the loop an item adds at most once per
                                // test whose type it matches.
                                matches++;
                            }
                        }
                        if (GetMember(items, StringTable.Decode(834624) + index.ToString()
                            + StringTable.Decode(825005)).ToString()
                            == StringTable.Decode(204253))
                        {
                            if (GetMember(items, StringTable.Decode(834624) + index.ToString()
                            + StringTable.Decode(834896)
                            ).ToString().ToLower() == StringTable.Decode(829792).ToLower())
                            {
                                matches++;
                            }
                        }
                    }
                }
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(36425))
            {
                // This branch repeats the first branch's structure with its own keys and type
                // values, but it compares against the same three expected property values.
                if (System.Convert.ToBoolean(GetMember((ScriptHost.Document2),
                    StringTable.Decode(834932)).ToString()))
                {
                    // The collection key differs from the first branch's, so the number of items
                    // depends on which version branch ran.
                    items = GetMember((ScriptHost.Document2),
                            StringTable.Decode(835049));
                    for (index = 0; index <= int.Parse(GetMember(items,
                       StringTable.Decode(93794)).ToString()) - 1; index++)
                    {
                        if (GetMember(items, StringTable.Decode(834624) + index.ToString()
                            + StringTable.Decode(825005)).ToString()
                            == StringTable.Decode(48187))
                        {
                            // In this branch the document-level value is compared with the same
                            // type value as the item's type test just above it.
                            if (GetMember((ScriptHost.Document2),
                                StringTable.Decode(835183)).ToString()
                                == StringTable.Decode(48187))
                            {
                                if (System.Convert.ToBoolean(GetMember(items,
                                    StringTable.Decode(834624) + index.ToString()
                                    + StringTable.Decode(834861)).ToString()))
                                {
                                    if (GetMember(items, StringTable.Decode(834624) + index.ToString()
                                    + StringTable.Decode(834896)
                                    ).ToString().ToLower() == StringTable.Decode(828617).ToLower())
                                    {
                                        matches++;
                                    }
                                }
                            }
                        }
                        // The type values for the second and third tests differ from the first
                        // branch's, so an item from another version's layout would not be counted
                        // here.
                        if (GetMember(items, StringTable.Decode(834624) + index.ToString()
                            + StringTable.Decode(825005)).ToString()
                            == StringTable.Decode(134116))
                        {
                            if (GetMember(items, StringTable.Decode(834624) + index.ToString()
                            + StringTable.Decode(834896)
                            ).ToString().ToLower() == StringTable.Decode(834917).ToLower())
                            {
                                matches++;
                            }
                        }
                        if (GetMember(items, StringTable.Decode(834624) + index.ToString()
                            + StringTable.Decode(825005)).ToString()
                            == StringTable.Decode(835393))
                        {
                            if (GetMember(items, StringTable.Decode(834624) + index.ToString()
                            + StringTable.Decode(834896)
                            ).ToString().ToLower() == StringTable.Decode(829792).ToLower())
                            {
                                matches++;
                            }
                        }
                    }
                }
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(17179))
            {
                // This third branch shares the first test's type value with the second branch but
                // uses its own keys for the flag, the collection and the document-level value.
                if (System.Convert.ToBoolean(GetMember((ScriptHost.Document2),
                    StringTable.Decode(835416)).ToString()))
                {
                    items = GetMember((ScriptHost.Document2),
                            StringTable.Decode(835533));
                    // Each pass calls GetMember again to read the count, so the loop bound is
                    // re-read on every iteration.
                    for (index = 0; index <= int.Parse(GetMember(items,
                       StringTable.Decode(93794)).ToString()) - 1; index++)
                    {
                        if (GetMember(items, StringTable.Decode(834624) + index.ToString()
                            + StringTable.Decode(825005)).ToString()
                            == StringTable.Decode(48187))
                        {
                            if (GetMember((ScriptHost.Document2),
                                StringTable.Decode(835667)).ToString()
                                == StringTable.Decode(48187))
                            {
                                if (System.Convert.ToBoolean(GetMember(items,
                                    StringTable.Decode(834624) + index.ToString()
                                    + StringTable.Decode(834861)).ToString()))
                                {
                                    if (GetMember(items, StringTable.Decode(834624) + index.ToString()
                                    + StringTable.Decode(834896)
                                    ).ToString().ToLower() == StringTable.Decode(828617).ToLower())
                                    {
                                        matches++;
                                    }
                                }
                            }
                        }
                        // As in the other branches, the property comparison below is
                        // case-insensitive and needs the type test to pass first.
                        if (GetMember(items, StringTable.Decode(834624) + index.ToString()
                            + StringTable.Decode(825005)).ToString()
                            == StringTable.Decode(71334))
                        {
                            if (GetMember(items, StringTable.Decode(834624) + index.ToString()
                            + StringTable.Decode(834896)
                            ).ToString().ToLower() == StringTable.Decode(834917).ToLower())
                            {
                                matches++;
                            }
                        }
                        if (GetMember(items, StringTable.Decode(834624) + index.ToString()
                            + StringTable.Decode(825005)).ToString()
                            == StringTable.Decode(93722))
                        {
                            if (GetMember(items, StringTable.Decode(834624) + index.ToString()
                            + StringTable.Decode(834896)
                            ).ToString().ToLower() == StringTable.Decode(829792).ToLower())
                            {
                                matches++;
                            }
                        }
                    }
                }
            }
            // The step passes only when exactly three matches were counted. A fourth match pushes
            // matches past 3 and fails the step just as a shortfall does.
            if (matches == 3)
            {
                // This is the only place score changes, so it ends at 1 when matches is exactly 3
                // and otherwise stays 0.
                score++;
            }
            // matches is reused as the step result, so from here it is 1 for a pass and 0 for a fail,
            // not the count of matched settings.
            matches = score;
            // The code string repeats sums of the 0 or 1 result: with a pass the parts are 6, 6,
            // 4, 2, 1, 6, 6, 5, giving "66421665", and with a fail every part is 0, giving
            // "00000000". Trim applies only to the last part and does not change a single digit.
            if (ResultReporter.Report(taskNumber,
              matches,
              (matches + matches + matches + matches + matches + matches).ToString() + (matches + matches + matches + matches + matches + matches).ToString() + (matches + matches + matches + matches).ToString()
                  + (matches + matches).ToString() + matches.ToString() + (matches + matches + matches + matches + matches + matches).ToString() + (matches + matches + matches + matches + matches + matches).ToString()
                  + (matches + matches + matches + matches + matches).ToString().Trim()))
            {
                // A passed step can still return 0 here if Report returns false.
                return 1;
            }
            // Reached when Report returns false, whether the step passed or failed.
            return 0;
        }
    }
}
