/*
 * Opens a named report in print preview through the Access interop application held in
 * DynamicCallSites3.Application2, then inspects it with late-bound C# dynamic call sites cached in
 * CheckReportSites. A lookup keyed by StateHolder.AccessVersion gives the report name and an
 * expected text. The code walks an items collection reached through that report and looks for the
 * first item whose invoked value, with quote characters replaced and lowercased, equals the
 * expected text. For that item it tests two further settings in order, scoring 1 only if both
 * match, then passes the score and a string built from it to ResultReporter.Report and returns 1
 * when Report returns true, otherwise 0.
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
        /// The method reads taskIndex only to forward it unchanged to ResultReporter.Report. When
        /// Application2 is null it skips all work and returns 0 without reporting.
        /// </summary>
        public static int CheckReport(int taskIndex)
        {
            // d is the search index over the items, and its value is copied into k when a match is
            // found.
            int d = 0;
            // e is the score. It starts at 0 and is raised at most once, to 1, and only when both
            // settings of the matched item pass.
            int e = 0;
            // k holds the matched item index during the search and is then reused to carry the
            // score into Report.
            int k = 0;
            // q maps each supported StateHolder.AccessVersion key to a pair. Element 0 is the
            // report name used both to open the report and to index it later, and element 1 is the
            // text a matching item must equal. Dictionary.Add throws on a duplicate key, so the
            // three decoded keys must be distinct. If a version is missing from q, the first
            // lookup at the OpenReport call throws KeyNotFoundException out of this method.
            System.Collections.Generic.Dictionary<string, string[]> q = new System.Collections.Generic.Dictionary<string, string[]>();
            // Element 1 is compared against a lowercased candidate, so it can only match when it
            // is itself in lowercase form; here it is lowercased as it is stored.
            q.Add(StringTable.Decode(1986), new string[] { StringTable.Decode(92997), StringTable.Decode(207765).ToLower() });
            q.Add(StringTable.Decode(36425), new string[] { StringTable.Decode(196556), StringTable.Decode(207862) });
            q.Add(StringTable.Decode(17179), new string[] { StringTable.Decode(207624), StringTable.Decode(207957) });
            // With no application object, nothing is opened or reported and the method falls
            // through to return 0.
            if (DynamicCallSites3.Application2 != null)
            {
                // The report is opened in preview in a normal window before the search.
                // Type.Missing fills the optional interop arguments so they keep their defaults.
                // Every later chain indexes by the same name, q[StateHolder.AccessVersion][0].
                DynamicCallSites3.Application2.DoCmd.OpenReport(q[StateHolder.AccessVersion][0], Microsoft.Office.Interop.Access.AcView.acViewPreview, Type.Missing, Type.Missing, Microsoft.Office.Interop.Access.AcWindowMode.acWindowNormal, Type.Missing);
                // -1 marks no match; any value from 0 upward is an item index.
                k = -1;
                // The loop header has no condition. The test is the dynamic comparison inside the
                // body, and it is evaluated again on each pass because the bound is read afresh
                // from the object chain every time.
                for (d = 0; ; d++)
                {
                    // Every call site is created once, on first use, and stored in a static field
                    // of CheckReportSites. Later calls reuse it along with its cached binding. The
                    // ?? assignment is not synchronized, so two threads arriving together may each
                    // build a site, and one of them is kept.
                    var rootSite = CheckReportSites.Site01 ?? (CheckReportSites.Site01 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(183007), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                    // Each pass walks the chain from Application2 again: a member of the
                    // application, the entry indexed by the report name, a member of that entry,
                    // its element at index 6, and finally a member holding the items.
                    object root = rootSite.Target(rootSite, DynamicCallSites3.Application2);
                    var byNameSite = CheckReportSites.Site02 ?? (CheckReportSites.Site02 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) })));
                    object named = byNameSite.Target(byNameSite, root, q[StateHolder.AccessVersion][0]);
                    var partsSite = CheckReportSites.Site03 ?? (CheckReportSites.Site03 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(20856), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                    object parts = partsSite.Target(partsSite, named);
                    var partSite = CheckReportSites.Site04 ?? (CheckReportSites.Site04 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) })));
                    object part = partSite.Target(partSite, parts, 6);
                    var itemsSite = CheckReportSites.Site05 ?? (CheckReportSites.Site05 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(182892), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                    object items = itemsSite.Target(itemsSite, part);
                    var sizeSite = CheckReportSites.Site06 ?? (CheckReportSites.Site06 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(93794), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                    object size = sizeSite.Target(sizeSite, items);
                    var lastSite = CheckReportSites.Site07 ?? (CheckReportSites.Site07 = CallSite<Func<CallSite, object, int, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Subtract, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) })));
                    // The last valid index is a member of the items minus 1, computed dynamically.
                    // For example, if that member yields 3, last is 2, so d runs 0, 1, 2 and the
                    // loop stops when d reaches 3. If it yields 0, last is -1, the loop ends at
                    // once and k stays -1.
                    object last = lastSite.Target(lastSite, size, 1);
                    var compareSite = CheckReportSites.Site08 ?? (CheckReportSites.Site08 = CallSite<Func<CallSite, int, object, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.LessThanOrEqual, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                    // d is passed with its compile-time int type, while last is bound at run time,
                    // so the <= operator is chosen from last's actual type.
                    object inRange = compareSite.Target(compareSite, d, last);
                    var loopTestSite = CheckReportSites.Site09 ?? (CheckReportSites.Site09 = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                    // IsTrue turns the dynamic comparison result into a bool. This chain sits
                    // outside the try, so any failure while reading the bound leaves CheckReport
                    // as an exception.
                    if (!loopTestSite.Target(loopTestSite, inRange))
                        break;
                    // The empty catch swallows everything thrown in this block. An item whose
                    // value cannot be read, invoked or converted is skipped, and the search moves
                    // on to d + 1.
                    try
                    {
                        var rootSite2 = CheckReportSites.Site10 ?? (CheckReportSites.Site10 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(183007), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                        object root2 = rootSite2.Target(rootSite2, DynamicCallSites3.Application2);
                        var byNameSite2 = CheckReportSites.Site11 ?? (CheckReportSites.Site11 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) })));
                        object named2 = byNameSite2.Target(byNameSite2, root2, q[StateHolder.AccessVersion][0]);
                        var partsSite2 = CheckReportSites.Site12 ?? (CheckReportSites.Site12 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(20856), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                        object parts2 = partsSite2.Target(partsSite2, named2);
                        var partSite2 = CheckReportSites.Site13 ?? (CheckReportSites.Site13 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) })));
                        object part2 = partSite2.Target(partSite2, parts2, 6);
                        var itemsSite2 = CheckReportSites.Site14 ?? (CheckReportSites.Site14 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(182892), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                        object items2 = itemsSite2.Target(itemsSite2, part2);
                        var itemSite = CheckReportSites.Site15 ?? (CheckReportSites.Site15 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) })));
                        // This picks the item at index d, the same index that was just tested
                        // against last.
                        object item = itemSite.Target(itemSite, items2, d);
                        var valueSite = CheckReportSites.Site16 ?? (CheckReportSites.Site16 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(116290), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                        object value = valueSite.Target(valueSite, item);
                        var invokeSite = CheckReportSites.Site17 ?? (CheckReportSites.Site17 = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(182977), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                        // A member named by a decoded string is invoked on the item's value with
                        // no arguments.
                        object invoked = invokeSite.Target(invokeSite, value);
                        var textSite = CheckReportSites.Site18 ?? (CheckReportSites.Site18 = CallSite<Func<CallSite, object, string>>.Create(Binder.Convert(CSharpBinderFlags.None, typeof(string), typeof(DynamicCallSites2))));
                        // The dynamic result is converted to string. A result that cannot convert
                        // throws into the catch, and a null result gives null text, which throws
                        // on Replace below.
                        string text = textSite.Target(textSite, invoked);
                        // Quote characters are replaced by a decoded string, then the text is
                        // lowercased with the current culture and compared to element 1 with
                        // ordinal string equality.
                        if (text.Replace('"'.ToString(), StringTable.Decode(32127)).ToLower().Equals(q[StateHolder.AccessVersion][1]))
                        {
                            // The first matching index wins, so later items are never examined.
                            k = d;
                            break;
                        }
                    }
                    catch
                    {
                    }
                }
                // The guard is k >= 0, so a match found at index 0 is checked like any other match.
                // Only the k = -1 starting value marks "not found".
                if (k >= 0)
                {
                    // After a match, the chain is walked once more down to item k. Unlike the
                    // search, this part has no try, so a failure here propagates to the caller.
                    var rootSite3 = CheckReportSites.Site19 ?? (CheckReportSites.Site19 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(183007), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                    object root3 = rootSite3.Target(rootSite3, DynamicCallSites3.Application2);
                    var byNameSite3 = CheckReportSites.Site20 ?? (CheckReportSites.Site20 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) })));
                    object named3 = byNameSite3.Target(byNameSite3, root3, q[StateHolder.AccessVersion][0]);
                    var partsSite3 = CheckReportSites.Site21 ?? (CheckReportSites.Site21 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(20856), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                    object parts3 = partsSite3.Target(partsSite3, named3);
                    var partSite3 = CheckReportSites.Site22 ?? (CheckReportSites.Site22 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) })));
                    object part3 = partSite3.Target(partSite3, parts3, 6);
                    var itemsSite3 = CheckReportSites.Site23 ?? (CheckReportSites.Site23 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(182892), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                    object items3 = itemsSite3.Target(itemsSite3, part3);
                    var itemSite3 = CheckReportSites.Site24 ?? (CheckReportSites.Site24 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) })));
                    object item3 = itemSite3.Target(itemSite3, items3, k);
                    var firstSettingSite = CheckReportSites.Site25 ?? (CheckReportSites.Site25 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(38041), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                    object firstSetting = firstSettingSite.Target(firstSettingSite, item3);
                    var invokeSite3 = CheckReportSites.Site26 ?? (CheckReportSites.Site26 = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(182977), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                    object firstValue = invokeSite3.Target(invokeSite3, firstSetting);
                    var equalSite3 = CheckReportSites.Site27 ?? (CheckReportSites.Site27 = CallSite<Func<CallSite, object, string, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) })));
                    // A first setting of the matched item is read and invoked, and its result is
                    // compared with a decoded constant through dynamic ==. The outcome depends on
                    // the runtime type of that result; a string result gives ordinal,
                    // case-sensitive equality.
                    object firstMatches = equalSite3.Target(equalSite3, firstValue, StringTable.Decode(38012));
                    var testSite3 = CheckReportSites.Site28 ?? (CheckReportSites.Site28 = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                    // The second setting is read only when the first comparison is true, so e can
                    // reach 1 only when both pass.
                    if (testSite3.Target(testSite3, firstMatches))
                    {
                        var rootSite4 = CheckReportSites.Site29 ?? (CheckReportSites.Site29 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(183007), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                        object root4 = rootSite4.Target(rootSite4, DynamicCallSites3.Application2);
                        var byNameSite4 = CheckReportSites.Site30 ?? (CheckReportSites.Site30 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) })));
                        object named4 = byNameSite4.Target(byNameSite4, root4, q[StateHolder.AccessVersion][0]);
                        var partsSite4 = CheckReportSites.Site31 ?? (CheckReportSites.Site31 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(20856), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                        object parts4 = partsSite4.Target(partsSite4, named4);
                        var partSite4 = CheckReportSites.Site32 ?? (CheckReportSites.Site32 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) })));
                        object part4 = partSite4.Target(partSite4, parts4, 6);
                        var itemsSite4 = CheckReportSites.Site33 ?? (CheckReportSites.Site33 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(182892), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                        object items4 = itemsSite4.Target(itemsSite4, part4);
                        var itemSite4 = CheckReportSites.Site34 ?? (CheckReportSites.Site34 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) })));
                        object item4 = itemSite4.Target(itemSite4, items4, k);
                        var secondSettingSite = CheckReportSites.Site35 ?? (CheckReportSites.Site35 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(47747), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                        object secondSetting = secondSettingSite.Target(secondSettingSite, item4);
                        var invokeSite4 = CheckReportSites.Site36 ?? (CheckReportSites.Site36 = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(182977), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                        object secondValue = invokeSite4.Target(invokeSite4, secondSetting);
                        var equalSite4 = CheckReportSites.Site37 ?? (CheckReportSites.Site37 = CallSite<Func<CallSite, object, string, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) })));
                        object secondMatches = equalSite4.Target(equalSite4, secondValue, StringTable.Decode(196541));
                        var testSite4 = CheckReportSites.Site38 ?? (CheckReportSites.Site38 = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                        // This block runs at most once per call, so e ends as 0 or 1.
                        if (testSite4.Target(testSite4, secondMatches))
                            ++ e;
                    }
                }
                // From here k carries the score rather than the item index, and Report receives it
                // as its second argument.
                k = e;
                // The message is built from e and the application's Name. With e = 1 and a Name of
                // N it is "3" + N + "1" + "1" + N; with e = 0 it is "0" + N + "00" + N. Because
                // the string starts with a digit, Trim can only remove trailing whitespace of the
                // second Name.
                if (ResultReporter.Report(taskIndex, k, ((e + e + e).ToString() + DynamicCallSites3.Application2.Name + e.ToString() + e.ToString() + DynamicCallSites3.Application2.Name).Trim()))
                    return 1;
            }
            // This is reached when Application2 is null or when Report returns false.
            return 0;
        }
    }
}
