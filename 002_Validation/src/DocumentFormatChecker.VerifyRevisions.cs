/*
 * Grades the tracked changes in the Word document held by MissingArgs.ActiveDocument and reports a
 * passing result through ResultReporter.Report. VerifyRevisions first picks a rule set from
 * StateHolder.AccessVersion. Within that, it picks by whether StateHolder.UserId starts with one
 * of two decoded prefixes, or else whether any of UseAlternateWorkbookA, HideComments,
 * IncludeNotes or CompactOutput is set. Each rule set reads the revision count, each revision's
 * type and text, and the text units around a revision. It compares them with strings from
 * StringTable.Decode while building a local score and detail. Only a fully passing path calls
 * ResultReporter.Report, and the method returns 1 only when that call returns true, otherwise 0.
 */
using System;
using System.Linq;
using System.Windows;
using Word = Microsoft.Office.Interop.Word;
using System.Windows.Threading;
using System.Reflection;
using System.Windows.Controls;

namespace Validation
{
    public partial class DocumentFormatChecker
    { 
        /// <summary>
        /// Returns only 1 or 0. questionNumber takes no part in the checks and is only handed on to
        /// ResultReporter.Report. Each rule set reaches Report only at the end of a chain of nested
        /// checks. A failure at any step falls out of the nesting, possibly into a later sibling
        /// check of the same rule set, and in the end to return 0. When Report returns false the
        /// method does not stop either; it carries on with whatever checks follow.
        /// </summary>
        public static int VerifyRevisions(int questionNumber)
        {
            //최종 판정을 위한 변수 선언 
            int score = 0; //컴퓨터가 판단한 점수 변수 
            // detail stays 0 until a text check passes and is only ever reported as a string.
            // Every reporting path sends it as 2 or 4.
            int detail = 0; //재단 작업 작업 횟수 
            // Word's interop methods take optional arguments by ref, so Missing.Value has to sit
            // in a variable. The same missing object is passed for every omitted unit, count,
            // start and end below, which leaves Word to apply its own defaults.
            object missing = Missing.Value;
            score = 0;

            // With no document open, ActiveDocument is never read and the method falls straight to
            // return 0 without reporting anything.
            if (MissingArgs.WordApplication.Documents.Count > 0)
            {
                // ActiveDocument is cast to Word._Document on every access below, so it has to hold
                // a Word document object for any of the checks to run.
                if (MissingArgs.ActiveDocument != ((object)null))
                {
                    // The first AccessVersion branch scores one point per check passed and adds 2
                    // to detail at the end of each of its two text chains.
                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    {
                        // In this access version the user-prefix rule set scores one point per
                        // passed check. A full pass is 15: three for tracking, count and delete
                        // type, five for the before-text chain and seven for the after-text chain.
                        // The flag-driven rule set after it runs only when neither prefix matches.
                        if (StateHolder.UserId.StartsWith(StringTable.Decode(282810))
                            || StateHolder.UserId.StartsWith(StringTable.Decode(324894)))
                        {
                            // With tracking off, no further check runs, nothing is reported and
                            // the method returns 0.
                            if (((Word._Document)MissingArgs.ActiveDocument).TrackRevisions)//검토 기록이 되어 있는지
                            {
                                score = score + 1;

                                // Any other count, including 0 or 5, ends the checks with score 1
                                // and no report. A count of 3 or 4 also guarantees that
                                // Revisions[1] exists for the reads below, since Word's Revisions
                                // collection is indexed from 1.
                                if (((Word._Document)MissingArgs.ActiveDocument).Revisions.Count == 3
                                    || ((Word._Document)MissingArgs.ActiveDocument).Revisions.Count == 4)//작업중 불순물이 삽입 되는 경우 때문에 3 혹은 4 판단
                                {
                                    score = score + 1;

                                    // Only a deletion as the first revision goes on. Everything
                                    // after it, including the after-text chain at the end of this
                                    // block, sits inside this test, so an insertion first leaves
                                    // the score at 2 and nothing is reported.
                                    if (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Type == Word.WdRevisionType.wdRevisionDelete)//검토 기록이 삭제 인지
                                    {
                                        score = score + 1;

                                        // A mismatch in the trimmed deleted text skips the whole
                                        // before-text chain but not the after-text chain further
                                        // down, which is still tried. Example: with this check
                                        // failing, score is 3 at that point and becomes 10 if all
                                        // seven forward checks pass, and it is reported with
                                        // detail 2.
                                        if (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Text.Trim()
                                            == StringTable.Decode(1245037))//삭제한 기록 문자열이 성명이 맞는지 판단
                                        {
                                            score = score + 1;

                                            // Previous with both arguments missing steps one unit
                                            // back from the deleted range, using Word's default
                                            // unit and count. Its Text is compared untrimmed here,
                                            // and either an empty string or null is accepted.
                                            if (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Previous(ref missing, ref missing).Text == ""
                                                || ((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Previous(ref missing, ref missing).Text == null)
                                            {
                                                score = score + 1;

                                                // Each deeper check rebuilds the chain from
                                                // Revisions[1].Range and adds one more Previous
                                                // call, so this one looks two units back. It accepts
                                                // the decoded 20656 string or a null Text.
                                                if (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Previous(ref missing, ref missing).Previous(ref missing, ref missing).Text ==
                                                    StringTable.Decode(20656)
                                                    || ((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Previous(ref missing, ref missing).Previous(ref missing, ref missing).Text == null)
                                                {
                                                    score = score + 1;

                                                    // Three units back must equal the decoded 1443868
                                                    // string exactly, with no trimming, for the seventh
                                                    // point.
                                                    if (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Previous(ref missing, ref missing).Previous(ref missing, ref missing).Previous(ref missing, ref missing).Text
                                                        == StringTable.Decode(1443868))
                                                    {
                                                        score = score + 1;

                                                        // Four units back is the last before-text check;
                                                        // passing it brings score to 8 before the after-text
                                                        // chain starts.
                                                        if (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Previous(ref missing, ref missing).Previous(ref missing, ref missing).Previous(ref missing, ref missing).Previous(ref missing, ref missing).Text
                                                            == StringTable.Decode(1443871))
                                                        {
                                                            score = score + 1;

                                                            // The detail added here on passing the before-text
                                                            // chain is 2 and stays even when the after-text
                                                            // chain below fails, but it is only reported once
                                                            // that chain passes too.
                                                            detail = detail + 2;
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // The after-text chain starts from the same revision range
                                        // and walks forward with Next. The first unit after the
                                        // deletion must have a null Text; an empty string does not
                                        // equal null and fails. From here each check adds one
                                        // point, up to seven more.
                                        if (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Next(ref missing, ref missing).Text == null)
                                        {
                                            score = score + 1;

                                            // Two and three units forward must both equal the
                                            // decoded 195622 string, checked here and in the next
                                            // step.
                                            if (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Next(ref missing, ref missing).Next(ref missing, ref missing).Text ==
                                                StringTable.Decode(195622))
                                            {
                                                score = score + 1;

                                                if (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Next(ref missing, ref missing).Next(ref missing, ref missing).Next(ref missing, ref missing).Text ==
                                                    StringTable.Decode(195622))
                                                {
                                                    score = score + 1;

                                                    // Four units forward accepts either the decoded
                                                    // 16461 string or null.
                                                    if (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Next(ref missing, ref missing).Next(ref missing, ref missing).Next(ref missing, ref missing).Next(ref missing, ref missing).Text ==
                                                    StringTable.Decode(16461)
                                                    || ((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Next(ref missing, ref missing).Next(ref missing, ref missing).Next(ref missing, ref missing).Next(ref missing, ref missing).Text == null)
                                                    {
                                                        score = score + 1;

                                                        // The fifth unit forward is compared with the same
                                                        // decoded 20656 string that the before-text chain
                                                        // accepted two units back.
                                                        if (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Next(ref missing, ref missing).Next(ref missing, ref missing).Next(ref missing, ref missing).Next(ref missing, ref missing).Next(ref missing, ref missing).Text ==
                                                        StringTable.Decode(20656))
                                                        {
                                                            score = score + 1;

                                                            // Six and seven units forward are the last two
                                                            // checks; only when both match does this mode reach
                                                            // the report.
                                                            if (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Next(ref missing, ref missing).Next(ref missing, ref missing).Next(ref missing, ref missing).Next(ref missing, ref missing).Next(ref missing, ref missing).Next(ref missing, ref missing).Text ==
                                                            StringTable.Decode(1443874))
                                                            {
                                                                score = score + 1;

                                                                // Passing this seventh forward check completes the
                                                                // after-chain's 7 points, so score is 15 only if
                                                                // every earlier check in this mode also passed.
                                                                // Otherwise a lower total is reported with detail 2.
                                                                if (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Next(ref missing, ref missing).Next(ref missing, ref missing).Next(ref missing, ref missing).Next(ref missing, ref missing).Next(ref missing, ref missing).Next(ref missing, ref missing).Next(ref missing, ref missing).Text ==
                                                                StringTable.Decode(1443877))
                                                                {
                                                                    score = score + 1;

                                                                    detail = detail + 2;

                                                                    // detail is 2 or 4 here, depending on whether the
                                                                    // before-text chain also passed; the score as built
                                                                    // up so far is sent unchanged.
                                                                    if (ResultReporter.Report(questionNumber, score, detail.ToString().Trim()))
                                                                    {
                                                                        // If Report returns false, control unwinds through
                                                                        // the nesting to return 0, because no other check in
                                                                        // this mode follows.
                                                                        return 1;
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
                        else if (
                            UseAlternateWorkbookA ||
                            HideComments ||
                            IncludeNotes ||
                            CompactOutput
                            )
                        {
                            // This rule set runs when the access version matches but UserId has
                            // neither prefix and at least one of the four flags is set. It scores
                            // with distinct weights 2, 4, 8 and 16, so each total shows exactly
                            // which text checks passed. Tracking must be on, but unlike the first
                            // mode it earns no points.
                            if (((Word._Document)MissingArgs.ActiveDocument).TrackRevisions &&
                                ((Word._Document)MissingArgs.ActiveDocument).Revisions.Count != 2)
                            {

                                // Together with the test above, the count must be 3, 4 or 5. This
                                // guarantees that Revisions[1] through Revisions[3] exist for
                                // every indexed read in this block.
                                if (((Word._Document)MissingArgs.ActiveDocument).Revisions.Count == 5
                                   || (((Word._Document)MissingArgs.ActiveDocument).Revisions.Count == 4
                                   || ((Word._Document)MissingArgs.ActiveDocument).Revisions.Count == 3))
                                {//작업중 불순물이 삽입 되는 경우 때문에 5 혹은 4, 3 판단
                                    // A deletion as the first revision is scored by the checks in
                                    // this block, and an insertion by the block after it. Any
                                    // other type adds nothing from revision 1, yet the revision 2
                                    // checks below still run.
                                    if (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Type == Word.WdRevisionType.wdRevisionDelete)//검토 기록이 삭제 인지
                                    {
                                        if (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Text.Trim()
                                            == StringTable.Decode(1245037))//삭제한 기록 문자열이 성명이 맞는지 판단
                                        {
                                            // Trim is applied to each unit's text, so the unit
                                            // right before the deletion may be whitespace only.
                                            // All three comparisons must hold to add 2, the lowest
                                            // weight.
                                            if (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Previous(ref missing).Text.Trim() == ""
                                                && ((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Previous().Previous(ref missing).Text.Trim() ==
                                                StringTable.Decode(1443868)
                                                 && ((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Previous(ref missing).Previous(ref missing).Previous(ref missing).Text.Trim() ==
                                                 StringTable.Decode(1443871))
                                            {
                                                score = score + 2;
                                            }

                                            // All seven forward units must match at once to add 4.
                                            // The fifth, sixth and seventh steps each accept one
                                            // of two strings, so the expected texts may sit one
                                            // unit later than the strict sequence when an extra
                                            // blank unit comes first.
                                            if (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Next(ref missing).Text.Trim() ==
                                               StringTable.Decode(16461) &&
                                               ((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Next(ref missing).Next(ref missing).Text.Trim() ==
                                               StringTable.Decode(195622)
                                                && ((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Next(ref missing).Next(ref missing).Next(ref missing).Text.Trim() ==
                                                StringTable.Decode(195622)
                                                && ((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Next(ref missing).Next(ref missing).Next(ref missing).Next(ref missing).Text.Trim() ==
                                             StringTable.Decode(16461)
                                                  && (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Next(ref missing).Next(ref missing).Next(ref missing).Next(ref missing).Next(ref missing).Text.Trim() ==
                                                   ""
                                                  || ((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Next(ref missing).Next(ref missing).Next(ref missing).Next(ref missing).Next(ref missing).Text.Trim() ==
                                                  StringTable.Decode(1443874))
                                                   && (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Next(ref missing).Next(ref missing).Next(ref missing).Next(ref missing).Next(ref missing).Next(ref missing).Text.Trim() ==
                                                StringTable.Decode(1443874)
                                                  || ((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Next(ref missing).Next(ref missing).Next(ref missing).Next(ref missing).Next(ref missing).Next(ref missing).Text.Trim() ==
                                                StringTable.Decode(1443877))
                                                 && (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Next(ref missing).Next(ref missing).Next(ref missing).Next(ref missing).Next(ref missing).Next(ref missing).Next(ref missing).Text.Trim() ==
                                                StringTable.Decode(1443877)
                                                  || ((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Next(ref missing).Next(ref missing).Next(ref missing).Next(ref missing).Next(ref missing).Next(ref missing).Next(ref missing).Text.Trim() ==
                                                StringTable.Decode(1443880))
                                                )
                                            {
                                                score = score + 4;
                                            }
                                        }
                                    }
                                    else if (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Type == Word.WdRevisionType.wdRevisionInsert)
                                    {
                                        // For an inserted first revision, the trimmed inserted
                                        // text must equal the decoded 1443883 string before either
                                        // text test is tried.
                                        if (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Text.Trim()
                                           == StringTable.Decode(1443883))
                                        {
                                            // These are the same three backward comparisons as for
                                            // the deleted case: the unit just before must be blank
                                            // after Trim, then the two units before it must match
                                            // in order. Passing earns the same 2.
                                            if (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Previous(ref missing).Text.Trim() == ""
                                                && ((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Previous().Previous(ref missing).Text.Trim() ==
                                                StringTable.Decode(1443868)
                                                 && ((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Previous(ref missing).Previous(ref missing).Previous(ref missing).Text.Trim() ==
                                                 StringTable.Decode(1443871))
                                            {
                                                score = score + 2;
                                            }
                                            // Each of the three steps accepts either a match
                                            // counted forward from revision 1 or one counted
                                            // forward from revision 2, and all three must hold to
                                            // add 4. Example: if the unit after revision 1 is
                                            // blank and the next two match the decoded 1443874 and
                                            // 1443877 strings, the test passes without ever
                                            // reading revision 2.
                                            if ((((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Next(ref missing).Text.Trim() ==
                                               ""
                                               || ((Word._Document)MissingArgs.ActiveDocument).Revisions[2].Range.Next(ref missing).Text.Trim() ==
                                               StringTable.Decode(1443874))
                                                && (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Next(ref missing).Next(ref missing).Text.Trim() ==
                                                StringTable.Decode(1443874)
                                                || ((Word._Document)MissingArgs.ActiveDocument).Revisions[2].Range.Next(ref missing).Next(ref missing).Text.Trim() ==
                                                StringTable.Decode(1443877))
                                                 && (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Next(ref missing).Next(ref missing).Next(ref missing).Text.Trim() ==
                                                StringTable.Decode(1443877)
                                                || ((Word._Document)MissingArgs.ActiveDocument).Revisions[2].Range.Next(ref missing).Next(ref missing).Next(ref missing).Text.Trim() ==
                                                  StringTable.Decode(1443880)))
                                            {
                                                score = score + 4;
                                            }
                                        }
                                    }

                                    // Revision 2 is checked whatever happened with revision 1. An
                                    // insertion here leads to the 8 and 16 checks and the report
                                    // below. A revision of type wdRevisionProperty instead moves
                                    // the checks to revision 3 further down.
                                    if (((Word._Document)MissingArgs.ActiveDocument).Revisions[2].Type == Word.WdRevisionType.wdRevisionInsert)
                                    {
                                        if (((Word._Document)MissingArgs.ActiveDocument).Revisions[2].Range.Text.Trim()
                                            == StringTable.Decode(1443883))
                                        {
                                            // Each of the first two backward steps accepts two
                                            // strings, again allowing for one extra unit.
                                            // Previous() with no arguments and Previous(ref
                                            // missing) both rely on Word's defaults, so the chain
                                            // moves back one unit per call.
                                            if ((((Word._Document)MissingArgs.ActiveDocument).Revisions[2].Range.Previous(ref missing).Text.Trim()
                                                    == ""
                                                || ((Word._Document)MissingArgs.ActiveDocument).Revisions[2].Range.Previous(ref missing).Text.Trim() ==
                                                    StringTable.Decode(16172))
                                                 && (((Word._Document)MissingArgs.ActiveDocument).Revisions[2].Range.Previous().Previous(ref missing).Text.Trim() ==
                                                     StringTable.Decode(16172)
                                                 || ((Word._Document)MissingArgs.ActiveDocument).Revisions[2].Range.Previous().Previous(ref missing).Text.Trim() ==
                                                     StringTable.Decode(195622))
                                                 && ((Word._Document)MissingArgs.ActiveDocument).Revisions[2].Range.Previous().Previous(ref missing).Previous(ref missing).Text.Trim() ==
                                                     StringTable.Decode(195622))
                                            {
                                                score = score + 8;
                                            }

                                            // The forward test for revision 2 has the same
                                            // alternatives as the one for an inserted revision 1,
                                            // but every step reads from revision 2. Passing adds
                                            // 16, the highest weight.
                                            if ((((Word._Document)MissingArgs.ActiveDocument).Revisions[2].Range.Next(ref missing).Text.Trim() ==
                                                     ""
                                                 || ((Word._Document)MissingArgs.ActiveDocument).Revisions[2].Range.Next(ref missing).Text.Trim() ==
                                                     StringTable.Decode(1443874))
                                                 && (((Word._Document)MissingArgs.ActiveDocument).Revisions[2].Range.Next(ref missing).Next(ref missing).Text.Trim() ==
                                                     StringTable.Decode(1443874)
                                                 || ((Word._Document)MissingArgs.ActiveDocument).Revisions[2].Range.Next(ref missing).Next(ref missing).Text.Trim() ==
                                                     StringTable.Decode(1443877))
                                                 && (((Word._Document)MissingArgs.ActiveDocument).Revisions[2].Range.Next(ref missing).Next(ref missing).Next(ref missing).Text.Trim() ==
                                                     StringTable.Decode(1443877)
                                                 || ((Word._Document)MissingArgs.ActiveDocument).Revisions[2].Range.Next(ref missing).Next(ref missing).Next(ref missing).Text.Trim() ==
                                                     StringTable.Decode(1443880)))
                                            {
                                                score = score + 16;
                                            }
                                        }

                                        // Revisions[3] must be a property-type revision and the
                                        // total must be 30 or 16. With weights 2, 4, 8 and 16, 30
                                        // means all four text checks passed, and 16 means only the
                                        // last forward test passed. A partial total such as 18 (2
                                        // + 16) or 22 (2 + 4 + 16) is not reported.
                                        if (((Word._Document)MissingArgs.ActiveDocument).Revisions[3].Type == Word.WdRevisionType.wdRevisionProperty
                                            && (score == 30 || score == 16))
                                        {
                                            // The bit-weight total is not what gets reported: a
                                            // pass is always sent as score 15 with detail 4.
                                            score = 15;
                                            detail = 4;
                                            // If Report returns false, control goes to return 0.
                                            // The property path below is the else branch of the
                                            // same Revisions[2] type test, so it is not tried.
                                            if (ResultReporter.Report(questionNumber, score, detail.ToString().Trim()))
                                            {
                                                return 1;
                                            }
                                        }
                                    }
                                    else if (((Word._Document)MissingArgs.ActiveDocument).Revisions[2].Type == Word.WdRevisionType.wdRevisionProperty)
                                    {
                                        // When revision 2 is a property-type revision, the text
                                        // checks move to revision 3. Its trimmed text must equal
                                        // the same decoded 1245037 string that a deleted revision
                                        // 1 is compared with.
                                        if (((Word._Document)MissingArgs.ActiveDocument).Revisions[3].Range.Text.Trim()
                                            == StringTable.Decode(1245037))
                                        {
                                            // Four backward steps from revision 3 must match in a
                                            // fixed order with no alternatives. Passing adds 8,
                                            // the same weight the insertion path gives its
                                            // backward test, so totals of 30 and 16 mean the same
                                            // in both paths.
                                            if (((Word._Document)MissingArgs.ActiveDocument).Revisions[3].Range.Previous(ref missing).Text.Trim()
                                               == ""
                                               && ((Word._Document)MissingArgs.ActiveDocument).Revisions[3].Range.Previous().Previous(ref missing).Text.Trim() ==
                                               StringTable.Decode(16461)
                                                && ((Word._Document)MissingArgs.ActiveDocument).Revisions[3].Range.Previous().Previous().Previous(ref missing).Text.Trim() ==
                                                StringTable.Decode(195622)
                                                 && ((Word._Document)MissingArgs.ActiveDocument).Revisions[3].Range.Previous().Previous().Previous().Previous(ref missing).Text.Trim() ==
                                                StringTable.Decode(195622))
                                            {
                                                score = score + 8;
                                            }

                                            // Seven forward units from revision 3 must all match
                                            // exactly to add 16; unlike the earlier forward tests,
                                            // none of these steps has an alternative string.
                                            if (((Word._Document)MissingArgs.ActiveDocument).Revisions[3].Range.Next(ref missing).Text.Trim()
                                              == ""
                                                && ((Word._Document)MissingArgs.ActiveDocument).Revisions[3].Range.Next(ref missing).Next(ref missing).Text.Trim() ==
                                                StringTable.Decode(1443874)
                                                 && ((Word._Document)MissingArgs.ActiveDocument).Revisions[3].Range.Next(ref missing).Next(ref missing).Next(ref missing).Text.Trim() ==
                                                StringTable.Decode(1443877)
                                                  && ((Word._Document)MissingArgs.ActiveDocument).Revisions[3].Range.Next(ref missing).Next(ref missing).Next(ref missing).Next(ref missing).Text.Trim() ==
                                                    StringTable.Decode(1443880)
                                                  && ((Word._Document)MissingArgs.ActiveDocument).Revisions[3].Range.Next(ref missing).Next(ref missing).Next(ref missing).Next(ref missing).Next(ref missing).Text.Trim() ==
                                                    StringTable.Decode(1443892)
                                                  && ((Word._Document)MissingArgs.ActiveDocument).Revisions[3].Range.Next(ref missing).Next(ref missing).Next(ref missing).Next(ref missing).Next(ref missing).Next(ref missing).Text.Trim() ==
                                                    StringTable.Decode(1443874)
                                                  && ((Word._Document)MissingArgs.ActiveDocument).Revisions[3].Range.Next(ref missing).Next(ref missing).Next(ref missing).Next(ref missing).Next(ref missing).Next(ref missing).Next(ref missing).Text.Trim() ==
                                                    StringTable.Decode(1443868))
                                            {
                                                score = score + 16;
                                            }

                                        }

                                        // This pass needs revision 3 to be a deletion, which is
                                        // checked only here after its text was scored, plus the
                                        // same 30 or 16 total. The result is then reported exactly
                                        // as in the insertion path.
                                        if (((Word._Document)MissingArgs.ActiveDocument).Revisions[3].Type == Word.WdRevisionType.wdRevisionDelete
                                           && (score == 30 || score == 16))
                                        {
                                            score = 15;
                                            detail = 4;
                                            if (ResultReporter.Report(questionNumber, score, detail.ToString().Trim()))
                                            {
                                                return 1;
                                            }
                                        }

                                    }

                                }
                            }
                        }
                    }
                    else if (StateHolder.AccessVersion
                        == StringTable.Decode(17179))
                    {
                        // In this access version the user-prefix rule set scores in steps of 5:
                        // tracking, an exact count of two revisions, and the matching pair of
                        // texts. A full pass is therefore reported as 15.
                        if (StateHolder.UserId.StartsWith(StringTable.Decode(282810)) || StateHolder.UserId.StartsWith(StringTable.Decode(324894)))
                        {
                            if (((Word._Document)MissingArgs.ActiveDocument).TrackRevisions)//검토 기록이 되어 있는지
                            {
                                score = score + 5;

                                // Exactly two revisions are required, so Revisions[1] and
                                // Revisions[2] are the only ones read. Any other count leaves
                                // score at 5 and nothing is reported.
                                if (((Word._Document)MissingArgs.ActiveDocument).Revisions.Count == 2)
                                {
                                    score = score + 5;

                                    // This path expects an insertion first and a deletion second;
                                    // the test after this block tries the reversed order. The two
                                    // tests need opposite types for Revisions[2], so at most one
                                    // of them adds its 5.
                                    if (((Word._Document)MissingArgs.ActiveDocument).Revisions[2].Type == Word.WdRevisionType.wdRevisionDelete)//두 번째 2페이지 하위 기록이 삭제 인지
                                    {
                                        if (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Text.Trim()
                                            == StringTable.Decode(1244963)
                                            && ((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Type == Word.WdRevisionType.wdRevisionInsert)//첫 페이지 검토 기록이 추가 되었는지
                                        {
                                            if (((Word._Document)MissingArgs.ActiveDocument).Revisions[2].Range.Text.Trim()
                                            == StringTable.Decode(1100546)
                                            )
                                            {
                                                score = score + 5;

                                                // Document.Range with both ends missing spans the
                                                // whole main text. Every occurrence of the decoded
                                                // 20656 string is removed before the search, so
                                                // occurrences between the characters of the target
                                                // do not break the Contains test.
                                                if (((Word._Document)MissingArgs.ActiveDocument).Range(ref missing, ref missing).Text.Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(1443895)))
                                                {
                                                    detail = detail + 2;

                                                    // detail is already 2 here and is reported as detail + 2,
                                                    // which is 4, the same value the first mode sends on
                                                    // a full pass.
                                                    if (ResultReporter.Report(questionNumber, score, (detail + 2).ToString().Trim()))
                                                    {
                                                        return 1;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // This is the reversed order: a deletion first and an
                                    // insertion second, with the two texts swapped to match. It
                                    // runs whenever the block above does not return and ends with
                                    // the same whole-document search.
                                    if (((Word._Document)MissingArgs.ActiveDocument).Revisions[2].Type == Word.WdRevisionType.wdRevisionInsert
                                        && ((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Text.Trim()
                                        == StringTable.Decode(1100546)
                                        && ((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Type == Word.WdRevisionType.wdRevisionDelete
                                        && ((Word._Document)MissingArgs.ActiveDocument).Revisions[2].Range.Text.Trim()
                                        == StringTable.Decode(1244963)
                                        )
                                    {
                                        score = score + 5;
                                        if (((Word._Document)MissingArgs.ActiveDocument).Range(ref missing, ref missing).Text.Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(1443895)))
                                        {
                                            detail = detail + 2;

                                            // As in the first order, detail holds 2 and is
                                            // reported as 4 alongside score 15.
                                            if (ResultReporter.Report(questionNumber, score, (detail + 2).ToString().Trim()))
                                            {
                                                return 1;
                                            }
                                        }
                                    }
                                }

                            }
                        }
                        else if (UseAlternateWorkbookA ||
                            HideComments ||
                            IncludeNotes ||
                            CompactOutput
                            )
                        {
                            // The flag-driven rule set for this access version is the most
                            // lenient. Any count of two or more revisions is accepted, and the
                            // expected deletion and insertion may appear at any positions.
                            if (((Word._Document)MissingArgs.ActiveDocument).TrackRevisions)//검토 기록이 되어 있는지
                            {
                                score = score + 5;

                                // Extra revisions are allowed here, so the count alone earns the
                                // second 5 even when unrelated changes are present.
                                if (((Word._Document)MissingArgs.ActiveDocument).Revisions.Count >= 2)
                                {
                                    score = score + 5;

                                    // These two flags record whether the expected deletion and the
                                    // expected insertion were seen anywhere. They are set but
                                    // never cleared, so duplicates and extra revisions make no
                                    // difference.
                                    bool Delete_Check = false;
                                    bool Insert_Check = false;
                                    // Word's Revisions collection is indexed from 1 to Count
                                    // inclusive, and the count is read from the document again on
                                    // each pass of the loop.
                                    for (int revisionIndex = 1; revisionIndex <= ((Word._Document)MissingArgs.ActiveDocument).Revisions.Count; revisionIndex++)
                                    {

                                        // Revisions whose text is empty after Trim, such as
                                        // whitespace-only changes, are skipped before their type
                                        // is looked at.
                                        if (((Word._Document)MissingArgs.ActiveDocument).Revisions[revisionIndex].Range.Text.Trim() != "")
                                        {
                                            if (((Word._Document)MissingArgs.ActiveDocument).Revisions[revisionIndex].Type == Word.WdRevisionType.wdRevisionDelete)
                                            {
                                                if (((Word._Document)MissingArgs.ActiveDocument).Revisions[revisionIndex].Range.Text.Trim()
                                                    == StringTable.Decode(1100546))
                                                {
                                                    Delete_Check = true;
                                                }
                                            }
                                            else if (((Word._Document)MissingArgs.ActiveDocument).Revisions[revisionIndex].Type == Word.WdRevisionType.wdRevisionInsert)
                                            {
                                                if (((Word._Document)MissingArgs.ActiveDocument).Revisions[revisionIndex].Range.Text.Trim()
                                                    == StringTable.Decode(1244963))
                                                {
                                                    Insert_Check = true;
                                                }
                                            }
                                        }
                                    }

                                    // Order is not checked. For example, an insertion at index 1
                                    // and a deletion at index 3 pass the same as the reverse.
                                    if (Insert_Check && Delete_Check)
                                    {
                                        score = score + 5;

                                        // Only the second paragraph is searched, not the whole
                                        // document, and Paragraphs is indexed from 1. Either of
                                        // two decoded strings is accepted once the decoded 20656
                                        // string has been removed.
                                        if (((Word._Document)MissingArgs.ActiveDocument).Paragraphs[2].Range.Text.Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(1443895)) ||
                                            ((Word._Document)MissingArgs.ActiveDocument).Paragraphs[2].Range.Text.Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(1443930)))
                                        {
                                            detail = detail + 2;

                                            if (ResultReporter.Report(questionNumber, score, (detail + 2).ToString().Trim()))
                                            {
                                                return 1;
                                            }
                                        }

                                    }


                                }
                            }
                        }

                    }

                    else if (StateHolder.UserId.StartsWith(StringTable.Decode(282810)) || StateHolder.UserId.StartsWith(StringTable.Decode(324894)))
                    {
                        // This rule set applies to users with either prefix when the access
                        // version matches neither of the two above. Like the other five-point
                        // modes, it reaches 15 only when tracking, a count of exactly two, and one
                        // of the two revision orders all hold.
                        if (((Word._Document)MissingArgs.ActiveDocument).TrackRevisions)//검토 기록이 되어 있는지
                        {
                            score = score + 5;

                            if (((Word._Document)MissingArgs.ActiveDocument).Revisions.Count == 2)
                            {
                                score = score + 5;

                                // Deletion first, insertion second: the deleted text must equal
                                // the decoded 1245037 string and the inserted text the decoded
                                // 1443883 string.
                                if (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Type == Word.WdRevisionType.wdRevisionDelete)//검토 기록이 삭제 인지
                                {
                                    if (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Text.Trim()
                                        == StringTable.Decode(1245037))//삭제한 기록 문자열이 성명이 맞는지 판단
                                    {
                                        if (((Word._Document)MissingArgs.ActiveDocument).Revisions[2].Type == Word.WdRevisionType.wdRevisionInsert)
                                        {
                                            if (((Word._Document)MissingArgs.ActiveDocument).Revisions[2].Range.Text.Trim()
                                                == StringTable.Decode(1443883))
                                            {
                                                score = score + 5;
                                                // The whole document is searched for a different
                                                // decoded string than in the previous access
                                                // version, again after removing the decoded 20656
                                                // string.
                                                if (((Word._Document)MissingArgs.ActiveDocument).Range(ref missing, ref missing).Text.Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(1443981)))
                                                {
                                                    detail = detail + 2;

                                                    if (ResultReporter.Report(questionNumber, score, (detail + 2).ToString().Trim()))
                                                    {
                                                        return 1;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // The reversed order, insertion then deletion with the same two
                                // texts, is tested next. It cannot pass when the first order did,
                                // because Revisions[1] cannot be both a deletion and an insertion.
                                if (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Type == Word.WdRevisionType.wdRevisionInsert)
                                {
                                    if (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Text.Trim()
                                        == StringTable.Decode(1443883))
                                    {
                                        if (((Word._Document)MissingArgs.ActiveDocument).Revisions[2].Type == Word.WdRevisionType.wdRevisionDelete)
                                        {
                                            if (((Word._Document)MissingArgs.ActiveDocument).Revisions[2].Range.Text.Trim()
                                                == StringTable.Decode(1245037))
                                            {
                                                score = score + 5;
                                                if (((Word._Document)MissingArgs.ActiveDocument).Range(ref missing, ref missing).Text.Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(1443981)))
                                                {
                                                    detail = detail + 2;

                                                    if (ResultReporter.Report(questionNumber, score, (detail + 2).ToString().Trim()))
                                                    {
                                                        return 1;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }
                    else if (
                        UseAlternateWorkbookA ||
                        HideComments ||
                        IncludeNotes ||
                        CompactOutput
                        )
                    {
                        // This last rule set runs only when the access version matches neither
                        // named value, UserId has neither prefix, and at least one flag is set.
                        if (((Word._Document)MissingArgs.ActiveDocument).TrackRevisions)//검토 기록이 되어 있는지
                        {
                            score = score + 5;

                            // Exactly two revisions are required again. The count earns 5 and
                            // guarantees that Revisions[2] exists for the reads below.
                            if (((Word._Document)MissingArgs.ActiveDocument).Revisions.Count == 2)
                            {
                                score = score + 5;

                                // Revisions[1] may be either a deletion or an insertion, and the
                                // type of Revisions[2] is not checked at all in this first test.
                                // Only the two trimmed texts decide it.
                                if (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Type == Word.WdRevisionType.wdRevisionDelete
                                    || ((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Type == Word.WdRevisionType.wdRevisionInsert)// 삭제 or 추가
                                {
                                    if (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Text.Trim()
                                        == StringTable.Decode(1245037))//삭제 OR 추가
                                    {
                                        // The order of the two texts is fixed here, but the
                                        // revision types are not; the decoded pair is the same one
                                        // the previous rule set uses.
                                        if (((Word._Document)MissingArgs.ActiveDocument).Revisions[2].Range.Text.Trim()
                                            == StringTable.Decode(1443883))//추가 OR 삭제
                                        {
                                            score = score + 5;
                                            // Only the second paragraph is searched, for a single
                                            // decoded string, after the decoded 20656 string has
                                            // been removed.
                                            if (((Word._Document)MissingArgs.ActiveDocument).Paragraphs[2].Range.Text.Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(1444030)))
                                            {
                                                detail = detail + 2;

                                                if (ResultReporter.Report(questionNumber, score, (detail + 2).ToString().Trim()))
                                                {
                                                    return 1;
                                                }
                                            }
                                        }
                                    }

                                    // This second test insists on an insertion first and a
                                    // deletion second. Its paragraph search accepts one more
                                    // decoded string than the test above.
                                    if (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Type == Word.WdRevisionType.wdRevisionInsert)
                                    {
                                        if (((Word._Document)MissingArgs.ActiveDocument).Revisions[1].Range.Text.Trim()
                                           == StringTable.Decode(1443883))
                                        {
                                            if (((Word._Document)MissingArgs.ActiveDocument).Revisions[2].Type == Word.WdRevisionType.wdRevisionDelete)
                                            {
                                                if (((Word._Document)MissingArgs.ActiveDocument).Revisions[2].Range.Text.Trim()
                                                     == StringTable.Decode(1245037))//삭제 OR 추가
                                                {
                                                    score = score + 5;
                                                    // Either decoded string in the second paragraph
                                                    // passes. The score reported is then 15 with detail
                                                    // 4, as in every five-point mode.
                                                    if (((Word._Document)MissingArgs.ActiveDocument).Paragraphs[2].Range.Text.Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(1444030))
                                                     || ((Word._Document)MissingArgs.ActiveDocument).Paragraphs[2].Range.Text.Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(1444087)))
                                                    {
                                                        detail = detail + 2;

                                                        if (ResultReporter.Report(questionNumber, score, (detail + 2).ToString().Trim()))
                                                        {
                                                            return 1;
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

            // Reached on every failure: no open document, a null ActiveDocument, no matching rule
            // set, any failed check, or a Report call that returned false.
            return 0;
        }

        
    }
}
