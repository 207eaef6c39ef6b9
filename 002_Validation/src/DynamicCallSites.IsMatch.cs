/*
 * Decides whether the active document holds a nested entry whose text pieces fit a fixed pattern,
 * and reaches that document only through C# runtime binder call sites. IsMatch walks items and
 * their children by 1-based index and picks the children whose tested member equals a decoded
 * string. For each one it reads a start and an end position, gathers the non-empty length-1 pieces
 * between them into parts, and scores those pieces against decoded strings, with a rule chosen by
 * the prefix of value. It returns true for the first child that scores enough. The helper methods
 * build each call site once, per shape or per member name, and reuse it on later calls.
 */
using System;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal partial class DynamicCallSites
    {
        /// <summary>
        /// Argument flag None makes the binder use the runtime type of the value passed in that
        /// slot, so an object argument is bound by what it actually holds.
        /// </summary>
        private static readonly CSharpArgumentInfo DynamicArgument = CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null);
        /// <summary>
        /// UseCompileTimeType makes the binder treat the argument as the static type of the
        /// delegate parameter, such as int, rather than looking at its runtime type.
        /// </summary>
        private static readonly CSharpArgumentInfo TypedArgument = CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null);
        /// <summary>
        /// Adds the Constant flag to the compile-time typing, so the binder treats the argument as
        /// a literal value.
        /// </summary>
        private static readonly CSharpArgumentInfo ConstantArgument = CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null);

        /// <summary>
        /// Turns the object result of a dynamic operation into a bool through the IsTrue unary
        /// operator, as an if statement on a dynamic value would. MemberEquals and IsAtMost both
        /// end here.
        /// </summary>
        private static readonly CallSite<Func<CallSite, object, bool>> IsTrueSite =
            CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites), new[] { DynamicArgument }));

        /// <summary>
        /// Binds == between a runtime-typed value and a string. The result stays object because a
        /// user-defined operator may return a non-bool type, and IsTrueSite then converts it.
        /// </summary>
        private static readonly CallSite<Func<CallSite, object, string, object>> EqualSite =
            CallSite<Func<CallSite, object, string, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(DynamicCallSites), new[] { DynamicArgument, ConstantArgument }));

        /// <summary>
        /// Binds an int on the left, typed at compile time, against a runtime-typed limit with
        /// &lt;=. IsAtMost uses it for the loop bounds.
        /// </summary>
        private static readonly CallSite<Func<CallSite, int, object, object>> AtMostSite =
            CallSite<Func<CallSite, int, object, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.LessThanOrEqual, typeof(DynamicCallSites), new[] { TypedArgument, DynamicArgument }));

        /// <summary>
        /// Convert without ConvertExplicit asks for an implicit conversion to int, as assignment to
        /// an int variable would, so a value with no such conversion throws a
        /// RuntimeBinderException.
        /// </summary>
        private static readonly CallSite<Func<CallSite, object, int>> ToIntSite =
            CallSite<Func<CallSite, object, int>>.Create(Binder.Convert(CSharpBinderFlags.None, typeof(int), typeof(DynamicCallSites)));

        /// <summary>
        /// Implicit conversion of a dynamic result to string, used for each piece read in the
        /// position loop.
        /// </summary>
        private static readonly CallSite<Func<CallSite, object, string>> ToTextSite =
            CallSite<Func<CallSite, object, string>>.Create(Binder.Convert(CSharpBinderFlags.None, typeof(string), typeof(DynamicCallSites)));

        /// <summary>
        /// Member-read call sites are keyed only by member name, because every read has the same
        /// delegate shape. Under a race GetOrAdd may run the factory more than once, but only one
        /// site is stored and returned.
        /// </summary>
        private static readonly ConcurrentDictionary<string, CallSite<Func<CallSite, object, object>>> MemberReadSites =
            new ConcurrentDictionary<string, CallSite<Func<CallSite, object, object>>>();

        /// <summary>
        /// Cache of one-int-argument invocations keyed by method name. ItemAt and ChildAt use it
        /// for the indexed lookups.
        /// </summary>
        private static readonly ConcurrentDictionary<string, CallSite<Func<CallSite, object, int, object>>> IndexedCallSites =
            new ConcurrentDictionary<string, CallSite<Func<CallSite, object, int, object>>>();

        /// <summary>
        /// Cache of invocations that take a string key and one more argument, used to read the
        /// start and end positions.
        /// </summary>
        private static readonly ConcurrentDictionary<string, CallSite<Func<CallSite, object, string, object, object>>> LookupCallSites =
            new ConcurrentDictionary<string, CallSite<Func<CallSite, object, string, object, object>>>();

        /// <summary>
        /// Cache of invocations that take a start and a length, used to read one piece per
        /// position.
        /// </summary>
        private static readonly ConcurrentDictionary<string, CallSite<Func<CallSite, object, int, int, object>>> RangeCallSites =
            new ConcurrentDictionary<string, CallSite<Func<CallSite, object, int, int, object>>>();

        /// <summary>
        /// Returns true as soon as one matching child passes its scoring, and false after all items
        /// are walked. value is used only to choose between the two scoring rules.
        /// </summary>
        public static bool IsMatch(string value)
        {
            // The document is read once here. Every later access goes through the call sites, so
            // member names are bound at run time against whatever object this is.
            object document = MissingArgs.ActiveDocument;
            // Passed as the extra argument when reading positions, so the invoked member receives
            // null in that slot.
            object missing = null;
            int last = 0;
            int count = 0;
            int score = 0;
            // Holds at most 99 pieces in slots 1 to 99. Pieces beyond that still raise count but
            // are not stored.
            string[] parts = new string[100];
            int first, position;
            // The bound is re-read through three member reads on every pass, and indexing starts
            // at 1, so the last valid index equals the bound.
            for (int itemIndex = 1; IsAtMost(itemIndex, ReadMember(ReadMember(ReadMember(document, StringTable.Decode(329277)), StringTable.Decode(329256)), StringTable.Decode(93794))); itemIndex++)
            {
                if (MemberEquals(ReadMember(ItemAt(document, itemIndex), StringTable.Decode(134116)), StringTable.Decode(329284)))
                {
                    // The loop runs over the children of the current item. Each access re-fetches
                    // the item through ItemAt instead of holding it in a variable.
                    for (int childIndex = 1; IsAtMost(childIndex, ReadMember(ReadMember(ItemAt(document, itemIndex), StringTable.Decode(329299)), StringTable.Decode(93794))); childIndex++)
                    {
                        if (MemberEquals(ReadMember(ChildAt(document, itemIndex, childIndex), StringTable.Decode(134116)), StringTable.Decode(329324)))
                        {
                            // Both positions come from the same member invoked with the same key
                            // and a null extra argument. Only the method name differs between the
                            // start and the end.
                            first = ToInt(CallMember(ReadMember(ChildAt(document, itemIndex, childIndex), StringTable.Decode(329370)), StringTable.Decode(329343), StringTable.Decode(329391), missing));
                            last = ToInt(CallMember(ReadMember(ChildAt(document, itemIndex, childIndex), StringTable.Decode(329370)), StringTable.Decode(329412), StringTable.Decode(329391), missing));
                            // A start or end of zero or less skips this child. If first is larger
                            // than last, the loop below runs zero times and count stays 0.
                            if (last > 0 && first > 0)
                            {
                                count = 0;
                                Array.Clear(parts, 0, parts.Length);
                                for (position = first; position <= last; position++)
                                {
                                    // Reads a slice of length 1 starting at position and converts
                                    // it to string. With first 3 and last 7, positions 3 to 7
                                    // produce five reads.
                                    string text = ToText(CallMember(ReadMember(ChildAt(document, itemIndex, childIndex), StringTable.Decode(329370)), StringTable.Decode(204063), position, 1));
                                    // The decoded string is removed from the piece before the
                                    // empty and prefix tests, so a piece made only of it counts as
                                    // empty and is dropped.
                                    text = text.Replace(StringTable.Decode(20656), "");
                                    if (!text.StartsWith(StringTable.Decode(32127)) && text != null)
                                    {
                                        if (text != "")
                                        {
                                            // count is raised before the store, so the kept
                                            // fragments sit in parts[1] to parts[count] (up to
                                            // the last slot) and parts[0] is never written here.
                                            // parts is cleared for each sub-item, so entries past
                                            // the current count stay empty.
                                            count++;
                                            if (count < parts.Length)
                                            {
                                                parts[count] = text;
                                            }
                                        }
                                    }
                                }
                                // value picks the rule. One of four prefixes allows scoring from 3
                                // pieces and accepts a score of 3 in the positional check.
                                // Otherwise exactly 6 or 27 pieces and a full score are needed.
                                if (value.StartsWith(StringTable.Decode(326905)) || value.StartsWith(StringTable.Decode(280894)) || value.StartsWith(StringTable.Decode(274335)) || value.StartsWith(StringTable.Decode(33252)))
                                {
                                    // With fewer than 3 pieces this child is skipped. From 3 up,
                                    // slots 4 to 6 may still be empty, and the join loop below
                                    // turns their nulls into "".
                                    if (count >= 3)
                                    {
                                        string joined = "";
                                        // This walks all 100 slots, not just count of them. Slots
                                        // past count are empty.
                                        for (int i = 0; i <= parts.Length - 1; i++)
                                        {
                                            // Replacing nulls in place is what later makes
                                            // parts[1] to parts[6] non-null for the ToLower calls.
                                            // Without it, a child with 3 to 5 pieces would throw
                                            // there.
                                            if (parts[i] == null)
                                            {
                                                parts[i] = "";
                                            }
                                            joined += parts[i];
                                        }
                                        // joined is lowercased, so for the tests that lowercase
                                        // their needle, case differences in the document text do
                                        // not matter.
                                        joined = joined.ToLower();
                                        // Six independent tests, each worth one point. Several of
                                        // them accept any one of a set of alternatives, and only a
                                        // score of 6 returns here.
                                        score = 0;
                                        if (joined.Contains(StringTable.Decode(329441).ToLower()))
                                        {
                                            score++;
                                        }
                                        if (joined.Contains(StringTable.Decode(329472).ToLower()))
                                        {
                                            score++;
                                        }
                                        if (joined.Contains(StringTable.Decode(329491) + '"'.ToString() + StringTable.Decode(329516) + '"'.ToString()) || joined.Contains(StringTable.Decode(329523)) || joined.Contains(StringTable.Decode(329552)) || joined.Contains(StringTable.Decode(329613)))
                                        {
                                            score++;
                                        }
                                        if (joined.Contains(StringTable.Decode(329684)) || joined.Contains(StringTable.Decode(329721)) || joined.Contains(StringTable.Decode(329784)) || joined.Contains(StringTable.Decode(329857)))
                                        {
                                            score++;
                                        }
                                        if (joined.Contains(StringTable.Decode(329888).ToLower()) || joined.Contains(StringTable.Decode(329927).ToLower()))
                                        {
                                            score++;
                                        }
                                        if (joined.Contains(StringTable.Decode(329956).ToLower()))
                                        {
                                            score++;
                                        }
                                        // Only a full match on the joined text returns at this
                                        // point. Any lower score falls through to the positional
                                        // check.
                                        if (score == 6)
                                        {
                                            return true;
                                        }
                                        // The positional check compares each of slots 1 to 6 on
                                        // its own. Slots 3 and 4 need both decoded substrings to
                                        // score.
                                        score = 0;
                                        if (parts[1].ToLower() == StringTable.Decode(329441))
                                        {
                                            score++;
                                        }
                                        if (parts[2].ToLower().Contains(StringTable.Decode(329472)))
                                        {
                                            score++;
                                        }
                                        if (parts[3].ToLower().Contains(StringTable.Decode(329969)))
                                        {
                                            if (parts[3].ToLower().Contains(StringTable.Decode(329986)))
                                            {
                                                score++;
                                            }
                                        }
                                        if (parts[4].ToLower().Contains(StringTable.Decode(329969)))
                                        {
                                            if (parts[4].ToLower().Contains(StringTable.Decode(329986)))
                                            {
                                                score++;
                                            }
                                        }
                                        if (parts[5].ToLower().Contains(StringTable.Decode(330013)))
                                        {
                                            score++;
                                        }
                                        if (parts[6].ToLower() == StringTable.Decode(329956))
                                        {
                                            score++;
                                        }
                                        // Accepting 3 lets half the positional tests suffice under
                                        // this prefix. For example, slots 1, 2 and 6 matching with
                                        // 3 to 5 failing returns true.
                                        if (score == 6 || score == 3)
                                        {
                                            return true;
                                        }
                                    }
                                }
                                else
                                {
                                    // Exactly 6 or 27 pieces guarantees that slots 1 to 6 are
                                    // filled, so no null replacement is needed before ToLower. Any
                                    // other count leaves score unscored for this child.
                                    if (count == 6 || count == 27)
                                    {
                                        score = 0;
                                        if (parts[1].ToLower() == StringTable.Decode(329441))
                                        {
                                            score++;
                                        }
                                        if (parts[2].ToLower().Contains(StringTable.Decode(329472)))
                                        {
                                            score++;
                                        }
                                        if (parts[3].ToLower().Contains(StringTable.Decode(329969)))
                                        {
                                            if (parts[3].ToLower().Contains(StringTable.Decode(329986)))
                                            {
                                                score++;
                                            }
                                        }
                                        if (parts[4].ToLower().Contains(StringTable.Decode(329969)))
                                        {
                                            if (parts[4].ToLower().Contains(StringTable.Decode(329986)))
                                            {
                                                score++;
                                            }
                                        }
                                        // Unlike the other branch, slot 5 must equal the decoded
                                        // string exactly rather than contain it.
                                        if (parts[5].ToLower() == StringTable.Decode(330013))
                                        {
                                            score++;
                                        }
                                        if (parts[6].ToLower() == StringTable.Decode(329956))
                                        {
                                            score++;
                                        }
                                    }
                                    // score is not reset when count is not 6 or 27. A value left
                                    // from an earlier child is below 6, because 6 would already
                                    // have returned, so this test cannot pass on a stale score.
                                    if (score == 6)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Reads a member of the document, then invokes a method on the result with the 1-based
        /// item index. Each call repeats both steps.
        /// </summary>
        private static object ItemAt(object document, int itemIndex)
        {
            return CallMember(ReadMember(document, StringTable.Decode(329277)), StringTable.Decode(329256), itemIndex);
        }

        /// <summary>
        /// Builds on ItemAt, so each child lookup costs two member reads and two invocations.
        /// </summary>
        private static object ChildAt(object document, int itemIndex, int childIndex)
        {
            return CallMember(ItemAt(document, itemIndex), StringTable.Decode(329299), childIndex);
        }

        /// <summary>
        /// Reads a member named by name from target. The binder resolves it against the runtime
        /// type on each call, with the site's own cache of earlier bindings.
        /// </summary>
        private static object ReadMember(object target, string name)
        {
            CallSite<Func<CallSite, object, object>> site = MemberReadSites.GetOrAdd(name, n =>
                CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, n, typeof(DynamicCallSites), new[] { DynamicArgument })));
            return site.Target(site, target);
        }

        /// <summary>
        /// The index is typed as int at compile time, so the binder looks for a method that accepts
        /// an int in that slot.
        /// </summary>
        private static object CallMember(object target, string name, int index)
        {
            CallSite<Func<CallSite, object, int, object>> site = IndexedCallSites.GetOrAdd(name, n =>
                CallSite<Func<CallSite, object, int, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, n, null, typeof(DynamicCallSites), new[] { DynamicArgument, TypedArgument })));
            return site.Target(site, target, index);
        }

        /// <summary>
        /// The key is marked constant and the extra argument is typed as object at compile time. A
        /// null extra therefore binds as an object-typed argument.
        /// </summary>
        private static object CallMember(object target, string name, string key, object extra)
        {
            CallSite<Func<CallSite, object, string, object, object>> site = LookupCallSites.GetOrAdd(name, n =>
                CallSite<Func<CallSite, object, string, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, n, null, typeof(DynamicCallSites), new[] { DynamicArgument, ConstantArgument, TypedArgument })));
            return site.Target(site, target, key, extra);
        }

        /// <summary>
        /// The start is typed as int and the length as a constant. The cache key is only the method
        /// name, so one name shares one site across every start and length.
        /// </summary>
        private static object CallMember(object target, string name, int start, int length)
        {
            CallSite<Func<CallSite, object, int, int, object>> site = RangeCallSites.GetOrAdd(name, n =>
                CallSite<Func<CallSite, object, int, int, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, n, null, typeof(DynamicCallSites), new[] { DynamicArgument, TypedArgument, ConstantArgument })));
            return site.Target(site, target, start, length);
        }

        /// <summary>
        /// The comparison is resolved at run time by the value's type. A result that is not bool
        /// must support true/false operators or IsTrueSite throws.
        /// </summary>
        private static bool MemberEquals(object value, string expected)
        {
            return IsTrueSite.Target(IsTrueSite, EqualSite.Target(EqualSite, value, expected));
        }

        /// <summary>
        /// Used as a loop condition, so the limit is re-read and rebound each time it is tested.
        /// </summary>
        private static bool IsAtMost(int value, object limit)
        {
            return IsTrueSite.Target(IsTrueSite, AtMostSite.Target(AtMostSite, value, limit));
        }

        /// <summary>
        /// Throws RuntimeBinderException when the value has no implicit conversion to int.
        /// </summary>
        internal static int ToInt(object value)
        {
            return ToIntSite.Target(ToIntSite, value);
        }

        /// <summary>
        /// A null value converts to a null string. The position loop calls Replace on the result
        /// right away.
        /// </summary>
        internal static string ToText(object value)
        {
            return ToTextSite.Target(ToTextSite, value);
        }
    }
}
