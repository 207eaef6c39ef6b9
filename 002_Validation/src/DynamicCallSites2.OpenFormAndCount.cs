/*
 * Opens an Access form through the COM object in DynamicCallSites3.Application2, walks the entries
 * of the form's first control, and counts the entries that pass a chain of late-bound checks. The
 * form name and the expected values come from a table keyed by StateHolder.AccessVersion. Each
 * entry is reached through a fresh walk from the application object (GetFormEntries, then
 * GetFormEntry), and every member read, call, comparison and conversion goes through a C#
 * runtime-binder call site built by the private helpers. The count becomes a score and a detail
 * string that are handed to ResultReporter.Report, whose answer decides whether the method returns
 * 1 or 0.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal partial class DynamicCallSites2
    {
        /// <summary>
        /// Returns 1 only when Application2 is set and ResultReporter.Report accepts the result for
        /// number; otherwise it returns 0.
        /// </summary>
        public static int OpenFormAndCount(int number)
        {
            // value, first and second are set inside the loop before each use, so their empty
            // starting values are never compared.
            string value = "";
            int index = 0;
            int matches = 0;
            int score = 0;
            string first = "";
            string second = "";
            Dictionary<string, string[]> conditions = new Dictionary<string, string[]>();
            // Each key holds five strings read by position: [0] is the form name passed to
            // OpenForm, [1] is compared in the first entry check, [2] and [3] are the two patterns
            // given to SqlMatches, and [4] is compared against the entry's first item.
            // Dictionary.Add throws if two keys decode to the same text.
            conditions.Add(StringTable.Decode(1986), new string[] {
                                                           StringTable.Decode(70790)
                                                           , StringTable.Decode(137961)
                                                           , StringTable.Decode(198635)
                                                           , StringTable.Decode(198841)
                                                           , StringTable.Decode(116984)
                                                       }
            );
            conditions.Add(StringTable.Decode(36425), new string[] {
                                                           StringTable.Decode(70875)
                                                           , StringTable.Decode(138005)
                                                           , StringTable.Decode(199031)
                                                           , StringTable.Decode(199265)
                                                           , StringTable.Decode(116999)
                                                       }
            );
            conditions.Add(StringTable.Decode(17179), new string[] {
                                                           StringTable.Decode(70907)
                                                           , StringTable.Decode(199479)
                                                           , StringTable.Decode(199496)
                                                           , StringTable.Decode(199688)
                                                           , StringTable.Decode(199866)
                                                       }
            );

            // With no application object the form is never opened and the method falls straight
            // through to return 0.
            if ((object)DynamicCallSites3.Application2 != null)
            {
                score = 0;
                matches = 0;
                // The lookup runs outside the try block, so an AccessVersion that matches none of
                // the three keys throws KeyNotFoundException out of this method. formName is typed
                // object because it serves both as OpenForm's argument and as the index into the
                // forms collection in GetFormEntries.
                object formName = conditions[StateHolder.AccessVersion][0];
                ((Microsoft.Office.Interop.Access._Application)DynamicCallSites3.Application2).DoCmd.OpenForm(formName, Microsoft.Office.Interop.Access.AcFormView.acNormal, System.Type.Missing, System.Type.Missing, Microsoft.Office.Interop.Access.AcFormOpenDataMode.acFormPropertySettings, Microsoft.Office.Interop.Access.AcWindowMode.acWindowNormal, System.Type.Missing);
                index = 0;
                // The entry count is re-read on every pass, with resultIndexed false because that
                // value is compared, not indexed. IndexWithinCount tests index <= count - 1, so a
                // count of 3 visits indexes 0, 1 and 2, and a count of 0 skips the loop.
                while (IndexWithinCount(index, GetMemberValue(GetFormEntries(formName, false), StringTable.Decode(93794), false)))
                {
                    // Any exception raised while checking one entry (a member the entry lacks, a
                    // failed conversion, or int.Parse on text that is not a number) is swallowed,
                    // so that entry simply goes uncounted and the loop moves on to the next index.
                    try
                    {
                        // Two chained calls with no arguments are made on a member of the entry,
                        // and the final result must equal condition [1]. The checks that follow
                        // run only when every earlier one passes.
                        if (ValueEquals(InvokeNoArgs(InvokeNoArgs(GetMemberValue(GetFormEntry(formName, index), StringTable.Decode(116290), false), StringTable.Decode(182977)), StringTable.Decode(192349)), conditions[StateHolder.AccessVersion][1]))
                        {
                            // Each GetFormEntry call walks from the application object down again,
                            // so one entry is looked up anew for every check.
                            if (ValueEquals(InvokeNoArgs(GetMemberValue(GetFormEntry(formName, index), StringTable.Decode(45178), false), StringTable.Decode(182977)), StringTable.Decode(37978)))
                            {
                                // The two patterns are reloaded for every entry that reaches this
                                // point, although they depend only on AccessVersion.
                                first = conditions[StateHolder.AccessVersion][2];
                                second = conditions[StateHolder.AccessVersion][3];
                                // ToText throws if the call result cannot be converted to string,
                                // and the catch block then skips the entry.
                                value = ToText(InvokeNoArgs(GetMemberValue(GetFormEntry(formName, index), StringTable.Decode(44327), false), StringTable.Decode(182977)));
                                // The entry passes if its text matches either pattern; the second
                                // pattern is tried only when the first does not match.
                                if (SqlMatches(value, first) || SqlMatches(value, second))
                                {
                                    // The member's call result is split by the named method with a
                                    // single separator and StringSplitOptions.None, so empty
                                    // fields are kept and still count toward the length.
                                    string[] parts = ToTextArray(InvokeSplit(InvokeNoArgs(GetMemberValue(GetFormEntry(formName, index), StringTable.Decode(45120), false), StringTable.Decode(182977)), StringTable.Decode(199879), new string[] {
                                                                                                                                                                               StringTable.Decode(20218)
                                                                                                                                                                           }, StringSplitOptions.None));

                                    // Checking the length first keeps parts[0] to parts[2] in
                                    // range; two or four fields fail here without an exception.
                                    if (parts.Length == 3)
                                    {
                                        // The first field must parse to exactly 0 and the second
                                        // to a positive number. For example, fields "0", "5", "2"
                                        // pass this check and the next one, "1", "5", "2" stops at
                                        // the first test, and an empty or non-numeric field makes
                                        // int.Parse throw, which the catch block absorbs.
                                        if (int.Parse(parts[0]) == 0 && int.Parse(parts[1]) > 0)
                                        {
                                            // A third field of 0 or below rejects the entry even
                                            // though the first two tests passed.
                                            if (int.Parse(parts[2]) > 0)
                                            {
                                                // One more call result on the entry must equal a
                                                // fixed decoded value before its items are examined.
                                                if (ValueEquals(InvokeNoArgs(GetMemberValue(GetFormEntry(formName, index), StringTable.Decode(45150), false), StringTable.Decode(182977)), StringTable.Decode(16461)))
                                                {
                                                    // The entry's collection member is passed to
                                                    // DynamicCallSites.GetItem with position 0, and only
                                                    // that item is checked.
                                                    object item = DynamicCallSites.GetItem(GetMemberValue(GetFormEntry(formName, index), StringTable.Decode(182892), false), 0);
                                                    // The same two-call chain as in the first check is
                                                    // applied to a member of the item, and the result
                                                    // must equal condition [4].
                                                    if (ValueEquals(InvokeNoArgs(InvokeNoArgs(GetMemberValue(item, StringTable.Decode(116207), false), StringTable.Decode(182977)), StringTable.Decode(192349)), conditions[StateHolder.AccessVersion][4]))
                                                    {
                                                        // Reaching this line means every check in the chain
                                                        // passed for this entry.
                                                        matches = matches + 1;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    // The increment sits outside the try block, so the loop advances even after a
                    // swallowed exception.
                    index = index + 1;
                }

                // The form must hold exactly one matching entry; zero or several matches both
                // leave score at 0.
                if (matches == 1)
                {
                    score = score + 1;
                }

                // The detail string is 3 * matches + score: one match gives "4", two matches give
                // "6", none gives "0". Returns 1 only when ResultReporter.Report accepts the result;
                // otherwise, and whenever Application2 is null, the method returns 0.
                if (ResultReporter.Report(number, score, (matches + matches + matches + score).ToString().Trim()) == true)
                {
                    // A successful report is the only path that returns 1.
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Walks from Application2 to a named member, indexes it by formName, reads another member
        /// of that result, takes element 0 of it, and returns a named member of that element. The
        /// first two member reads pass ResultIndexed because their results are indexed next.
        /// resultIndexed is passed on for the last read: GetFormEntry sets it because it indexes
        /// the result, and the count read in the loop clears it.
        /// </summary>
        private static object GetFormEntries(object formName, bool resultIndexed)
        {
            object forms = GetMemberValue(DynamicCallSites3.Application2, StringTable.Decode(182909), true);
            object form = GetIndexValue(forms, formName);
            object controls = GetMemberValue(form, StringTable.Decode(20856), true);
            object control = GetIndexValue(controls, (object)0);
            return GetMemberValue(control, StringTable.Decode(182892), resultIndexed);
        }

        /// <summary>
        /// Entries are looked up by the loop's int index, boxed to object to fit GetIndexValue.
        /// </summary>
        private static object GetFormEntry(object formName, int index)
        {
            return GetIndexValue(GetFormEntries(formName, true), (object)index);
        }

        /// <summary>
        /// Reads the member called name from target through a runtime-binder GetMember site bound
        /// in the context of DynamicCallSites2. Setting resultIndexed passes
        /// CSharpBinderFlags.ResultIndexed, telling the binder that the result will be indexed
        /// next.
        /// </summary>
        private static object GetMemberValue(object target, string name, bool resultIndexed = false)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(resultIndexed ? CSharpBinderFlags.ResultIndexed : CSharpBinderFlags.None, name, typeof(DynamicCallSites2), new CSharpArgumentInfo[] {
                                                                                                                                                                                   CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
                                                                                                                                                                               }));
            return site.Target(site, target);
        }

        /// <summary>
        /// Applies the indexer of target's runtime type to index; a missing key or an index out of
        /// range surfaces as whatever exception that indexer throws.
        /// </summary>
        private static object GetIndexValue(object target, object index)
        {
            CallSite<Func<CallSite, object, object, object>> site = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] {
                                                                                                                                                   CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                                                                                                                                                   CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
                                                                                                                                               }));
            return site.Target(site, target, index);
        }

        /// <summary>
        /// Calls the method called name on target with no arguments and returns the result as
        /// object, so the next step is bound dynamically as well.
        /// </summary>
        private static object InvokeNoArgs(object target, string name)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(DynamicCallSites2), new CSharpArgumentInfo[] {
                                                                                                                                                                           CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
                                                                                                                                                                       }));
            return site.Target(site, target);
        }

        /// <summary>
        /// Calls the method called name on target with a string array and a StringSplitOptions
        /// value. The options argument is flagged as a constant of its compile-time type.
        /// </summary>
        private static object InvokeSplit(object target, string name, string[] separators, StringSplitOptions options)
        {
            CallSite<Func<CallSite, object, string[], StringSplitOptions, object>> site = CallSite<Func<CallSite, object, string[], StringSplitOptions, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(DynamicCallSites2), new CSharpArgumentInfo[] {
                                                                                                                                                                                                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                                                                                                                                                                                                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null),
                                                                                                                                                                                                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null)
                                                                                                                                                                                                    }));
            return site.Target(site, target, separators, options);
        }

        /// <summary>
        /// Applies the == operator with the operator chosen from left's runtime type and a string
        /// right-hand side, then turns the dynamic result into a bool.
        /// </summary>
        private static bool ValueEquals(object left, string right)
        {
            CallSite<Func<CallSite, object, string, object>> equalSite = CallSite<Func<CallSite, object, string, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(DynamicCallSites2), new CSharpArgumentInfo[] {
                                                                                                                                                                                   CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                                                                                                                                                                                   CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
                                                                                                                                                                               }));
            // The equality result is itself dynamic, so it goes through the IsTrue conversion
            // before it can be returned as bool.
            return IsTrueForOpenFormAndCount(equalSite.Target(equalSite, left, right));
        }

        /// <summary>
        /// Returns whether index &lt;= count - 1, with both the subtraction and the comparison
        /// bound at run time because count is whatever type the late-bound read returned.
        /// </summary>
        private static bool IndexWithinCount(int index, object count)
        {
            CallSite<Func<CallSite, object, int, object>> subtractSite = CallSite<Func<CallSite, object, int, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Subtract, typeof(DynamicCallSites2), new CSharpArgumentInfo[] {
                                                                                                                                                                                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                                                                                                                                                                                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null)
                                                                                                                                                                            }));
            // With count 3, last is 2, so index 2 still passes and index 3 ends the loop.
            object last = subtractSite.Target(subtractSite, count, 1);
            CallSite<Func<CallSite, int, object, object>> compareSite = CallSite<Func<CallSite, int, object, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.LessThanOrEqual, typeof(DynamicCallSites2), new CSharpArgumentInfo[] {
                                                                                                                                                                               CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null),
                                                                                                                                                                               CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
                                                                                                                                                                           }));
            // index is bound with its compile-time type int, and last with its runtime type.
            return IsTrueForOpenFormAndCount(compareSite.Target(compareSite, index, last));
        }

        /// <summary>
        /// Applies the IsTrue operation that an if condition uses, so a value that is neither bool
        /// nor a type with operator true makes the binder throw.
        /// </summary>
        private static bool IsTrueForOpenFormAndCount(object value)
        {
            CallSite<Func<CallSite, object, bool>> site = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites2), new CSharpArgumentInfo[] {
                                                                                                                                                                     CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
                                                                                                                                                                 }));
            return site.Target(site, value);
        }

        /// <summary>
        /// Converts through the runtime binder to string; a runtime value with no conversion to
        /// string throws.
        /// </summary>
        private static string ToText(object value)
        {
            CallSite<Func<CallSite, object, string>> site = CallSite<Func<CallSite, object, string>>.Create(Binder.Convert(CSharpBinderFlags.None, typeof(string), typeof(DynamicCallSites2)));
            return site.Target(site, value);
        }

        /// <summary>
        /// Same conversion as ToText but to string[], used for the result of the split call.
        /// </summary>
        private static string[] ToTextArray(object value)
        {
            CallSite<Func<CallSite, object, string[]>> site = CallSite<Func<CallSite, object, string[]>>.Create(Binder.Convert(CSharpBinderFlags.None, typeof(string[]), typeof(DynamicCallSites2)));
            return site.Target(site, value);
        }
    }
}
