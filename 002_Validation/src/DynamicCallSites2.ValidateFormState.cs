/*
 * Opens a form by name through the Access application object held in
 * DynamicCallSites3.Application2, then uses late-bound calls to check that object against a chain
 * of expected states, and reports a 0 or 1 outcome for a question. Six nested conditions each read
 * a member path from the application and compare the result with a constant, and each one runs
 * only if the one before it held. When all six hold, a loop walks an indexed collection and sums
 * weights for three expected item names, and the sum must reach 26 before
 * DynamicCallSites.CheckControl is called. Every dynamic call site lives in a static field of
 * ValidateFormStateSites and is created the first time its level is reached. ResultReporter.Report
 * receives the outcome whenever the application object is present, and its result decides the
 * return value.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    partial class DynamicCallSites2
    {
        /// <summary>
        /// Returns 1 only when the application object is set and ResultReporter.Report returns
        /// true, and 0 otherwise; questionId is used only in that report call. Exceptions from the
        /// OpenForm calls, the six conditions or the loop test reach the caller, because only the
        /// body of each loop pass is wrapped in a try.
        /// </summary>
        public static int ValidateFormState(int questionId)
        {

            {
                // itemIndex is the item index in the loop, outcome is what is passed to the recorder (0
                // or 1), and k is the bit sum of the matched control names.
                int itemIndex = 0;
                // outcome changes in one place, after the loop, and that place is reached at most
                // once per call, so it ends as 0 or 1.
                int outcome = 0;
                // k is reused after all the checks to carry outcome into the report text, so a
                // name sum that failed the 26 test does not reach the reporter.
                int k = 0;

                // With no application object the method returns 0 straight away and never calls
                // the reporter. Otherwise the form named by decoded string 203364 is opened twice,
                // first in design view and then in normal view, both in property-settings data
                // mode in a normal window. The checks below run after the normal-view request.
                // That same decoded name is the value the first two conditions compare against.
                if ((object)global::Validation.DynamicCallSites3.Application2 != null)
                {

                    ((Microsoft.Office.Interop.Access._Application)global::Validation.DynamicCallSites3.Application2).DoCmd.OpenForm((object)StringTable.Decode(203364), Microsoft.Office.Interop.Access.AcFormView.acDesign, Type.Missing, Type.Missing, Microsoft.Office.Interop.Access.AcFormOpenDataMode.acFormPropertySettings, Microsoft.Office.Interop.Access.AcWindowMode.acWindowNormal, Type.Missing); ((Microsoft.Office.Interop.Access._Application)global::Validation.DynamicCallSites3.Application2).DoCmd.OpenForm((object)StringTable.Decode(203364), Microsoft.Office.Interop.Access.AcFormView.acNormal, Type.Missing, Type.Missing, Microsoft.Office.Interop.Access.AcFormOpenDataMode.acFormPropertySettings, Microsoft.Office.Interop.Access.AcWindowMode.acWindowNormal, Type.Missing);

                    // Each dynamic call site is built only the first time it is reached and is
                    // then kept in a static field of ValidateFormStateSites. Later calls reuse it, so the
                    // binding cost is paid once per process.
                    if (ValidateFormStateSites.IsTrueSite1 == null)
                    {
                        // IsTrue binding turns the object produced by the dynamic equality into
                        // the bool the if statement needs, as C# does for any dynamic condition.
                        ValidateFormStateSites.IsTrueSite1 = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                    }
                    if (ValidateFormStateSites.EqualSite1 == null)
                    {
                        // The right operand is bound with UseCompileTimeType and Constant, so it
                        // is treated as a string constant. That is why the delegate fixes its
                        // second parameter as string, while EqualSite3 and EqualSite4 use bool and
                        // EqualSite5 and EqualSite6 use int.
                        ValidateFormStateSites.EqualSite1 = CallSite<Func<CallSite, object, string, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                    }
                    if (ValidateFormStateSites.InvokeSite1 == null)
                    {
                        // InvokeMember calls the member named by decoded string 182977 with no
                        // arguments. The single CSharpArgumentInfo describes the receiver, and the
                        // null type-argument list means no generic arguments are supplied.
                        ValidateFormStateSites.InvokeSite1 = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(182977), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                    }
                    if (ValidateFormStateSites.MemberSite1A == null)
                    {
                        // The GetMember sites run in the reverse of their creation order.
                        // MemberSite1C reads from Application2 first, MemberSite1B reads from that
                        // result, MemberSite1A reads from the next one, and InvokeSite1 then runs
                        // on the last value.
                        ValidateFormStateSites.MemberSite1A = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(134116), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                    }
                    if (ValidateFormStateSites.MemberSite1B == null)
                    {
                        ValidateFormStateSites.MemberSite1B = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(202785), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                    }
                    if (ValidateFormStateSites.MemberSite1C == null)
                    {
                        ValidateFormStateSites.MemberSite1C = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(184035), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                    }

                    // Condition one: the path 184035, 202785, 134116 from Application2, followed
                    // by the invoked member, must equal the decoded form name. If this or any
                    // deeper condition is false, control skips straight to the report with outcome
                    // still 0, so the reporter is still called, with k = 0.
                    if (ValidateFormStateSites.IsTrueSite1.Target(ValidateFormStateSites.IsTrueSite1, ValidateFormStateSites.EqualSite1.Target(ValidateFormStateSites.EqualSite1, ValidateFormStateSites.InvokeSite1.Target(ValidateFormStateSites.InvokeSite1, ValidateFormStateSites.MemberSite1A.Target(ValidateFormStateSites.MemberSite1A, ValidateFormStateSites.MemberSite1B.Target(ValidateFormStateSites.MemberSite1B, ValidateFormStateSites.MemberSite1C.Target(ValidateFormStateSites.MemberSite1C, (object)global::Validation.DynamicCallSites3.Application2)))), StringTable.Decode(203364))) == true)
                    {

                        // Sites for level two onward are created only after level one has passed,
                        // so on a run where an early check fails, the deeper fields stay null.
                        // Each level has its own fields even where the binder is identical, as
                        // with IsTrueSite1 and IsTrueSite2.
                        if (ValidateFormStateSites.IsTrueSite2 == null)
                        {
                            ValidateFormStateSites.IsTrueSite2 = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }
                        if (ValidateFormStateSites.EqualSite2 == null)
                        {
                            // EqualSite2 is built exactly like EqualSite1, with a string constant
                            // on the right, but it is a separate site and caches its own binding
                            // rules.
                            ValidateFormStateSites.EqualSite2 = CallSite<Func<CallSite, object, string, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                        }
                        if (ValidateFormStateSites.InvokeSite2 == null)
                        {
                            // InvokeSite2 calls the same decoded member, 182977, as InvokeSite1,
                            // but applies it at the end of the level-two path.
                            ValidateFormStateSites.InvokeSite2 = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(182977), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }
                        if (ValidateFormStateSites.MemberSite2A == null)
                        {
                            // Level two's path matches level one's except at this third step,
                            // where decoded member 192041 replaces 134116. The first two steps,
                            // 184035 and then 202785, begin every member path in this method.
                            ValidateFormStateSites.MemberSite2A = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(192041), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }
                        if (ValidateFormStateSites.MemberSite2B == null)
                        {
                            ValidateFormStateSites.MemberSite2B = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(202785), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }
                        if (ValidateFormStateSites.MemberSite2C == null)
                        {
                            ValidateFormStateSites.MemberSite2C = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(184035), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        // Condition two compares the invoked result with the same decoded name as
                        // condition one, so both member paths must yield the name the form was
                        // opened with.
                        if (ValidateFormStateSites.IsTrueSite2.Target(ValidateFormStateSites.IsTrueSite2, ValidateFormStateSites.EqualSite2.Target(ValidateFormStateSites.EqualSite2, ValidateFormStateSites.InvokeSite2.Target(ValidateFormStateSites.InvokeSite2, ValidateFormStateSites.MemberSite2A.Target(ValidateFormStateSites.MemberSite2A, ValidateFormStateSites.MemberSite2B.Target(ValidateFormStateSites.MemberSite2B, ValidateFormStateSites.MemberSite2C.Target(ValidateFormStateSites.MemberSite2C, (object)global::Validation.DynamicCallSites3.Application2)))), StringTable.Decode(203364))) == true)
                        {

                            if (ValidateFormStateSites.IsTrueSite3 == null)
                            {
                                ValidateFormStateSites.IsTrueSite3 = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                            }
                            if (ValidateFormStateSites.EqualSite3 == null)
                            {
                                // From level three on, the expected value is the bool constant
                                // false or true, so the delegate's right-hand parameter is bool.
                                ValidateFormStateSites.EqualSite3 = CallSite<Func<CallSite, object, bool, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                            }
                            if (ValidateFormStateSites.MemberSite3A == null)
                            {
                                // Level three reads one member, decoded 203379, after the two
                                // shared steps. There is no invoke here; the member's value itself
                                // is compared.
                                ValidateFormStateSites.MemberSite3A = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(203379), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                            }
                            if (ValidateFormStateSites.MemberSite3B == null)
                            {
                                ValidateFormStateSites.MemberSite3B = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(202785), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                            }
                            if (ValidateFormStateSites.MemberSite3C == null)
                            {
                                ValidateFormStateSites.MemberSite3C = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(184035), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                            }

                            // Condition three passes only when that value equals false. Because of
                            // the nesting, it is tested only after both name comparisons have
                            // matched.
                            if (ValidateFormStateSites.IsTrueSite3.Target(ValidateFormStateSites.IsTrueSite3, ValidateFormStateSites.EqualSite3.Target(ValidateFormStateSites.EqualSite3, ValidateFormStateSites.MemberSite3A.Target(ValidateFormStateSites.MemberSite3A, ValidateFormStateSites.MemberSite3B.Target(ValidateFormStateSites.MemberSite3B, ValidateFormStateSites.MemberSite3C.Target(ValidateFormStateSites.MemberSite3C, (object)global::Validation.DynamicCallSites3.Application2))), false)) == true)
                            {

                                if (ValidateFormStateSites.IsTrueSite4 == null)
                                {
                                    ValidateFormStateSites.IsTrueSite4 = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                }
                                if (ValidateFormStateSites.EqualSite4 == null)
                                {
                                    ValidateFormStateSites.EqualSite4 = CallSite<Func<CallSite, object, bool, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                                }
                                if (ValidateFormStateSites.MemberSite4A == null)
                                {
                                    // Level four reads the member decoded 203406 after the two
                                    // shared steps.
                                    ValidateFormStateSites.MemberSite4A = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(203406), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                }
                                if (ValidateFormStateSites.MemberSite4B == null)
                                {
                                    ValidateFormStateSites.MemberSite4B = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(202785), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                }
                                if (ValidateFormStateSites.MemberSite4C == null)
                                {
                                    ValidateFormStateSites.MemberSite4C = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(184035), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                }

                                // Condition four requires that member to equal true, using a
                                // bool-typed equality site like level three's.
                                if (ValidateFormStateSites.IsTrueSite4.Target(ValidateFormStateSites.IsTrueSite4, ValidateFormStateSites.EqualSite4.Target(ValidateFormStateSites.EqualSite4, ValidateFormStateSites.MemberSite4A.Target(ValidateFormStateSites.MemberSite4A, ValidateFormStateSites.MemberSite4B.Target(ValidateFormStateSites.MemberSite4B, ValidateFormStateSites.MemberSite4C.Target(ValidateFormStateSites.MemberSite4C, (object)global::Validation.DynamicCallSites3.Application2))), true)) == true)
                                {

                                    if (ValidateFormStateSites.IsTrueSite5 == null)
                                    {
                                        ValidateFormStateSites.IsTrueSite5 = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                    }
                                    if (ValidateFormStateSites.EqualSite5 == null)
                                    {
                                        // Levels five and six compare against integer constants,
                                        // so their equality sites take an int right operand.
                                        ValidateFormStateSites.EqualSite5 = CallSite<Func<CallSite, object, int, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                                    }
                                    if (ValidateFormStateSites.MemberSite5A == null)
                                    {
                                        // Level five reads the member decoded 196133 after the two
                                        // shared steps.
                                        ValidateFormStateSites.MemberSite5A = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(196133), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                    }
                                    if (ValidateFormStateSites.MemberSite5B == null)
                                    {
                                        ValidateFormStateSites.MemberSite5B = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(202785), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                    }
                                    if (ValidateFormStateSites.MemberSite5C == null)
                                    {
                                        ValidateFormStateSites.MemberSite5C = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(184035), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                    }

                                    // Condition five requires that member to equal 4.
                                    if (ValidateFormStateSites.IsTrueSite5.Target(ValidateFormStateSites.IsTrueSite5, ValidateFormStateSites.EqualSite5.Target(ValidateFormStateSites.EqualSite5, ValidateFormStateSites.MemberSite5A.Target(ValidateFormStateSites.MemberSite5A, ValidateFormStateSites.MemberSite5B.Target(ValidateFormStateSites.MemberSite5B, ValidateFormStateSites.MemberSite5C.Target(ValidateFormStateSites.MemberSite5C, (object)global::Validation.DynamicCallSites3.Application2))), 4)) == true)
                                    {

                                        if (ValidateFormStateSites.IsTrueSite6 == null)
                                        {
                                            ValidateFormStateSites.IsTrueSite6 = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                        }
                                        if (ValidateFormStateSites.EqualSite6 == null)
                                        {
                                            ValidateFormStateSites.EqualSite6 = CallSite<Func<CallSite, object, int, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                                        }
                                        if (ValidateFormStateSites.MemberSite6A == null)
                                        {
                                            // Level six goes one step deeper than levels three to
                                            // five. After the two shared steps it reads decoded
                                            // 182892, and then 93794 from that result.
                                            ValidateFormStateSites.MemberSite6A = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(93794), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                        }
                                        if (ValidateFormStateSites.MemberSite6B == null)
                                        {
                                            ValidateFormStateSites.MemberSite6B = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(182892), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                        }
                                        if (ValidateFormStateSites.MemberSite6C == null)
                                        {
                                            ValidateFormStateSites.MemberSite6C = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(202785), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                        }
                                        if (ValidateFormStateSites.MemberSite6D == null)
                                        {
                                            ValidateFormStateSites.MemberSite6D = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(184035), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                        }

                                        // Condition six requires that deeper value to equal 6. The
                                        // loop bound below reads this same path, so the loop is
                                        // entered only after that value has been seen to equal 6.
                                        if (ValidateFormStateSites.IsTrueSite6.Target(ValidateFormStateSites.IsTrueSite6, ValidateFormStateSites.EqualSite6.Target(ValidateFormStateSites.EqualSite6, ValidateFormStateSites.MemberSite6A.Target(ValidateFormStateSites.MemberSite6A, ValidateFormStateSites.MemberSite6B.Target(ValidateFormStateSites.MemberSite6B, ValidateFormStateSites.MemberSite6C.Target(ValidateFormStateSites.MemberSite6C, ValidateFormStateSites.MemberSite6D.Target(ValidateFormStateSites.MemberSite6D, (object)global::Validation.DynamicCallSites3.Application2)))), 6)) == true)
                                        {

                                            if (ValidateFormStateSites.LoopTestSite == null)
                                            {
                                                // The loop test has its own IsTrue site, separate
                                                // from the six condition sites. It and the sites
                                                // below are evaluated on every pass, so the count is
                                                // read again each time.
                                                ValidateFormStateSites.LoopTestSite = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                            }
                                            if (ValidateFormStateSites.LessOrEqualSite == null)
                                            {
                                                // The left operand is the int itemIndex, bound with
                                                // its compile-time type. The right operand is the
                                                // dynamic count minus one, so the comparison is
                                                // resolved at run time from the count's actual type.
                                                ValidateFormStateSites.LessOrEqualSite = CallSite<Func<CallSite, int, object, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.LessThanOrEqual, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                            }
                                            if (ValidateFormStateSites.SubtractSite == null)
                                            {
                                                // Subtracts the int constant 1 from the count that
                                                // LoopMemberSiteA to LoopMemberSiteD read.
                                                ValidateFormStateSites.SubtractSite = CallSite<Func<CallSite, object, int, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Subtract, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                                            }
                                            if (ValidateFormStateSites.LoopMemberSiteA == null)
                                            {
                                                // LoopMemberSiteA to LoopMemberSiteD repeat the
                                                // level-six path 184035, 202785, 182892, 93794,
                                                // using sites of their own.
                                                ValidateFormStateSites.LoopMemberSiteA = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(93794), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                            }
                                            if (ValidateFormStateSites.LoopMemberSiteB == null)
                                            {
                                                ValidateFormStateSites.LoopMemberSiteB = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(182892), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                            }
                                            if (ValidateFormStateSites.LoopMemberSiteC == null)
                                            {
                                                ValidateFormStateSites.LoopMemberSiteC = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(202785), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                            }
                                            if (ValidateFormStateSites.LoopMemberSiteD == null)
                                            {
                                                ValidateFormStateSites.LoopMemberSiteD = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(184035), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                            }

                                            {
                                                // k is set to zero before summing, so the total
                                                // holds only weights found in this pass over the
                                                // items.
                                                k = 0;
                                                // The loop runs itemIndex from 0 to count - 1 inclusive,
                                                // because it tests itemIndex <= count - 1. With 6 items, itemIndex
                                                // takes the values 0 to 5. An empty collection gives
                                                // -1, so the body never runs.
                                                for (itemIndex = 0; ValidateFormStateSites.LoopTestSite.Target(ValidateFormStateSites.LoopTestSite, ValidateFormStateSites.LessOrEqualSite.Target(ValidateFormStateSites.LessOrEqualSite, itemIndex, ValidateFormStateSites.SubtractSite.Target(ValidateFormStateSites.SubtractSite, ValidateFormStateSites.LoopMemberSiteA.Target(ValidateFormStateSites.LoopMemberSiteA, ValidateFormStateSites.LoopMemberSiteB.Target(ValidateFormStateSites.LoopMemberSiteB, ValidateFormStateSites.LoopMemberSiteC.Target(ValidateFormStateSites.LoopMemberSiteC, ValidateFormStateSites.LoopMemberSiteD.Target(ValidateFormStateSites.LoopMemberSiteD, (object)global::Validation.DynamicCallSites3.Application2)))), 1))); itemIndex = itemIndex + 1)
                                                {
                                                    {
                                                        // Any exception from reading an item, from calling
                                                        // ToString on a null name, or from the comparisons
                                                        // is swallowed. That item then adds nothing and the
                                                        // loop moves on to the next index.
                                                        try
                                                        {
                                                            if (ValidateFormStateSites.ItemMemberSiteA == null)
                                                            {
                                                                // ItemMemberSiteA reads the member decoded 134116
                                                                // from the selected item; it is the same member name
                                                                // level one read from the application path.
                                                                ValidateFormStateSites.ItemMemberSiteA = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(134116), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                                            }
                                                            if (ValidateFormStateSites.ItemIndexSite == null)
                                                            {
                                                                // GetIndex applies the collection's indexer to
                                                                // itemIndex, boxed to object to fit the delegate, so
                                                                // the first item read is the one at index 0.
                                                                ValidateFormStateSites.ItemIndexSite = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                                                            }
                                                            if (ValidateFormStateSites.ItemMemberSiteB == null)
                                                            {
                                                                // ResultIndexed marks that the result of this member
                                                                // read is indexed by the next site, GetIndex, so the
                                                                // binder can treat the two as one indexed access.
                                                                ValidateFormStateSites.ItemMemberSiteB = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(182892), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                                            }
                                                            if (ValidateFormStateSites.ItemMemberSiteC == null)
                                                            {
                                                                // The item path is the two shared steps, then 182892
                                                                // with its result indexed by itemIndex, and finally
                                                                // member 134116 of that item.
                                                                ValidateFormStateSites.ItemMemberSiteC = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(202785), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                                            }
                                                            if (ValidateFormStateSites.ItemMemberSiteD == null)
                                                            {
                                                                ValidateFormStateSites.ItemMemberSiteD = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(184035), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                                            }

                                                            // The item's name is read at index itemIndex and turned into
                                                            // a string for the name comparisons.
                                                            string itemName = ValidateFormStateSites.ItemMemberSiteA.Target(ValidateFormStateSites.ItemMemberSiteA, ValidateFormStateSites.ItemIndexSite.Target(ValidateFormStateSites.ItemIndexSite, ValidateFormStateSites.ItemMemberSiteB.Target(ValidateFormStateSites.ItemMemberSiteB, ValidateFormStateSites.ItemMemberSiteC.Target(ValidateFormStateSites.ItemMemberSiteC, ValidateFormStateSites.ItemMemberSiteD.Target(ValidateFormStateSites.ItemMemberSiteD, (object)global::Validation.DynamicCallSites3.Application2))), (object)itemIndex)).ToString();

                                                            // Each expected name adds a distinct power of two:
                                                            // 2, 8 and 16. The third argument is passed as 1 to
                                                            // StrComp on every comparison.
                                                            if (MaintenanceRunner.StrComp(itemName, StringTable.Decode(73248), 1) == 0)
                                                            {
                                                                // A match on the first name adds 2. Nothing limits a
                                                                // name to one match, so a name found on two items
                                                                // adds its weight twice.
                                                                k = k + 2;
                                                            }

                                                            if (MaintenanceRunner.StrComp(itemName, StringTable.Decode(156612), 1) == 0)
                                                            {
                                                                // A match on the second name adds 8, whatever
                                                                // happened in the first comparison.
                                                                k = k + 8;
                                                            }

                                                            if (MaintenanceRunner.StrComp(itemName, StringTable.Decode(70813), 1) == 0)
                                                            {
                                                                // A match on the third name adds 16. With one match
                                                                // of each name, k = 2 + 8 + 16 = 26.
                                                                k = k + 16;
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                }

                                                // 26 is the sum when each of the three names matched
                                                // exactly once. One name matched twice alongside the
                                                // other two gives 28, 34 or 42, and a missing name
                                                // with no repeats gives 10, 18 or 24.
                                                if (k == 26)
                                                {
                                                    // k is cleared once the 26 test passes. On every
                                                    // path it is set to outcome before the report.
                                                    k = 0;

                                                    // CheckControl is called only after all six
                                                    // conditions and the name sum have passed. A false
                                                    // result leaves outcome at 0.
                                                    if (global::Validation.DynamicCallSites.CheckControl())
                                                    {
                                                        // This is the only place outcome rises, so an
                                                        // outcome of 1 means every check on this path
                                                        // passed.
                                                        outcome++;
                                                    }
                                                }

                                            }
                                        }
                                    }
                                }


                            }

                        }


                    }

                    // k is set to outcome, which is 0 or 1, and the text sent to the
                    // recorder is built from multiples of it. With k = 1 the pieces are 4, 10, 2,
                    // 10, 9, 1, 9, 1, giving "4102109191". With k = 0 every piece is "0", giving
                    // "00000000". Changing the multiples changes the text the recorder receives.
                    k = outcome; if (ResultReporter.Report(questionId, k, ((k + k + k + k).ToString() + (k + k + k + k + k + k + k + k + k + k).ToString() + (k + k).ToString() + (k + k + k + k + k + k + k + k + k + k).ToString() + (k + k + k + k + k + k + k + k + k).ToString() + k.ToString() + (k + k + k + k + k + k + k + k + k).ToString() + k.ToString()).Trim()) == true)
                    {
                        // 1 is returned only when the reporter returns true. The outcome itself, 0
                        // or 1, does not decide the return value.
                        return 1;
                    }
                }

                // Reached when the application object is null or when the reporter returns
                // anything other than true.
                return 0;

            }
        }
    }
}
