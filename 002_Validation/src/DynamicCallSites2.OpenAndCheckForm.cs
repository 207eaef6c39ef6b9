/*
 * Opens an Access form chosen by the current Access version and walks its controls. It adds a
 * weighted score for each control whose name matches one of four decoded names, plus extra weight
 * when one control's source matches an expected value. The score and a derived value go to
 * ResultReporter. The method returns 1 only when that report succeeds, and 0 otherwise, including
 * when the shared Application2 is null.
 */
using System.Collections.Generic;
using Access = Microsoft.Office.Interop.Access;

namespace Validation
{

        internal partial class DynamicCallSites2
        {
            public static int OpenAndCheckForm(int taskId)
            {

                int controlIndex = 0, bonus = 0, score = 0;
                // Each entry maps a version key to the form name at index 0 and the expected
                // control source at index 1. A version outside these three keys throws
                // KeyNotFoundException at lookup.
                Dictionary<string, string[]> formsByVersion = new Dictionary<string, string[]>();
                formsByVersion.Add(StringTable.Decode(1986), new[] { StringTable.Decode(38365), StringTable.Decode(209086) });
                formsByVersion.Add(StringTable.Decode(36425), new[] { StringTable.Decode(38319), StringTable.Decode(209113) });
                formsByVersion.Add(StringTable.Decode(17179), new[] { StringTable.Decode(38407), StringTable.Decode(209113) });
                if (Validation.DynamicCallSites3.Application2 != null)
                {

                    ((Access._Application)Validation.DynamicCallSites3.Application2).DoCmd.OpenForm(formsByVersion[StateHolder.AccessVersion][0]);
                    score = 0;

                    controlIndex = 0;
                    // Controls are read by zero-based index up to Count - 1, and the form is
                    // fetched again from Forms on each access.
                    while (controlIndex <= Validation.DynamicCallSites3.Application2.Forms[formsByVersion[StateHolder.AccessVersion][0]].Controls.Count - 1)
                    {
                        if (Validation.DynamicCallSites3.Application2.Forms[formsByVersion[StateHolder.AccessVersion][0]].Controls[(object)controlIndex].Name.ToString() == StringTable.Decode(57663))
                        {
                            score++;
                        }

                        if (Validation.DynamicCallSites3.Application2.Forms[formsByVersion[StateHolder.AccessVersion][0]].Controls[(object)controlIndex].Name.ToString() == StringTable.Decode(26118))
                        {
                            score += 10;
                            // The source is trimmed and stripped of a decoded substring before the
                            // comparison, so only the remaining text has to match.
                            if (Validation.DynamicCallSites3.Application2.Forms[formsByVersion[StateHolder.AccessVersion][0]].Controls[(object)controlIndex].ControlSource.ToString().Trim().Replace(StringTable.Decode(20656), "") == formsByVersion[StateHolder.AccessVersion][1])
                            {
                                score += 10000;
                            }

                        }
                        if (Validation.DynamicCallSites3.Application2.Forms[formsByVersion[StateHolder.AccessVersion][0]].Controls[(object)controlIndex].Name.ToString() == StringTable.Decode(209150))
                        {
                            score += 100;
                        }

                        if (Validation.DynamicCallSites3.Application2.Forms[formsByVersion[StateHolder.AccessVersion][0]].Controls[(object)controlIndex].Name.ToString() == StringTable.Decode(209157))
                        {
                            score += 1000;
                        }

                        controlIndex++;
                    }

                    // The weights 1, 10, 100, 1000 and 10000 act like digits, so one way to reach
                    // 13228 is 10000 + 3×1000 + 2×100 + 2×10 + 8×1.
                    if (score == 13228)
                    {
                        bonus++;
                    }

                    // The second value is 3×score + 4×bonus, so score 13228 with bonus 1 gives
                    // 39688.
                    if (ResultReporter.Report(taskId, score, (score + bonus + bonus + bonus + bonus + score + score).ToString().Trim()))
                    {
                        return 1;
                    }
                }

                return 0;

            }
        }


}
