/*
 * Checks a dynamically typed input object held in StateHolder.Keys.Input by running a chain of
 * member reads and method calls on it through the C# runtime binder. It then compares two strings
 * and three numbers found on that object with fixed targets, allowing the numbers to be off by
 * less than 0.2. Each dynamic operation goes through a CallSite that is built on first use and
 * kept in a static field of CallSiteCache51, so later calls reuse it. The outcome is a match count
 * of 0 or 1 plus a position string. These are joined into one string and passed with the question
 * id to ResultReporter.Report, and Report's answer becomes the method's 1 or 0.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        /// <summary>
        /// Returns 1 only when ResultReporter.Report returns true. It returns 0 when Input is null
        /// or when Report returns false. questionId is used only as the first argument to Report.
        /// </summary>
        public static int Verify16(int questionId)
        {
            // Every site in this method follows the same steps: test the CallSiteCache51 field for
            // null, create the site once, then reuse it on every later call. The member names for
            // the lookups come from StringTable.Decode and are bound when each site is first
            // built.
            if (CallSiteCache51.FirstStringSite == null)
            {
                CallSiteCache51.FirstStringSite = 
                    CallSite<Func<CallSite, object, string>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.Convert(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, typeof(string), typeof(SequenceChecker)));
            }
            // The Target delegate and its site are read into locals before the call, because a
            // CallSite Target must be invoked with that same site as its first argument.
            Func<CallSite, object, string> firstConvert = CallSiteCache51.FirstStringSite.Target;
            CallSite<Func<CallSite, object, string>> firstConvertSite = CallSiteCache51.FirstStringSite;
            if (CallSiteCache51.FirstMemberSite == null)
            {
                CallSiteCache51.FirstMemberSite = 
                    CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(279759), typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));
            }
            // A reference-null check made before any dynamic call. With no input, the method
            // returns 0 at once, and nothing is reported or written to StateHolder.Keys.
            if ((object)StateHolder.Keys.Input == null)
            {
                return 0;
            }
            firstConvert(firstConvertSite, CallSiteCache51.FirstMemberSite.Target(CallSiteCache51.FirstMemberSite, StateHolder.Keys.Input));
            if (CallSiteCache51.SecondStringSite == null)
            {
                CallSiteCache51.SecondStringSite = 
                    CallSite<Func<CallSite, object, string>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.Convert(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, typeof(string), typeof(SequenceChecker)));
            }
            Func<CallSite, object, string> secondConvert = CallSiteCache51.SecondStringSite.Target;
            CallSite<Func<CallSite, object, string>> secondConvertSite = CallSiteCache51.SecondStringSite;
            if (CallSiteCache51.SecondMemberSite == null)
            {
                CallSiteCache51.SecondMemberSite = 
                    CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(117171), typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));
            }
            secondConvert(secondConvertSite, CallSiteCache51.SecondMemberSite.Target(CallSiteCache51.SecondMemberSite, StateHolder.Keys.Input));
            // These defaults are what reach Report whenever any later check fails. matches stays 0
            // and positionText stays empty, so the reported string then holds only digits taken
            // from matches.
            int matches = 0;
            string positionText = "";
            double[] values = null;
            // The IsTrue site turns the object produced by a dynamic operator into a bool for the
            // if statement. The same pairing of an operator site with an IsTrue site is repeated
            // for each condition below.
            if (CallSiteCache51.IsTrueSite == null)
            {
                CallSiteCache51.IsTrueSite = 
                    CallSite<Func<CallSite, object, bool>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.UnaryOperation(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.IsTrue, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));
            }
            Func<CallSite, object, bool> isTrue = CallSiteCache51.IsTrueSite.Target;
            CallSite<Func<CallSite, object, bool>> isTrueSite = CallSiteCache51.IsTrueSite;
            if (CallSiteCache51.NotEqualNullSite == null)
            {
                CallSiteCache51.NotEqualNullSite = 
                    CallSite<Func<CallSite, object, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.BinaryOperation(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.NotEqual, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.Constant, null) }));
            }
            // The inequality with null is bound at run time against the actual type of Input, so
            // any != operator that type defines is the one applied. Only when this yields true are
            // the item checks run and Report called.
            if (isTrue(isTrueSite, CallSiteCache51.NotEqualNullSite.Target(CallSiteCache51.NotEqualNullSite, StateHolder.Keys.Input, null)))
            {
                // The member read below is stored in ItemValue on the record taken from
                // StateHolder.Keys. Every later lookup reads it back through
                // StateHolder.Keys.ItemValue rather than through this local.
                Record record = StateHolder.Keys;
                if (CallSiteCache51.ItemsMemberSite == null)
                {
                    CallSiteCache51.ItemsMemberSite = 
                        CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(279143), typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));
                }
                record.ItemValue = CallSiteCache51.ItemsMemberSite.Target(CallSiteCache51.ItemsMemberSite, StateHolder.Keys.Input);
                if (CallSiteCache51.CountIsTrueSite == null)
                {
                    CallSiteCache51.CountIsTrueSite = 
                        CallSite<Func<CallSite, object, bool>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.UnaryOperation(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.IsTrue, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));
                }
                Func<CallSite, object, bool> countIsTrue = CallSiteCache51.CountIsTrueSite.Target;
                CallSite<Func<CallSite, object, bool>> countIsTrueSite = CallSiteCache51.CountIsTrueSite;
                // This site's second parameter is typed int and flagged as a compile-time-typed
                // constant. The binder therefore treats the 1 passed below as an int literal when
                // it binds the equality.
                if (CallSiteCache51.EqualIntSite == null)
                {
                    CallSiteCache51.EqualIntSite = 
                        CallSite<Func<CallSite, object, int, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.BinaryOperation(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.Equal, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType | Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.Constant, null) }));
                }
                Func<CallSite, object, int, object> equalInt = CallSiteCache51.EqualIntSite.Target;
                CallSite<Func<CallSite, object, int, object>> equalIntSite = CallSiteCache51.EqualIntSite;
                if (CallSiteCache51.CountMemberSite == null)
                {
                    CallSiteCache51.CountMemberSite = 
                        CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(93794), typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));
                }
                Func<CallSite, object, object> countMember = CallSiteCache51.CountMemberSite.Target;
                CallSite<Func<CallSite, object, object>> countMemberSite = CallSiteCache51.CountMemberSite;
                if (CallSiteCache51.ItemMemberSite == null)
                {
                    CallSiteCache51.ItemMemberSite = 
                        CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));
                }
                // Reads the ItemMemberSite member of ItemValue, then the CountMemberSite member of
                // that result, and compares it with 1. Any other value, including 0, skips every
                // inner check, but Report is still called with matches 0.
                if (countIsTrue(countIsTrueSite, equalInt(equalIntSite, countMember(countMemberSite, CallSiteCache51.ItemMemberSite.Target(CallSiteCache51.ItemMemberSite, StateHolder.Keys.ItemValue)), 1)))
                {
                    if (CallSiteCache51.FirstMatchIsTrueSite == null)
                    {
                        CallSiteCache51.FirstMatchIsTrueSite = CallSite<Func<CallSite, object, bool>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.UnaryOperation(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.IsTrue, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));
                    }
                    Func<CallSite, object, bool> firstMatchIsTrue = CallSiteCache51.FirstMatchIsTrueSite.Target;
                    CallSite<Func<CallSite, object, bool>> firstMatchIsTrueSite = CallSiteCache51.FirstMatchIsTrueSite;
                    // The comparison site takes its right operand as a compile-time string. If the
                    // left side resolves to a string at run time, the match is C# string equality,
                    // which is ordinal and case-sensitive.
                    if (CallSiteCache51.FirstEqualStringSite == null)
                    {
                        CallSiteCache51.FirstEqualStringSite = CallSite<Func<CallSite, object, string, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.BinaryOperation(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.Equal, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                    }
                    Func<CallSite, object, string, object> firstEqualString = CallSiteCache51.FirstEqualStringSite.Target;
                    CallSite<Func<CallSite, object, string, object>> firstEqualStringSite = CallSiteCache51.FirstEqualStringSite;
                    // InvokeMember is given only the receiver, so the member named by
                    // StringTable.Decode is called with no arguments.
                    if (CallSiteCache51.FirstInvokeSite == null)
                    {
                        CallSiteCache51.FirstInvokeSite = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.InvokeMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(192349), null, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));
                    }
                    Func<CallSite, object, object> firstInvoke = CallSiteCache51.FirstInvokeSite.Target;
                    CallSite<Func<CallSite, object, object>> firstInvokeSite = CallSiteCache51.FirstInvokeSite;
                    if (CallSiteCache51.FirstNameMemberSite == null)
                    {
                        CallSiteCache51.FirstNameMemberSite = 
                            CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(279795), typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));
                    }
                    Func<CallSite, object, object> firstNameMember = CallSiteCache51.FirstNameMemberSite.Target;
                    CallSite<Func<CallSite, object, object>> firstNameMemberSite = CallSiteCache51.FirstNameMemberSite;
                    // This site calls a member by its decoded name with one argument, the
                    // receiver's item value plus 0 as passed below. The same name is used again by
                    // the second, third and fourth sites of this kind.
                    if (CallSiteCache51.FirstIndexSite == null)
                    {
                        CallSiteCache51.FirstIndexSite = CallSite<Func<CallSite, object, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.InvokeMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                    }
                    Func<CallSite, object, object, object> firstIndex = CallSiteCache51.FirstIndexSite.Target;
                    CallSite<Func<CallSite, object, object, object>> firstIndexSite = CallSiteCache51.FirstIndexSite;
                    if (CallSiteCache51.FirstItemMemberSite == null)
                    {
                        CallSiteCache51.FirstItemMemberSite = 
                            CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));
                    }
                    // Reads from the inside out: take the item member of ItemValue, call the
                    // decoded method with argument 0, read a name member of the result, call a
                    // parameterless method on that, and compare the outcome with a decoded
                    // literal. The literal is lowercased with ToLower, which uses the current
                    // culture, so the left side must equal that lowercased text exactly.
                    if (firstMatchIsTrue(firstMatchIsTrueSite, firstEqualString(firstEqualStringSite, firstInvoke(firstInvokeSite, firstNameMember(firstNameMemberSite, firstIndex(firstIndexSite, CallSiteCache51.FirstItemMemberSite.Target(CallSiteCache51.FirstItemMemberSite, StateHolder.Keys.ItemValue), 0))), StringTable.Decode(279816).ToLower())))
                    {
                        // The second text check has the same shape as the first. It differs only
                        // in the name member it reads and in the literal it compares against. Both
                        // checks must pass before the numeric values are read.
                        if (CallSiteCache51.SecondMatchIsTrueSite == null)
                        {
                            CallSiteCache51.SecondMatchIsTrueSite = CallSite<Func<CallSite, object, bool>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.UnaryOperation(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.IsTrue, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));
                        }
                        Func<CallSite, object, bool> secondMatchIsTrue = CallSiteCache51.SecondMatchIsTrueSite.Target;
                        CallSite<Func<CallSite, object, bool>> secondMatchIsTrueSite = CallSiteCache51.SecondMatchIsTrueSite;
                        if (CallSiteCache51.SecondEqualStringSite == null)
                        {
                            CallSiteCache51.SecondEqualStringSite = CallSite<Func<CallSite, object, string, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.BinaryOperation(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.Equal, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                        }
                        Func<CallSite, object, string, object> secondEqualString = CallSiteCache51.SecondEqualStringSite.Target;
                        CallSite<Func<CallSite, object, string, object>> secondEqualStringSite = CallSiteCache51.SecondEqualStringSite;
                        if (CallSiteCache51.SecondInvokeSite == null)
                        {
                            CallSiteCache51.SecondInvokeSite = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.InvokeMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(192349), null, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));
                        }
                        Func<CallSite, object, object> secondInvoke = CallSiteCache51.SecondInvokeSite.Target;
                        CallSite<Func<CallSite, object, object>> secondInvokeSite = CallSiteCache51.SecondInvokeSite;
                        if (CallSiteCache51.SecondNameMemberSite == null)
                        {
                            CallSiteCache51.SecondNameMemberSite = 
                                CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(279839), typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));
                        }
                        Func<CallSite, object, object> secondNameMember = CallSiteCache51.SecondNameMemberSite.Target;
                        CallSite<Func<CallSite, object, object>> secondNameMemberSite = CallSiteCache51.SecondNameMemberSite;
                        if (CallSiteCache51.SecondIndexSite == null)
                        {
                            CallSiteCache51.SecondIndexSite = CallSite<Func<CallSite, object, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.InvokeMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                        }
                        Func<CallSite, object, object, object> secondIndex = CallSiteCache51.SecondIndexSite.Target;
                        CallSite<Func<CallSite, object, object, object>> secondIndexSite = CallSiteCache51.SecondIndexSite;
                        if (CallSiteCache51.SecondItemMemberSite == null)
                        {
                            CallSiteCache51.SecondItemMemberSite = 
                                CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));
                        }
                        if (secondMatchIsTrue(secondMatchIsTrueSite, secondEqualString(secondEqualStringSite, secondInvoke(secondInvokeSite, secondNameMember(secondNameMemberSite, secondIndex(secondIndexSite, CallSiteCache51.SecondItemMemberSite.Target(CallSiteCache51.SecondItemMemberSite, StateHolder.Keys.ItemValue), 0))), StringTable.Decode(33055).ToLower())))
                        {
                            // ConvertExplicit gives this conversion the meaning of an explicit
                            // cast to double[]. If the value cannot be converted, the runtime
                            // binder throws, and the method gives no return value for that call.
                            if (CallSiteCache51.DoubleArraySite == null)
                            {
                                CallSiteCache51.DoubleArraySite = CallSite<Func<CallSite, object, double[]>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.Convert(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.ConvertExplicit, typeof(double[]), typeof(SequenceChecker)));
                            }
                            Func<CallSite, object, double[]> toDoubleArray = CallSiteCache51.DoubleArraySite.Target;
                            CallSite<Func<CallSite, object, double[]>> toDoubleArraySite = CallSiteCache51.DoubleArraySite;
                            if (CallSiteCache51.ValuesMemberSite == null)
                            {
                                CallSiteCache51.ValuesMemberSite = 
                                    CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(284032), typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));
                            }
                            Func<CallSite, object, object> valuesMember = CallSiteCache51.ValuesMemberSite.Target;
                            CallSite<Func<CallSite, object, object>> valuesMemberSite = CallSiteCache51.ValuesMemberSite;
                            if (CallSiteCache51.ThirdIndexSite == null)
                            {
                                CallSiteCache51.ThirdIndexSite = CallSite<Func<CallSite, object, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.InvokeMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                            }
                            Func<CallSite, object, object, object> thirdIndex = CallSiteCache51.ThirdIndexSite.Target;
                            CallSite<Func<CallSite, object, object, object>> thirdIndexSite = CallSiteCache51.ThirdIndexSite;
                            if (CallSiteCache51.ThirdItemMemberSite == null)
                            {
                                CallSiteCache51.ThirdItemMemberSite = 
                                    CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));
                            }
                            // Reads the values member from the result of the decoded call with
                            // argument 0 and converts it to double[]. The two comparisons that
                            // follow index positions 0 and 1, so the array must hold at least two
                            // elements or the indexing throws.
                            values = toDoubleArray(toDoubleArraySite, valuesMember(valuesMemberSite, thirdIndex(thirdIndexSite, CallSiteCache51.ThirdItemMemberSite.Target(CallSiteCache51.ThirdItemMemberSite, StateHolder.Keys.ItemValue), 0)));
                            // Accepts values[0] only in the open interval from 149.8 to 150.2. For
                            // example, 150.19 passes (difference 0.19), while 150.2 fails because
                            // the test is a strict less-than.
                            if (Math.Abs(values[0] - 150) < 0.2)
                            {
                                // Accepts values[1] only in the open interval from 499.8 to 500.2,
                                // with the same strict bound as the previous check.
                                if (Math.Abs(values[1] - 500) < 0.2)
                                {
                                    // The cast to int truncates toward zero, so positionText can
                                    // be either 149 or 150. For example, 149.85 gives "149" and
                                    // 150.15 gives "150". It is set as soon as both range checks
                                    // pass, even if the final check below fails.
                                    positionText = ((int)values[0]).ToString();
                                    if (CallSiteCache51.FourthIndexSite == null)
                                    {
                                        CallSiteCache51.FourthIndexSite = CallSite<Func<CallSite, object, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.InvokeMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                                    }
                                    Func<CallSite, object, object, object> fourthIndex = CallSiteCache51.FourthIndexSite.Target;
                                    CallSite<Func<CallSite, object, object, object>> fourthIndexSite = CallSiteCache51.FourthIndexSite;
                                    if (CallSiteCache51.FourthItemMemberSite == null)
                                    {
                                        CallSiteCache51.FourthItemMemberSite = 
                                            CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));
                                    }
                                    if (Math.Abs(DynamicCallSites.ToDouble(fourthIndex(fourthIndexSite, CallSiteCache51.FourthItemMemberSite.Target(CallSiteCache51.FourthItemMemberSite, StateHolder.Keys.ItemValue), 0)) - 290006896.469722) < 0.2)
                                    {
                                        // This increment is the only place matches changes, and it
                                        // runs at most once per call. matches therefore reaches
                                        // Report as either 0 or 1.
                                        matches++;
                                    }
                                }
                            }
                        }
                    }
                }
                // Report is called for every non-null input, whatever the checks found. The string
                // is built from 3×matches, then positionText, five copies of matches,
                // positionText, two copies, positionText, and seven copies. With matches 1 and
                // positionText "150" it is "315011111150111501111111". With both at their defaults
                // it is fifteen zeros. The ToString calls on positionText and on the result of
                // Concat return the same text.
                if (ResultReporter.Report(questionId, matches, string.Concat(new string[] { (matches + matches + matches).ToString(), positionText, matches.ToString(), matches.ToString(), matches.ToString(), matches.ToString(), matches.ToString(), positionText.ToString(), matches.ToString(), matches.ToString(), positionText, matches.ToString(), matches.ToString(), matches.ToString(), matches.ToString(), matches.ToString(), matches.ToString(), matches.ToString() }).ToString()))
                {
                    // Success is returned only when Report answers true. Everything the checks
                    // found is carried to Report, so this return value reflects Report's decision
                    // and not the matches count itself.
                    return 1;
                }
            }
            // Reached either when the dynamic inequality rules out Input or when Report returns
            // false. Callers get 0 in both cases and cannot tell them apart from the return value.
            return 0;
        }
    }
}
