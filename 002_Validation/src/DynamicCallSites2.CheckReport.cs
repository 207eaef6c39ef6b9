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
        /// CheckReport grades one task. It opens the version's report and finds the element whose
        /// text matches the expected value. It then scores 1 if two settings of that element hold
        /// their expected values, and submits that score for taskIndex. The return value is 1 when
        /// the submission succeeded and 0 otherwise.
        /// </summary>
        public static int CheckReport(int taskIndex)
        {
            int d = 0;
            int e = 0;
            int k = 0;
            // Each entry is keyed by StateHolder.AccessVersion and holds a pair. Index 0 is the
            // report name, used both to open the report and to look it up. Index 1 is the expected
            // element text. A version with no entry makes every q[...] lookup throw
            // KeyNotFoundException, which is not caught here.
            System.Collections.Generic.Dictionary<string, string[]> q = new System.Collections.Generic.Dictionary<string, string[]>();
            q.Add(StringTable.Decode(1986), new string[] { StringTable.Decode(92997), StringTable.Decode(207765).ToLower() });
            q.Add(StringTable.Decode(36425), new string[] { StringTable.Decode(196556), StringTable.Decode(207862) });
            q.Add(StringTable.Decode(17179), new string[] { StringTable.Decode(207624), StringTable.Decode(207957) });
            // With no application instance, nothing is opened and the method returns 0 without
            // reporting a result.
            if (DynamicCallSites3.Application2 != null)
            {
                // The report is opened in preview first. The lookups that follow reach it by name
                // through the application, so they depend on it being open.
                DynamicCallSites3.Application2.DoCmd.OpenReport(q[StateHolder.AccessVersion][0], Microsoft.Office.Interop.Access.AcView.acViewPreview, Type.Missing, Type.Missing, Microsoft.Office.Interop.Access.AcWindowMode.acWindowNormal, Type.Missing);
                k = -1;
                // The loop has no condition in its header. The upper bound is the element count
                // minus one, read from the open report through dynamic calls on every pass. A
                // report with no elements gives a bound of -1, so the loop exits at once and k
                // stays -1.
                for (d = 0; ; d++)
                {
                    // Every call site is created once, on first use, and stored in a static field
                    // of CallSiteCache21. Later calls reuse it along with its cached binding. The
                    // ?? assignment is not synchronized, so two threads arriving together may each
                    // build a site, and one of them is kept.
                    var rootSite = CallSiteCache21.Site01 ?? (CallSiteCache21.Site01 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(183007), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                    // The whole chain from the application down to the element list is walked
                    // again on each pass. Nothing is held between iterations, so each pass sees
                    // the report's current state.
                    object root = rootSite.Target(rootSite, DynamicCallSites3.Application2);
                    var byNameSite = CallSiteCache21.Site02 ?? (CallSiteCache21.Site02 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) })));
                    object named = byNameSite.Target(byNameSite, root, q[StateHolder.AccessVersion][0]);
                    var partsSite = CallSiteCache21.Site03 ?? (CallSiteCache21.Site03 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(20856), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                    object parts = partsSite.Target(partsSite, named);
                    var partSite = CallSiteCache21.Site04 ?? (CallSiteCache21.Site04 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) })));
                    // Section index 6 is fixed. All four lookup chains must use the same index, or
                    // the count and the elements read would come from different sections.
                    object part = partSite.Target(partSite, parts, 6);
                    var itemsSite = CallSiteCache21.Site05 ?? (CallSiteCache21.Site05 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(182892), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                    object items = itemsSite.Target(itemsSite, part);
                    var sizeSite = CallSiteCache21.Site06 ?? (CallSiteCache21.Site06 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(93794), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                    object size = sizeSite.Target(sizeSite, items);
                    var lastSite = CallSiteCache21.Site07 ?? (CallSiteCache21.Site07 = CallSite<Func<CallSite, object, int, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Subtract, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) })));
                    // Subtracting 1 turns the count into the last valid zero-based index. For
                    // example, a count of 5 gives 4, so d runs from 0 through 4.
                    object last = lastSite.Target(lastSite, size, 1);
                    var compareSite = CallSiteCache21.Site08 ?? (CallSiteCache21.Site08 = CallSite<Func<CallSite, int, object, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.LessThanOrEqual, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                    object inRange = compareSite.Target(compareSite, d, last);
                    var loopTestSite = CallSiteCache21.Site09 ?? (CallSiteCache21.Site09 = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                    // IsTrue converts the dynamic comparison result to bool. The scan ends once d
                    // passes the last valid index.
                    if (!loopTestSite.Target(loopTestSite, inRange))
                        break;
                    // Any failure while reading one element (a missing member, a value that will
                    // not convert, a null text) is swallowed, and the scan moves on to the next
                    // index. A single odd element therefore cannot abort the check. The price is
                    // that no failure reason is kept.
                    try
                    {
                        var rootSite2 = CallSiteCache21.Site10 ?? (CallSiteCache21.Site10 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(183007), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                        object root2 = rootSite2.Target(rootSite2, DynamicCallSites3.Application2);
                        var byNameSite2 = CallSiteCache21.Site11 ?? (CallSiteCache21.Site11 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) })));
                        object named2 = byNameSite2.Target(byNameSite2, root2, q[StateHolder.AccessVersion][0]);
                        var partsSite2 = CallSiteCache21.Site12 ?? (CallSiteCache21.Site12 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(20856), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                        object parts2 = partsSite2.Target(partsSite2, named2);
                        var partSite2 = CallSiteCache21.Site13 ?? (CallSiteCache21.Site13 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) })));
                        object part2 = partSite2.Target(partSite2, parts2, 6);
                        var itemsSite2 = CallSiteCache21.Site14 ?? (CallSiteCache21.Site14 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(182892), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                        object items2 = itemsSite2.Target(itemsSite2, part2);
                        var itemSite = CallSiteCache21.Site15 ?? (CallSiteCache21.Site15 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) })));
                        // d is passed with its compile-time int type, so the indexer binds to an
                        // integer position, not a name.
                        object item = itemSite.Target(itemSite, items2, d);
                        var valueSite = CallSiteCache21.Site16 ?? (CallSiteCache21.Site16 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(116290), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                        object value = valueSite.Target(valueSite, item);
                        var invokeSite = CallSiteCache21.Site17 ?? (CallSiteCache21.Site17 = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(182977), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                        object invoked = invokeSite.Target(invokeSite, value);
                        var textSite = CallSiteCache21.Site18 ?? (CallSiteCache21.Site18 = CallSite<Func<CallSite, object, string>>.Create(Binder.Convert(CSharpBinderFlags.None, typeof(string), typeof(DynamicCallSites2))));
                        // The converted string can be null. In that case Replace throws, and the
                        // catch below skips this element.
                        string text = textSite.Target(textSite, invoked);
                        // Double-quote characters are replaced and the text is lowercased before
                        // the comparison. This way quoting and letter case in the candidate's
                        // entry do not affect the match. The comparison is ordinal against the
                        // second entry of the version's pair. Only the first pair has its expected
                        // text lowercased when it is added.
                        if (text.Replace('"'.ToString(), StringTable.Decode(32127)).ToLower().Equals(q[StateHolder.AccessVersion][1]))
                        {
                            // The first matching index wins. Later elements with the same text are
                            // not examined.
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
                    // The path to the matched element is resolved again, not reused from the loop.
                    // k is the index to read.
                    var rootSite3 = CallSiteCache21.Site19 ?? (CallSiteCache21.Site19 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(183007), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                    object root3 = rootSite3.Target(rootSite3, DynamicCallSites3.Application2);
                    var byNameSite3 = CallSiteCache21.Site20 ?? (CallSiteCache21.Site20 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) })));
                    object named3 = byNameSite3.Target(byNameSite3, root3, q[StateHolder.AccessVersion][0]);
                    var partsSite3 = CallSiteCache21.Site21 ?? (CallSiteCache21.Site21 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(20856), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                    object parts3 = partsSite3.Target(partsSite3, named3);
                    var partSite3 = CallSiteCache21.Site22 ?? (CallSiteCache21.Site22 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) })));
                    object part3 = partSite3.Target(partSite3, parts3, 6);
                    var itemsSite3 = CallSiteCache21.Site23 ?? (CallSiteCache21.Site23 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(182892), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                    object items3 = itemsSite3.Target(itemsSite3, part3);
                    var itemSite3 = CallSiteCache21.Site24 ?? (CallSiteCache21.Site24 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) })));
                    object item3 = itemSite3.Target(itemSite3, items3, k);
                    var firstSettingSite = CallSiteCache21.Site25 ?? (CallSiteCache21.Site25 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(38041), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                    object firstSetting = firstSettingSite.Target(firstSettingSite, item3);
                    var invokeSite3 = CallSiteCache21.Site26 ?? (CallSiteCache21.Site26 = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(182977), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                    object firstValue = invokeSite3.Target(invokeSite3, firstSetting);
                    var equalSite3 = CallSiteCache21.Site27 ?? (CallSiteCache21.Site27 = CallSite<Func<CallSite, object, string, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) })));
                    // The equality is bound at run time against a string constant. Its result
                    // depends on the runtime type of the returned value. If the binder finds no ==
                    // between that type and string, it throws, and nothing here catches that.
                    object firstMatches = equalSite3.Target(equalSite3, firstValue, StringTable.Decode(38012));
                    var testSite3 = CallSiteCache21.Site28 ?? (CallSiteCache21.Site28 = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                    // The second setting counts only when the first one already matches. Both must
                    // hold for the point.
                    if (testSite3.Target(testSite3, firstMatches))
                    {
                        var rootSite4 = CallSiteCache21.Site29 ?? (CallSiteCache21.Site29 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(183007), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                        object root4 = rootSite4.Target(rootSite4, DynamicCallSites3.Application2);
                        var byNameSite4 = CallSiteCache21.Site30 ?? (CallSiteCache21.Site30 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) })));
                        object named4 = byNameSite4.Target(byNameSite4, root4, q[StateHolder.AccessVersion][0]);
                        var partsSite4 = CallSiteCache21.Site31 ?? (CallSiteCache21.Site31 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(20856), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                        object parts4 = partsSite4.Target(partsSite4, named4);
                        var partSite4 = CallSiteCache21.Site32 ?? (CallSiteCache21.Site32 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) })));
                        object part4 = partSite4.Target(partSite4, parts4, 6);
                        var itemsSite4 = CallSiteCache21.Site33 ?? (CallSiteCache21.Site33 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(182892), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                        object items4 = itemsSite4.Target(itemsSite4, part4);
                        var itemSite4 = CallSiteCache21.Site34 ?? (CallSiteCache21.Site34 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) })));
                        // This uses the same index k as the first-setting read. The two checks
                        // therefore always test the same element.
                        object item4 = itemSite4.Target(itemSite4, items4, k);
                        var secondSettingSite = CallSiteCache21.Site35 ?? (CallSiteCache21.Site35 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(47747), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                        object secondSetting = secondSettingSite.Target(secondSettingSite, item4);
                        var invokeSite4 = CallSiteCache21.Site36 ?? (CallSiteCache21.Site36 = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(182977), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                        object secondValue = invokeSite4.Target(invokeSite4, secondSetting);
                        var equalSite4 = CallSiteCache21.Site37 ?? (CallSiteCache21.Site37 = CallSite<Func<CallSite, object, string, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) })));
                        object secondMatches = equalSite4.Target(equalSite4, secondValue, StringTable.Decode(196541));
                        var testSite4 = CallSiteCache21.Site38 ?? (CallSiteCache21.Site38 = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) })));
                        // e can only go from 0 to 1 here, because this runs at most once per call.
                        if (testSite4.Target(testSite4, secondMatches))
                            ++ e;
                    }
                }
                // e is 0 or 1 here. It becomes 1 only when the element was found and both of its
                // settings matched. If the first setting does not match, the second is never read.
                k = e;
                // The summary is built from e, not k. (e + e + e) is an integer sum, so for e = 1
                // it gives "3" + Name + "1" + "1" + Name. For e = 0 it gives "0" + Name + "0" +
                // "0" + Name. Trim strips only the outer whitespace, which can come from Name.
                if (ResultReporter.Report(taskIndex, k, ((e + e + e).ToString() + DynamicCallSites3.Application2.Name + e.ToString() + e.ToString() + DynamicCallSites3.Application2.Name).Trim()))
                    return 1;
            }
            return 0;
        }
    }
}
