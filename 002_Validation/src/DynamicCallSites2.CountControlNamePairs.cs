/*
 * Checks, in a running Access instance, whether one form holds a control named as either of two
 * expected names, and again for a second pair of names, then reports the outcome.
 * StateHolder.AccessVersion selects one of three branches, each with its own form and name pairs.
 * Within a branch the form is opened first, then two scans of its controls each add at most one to
 * hits. A nonzero hits becomes passed = 1, which goes to ResultReporter.Report with taskId and
 * "18". hits is returned only when Report returns true; every other path returns 0.
 */
using System;
namespace Validation
{
internal partial class DynamicCallSites2
{
public static int CountControlNamePairs(int taskId)
{

        // These locals are reused by all six scans, so each loop resets index and overwrites
        // controlName.
        string controlName = "";

        int index = 0;

        int hits = 0;


        // Ends as 0 or 1: it is 1 when at least one of the two scans found a match.
        int passed = 0;

        // Without an Access application object nothing is checked and the method falls through to
        // return 0.
        if ((object)DynamicCallSites3.Application2 != null)
        {
            // The branches are exclusive, so only the first version string that equals
            // AccessVersion runs; a version matching none returns 0.
            if (StateHolder.AccessVersion == StringTable.Decode(36425))
            {

                    // The form is opened before the scans because the Access Forms collection
                    // lists only open forms, so indexing it by name needs the form to be open.
                    hits = 0;
                    ((Microsoft.Office.Interop.Access._Application)DynamicCallSites3.Application2).DoCmd.OpenForm(StringTable.Decode(48575), Microsoft.Office.Interop.Access.AcFormView.acNormal, System.Type.Missing, System.Type.Missing, Microsoft.Office.Interop.Access.AcFormOpenDataMode.acFormPropertySettings, Microsoft.Office.Interop.Access.AcWindowMode.acWindowNormal, System.Type.Missing);

                    // The control count is read through the dynamic object and parsed from its
                    // string form on every pass; with zero controls the bound is -1 and the loop
                    // body never runs.
                    for (index = 0; index <= int.Parse(((dynamic)DynamicCallSites3.Application2).Forms[StringTable.Decode(48575)].Controls.Count.ToString()) - 1; index++)
                    {
                        try
                        {
                            // A control whose Name is null makes ToLower throw below; the empty
                            // catch skips that control and the scan goes on.
                            controlName = (string)((dynamic)DynamicCallSites3.Application2).Forms[StringTable.Decode(48575)].Controls[index].Name;
                            // Both sides are lowered, so this match ignores case.
                            if ((controlName.ToLower() == StringTable.Decode(184517).ToLower()) || (controlName.ToLower() == StringTable.Decode(184544).ToLower()))
                            {
                                hits++;
                                // Stopping at the first match keeps each scan's contribution to
                                // hits at one, so hits is at most 2.
                                break;
                            }
                        }
                        catch { }
                    }

                    // This second scan is independent of the first: one match in each gives hits =
                    // 2, a match only here gives hits = 1.
                    for (index = 0; index <= int.Parse(((dynamic)DynamicCallSites3.Application2).Forms[StringTable.Decode(48575)].Controls.Count.ToString()) - 1; index++)
                    {
                        try
                        {
                            controlName = (string)((dynamic)DynamicCallSites3.Application2).Forms[StringTable.Decode(48575)].Controls[index].Name;
                            if ((controlName.ToLower() == StringTable.Decode(184567).ToLower()) || (controlName.ToLower() == StringTable.Decode(184594).ToLower()))
                            {
                                hits++;
                                break;
                            }
                        }
                        catch { }
                    }

                    // Example: first scan matches, second finds nothing, so hits = 1 and passed =
                    // 1; with no match in either, hits = 0 and passed stays 0.
                    if (hits > 0)
                    {
                        passed++;
                    }

                    // The third argument evaluates to the string "18".
                    if (ResultReporter.Report(taskId, passed, 18.ToString().Trim()))
                    {
                        // The caller gets the number of matched pairs, 0 to 2, only after a
                        // successful report; a false report falls through to return 0.
                        return hits;
                    }

            }
            else if (StateHolder.AccessVersion == StringTable.Decode(17179))
            {

                    hits = 0;
                    ((Microsoft.Office.Interop.Access._Application)DynamicCallSites3.Application2).DoCmd.OpenForm(StringTable.Decode(49007), Microsoft.Office.Interop.Access.AcFormView.acNormal, System.Type.Missing, System.Type.Missing, Microsoft.Office.Interop.Access.AcFormOpenDataMode.acFormPropertySettings, Microsoft.Office.Interop.Access.AcWindowMode.acWindowNormal, System.Type.Missing);

                    for (index = 0; index <= int.Parse(((dynamic)DynamicCallSites3.Application2).Forms[StringTable.Decode(49007)].Controls.Count.ToString()) - 1; index++)
                    {
                        try
                        {
                            // Here only the control name is lowered and the decoded strings are
                            // compared unchanged, so a match needs them to be lowercase already.
                            controlName = ((string)((dynamic)DynamicCallSites3.Application2).Forms[StringTable.Decode(49007)].Controls[index].Name).ToLower();
                            if ((controlName == StringTable.Decode(184617)) || (controlName == StringTable.Decode(184644)))
                            {
                                hits++;
                                break;
                            }
                        }
                        catch { }
                    }

                    for (index = 0; index <= int.Parse(((dynamic)DynamicCallSites3.Application2).Forms[StringTable.Decode(49007)].Controls.Count.ToString()) - 1; index++)
                    {
                        try
                        {
                            controlName = ((string)((dynamic)DynamicCallSites3.Application2).Forms[StringTable.Decode(49007)].Controls[index].Name).ToLower();
                            if ((controlName == StringTable.Decode(184667)) || (controlName == StringTable.Decode(184694)))
                            {
                                hits++;
                                break;
                            }
                        }
                        catch { }
                    }

                    if (hits > 0)
                    {
                        passed++;
                    }

                    // Same reporting rule as the first branch: hits is returned only when Report
                    // returns true.
                    if (ResultReporter.Report(taskId, passed, 18.ToString().Trim()))
                    {
                        return hits;
                    }

            }
            else if (StateHolder.AccessVersion == StringTable.Decode(1986))
            {

                    hits = 0;
                    ((Microsoft.Office.Interop.Access._Application)DynamicCallSites3.Application2).DoCmd.OpenForm(StringTable.Decode(48804), Microsoft.Office.Interop.Access.AcFormView.acNormal, System.Type.Missing, System.Type.Missing, Microsoft.Office.Interop.Access.AcFormOpenDataMode.acFormPropertySettings, Microsoft.Office.Interop.Access.AcWindowMode.acWindowNormal, System.Type.Missing);

                    for (index = 0; index <= int.Parse(((dynamic)DynamicCallSites3.Application2).Forms[StringTable.Decode(48804)].Controls.Count.ToString()) - 1; index++)
                    {
                        try
                        {
                            controlName = (string)((dynamic)DynamicCallSites3.Application2).Forms[StringTable.Decode(48804)].Controls[index].Name;
                            if ((controlName.ToLower() == StringTable.Decode(184715).ToLower()) || (controlName.ToLower() == StringTable.Decode(184740).ToLower()))
                            {
                                hits++;
                                break;
                            }
                        }
                        catch { }
                    }

                    for (index = 0; index <= int.Parse(((dynamic)DynamicCallSites3.Application2).Forms[StringTable.Decode(48804)].Controls.Count.ToString()) - 1; index++)
                    {
                        try
                        {
                            controlName = (string)((dynamic)DynamicCallSites3.Application2).Forms[StringTable.Decode(48804)].Controls[index].Name;
                            if ((controlName.ToLower() == StringTable.Decode(184761).ToLower()) || (controlName.ToLower() == StringTable.Decode(184786).ToLower()))
                            {
                                hits++;
                                break;
                            }
                        }
                        catch { }
                    }

                    if (hits > 0)
                    {
                        passed++;
                    }

                    // Same reporting rule again; when Report returns false this branch also ends
                    // at the final return of 0.
                    if (ResultReporter.Report(taskId, passed, 18.ToString().Trim()))
                    {
                        return hits;
                    }

            }
        }

        // Reached with no application object, an unmatched version, or a false report, so 0 does
        // not by itself tell these cases apart.
        return 0;
}
}
}
