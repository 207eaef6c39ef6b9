/*
 * Checks a form's entries through late-bound calls on the Access application object and reports
 * whether exactly one row meets a chain of conditions. ValidateFormEntries picks five expected
 * strings by the stored version key, opens the form named by the first of them, then walks its
 * rows by index, reaching each row through LateRow and LateRowContainer. Every member access,
 * comparison and conversion goes through the Late* helpers, which build runtime binder call sites
 * once per cache key and reuse them. The match count and a derived score string go to
 * ResultReporter, whose answer decides whether 1 or 0 is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using Access = Microsoft.Office.Interop.Access;

namespace Validation
{
    internal partial class DynamicCallSites2
    {
        /// <summary>
        /// Returns 1 only when the shared application object is set and ResultReporter.Report
        /// accepts the result; in every other case it returns 0.
        /// </summary>
        public static int ValidateFormEntries(int questionId)
        {
            string entryText = "";
            int row = 0;
            int matchCount = 0;
            int passCount = 0;
            string firstPattern = "";
            string secondPattern = "";
            // Maps a version key to five expected strings. Index 0 is the form name, 1 and 4 are
            // compared with row and child values, and 2 and 3 are the patterns passed to
            // SqlMatches. Add throws if two decoded keys are equal.
            Dictionary<string, string[]> expectedByVersion = new Dictionary<string, string[]>();
            expectedByVersion.Add(StringTable.Decode(1986), new string[] {
                StringTable.Decode(70790), StringTable.Decode(199890),
                StringTable.Decode(199917), StringTable.Decode(200079), StringTable.Decode(184500)
            });
            expectedByVersion.Add(StringTable.Decode(36425), new string[] {
                StringTable.Decode(70875), StringTable.Decode(200259),
                StringTable.Decode(200276), StringTable.Decode(200440), StringTable.Decode(80671)
            });
            expectedByVersion.Add(StringTable.Decode(17179), new string[] {
                StringTable.Decode(70907), StringTable.Decode(200622),
                StringTable.Decode(200641), StringTable.Decode(200823), StringTable.Decode(184483)
            });

            if ((object)Validation.DynamicCallSites3.Application2 != null)
            {
                passCount = 0;
                matchCount = 0;
                // This lookup sits outside the try below, so a version key missing from the map
                // throws KeyNotFoundException out of the method before the form is opened.
                object formName = expectedByVersion[StateHolder.AccessVersion][0];
                ((Access._Application)Validation.DynamicCallSites3.Application2).DoCmd.OpenForm(formName, Access.AcFormView.acNormal, Type.Missing, Type.Missing, Access.AcFormOpenDataMode.acFormPropertySettings, Access.AcWindowMode.acWindowNormal, Type.Missing);
                row = 0;
                // The upper bound is one less than a member of the rows collection and is re-read
                // through late binding on every pass. With a value of 3, rows 0, 1 and 2 are
                // visited.
                while (LateIsTrue(LateLessOrEqual(row, LateSubtract(LateGet(LateGet(LateRowContainer(formName), StringTable.Decode(182892)), StringTable.Decode(93794)), 1))))
                {
                    // Any exception in one row, such as int.Parse on non-numeric text or a member
                    // the row lacks, lands in the empty catch. The row then leaves matchCount
                    // unchanged and the loop moves on to the next row.
                    try
                    {
                        if (LateIsTrue(LateEquals(LateInvoke(LateInvoke(LateGet(LateRow(formName, row), StringTable.Decode(116290)), StringTable.Decode(182977)), StringTable.Decode(192349)), expectedByVersion[StateHolder.AccessVersion][1], false)))
                        {
                            if (LateIsTrue(LateEquals(LateInvoke(LateGet(LateRow(formName, row), StringTable.Decode(45178)), StringTable.Decode(182977)), StringTable.Decode(38012), true)))
                            {
                                firstPattern = expectedByVersion[StateHolder.AccessVersion][2];
                                secondPattern = expectedByVersion[StateHolder.AccessVersion][3];
                                entryText = LateConvert<string>(LateInvoke(LateGet(LateRow(formName, row), StringTable.Decode(44327)), StringTable.Decode(182977)));
                                if (SqlMatches(entryText, firstPattern) || SqlMatches(entryText, secondPattern))
                                {
                                    // Splits a row value by one decoded separator. The row counts
                                    // only if this gives exactly two parts, the first parsing to 0
                                    // and the second to a positive number. For example, parts 0
                                    // and 5 pass, while 1 and 5 or 0 and 0 do not.
                                    string[] parts = LateConvert<string[]>(LateInvoke(LateInvoke(LateGet(LateRow(formName, row), StringTable.Decode(45120)), StringTable.Decode(182977)), StringTable.Decode(199879), new string[] { StringTable.Decode(20218) }, StringSplitOptions.None));
                                    if (parts.Length == 2)
                                    {
                                        if (int.Parse(parts[0]) == 0)
                                        {
                                            if (int.Parse(parts[1]) > 0)
                                            {
                                                if (LateIsTrue(LateEquals(LateInvoke(LateGet(LateRow(formName, row), StringTable.Decode(45150)), StringTable.Decode(182977)), StringTable.Decode(16461), true)))
                                                {
                                                    // Takes item 0 of the row's collection. Its value,
                                                    // compared with the fifth expected string, is the
                                                    // last condition before the row is counted.
                                                    object firstChild = Validation.DynamicCallSites.GetItem(LateGet(LateRow(formName, row), StringTable.Decode(182892)), 0);
                                                    if (LateIsTrue(LateEquals(LateInvoke(LateInvoke(LateGet(firstChild, StringTable.Decode(116207)), StringTable.Decode(182977)), StringTable.Decode(192349)), expectedByVersion[StateHolder.AccessVersion][4], false)))
                                                    {
                                                        matchCount++;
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
                    row++;
                }
                // passCount becomes 1 only when exactly one row matched; zero or several matches
                // leave it at 0.
                if (matchCount == 1)
                {
                    passCount++;
                }
                // The score string is nine times matchCount plus four times passCount. One match
                // gives 9 + 4 = 13, none gives 0, and two give 18 because passCount stays 0.
                if (ResultReporter.Report(questionId, passCount, (matchCount + matchCount + matchCount + matchCount + matchCount + matchCount + matchCount + matchCount + passCount + passCount + passCount + passCount + matchCount).ToString().Trim()))
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Resolves the form by name from an indexed member of the application object, then returns
        /// item 0 of one of the form's members. LateRow and the loop bound both start from this
        /// object, so it is resolved again on every call.
        /// </summary>
        private static object LateRowContainer(object formName)
        {
            object forms = LateGet(Validation.DynamicCallSites3.Application2, StringTable.Decode(182909), true);
            object form = LateIndex(forms, formName);
            object children = LateGet(form, StringTable.Decode(20856), true);
            return LateIndex(children, 0);
        }

        /// <summary>
        /// Returns the row at the given zero-based index within the container's row collection.
        /// </summary>
        private static object LateRow(object formName, int row)
        {
            object rows = LateGet(LateRowContainer(formName), StringTable.Decode(182892), true);
            return LateIndex(rows, row);
        }

        /// <summary>
        /// Holds one call site per key for the life of the process. All Late* helpers share it, and
        /// LateBoundSite guards it with a lock.
        /// </summary>
        private static readonly Dictionary<string, CallSite> LateBoundSites = new Dictionary<string, CallSite>();

        /// <summary>
        /// Creates the call site on first use of a key and returns the cached one afterwards. The
        /// key must therefore encode every input that shapes the binder and the delegate type T.
        /// The cast back to CallSite&lt;T&gt; relies on each key always being used with the same T.
        /// </summary>
        private static CallSite<T> LateBoundSite<T>(string key, Func<CallSiteBinder> createBinder) where T : class
        {
            lock (LateBoundSites)
            {
                CallSite site;
                if (!LateBoundSites.TryGetValue(key, out site))
                {
                    site = CallSite<T>.Create(createBinder());
                    LateBoundSites[key] = site;
                }
                return (CallSite<T>)site;
            }
        }

        /// <summary>
        /// Builds one argument description per flag, in order, with no argument names; the first
        /// entry describes the receiver or left operand.
        /// </summary>
        private static CSharpArgumentInfo[] LateBoundArguments(params CSharpArgumentInfoFlags[] flags)
        {
            CSharpArgumentInfo[] infos = new CSharpArgumentInfo[flags.Length];
            for (int i = 0; i < flags.Length; i++)
            {
                infos[i] = CSharpArgumentInfo.Create(flags[i], null);
            }
            return infos;
        }

        private static object LateGet(object target, string name, bool resultIndexed = false)
        {
            // ResultIndexed is part of the cache key, so the same member fetched with and without
            // it uses two separate sites.
            CSharpBinderFlags flags = resultIndexed ? CSharpBinderFlags.ResultIndexed : CSharpBinderFlags.None;
            CallSite<Func<CallSite, object, object>> site = LateBoundSite<Func<CallSite, object, object>>(
                "get:" + resultIndexed + ":" + name,
                () => Binder.GetMember(flags, name, typeof(DynamicCallSites2), LateBoundArguments(CSharpArgumentInfoFlags.None)));
            return site.Target(site, target);
        }

        private static object LateIndex(object target, object index)
        {
            // One site serves every index operation. The receiver is bound by its runtime type,
            // while the index argument is described by its declared type.
            CallSite<Func<CallSite, object, object, object>> site = LateBoundSite<Func<CallSite, object, object, object>>(
                "index",
                () => Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), LateBoundArguments(CSharpArgumentInfoFlags.None, CSharpArgumentInfoFlags.UseCompileTimeType)));
            return site.Target(site, target, index);
        }

        private static object LateInvoke(object target, string name)
        {
            CallSite<Func<CallSite, object, object>> site = LateBoundSite<Func<CallSite, object, object>>(
                "invoke:" + name,
                () => Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(DynamicCallSites2), LateBoundArguments(CSharpArgumentInfoFlags.None)));
            return site.Target(site, target);
        }

        private static object LateInvoke(object target, string name, string[] separators, StringSplitOptions options)
        {
            // Calls a named member with a separator array and split options. Both arguments are
            // bound by their declared types, and the options are also marked constant. The key
            // includes only the name.
            CallSite<Func<CallSite, object, string[], StringSplitOptions, object>> site = LateBoundSite<Func<CallSite, object, string[], StringSplitOptions, object>>(
                "invoke-split:" + name,
                () => Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(DynamicCallSites2), LateBoundArguments(CSharpArgumentInfoFlags.None, CSharpArgumentInfoFlags.UseCompileTimeType, CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant)));
            return site.Target(site, target, separators, options);
        }

        private static object LateEquals(object left, string right, bool constant)
        {
            // The flag only adds Constant to the right operand. Since rightFlags depends on
            // nothing else, the key "equals:" plus the flag covers every binder this method can
            // build.
            CSharpArgumentInfoFlags rightFlags = constant ? CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant : CSharpArgumentInfoFlags.UseCompileTimeType;
            CallSite<Func<CallSite, object, string, object>> site = LateBoundSite<Func<CallSite, object, string, object>>(
                "equals:" + constant,
                () => Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(DynamicCallSites2), LateBoundArguments(CSharpArgumentInfoFlags.None, rightFlags)));
            return site.Target(site, left, right);
        }

        private static object LateSubtract(object left, int right)
        {
            // The right operand is always an int marked constant; ValidateFormEntries passes 1
            // here.
            CallSite<Func<CallSite, object, int, object>> site = LateBoundSite<Func<CallSite, object, int, object>>(
                "subtract",
                () => Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Subtract, typeof(DynamicCallSites2), LateBoundArguments(CSharpArgumentInfoFlags.None, CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant)));
            return site.Target(site, left, right);
        }

        private static object LateLessOrEqual(int left, object right)
        {
            // The left int is bound by its static type and the right by its runtime type, so the
            // comparison follows whatever numeric type the late-bound value has.
            CallSite<Func<CallSite, int, object, object>> site = LateBoundSite<Func<CallSite, int, object, object>>(
                "less-or-equal",
                () => Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.LessThanOrEqual, typeof(DynamicCallSites2), LateBoundArguments(CSharpArgumentInfoFlags.UseCompileTimeType, CSharpArgumentInfoFlags.None)));
            return site.Target(site, left, right);
        }

        private static bool LateIsTrue(object value)
        {
            // Applies C# truth rules to a dynamic result, so a bool or a type with operator true
            // works; other values make the binder throw.
            CallSite<Func<CallSite, object, bool>> site = LateBoundSite<Func<CallSite, object, bool>>(
                "is-true",
                () => Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites2), LateBoundArguments(CSharpArgumentInfoFlags.None)));
            return site.Target(site, value);
        }

        private static T LateConvert<T>(object value)
        {
            // Keyed by the target type's full name, so each T gets its own conversion site;
            // ValidateFormEntries uses it for string and string[].
            CallSite<Func<CallSite, object, T>> site = LateBoundSite<Func<CallSite, object, T>>(
                "convert:" + typeof(T).FullName,
                () => Binder.Convert(CSharpBinderFlags.None, typeof(T), typeof(DynamicCallSites2)));
            return site.Target(site, value);
        }
    }
}
