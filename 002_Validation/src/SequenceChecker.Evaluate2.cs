/*
 * Checks one answer by reading members of the object in StateHolder.Keys.Input and calling methods
 * on it through C# runtime binder call sites, then passes a match count and a string built from it
 * to ResultReporter.Report. Each call site is created the first time it is needed and cached in a
 * static field of SequenceChecker.EvaluateSites, so later calls reuse the site and the bindings it
 * has cached. Control runs through a chain of nested gates. Input must be non-null, ItemValue is
 * set from it, and then a count check, two string comparisons, six array checks and a final scalar
 * check must all pass for matchCount to reach 1. The method returns 1 only when Report returns
 * true, and 0 on every other path, including a null Input.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Validation
{
    using RuntimeBinder = Microsoft.CSharp.RuntimeBinder.Binder;
    using BinderFlags = Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags;
    using ArgumentInfo = Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo;
    using ArgumentFlags = Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags;
    internal static partial class SequenceChecker
    {
        /// <summary>
        /// questionIndex is used only as the first argument to Report. Binder exceptions from a
        /// missing member or a failed conversion are not caught here, so they propagate to the
        /// caller and Report is never called.
        /// </summary>
        public static int Evaluate2(int questionIndex)
        {
            // Every site below follows this pattern. If its static field in EvaluateSites is null,
            // the site is created once and stored there. Later calls of Evaluate2 skip the
            // creation and reuse the stored site.
            if (SequenceChecker.EvaluateSites.ToStringSite == null)
            {
                // BinderFlags.None binds an implicit conversion to string, with
                // typeof(SequenceChecker) as the access context. A value that has no implicit
                // conversion to string makes the call throw a RuntimeBinderException.
                SequenceChecker.EvaluateSites.ToStringSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, string>>.Create(RuntimeBinder.Convert(BinderFlags.None, typeof(string), typeof(SequenceChecker)));
            }
            // Target and the site are read into locals before the inner member read runs. The site
            // is then passed back as the first argument when Target is called, as every CallSite
            // delegate requires.
            global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, string> toStringTarget = SequenceChecker.EvaluateSites.ToStringSite.Target;
            global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, string>> toStringSite = SequenceChecker.EvaluateSites.ToStringSite;
            // GetMember with one argument info reads the property or field named by
            // StringTable.Decode(279759) from the object it is given. The name is resolved at run
            // time against that object's actual type.
            if (SequenceChecker.EvaluateSites.FirstMemberSite == null)
            {
                SequenceChecker.EvaluateSites.FirstMemberSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>>.Create(RuntimeBinder.GetMember(BinderFlags.None, StringTable.Decode(279759), typeof(SequenceChecker), new global::System.Collections.Generic.List<ArgumentInfo>
                {
                    ArgumentInfo.Create(ArgumentFlags.None, null)
                }));
            }
            // A null Input ends the call with 0 before any member is read and before Report is
            // reached. Only the two sites above may have been created by that point.
            if ((object)StateHolder.Keys.Input == null)
            {
                return 0;
            }
            // Reads the member from Input and converts it to string through the binder. A null
            // Input has already returned 0 above.
            string inputName = toStringTarget(toStringSite, SequenceChecker.EvaluateSites.FirstMemberSite.Target(SequenceChecker.EvaluateSites.FirstMemberSite, StateHolder.Keys.Input));
            // The second member read from Input has its own pair of sites instead of reusing
            // ToStringSite and FirstMemberSite, so each call position caches its own bindings.
            if (SequenceChecker.EvaluateSites.SecondToStringSite == null)
            {
                SequenceChecker.EvaluateSites.SecondToStringSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, string>>.Create(RuntimeBinder.Convert(BinderFlags.None, typeof(string), typeof(SequenceChecker)));
            }
            global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, string> secondToStringTarget = SequenceChecker.EvaluateSites.SecondToStringSite.Target;
            global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, string>> secondToStringSite = SequenceChecker.EvaluateSites.SecondToStringSite;
            if (SequenceChecker.EvaluateSites.SecondMemberSite == null)
            {
                // This site reads the member named by StringTable.Decode(117171) from Input, on
                // the same object as the first read.
                SequenceChecker.EvaluateSites.SecondMemberSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>>.Create(RuntimeBinder.GetMember(BinderFlags.None, StringTable.Decode(117171), typeof(SequenceChecker), new global::System.Collections.Generic.List<ArgumentInfo>
                {
                    ArgumentInfo.Create(ArgumentFlags.None, null)
                }));
            }
            secondToStringTarget(secondToStringSite, SequenceChecker.EvaluateSites.SecondMemberSite.Target(SequenceChecker.EvaluateSites.SecondMemberSite, StateHolder.Keys.Input));
            // Only one line below increments matchCount, and it runs at most once, so matchCount
            // ends as either 0 or 1.
            int matchCount = 0;
            // valueText stays empty unless all six array checks pass. It is set before the final
            // scalar check, so Report can see a non-empty valueText together with matchCount 0.
            string valueText = "";
            // firstOut and secondOut receive the two out arguments of the call made through
            // OutInvokeSite. They stay null on every path that does not reach that call.
            object firstOut = null;
            object secondOut = null;
            // IsTrue turns the dynamic result of an operator into a bool for the if test. It uses
            // a bool conversion or the operator true of the result's runtime type.
            if (SequenceChecker.EvaluateSites.IsTrueSite == null)
            {
                SequenceChecker.EvaluateSites.IsTrueSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, bool>>.Create(RuntimeBinder.UnaryOperation(BinderFlags.None, global::System.Linq.Expressions.ExpressionType.IsTrue, typeof(SequenceChecker), new global::System.Collections.Generic.List<ArgumentInfo>
                {
                    ArgumentInfo.Create(ArgumentFlags.None, null)
                }));
            }
            global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, bool> isTrueTarget = SequenceChecker.EvaluateSites.IsTrueSite.Target;
            global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, bool>> isTrueSite = SequenceChecker.EvaluateSites.IsTrueSite;
            // NotEqual with the second argument flagged Constant compares Input with a literal
            // null. Wrapped in IsTrue, it forms the run-time form of an Input != null test.
            if (SequenceChecker.EvaluateSites.NotEqualNullSite == null)
            {
                SequenceChecker.EvaluateSites.NotEqualNullSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object, object>>.Create(RuntimeBinder.BinaryOperation(BinderFlags.None, global::System.Linq.Expressions.ExpressionType.NotEqual, typeof(SequenceChecker), new global::System.Collections.Generic.List<ArgumentInfo>
                {
                    ArgumentInfo.Create(ArgumentFlags.None, null), 
                    ArgumentInfo.Create(ArgumentFlags.Constant, null)
                }));
            }
            // Input is already known to be non-null here, so this branch is skipped only if
            // Input's runtime type has its own != operator that reports equality with null. When
            // it is skipped, the method returns 0 without calling Report.
            if (isTrueTarget(isTrueSite, SequenceChecker.EvaluateSites.NotEqualNullSite.Target(SequenceChecker.EvaluateSites.NotEqualNullSite, StateHolder.Keys.Input, null)))
            {
                // ItemValue is assigned on the record held in this local. Every later check reads
                // it back through StateHolder.Keys.ItemValue, not through the local.
                Record record = StateHolder.Keys;
                if (SequenceChecker.EvaluateSites.ItemMemberSite == null)
                {
                    SequenceChecker.EvaluateSites.ItemMemberSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>>.Create(RuntimeBinder.GetMember(BinderFlags.None, StringTable.Decode(279143), typeof(SequenceChecker), new global::System.Collections.Generic.List<ArgumentInfo>
                    {
                        ArgumentInfo.Create(ArgumentFlags.None, null)
                    }));
                }
                // The member named by StringTable.Decode(279143) is read from Input and kept in
                // ItemValue. Each later gate starts from ItemValue instead of reading Input again.
                record.ItemValue = SequenceChecker.EvaluateSites.ItemMemberSite.Target(SequenceChecker.EvaluateSites.ItemMemberSite, StateHolder.Keys.Input);
                // First gate: the value member of ItemValue must have a count member equal to 1.
                // All four sites involved are prepared before the nested expression is evaluated
                // from the inside out.
                if (SequenceChecker.EvaluateSites.CountIsTrueSite == null)
                {
                    SequenceChecker.EvaluateSites.CountIsTrueSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, bool>>.Create(RuntimeBinder.UnaryOperation(BinderFlags.None, global::System.Linq.Expressions.ExpressionType.IsTrue, typeof(SequenceChecker), new global::System.Collections.Generic.List<ArgumentInfo>
                    {
                        ArgumentInfo.Create(ArgumentFlags.None, null)
                    }));
                }
                global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, bool> countIsTrueTarget = SequenceChecker.EvaluateSites.CountIsTrueSite.Target;
                global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, bool>> countIsTrueSite = SequenceChecker.EvaluateSites.CountIsTrueSite;
                // The flags UseCompileTimeType and Constant on the second argument make the binder
                // treat the 1 as an int literal. The == therefore binds between the count's
                // runtime type and int.
                if (SequenceChecker.EvaluateSites.EqualIntSite == null)
                {
                    SequenceChecker.EvaluateSites.EqualIntSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, int, object>>.Create(RuntimeBinder.BinaryOperation(BinderFlags.None, global::System.Linq.Expressions.ExpressionType.Equal, typeof(SequenceChecker), new global::System.Collections.Generic.List<ArgumentInfo>
                    {
                        ArgumentInfo.Create(ArgumentFlags.None, null), 
                        ArgumentInfo.Create(ArgumentFlags.UseCompileTimeType | ArgumentFlags.Constant, null)
                    }));
                }
                global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, int, object> equalIntTarget = SequenceChecker.EvaluateSites.EqualIntSite.Target;
                global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, int, object>> equalIntSite = SequenceChecker.EvaluateSites.EqualIntSite;
                // CountMemberSite reads the member named by StringTable.Decode(93794) from the
                // value member's result. The binder throws a RuntimeBinderException if that object
                // has no such member.
                if (SequenceChecker.EvaluateSites.CountMemberSite == null)
                {
                    SequenceChecker.EvaluateSites.CountMemberSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>>.Create(RuntimeBinder.GetMember(BinderFlags.None, StringTable.Decode(93794), typeof(SequenceChecker), new global::System.Collections.Generic.List<ArgumentInfo>
                    {
                        ArgumentInfo.Create(ArgumentFlags.None, null)
                    }));
                }
                global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object> countTarget = SequenceChecker.EvaluateSites.CountMemberSite.Target;
                global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>> countSite = SequenceChecker.EvaluateSites.CountMemberSite;
                // StringTable.Decode(279774) is also the name used by SecondValueMemberSite
                // through FifthValueMemberSite. All five sites therefore read the same member of
                // ItemValue, each with its own cache.
                if (SequenceChecker.EvaluateSites.ValueMemberSite == null)
                {
                    SequenceChecker.EvaluateSites.ValueMemberSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>>.Create(RuntimeBinder.GetMember(BinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new global::System.Collections.Generic.List<ArgumentInfo>
                    {
                        ArgumentInfo.Create(ArgumentFlags.None, null)
                    }));
                }
                // The expression runs inside out: read the value member of ItemValue, read its
                // count member, compare with 1, then apply IsTrue. A count of 1 enters the next
                // gate. A count of 0 or 2 skips to Report with matchCount 0 and an empty
                // valueText.
                if (countIsTrueTarget(countIsTrueSite, equalIntTarget(equalIntSite, countTarget(countSite, SequenceChecker.EvaluateSites.ValueMemberSite.Target(SequenceChecker.EvaluateSites.ValueMemberSite, StateHolder.Keys.ItemValue)), 1)))
                {
                    if (SequenceChecker.EvaluateSites.NameIsTrueSite == null)
                    {
                        SequenceChecker.EvaluateSites.NameIsTrueSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, bool>>.Create(RuntimeBinder.UnaryOperation(BinderFlags.None, global::System.Linq.Expressions.ExpressionType.IsTrue, typeof(SequenceChecker), new global::System.Collections.Generic.List<ArgumentInfo>
                        {
                            ArgumentInfo.Create(ArgumentFlags.None, null)
                        }));
                    }
                    global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, bool> nameIsTrueTarget = SequenceChecker.EvaluateSites.NameIsTrueSite.Target;
                    global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, bool>> nameIsTrueSite = SequenceChecker.EvaluateSites.NameIsTrueSite;
                    // This Equal site takes a string as its second argument. UseCompileTimeType
                    // makes the binder use the declared type string for that argument instead of
                    // its runtime type.
                    if (SequenceChecker.EvaluateSites.EqualStringSite == null)
                    {
                        SequenceChecker.EvaluateSites.EqualStringSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, string, object>>.Create(RuntimeBinder.BinaryOperation(BinderFlags.None, global::System.Linq.Expressions.ExpressionType.Equal, typeof(SequenceChecker), new global::System.Collections.Generic.List<ArgumentInfo>
                        {
                            ArgumentInfo.Create(ArgumentFlags.None, null), 
                            ArgumentInfo.Create(ArgumentFlags.UseCompileTimeType, null)
                        }));
                    }
                    global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, string, object> equalStringTarget = SequenceChecker.EvaluateSites.EqualStringSite.Target;
                    global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, string, object>> equalStringSite = SequenceChecker.EvaluateSites.EqualStringSite;
                    // InvokeMember with a single argument info calls a parameterless method, named
                    // by StringTable.Decode(192349), on its receiver. SecondNoArgInvokeSite binds
                    // the same entry for the second string check.
                    if (SequenceChecker.EvaluateSites.NoArgInvokeSite == null)
                    {
                        SequenceChecker.EvaluateSites.NoArgInvokeSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>>.Create(RuntimeBinder.InvokeMember(BinderFlags.None, StringTable.Decode(192349), null, typeof(SequenceChecker), new global::System.Collections.Generic.List<ArgumentInfo>
                        {
                            ArgumentInfo.Create(ArgumentFlags.None, null)
                        }));
                    }
                    global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object> noArgTarget = SequenceChecker.EvaluateSites.NoArgInvokeSite.Target;
                    global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>> noArgSite = SequenceChecker.EvaluateSites.NoArgInvokeSite;
                    // NameMemberSite reads the member named by StringTable.Decode(279795) from
                    // whatever the item call returns. The parameterless method is then invoked on
                    // that member's value.
                    if (SequenceChecker.EvaluateSites.NameMemberSite == null)
                    {
                        SequenceChecker.EvaluateSites.NameMemberSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>>.Create(RuntimeBinder.GetMember(BinderFlags.None, StringTable.Decode(279795), typeof(SequenceChecker), new global::System.Collections.Generic.List<ArgumentInfo>
                        {
                            ArgumentInfo.Create(ArgumentFlags.None, null)
                        }));
                    }
                    global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object> nameTarget = SequenceChecker.EvaluateSites.NameMemberSite.Target;
                    global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>> nameSite = SequenceChecker.EvaluateSites.NameMemberSite;
                    // ItemInvokeSite calls the method named by StringTable.Decode(228717) with one
                    // argument of compile-time type int. In this site and in the three later item
                    // sites, that argument is always the literal 0.
                    if (SequenceChecker.EvaluateSites.ItemInvokeSite == null)
                    {
                        SequenceChecker.EvaluateSites.ItemInvokeSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object, object>>.Create(RuntimeBinder.InvokeMember(BinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), new global::System.Collections.Generic.List<ArgumentInfo>
                        {
                            ArgumentInfo.Create(ArgumentFlags.None, null), 
                            ArgumentInfo.Create(ArgumentFlags.UseCompileTimeType, null)
                        }));
                    }
                    global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object, object> itemTarget = SequenceChecker.EvaluateSites.ItemInvokeSite.Target;
                    global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object, object>> itemSite = SequenceChecker.EvaluateSites.ItemInvokeSite;
                    // SecondValueMemberSite reads ItemValue's value member again instead of
                    // reusing the result from the count gate. Each dynamic read fetches the
                    // member's current value.
                    if (SequenceChecker.EvaluateSites.SecondValueMemberSite == null)
                    {
                        SequenceChecker.EvaluateSites.SecondValueMemberSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>>.Create(RuntimeBinder.GetMember(BinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new global::System.Collections.Generic.List<ArgumentInfo>
                        {
                            ArgumentInfo.Create(ArgumentFlags.None, null)
                        }));
                    }
                    // The expression runs inside out: take the value member of ItemValue, call the
                    // item method with 0, read the name member of the result, call the
                    // parameterless method on it, and compare with StringTable.Decode(279816)
                    // lowercased. ToLower uses the current culture. When the left side is a
                    // string, == is ordinal and case-sensitive, so it must equal that lowercased
                    // text exactly.
                    if (nameIsTrueTarget(nameIsTrueSite, equalStringTarget(equalStringSite, noArgTarget(noArgSite, nameTarget(nameSite, itemTarget(itemSite, SequenceChecker.EvaluateSites.SecondValueMemberSite.Target(SequenceChecker.EvaluateSites.SecondValueMemberSite, StateHolder.Keys.ItemValue), 0))), StringTable.Decode(279816).ToLower())))
                    {
                        // Second string gate: it follows the same path as the name check but reads
                        // the type member of the item, then compares against
                        // StringTable.Decode(279974) lowercased.
                        if (SequenceChecker.EvaluateSites.TypeIsTrueSite == null)
                        {
                            SequenceChecker.EvaluateSites.TypeIsTrueSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, bool>>.Create(RuntimeBinder.UnaryOperation(BinderFlags.None, global::System.Linq.Expressions.ExpressionType.IsTrue, typeof(SequenceChecker), new global::System.Collections.Generic.List<ArgumentInfo>
                            {
                                ArgumentInfo.Create(ArgumentFlags.None, null)
                            }));
                        }
                        global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, bool> typeIsTrueTarget = SequenceChecker.EvaluateSites.TypeIsTrueSite.Target;
                        global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, bool>> typeIsTrueSite = SequenceChecker.EvaluateSites.TypeIsTrueSite;
                        // The sites in this gate are separate fields from those in the name check,
                        // even where they bind the same string table entries. Their caches
                        // therefore stay independent.
                        if (SequenceChecker.EvaluateSites.SecondEqualStringSite == null)
                        {
                            SequenceChecker.EvaluateSites.SecondEqualStringSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, string, object>>.Create(RuntimeBinder.BinaryOperation(BinderFlags.None, global::System.Linq.Expressions.ExpressionType.Equal, typeof(SequenceChecker), new global::System.Collections.Generic.List<ArgumentInfo>
                            {
                                ArgumentInfo.Create(ArgumentFlags.None, null), 
                                ArgumentInfo.Create(ArgumentFlags.UseCompileTimeType, null)
                            }));
                        }
                        global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, string, object> secondEqualTarget = SequenceChecker.EvaluateSites.SecondEqualStringSite.Target;
                        global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, string, object>> secondEqualSite = SequenceChecker.EvaluateSites.SecondEqualStringSite;
                        if (SequenceChecker.EvaluateSites.SecondNoArgInvokeSite == null)
                        {
                            SequenceChecker.EvaluateSites.SecondNoArgInvokeSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>>.Create(RuntimeBinder.InvokeMember(BinderFlags.None, StringTable.Decode(192349), null, typeof(SequenceChecker), new global::System.Collections.Generic.List<ArgumentInfo>
                            {
                                ArgumentInfo.Create(ArgumentFlags.None, null)
                            }));
                        }
                        global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object> secondNoArgTarget = SequenceChecker.EvaluateSites.SecondNoArgInvokeSite.Target;
                        global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>> secondNoArgSite = SequenceChecker.EvaluateSites.SecondNoArgInvokeSite;
                        // TypeMemberSite reads the member named by StringTable.Decode(279839) from
                        // the item returned for index 0.
                        if (SequenceChecker.EvaluateSites.TypeMemberSite == null)
                        {
                            SequenceChecker.EvaluateSites.TypeMemberSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>>.Create(RuntimeBinder.GetMember(BinderFlags.None, StringTable.Decode(279839), typeof(SequenceChecker), new global::System.Collections.Generic.List<ArgumentInfo>
                            {
                                ArgumentInfo.Create(ArgumentFlags.None, null)
                            }));
                        }
                        global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object> typeTarget = SequenceChecker.EvaluateSites.TypeMemberSite.Target;
                        global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>> typeSite = SequenceChecker.EvaluateSites.TypeMemberSite;
                        // SecondItemInvokeSite repeats the item call with 0 for this gate, so the
                        // item is fetched again rather than reused from the name check.
                        if (SequenceChecker.EvaluateSites.SecondItemInvokeSite == null)
                        {
                            SequenceChecker.EvaluateSites.SecondItemInvokeSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object, object>>.Create(RuntimeBinder.InvokeMember(BinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), new global::System.Collections.Generic.List<ArgumentInfo>
                            {
                                ArgumentInfo.Create(ArgumentFlags.None, null), 
                                ArgumentInfo.Create(ArgumentFlags.UseCompileTimeType, null)
                            }));
                        }
                        global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object, object> secondItemTarget = SequenceChecker.EvaluateSites.SecondItemInvokeSite.Target;
                        global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object, object>> secondItemSite = SequenceChecker.EvaluateSites.SecondItemInvokeSite;
                        if (SequenceChecker.EvaluateSites.ThirdValueMemberSite == null)
                        {
                            SequenceChecker.EvaluateSites.ThirdValueMemberSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>>.Create(RuntimeBinder.GetMember(BinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new global::System.Collections.Generic.List<ArgumentInfo>
                            {
                                ArgumentInfo.Create(ArgumentFlags.None, null)
                            }));
                        }
                        // A mismatch here, or at the name check, skips all the array checks.
                        // Report then receives an empty valueText and matchCount 0.
                        if (typeIsTrueTarget(typeIsTrueSite, secondEqualTarget(secondEqualSite, secondNoArgTarget(secondNoArgSite, typeTarget(typeSite, secondItemTarget(secondItemSite, SequenceChecker.EvaluateSites.ThirdValueMemberSite.Target(SequenceChecker.EvaluateSites.ThirdValueMemberSite, StateHolder.Keys.ItemValue), 0))), StringTable.Decode(279974).ToLower())))
                        {
                            // OutInvokeSite binds a method call with two out arguments, and
                            // ResultDiscarded marks its return value as unused. A Func cannot
                            // declare ref parameters, so the site's delegate is ValueUpdater,
                            // whose last two parameters are passed by ref as the call below shows.
                            if (SequenceChecker.EvaluateSites.OutInvokeSite == null)
                            {
                                SequenceChecker.EvaluateSites.OutInvokeSite = global::System.Runtime.CompilerServices.CallSite<ValueUpdater<global::System.Runtime.CompilerServices.CallSite, object, object, object>>.Create(RuntimeBinder.InvokeMember(BinderFlags.ResultDiscarded, StringTable.Decode(279877), null, typeof(SequenceChecker), new global::System.Collections.Generic.List<ArgumentInfo>
                                {
                                    ArgumentInfo.Create(ArgumentFlags.None, null), 
                                    ArgumentInfo.Create(ArgumentFlags.UseCompileTimeType | ArgumentFlags.IsOut, null), 
                                    ArgumentInfo.Create(ArgumentFlags.UseCompileTimeType | ArgumentFlags.IsOut, null)
                                }));
                            }
                            ValueUpdater<global::System.Runtime.CompilerServices.CallSite, object, object, object> outTarget = SequenceChecker.EvaluateSites.OutInvokeSite.Target;
                            global::System.Runtime.CompilerServices.CallSite<ValueUpdater<global::System.Runtime.CompilerServices.CallSite, object, object, object>> outSite = SequenceChecker.EvaluateSites.OutInvokeSite;
                            // The receiver of the out call is the item at index 0 of the value
                            // member. It is fetched a third time through ThirdItemInvokeSite and
                            // FourthValueMemberSite.
                            if (SequenceChecker.EvaluateSites.ThirdItemInvokeSite == null)
                            {
                                SequenceChecker.EvaluateSites.ThirdItemInvokeSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object, object>>.Create(RuntimeBinder.InvokeMember(BinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), new global::System.Collections.Generic.List<ArgumentInfo>
                                {
                                    ArgumentInfo.Create(ArgumentFlags.None, null), 
                                    ArgumentInfo.Create(ArgumentFlags.UseCompileTimeType, null)
                                }));
                            }
                            global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object, object> thirdItemTarget = SequenceChecker.EvaluateSites.ThirdItemInvokeSite.Target;
                            global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object, object>> thirdItemSite = SequenceChecker.EvaluateSites.ThirdItemInvokeSite;
                            if (SequenceChecker.EvaluateSites.FourthValueMemberSite == null)
                            {
                                SequenceChecker.EvaluateSites.FourthValueMemberSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>>.Create(RuntimeBinder.GetMember(BinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new global::System.Collections.Generic.List<ArgumentInfo>
                                {
                                    ArgumentInfo.Create(ArgumentFlags.None, null)
                                }));
                            }
                            // The called method writes its two outputs into firstOut and secondOut
                            // through the ref parameters. Its return value is dropped.
                            outTarget(outSite, thirdItemTarget(thirdItemSite, SequenceChecker.EvaluateSites.FourthValueMemberSite.Target(SequenceChecker.EvaluateSites.FourthValueMemberSite, StateHolder.Keys.ItemValue), 0), ref firstOut, ref secondOut);
                            // Both outputs must be double arrays. Any other runtime type throws
                            // InvalidCastException at the cast. A null output passes the cast but
                            // throws NullReferenceException at its first index access. An array
                            // with fewer than three elements throws IndexOutOfRangeException. None
                            // of these are caught.
                            double[] firstValues = (double[])firstOut;
                            double[] secondValues = (double[])secondOut;
                            // There are six nested absolute-tolerance checks: firstValues[0..2],
                            // then secondValues[0..2], each within 0.02 of a fixed value. For
                            // example, firstValues[0] = -30.55 gives a difference of about 0.006
                            // and passes, while -30.57 gives about 0.026 and fails. A NaN always
                            // fails, and elements past index 2 are ignored.
                            if (System.Math.Abs(firstValues[0] - -30.5439873949991) < 0.02)
                            {
                                if (System.Math.Abs(firstValues[1] - 2.11902510553216) < 0.02)
                                {
                                    // Subtracting 0 keeps the same form as the other checks. This
                                    // element passes for any value strictly between -0.02 and
                                    // 0.02.
                                    if (System.Math.Abs(firstValues[2] - 0) < 0.02)
                                    {
                                        // secondValues is not indexed at all unless the three
                                        // firstValues checks have passed, so a short or null
                                        // second array only throws once this point is reached.
                                        if (System.Math.Abs(secondValues[0] - 420.971093287269) < 0.02)
                                        {
                                            if (System.Math.Abs(secondValues[1] - 453.6341057878) < 0.02)
                                            {
                                                if (System.Math.Abs(secondValues[2] - 1522.22863662435) < 0.02)
                                                {
                                                    // The int cast truncates toward zero. Any
                                                    // secondValues[0] that passed its check lies between
                                                    // about 420.951 and 420.991, so valueText is always
                                                    // "420" at this point.
                                                    valueText = ((int)secondValues[0]).ToString();
                                                    // The last gate reuses the same chain once more, the
                                                    // value member and then the item method with 0, and
                                                    // needs the resulting item to be numeric.
                                                    if (SequenceChecker.EvaluateSites.FourthItemInvokeSite == null)
                                                    {
                                                        SequenceChecker.EvaluateSites.FourthItemInvokeSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object, object>>.Create(RuntimeBinder.InvokeMember(BinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), new global::System.Collections.Generic.List<ArgumentInfo>
                                                        {
                                                            ArgumentInfo.Create(ArgumentFlags.None, null), 
                                                            ArgumentInfo.Create(ArgumentFlags.UseCompileTimeType, null)
                                                        }));
                                                    }
                                                    global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object, object> fourthItemTarget = SequenceChecker.EvaluateSites.FourthItemInvokeSite.Target;
                                                    global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object, object>> fourthItemSite = SequenceChecker.EvaluateSites.FourthItemInvokeSite;
                                                    // FifthValueMemberSite reads the value member a
                                                    // fifth time, for the final scalar check only.
                                                    if (SequenceChecker.EvaluateSites.FifthValueMemberSite == null)
                                                    {
                                                        SequenceChecker.EvaluateSites.FifthValueMemberSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>>.Create(RuntimeBinder.GetMember(BinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new global::System.Collections.Generic.List<ArgumentInfo>
                                                        {
                                                            ArgumentInfo.Create(ArgumentFlags.None, null)
                                                        }));
                                                    }
                                                    if (System.Math.Abs(DynamicCallSites.ToDouble(fourthItemTarget(fourthItemSite, SequenceChecker.EvaluateSites.FifthValueMemberSite.Target(SequenceChecker.EvaluateSites.FifthValueMemberSite, StateHolder.Keys.ItemValue), 0)) - 81121642.567367) < 0.0020)
                                                    {
                                                        // Reaching this line means every gate above has
                                                        // passed. It is the only change ever made to
                                                        // matchCount.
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
                }
                // The first term adds matchCount three times as integers before ToString. Every
                // later + is string concatenation, so each matchCount appends its digit rather
                // than adding its value. With matchCount 1 and valueText "420", the string is
                // "342014201114201142014201114201" (30 characters). With matchCount 0 and an empty
                // valueText, it is twelve zeros.
                if (ResultReporter.Report(questionIndex, matchCount, (matchCount + matchCount + matchCount).ToString() + valueText + matchCount + valueText + matchCount + matchCount + matchCount + valueText + matchCount + matchCount + valueText + matchCount + valueText + matchCount + matchCount + matchCount + valueText + matchCount))
                {
                    // 1 is returned only when Report returns true. A false result falls through to
                    // the final return 0.
                    return 1;
                }
            }
            // This line is reached when Report returns false or when the != null branch was not
            // taken.
            return 0;
        }
    }
}
