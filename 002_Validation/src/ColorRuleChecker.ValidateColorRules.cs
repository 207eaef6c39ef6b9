/*
 * Scores one task by opening a document from the output folder and checking a fixed set of
 * properties on two script-host objects, then reports the outcome. ValidateColorRules picks one of
 * three rule sets by comparing StateHolder.AccessVersion with three decoded strings. Within a rule
 * set, ScriptHost.Primary is set from ScriptHost.Cache and read right after, so that assignment
 * must come before any Primary check. The result goes to ResultReporter.Report together with a
 * code string derived from the score, and the method returns that call's success as 1 or 0.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Windows;

namespace Validation {
    internal partial class ColorRuleChecker {
        /// <summary>
        /// Returns 1 when ResultReporter.Report accepts the result for taskNumber, otherwise 0; the
        /// pass or fail of the checks lives only in the score passed to Report. Nothing here
        /// catches exceptions, so a null property value (ToString on null) or a non-numeric one
        /// (int.Parse) ends the method with an exception and Report is never called.
        /// </summary>
        public static int ValidateColorRules(int taskNumber) {

            // The score can only be 0 or 1, because at most one version branch runs and each
            // branch increments it at most once, at the innermost level of its nested checks.
            int score = 0b0;

            // The document path is the output folder joined directly to a decoded name, with no
            // separator added, so OutputFolder must already end in whatever separator that name
            // needs.
            DynamicCallSites.OpenDocument(StateHolder.OutputFolder + StringTable.Decode(812350));
            // The value read here is stored in form, and every later check reads
            // ScriptHost.Document2 and ScriptHost.Primary directly.
            object form = GetProperty(ScriptHost.Document2, StringTable.Decode(820375));
            // Each branch is chosen by ordinal, case-sensitive string equality with AccessVersion.
            // If AccessVersion matches none of the three values, no checks run, Primary is left as
            // it was, and the score reported is 0.
            if (StateHolder.AccessVersion == StringTable.Decode(36425)) {
                // Every branch first requires the count-like Cache property to parse to exactly 2;
                // any other number skips the whole branch, including the assignment of Primary,
                // and leaves the score at 0.
                if (int.Parse(
                 GetProperty(ScriptHost.Cache, StringTable.Decode(820530)).ToString()) == 0b10) {
                    // Both sides are lowercased before Contains, so this substring test ignores
                    // case. The outcome picks which of two Cache properties becomes
                    // ScriptHost.Primary, the object that every second check below reads.
                    if (GetProperty(ScriptHost.Cache, StringTable.Decode(956920)).ToString().ToLower().Contains(StringTable.Decode(956995).ToLower())) {
                        // ScriptHost.Primary is shared static state: this overwrites any earlier
                        // value, and the new value stays visible to other code after this method
                        // returns.
                        ScriptHost.Primary = GetProperty(ScriptHost.Cache, StringTable.Decode(955714));
                    }
                    else {
                        ScriptHost.Primary = GetProperty(ScriptHost.Cache, StringTable.Decode(957018));
                    }
                    // Sixteen string checks follow, alternating between a Document2 property and a
                    // Primary property. Every Document2 check expects the same decoded value,
                    // while each Primary check has its own expected value. They are nested, so the
                    // first mismatch ends the branch and gives no partial credit.
                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(950167)).ToString() == StringTable.Decode(36539)) {
                        // The first four Primary checks (the keys used here and in the next three
                        // Primary checks) expect the same values in all three version branches.
                        if (GetProperty(ScriptHost.Primary, StringTable.Decode(955777)).ToString() == StringTable.Decode(271601)) {
                            if (GetProperty(ScriptHost.Document2, StringTable.Decode(950268)).ToString() == StringTable.Decode(36539)) {
                                if (GetProperty(ScriptHost.Primary, StringTable.Decode(955860)).ToString() == StringTable.Decode(352453)) {
                                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(955943)).ToString() == StringTable.Decode(36539)) {
                                        if (GetProperty(ScriptHost.Primary, StringTable.Decode(956044)).ToString() == StringTable.Decode(957081)) {
                                            if (GetProperty(ScriptHost.Document2, StringTable.Decode(956127)).ToString() == StringTable.Decode(36539)) {
                                                if (GetProperty(ScriptHost.Primary, StringTable.Decode(956228)).ToString() == StringTable.Decode(352626)) {
                                                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(944696)).ToString() == StringTable.Decode(36539)) {
                                                        // From this check on, the branches differ: the
                                                        // expected values for the last four Primary string
                                                        // checks and for the integer pair below are specific
                                                        // to each version branch.
                                                        if (GetProperty(ScriptHost.Primary, StringTable.Decode(956311)).ToString() == StringTable.Decode(352916)) {
                                                            if (GetProperty(ScriptHost.Document2, StringTable.Decode(944797)).ToString() == StringTable.Decode(36539)) {
                                                                if (GetProperty(ScriptHost.Primary, StringTable.Decode(956394)).ToString() == StringTable.Decode(350498)) {
                                                                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(944999)).ToString() == StringTable.Decode(36539)) {
                                                                        if (GetProperty(ScriptHost.Primary, StringTable.Decode(956477)).ToString() == StringTable.Decode(184035)) {
                                                                            if (GetProperty(ScriptHost.Document2, StringTable.Decode(952355)).ToString() == StringTable.Decode(36539)) {
                                                                                if (GetProperty(ScriptHost.Primary, StringTable.Decode(956560)).ToString() == StringTable.Decode(354674)) {
                                                                                    // The final four checks compare integers rather than
                                                                                    // strings. For this branch they expect -1 on
                                                                                    // Document2, 0xC0C0C0 (12632256) on Primary,
                                                                                    // 0xC0C0C0 on Document2 and -1 on Primary, in that
                                                                                    // order.
                                                                                    if (int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(953062)).ToString()) == -0x01) {
                                                                                        if (int.Parse(GetProperty(ScriptHost.Primary, StringTable.Decode(956643)).ToString()) == 0xC0C0C0) {
                                                                                            if (int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(955178)).ToString()) == 0xC0C0C0) {
                                                                                                if (int.Parse(GetProperty(ScriptHost.Primary, StringTable.Decode(956740)).ToString()) == -0x01) {
                                                                                                    // Reached only when all twenty checks after the
                                                                                                    // count test pass, so the score becomes 1.
                                                                                                    score++;
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(1986)) {
                // Same structure, Cache lookups and first eight string-check pairs as the first
                // branch. Only the last four Primary string values and the integer pair differ.
                if (int.Parse(
                    GetProperty(ScriptHost.Cache, StringTable.Decode(820530)).ToString()) == 0b10) {
                    if (GetProperty(ScriptHost.Cache, StringTable.Decode(956920)).ToString().ToLower().Contains(StringTable.Decode(956995).ToLower())) {
                        ScriptHost.Primary = GetProperty(ScriptHost.Cache, StringTable.Decode(955714));
                    }
                    else {
                        ScriptHost.Primary = GetProperty(ScriptHost.Cache, StringTable.Decode(957018));
                    }
                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(950167)).ToString() == StringTable.Decode(36539)) {
                        if (GetProperty(ScriptHost.Primary, StringTable.Decode(955777)).ToString() == StringTable.Decode(271601)) {
                            if (GetProperty(ScriptHost.Document2, StringTable.Decode(950268)).ToString() == StringTable.Decode(36539)) {
                                if (GetProperty(ScriptHost.Primary, StringTable.Decode(955860)).ToString() == StringTable.Decode(352453)) {
                                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(955943)).ToString() == StringTable.Decode(36539)) {
                                        if (GetProperty(ScriptHost.Primary, StringTable.Decode(956044)).ToString() == StringTable.Decode(957081)) {
                                            if (GetProperty(ScriptHost.Document2, StringTable.Decode(956127)).ToString() == StringTable.Decode(36539)) {
                                                if (GetProperty(ScriptHost.Primary, StringTable.Decode(956228)).ToString() == StringTable.Decode(352626)) {
                                                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(944696)).ToString() == StringTable.Decode(36539)) {
                                                        // The expected value here and in the next three
                                                        // Primary checks differs from the first branch's.
                                                        if (GetProperty(ScriptHost.Primary, StringTable.Decode(956311)).ToString() == StringTable.Decode(353002)) {
                                                            if (GetProperty(ScriptHost.Document2, StringTable.Decode(944797)).ToString() == StringTable.Decode(36539)) {
                                                                if (GetProperty(ScriptHost.Primary, StringTable.Decode(956394)).ToString() == StringTable.Decode(346930)) {
                                                                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(944999)).ToString() == StringTable.Decode(36539)) {
                                                                        if (GetProperty(ScriptHost.Primary, StringTable.Decode(956477)).ToString() == StringTable.Decode(346893)) {
                                                                            if (GetProperty(ScriptHost.Document2, StringTable.Decode(952355)).ToString() == StringTable.Decode(36539)) {
                                                                                if (GetProperty(ScriptHost.Primary, StringTable.Decode(956560)).ToString() == StringTable.Decode(346904)) {
                                                                                    if (int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(953062)).ToString()) == -0x01) {
                                                                                        // This branch expects 0x080 (128) for the middle
                                                                                        // pair of integer checks, where the first branch
                                                                                        // expects 0xC0C0C0; the two -1 checks stay the same.
                                                                                        if (int.Parse(GetProperty(ScriptHost.Primary, StringTable.Decode(956643)).ToString()) == 0x080) {
                                                                                            if (int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(955178)).ToString()) == 0x080) {
                                                                                                if (int.Parse(GetProperty(ScriptHost.Primary, StringTable.Decode(956740)).ToString()) == -0x01) {
                                                                                                    // As in the other branches, this is the only place
                                                                                                    // the score changes in this branch.
                                                                                                    score++;
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(17179)) {
                // The third branch repeats the structure once more with its own expected values
                // for the last four Primary string checks.
                if (int.Parse(
                    GetProperty(ScriptHost.Cache, StringTable.Decode(820530)).ToString()) == 0b10) {
                    if (GetProperty(ScriptHost.Cache, StringTable.Decode(956920)).ToString().ToLower().Contains(StringTable.Decode(956995).ToLower())) {
                        ScriptHost.Primary = GetProperty(ScriptHost.Cache, StringTable.Decode(955714));
                    }
                    else {
                        ScriptHost.Primary = GetProperty(ScriptHost.Cache, StringTable.Decode(957018));
                    }
                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(950167)).ToString() == StringTable.Decode(36539)) {
                        if (GetProperty(ScriptHost.Primary, StringTable.Decode(955777)).ToString() == StringTable.Decode(271601)) {
                            if (GetProperty(ScriptHost.Document2, StringTable.Decode(950268)).ToString() == StringTable.Decode(36539)) {
                                if (GetProperty(ScriptHost.Primary, StringTable.Decode(955860)).ToString() == StringTable.Decode(352453)) {
                                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(955943)).ToString() == StringTable.Decode(36539)) {
                                        if (GetProperty(ScriptHost.Primary, StringTable.Decode(956044)).ToString() == StringTable.Decode(957081)) {
                                            if (GetProperty(ScriptHost.Document2, StringTable.Decode(956127)).ToString() == StringTable.Decode(36539)) {
                                                if (GetProperty(ScriptHost.Primary, StringTable.Decode(956228)).ToString() == StringTable.Decode(352626)) {
                                                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(944696)).ToString() == StringTable.Decode(36539)) {
                                                        // From here the expected Primary values are specific
                                                        // to this branch and differ from both earlier
                                                        // branches.
                                                        if (GetProperty(ScriptHost.Primary, StringTable.Decode(956311)).ToString() == StringTable.Decode(353030)) {
                                                            if (GetProperty(ScriptHost.Document2, StringTable.Decode(944797)).ToString() == StringTable.Decode(36539)) {
                                                                if (GetProperty(ScriptHost.Primary, StringTable.Decode(956394)).ToString() == StringTable.Decode(350450)) {
                                                                    if (GetProperty(ScriptHost.Document2, StringTable.Decode(944999)).ToString() == StringTable.Decode(36539)) {
                                                                        if (GetProperty(ScriptHost.Primary, StringTable.Decode(956477)).ToString() == StringTable.Decode(367196)) {
                                                                            if (GetProperty(ScriptHost.Document2, StringTable.Decode(952355)).ToString() == StringTable.Decode(36539)) {
                                                                                if (GetProperty(ScriptHost.Primary, StringTable.Decode(956560)).ToString() == StringTable.Decode(957090)) {
                                                                                    if (int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(953062)).ToString()) == -0x01) {
                                                                                        // This branch expects the same 0x080 (128) integer
                                                                                        // pair as the second branch.
                                                                                        if (int.Parse(GetProperty(ScriptHost.Primary, StringTable.Decode(956643)).ToString()) == 0x080) {
                                                                                            if (int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(955178)).ToString()) == 0x080) {
                                                                                                if (int.Parse(GetProperty(ScriptHost.Primary, StringTable.Decode(956740)).ToString()) == -0x01) {
                                                                                                    // Passing every check in this branch again sets the
                                                                                                    // score to 1.
                                                                                                    score++;
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The third argument concatenates eight multiples of the score: 8, 10, 3, 10, 1, 1, 2
            // and 3 times it. With score 0 each part is "0", giving "00000000". With score 1 the
            // parts are 8, 10, 3, 10, 1, 1, 2, 3, giving "8103101123". Because some parts have two
            // digits, the string length depends on the score (8 or 10 characters). The outer
            // ToString and Trim leave this digit-only text unchanged.
            if (ResultReporter.Report(taskNumber, score,
                                            ((score + score + score + score + score + score + score + score).ToString() +
                                            (score + score + score + score + score + score + score + score + score + score).ToString() +
                                            (score + score + score).ToString() +
                                            (score + score + score + score + score + score + score + score + score + score).ToString() +
                                            (score).ToString() +
                                            (score).ToString() +
                                            (score + score).ToString() +
                                            (score + score + score).ToString()).ToString().Trim())) {
                // A true result from Report is mapped to 1 whatever the score was, so a failed
                // check with a successful report still returns 1.
                return 0b01;
            }

            // Reached when Report returns false, for either score.
            return 0b0;
        }
    }
}
