/*
 * Checks, for the form chosen by the current Access version, whether a control bound to a given
 * source is visible and whether a query on that source returns the expected first value, then
 * reports a score for the question. The form is first opened in normal view and its controls are
 * read late-bound. If anything in that pass throws, the form is reopened in design view and the
 * same check repeats through property lookups. Both passes share score, recordsRead and the
 * connection and recordset variables, and a report is only made when an Access application object
 * exists.
 */
using System;
using System.Collections.Generic;

using ADODB;
using Microsoft.Office.Interop.Access;

namespace Validation
{
    partial class DynamicCallSites2
    {
        /// <summary>
        /// Returns 1 when ResultReporter.Report accepts the result and 0 otherwise, including when
        /// no application object is set. questionId is only passed through to the report.
        /// </summary>
        public static int CheckBoundControlVisibility

             (

             int questionId

             )

        {
            ADODB.Connection dbl = null;
            ADODB.Recordset rs = null;
            int controlIndex = 0;
            int lastIndex = 0;
            int recordsRead = 0;
            int score = 0;

            // Each entry, keyed by an Access version value, holds four values in order: the form
            // name, the value compared against a control's source, the field read from the query,
            // and the value that field must equal. StateHolder.AccessVersion must be one of these
            // keys, since every lookup uses the indexer, which throws on a missing key.
            Dictionary<string, string[]> formSettings = new Dictionary<string, string[]>();
            formSettings.Add(StringTable.Decode(1986), new string[] { StringTable.Decode(38365), StringTable.Decode(122647), StringTable.Decode(71054), StringTable.Decode(206738) });
            formSettings.Add(StringTable.Decode(36425), new string[] { StringTable.Decode(38319), StringTable.Decode(129013), StringTable.Decode(71182), StringTable.Decode(206751) });
            formSettings.Add(StringTable.Decode(17179), new string[] { StringTable.Decode(38407), StringTable.Decode(206764), StringTable.Decode(71334), StringTable.Decode(206751) });

            if ((object)DynamicCallSites3.Application2 != null)
            {
                try
                {
                    DynamicCallSites3.Application2.DoCmd.OpenForm(formSettings[StateHolder.AccessVersion][0],
                    AcFormView.acNormal, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
                    // With no controls lastIndex is -1 and the loop does not run, leaving score
                    // and recordsRead at 0.
                    lastIndex = DynamicCallSites3.Application2.Forms[formSettings[StateHolder.AccessVersion][0]].Controls.Count - 1;
                    for (controlIndex = 0; controlIndex <= lastIndex; controlIndex++)
                    {
                        // The control is read late-bound. Any exception in this loop abandons the
                        // whole normal-view pass, keeps whatever counters it had set, and moves on
                        // to the design-view path below.
                        if (((dynamic)DynamicCallSites3.Application2).Forms[formSettings[StateHolder.AccessVersion][0]].Controls[controlIndex].ControlSource.ToString().Equals(formSettings[StateHolder.AccessVersion][1]))
                        {
                            if (((dynamic)DynamicCallSites3.Application2).Forms[formSettings[StateHolder.AccessVersion][0]].Controls[controlIndex].Visible.ToString().ToLower().Equals(StringTable.Decode(22618)))
                            {
                                // Counters are reset for each matching visible control, so their
                                // final values describe only the last control queried.
                                score = 0;
                                recordsRead = 0;
                                object recordsAffected = null;
                                // A connection is taken from the current project for each query
                                // and closed right after it.
                                dbl = DynamicCallSites3.Application2.CurrentProject.Connection;
                                rs = dbl.Execute(StringTable.Decode(151546) + formSettings[StateHolder.AccessVersion][0] + StringTable.Decode(151575) + formSettings[StateHolder.AccessVersion][1] + StringTable.Decode(101625), out recordsAffected, -1);
                                // Only the first record is examined, and any further records are
                                // ignored.
                                if (!rs.EOF)
                                {
                                    recordsRead += 1;
                                    if (((object)rs.Fields[formSettings[StateHolder.AccessVersion][2]].Value).ToString().Equals(formSettings[StateHolder.AccessVersion][3]))
                                    {
                                        score += 1;
                                    }
                                    rs.MoveNext();
                                }
                                rs.Close(); rs = null;
                                dbl.Close(); dbl = null;
                                // The query is read for at most one record, so recordsRead is 1 only if a
                                // record came back and score is 1 only if its value matched. Bumping
                                // both to 2 marks success and ends the search. Otherwise the next
                                // matching control resets them and tries again.
                                if ((score == 1 && recordsRead == 1))
                                {
                                    score += 1;
                                    recordsRead += 1;
                                    break;
                                }
                            }
                        }
                    }
                }
                catch
                {
                    // The fallback reopens the same form in design view and reads each control's
                    // source and visibility through its property collection instead.
                    DynamicCallSites3.Application2.DoCmd.OpenForm(formSettings[StateHolder.AccessVersion][0],
                    AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
                    try
                    {
                        foreach (Microsoft.Office.Interop.Access.Control ctl in ((dynamic)DynamicCallSites3.Application2).Forms[formSettings[StateHolder.AccessVersion][0]].Controls)
                        {
                            // Because of this per-control try, a control whose properties cannot
                            // be read, or whose source lookup returns null, is skipped and the
                            // loop moves on to the next control.
                            try
                            {
                                if (DynamicCallSites.GetPropertyValue(ctl.Properties, StringTable.Decode(116290)).Equals(formSettings[StateHolder.AccessVersion][1]))
                                {
                                    var visibility = DynamicCallSites.GetPropertyValue(ctl.Properties, StringTable.Decode(206785)).ToString().ToLower();
                                    if (!(visibility.Equals(StringTable.Decode(22618))))
                                    {
                                        // As in the normal-view path, a control whose visibility
                                        // does not match is skipped without querying the table.
                                        continue;
                                    }
                                    // As in the normal-view path, the counters are reset here so
                                    // they reflect only this control's query.
                                    score = 0;
                                    recordsRead = 0;
                                    object recordsAffected = null;
                                    dbl = DynamicCallSites3.Application2.CurrentProject.Connection;
                                    rs = dbl.Execute(StringTable.Decode(151546) + formSettings[StateHolder.AccessVersion][0] + StringTable.Decode(151575) + formSettings[StateHolder.AccessVersion][1] + StringTable.Decode(101625), out recordsAffected, -1);
                                    if (!rs.EOF)
                                    {
                                        recordsRead += 1;
                                        if (((object)rs.Fields[formSettings[StateHolder.AccessVersion][2]].Value).ToString().Equals(formSettings[StateHolder.AccessVersion][3]))
                                        {
                                            score += 1;
                                        }
                                        rs.MoveNext();
                                    }
                                    rs.Close(); rs = null;
                                    dbl.Close(); dbl = null;
                                    // This marks success the same way as the normal-view path:
                                    // both counters become 2 and the loop stops.
                                    if ((score == 1 && recordsRead == 1))
                                    {
                                        score += 1;
                                        recordsRead += 1;
                                        break;
                                    }

                                }

                            }
                            catch { }

                        }

                    }
                    catch { }
                }

                // score is passed on as the score, and the string is built from score and recordsRead. After a match
                // both are 2, giving "12" + "2" + "2" + "2" + "6" + "12" = "12222612". With no
                // match both stay 0, giving "000000".
                if (ResultReporter.Report((questionId), (score), ((recordsRead + recordsRead + recordsRead + recordsRead + recordsRead + score).ToString() + score.ToString() + recordsRead.ToString() + recordsRead.ToString() + (score + score + score).ToString() + (recordsRead + recordsRead + score + recordsRead + recordsRead + score + recordsRead).ToString()).Trim()))
                {
                    // If the last queried control returned a record whose value did not match,
                    // score is 0 and recordsRead is 1, so the string reported above is "5" + "0" +
                    // "1" + "1" + "0" + "5" = "501105".
                    return 1;
                }
            }
            // Reached when no application object exists or when the report is not accepted.
            return 0;
        }
    }
}
