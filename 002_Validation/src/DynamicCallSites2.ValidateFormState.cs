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
        /// Grades one question. It returns 1 only when the result recorder accepts the outcome, and
        /// 0 otherwise, including when no application instance is attached. The checks are nested,
        /// so the first one that fails skips every later one, and the outcome stays 0.
        /// </summary>
        public static int ValidateFormState(int questionId)
        {

            {
                // d is the control index in the loop, e is the outcome passed to the recorder (0
                // or 1), and k is the bit sum of the matched control names.
                int d = 0;
                int e = 0;
                int k = 0;

                // With no application instance nothing is opened or reported, and the method falls
                // straight through to return 0.
                if ((object)global::Validation.DynamicCallSites3.Application2 != null)
                {

                    ((Microsoft.Office.Interop.Access._Application)global::Validation.DynamicCallSites3.Application2).DoCmd.OpenForm((object)StringTable.Decode(203364), Microsoft.Office.Interop.Access.AcFormView.acDesign, Type.Missing, Type.Missing, Microsoft.Office.Interop.Access.AcFormOpenDataMode.acFormPropertySettings, Microsoft.Office.Interop.Access.AcWindowMode.acWindowNormal, Type.Missing); ((Microsoft.Office.Interop.Access._Application)global::Validation.DynamicCallSites3.Application2).DoCmd.OpenForm((object)StringTable.Decode(203364), Microsoft.Office.Interop.Access.AcFormView.acNormal, Type.Missing, Type.Missing, Microsoft.Office.Interop.Access.AcFormOpenDataMode.acFormPropertySettings, Microsoft.Office.Interop.Access.AcWindowMode.acWindowNormal, Type.Missing);

                    // Each dynamic call site is built only the first time it is reached and is
                    // then kept in a static field of CallSiteCache7. Later calls reuse it, so the
                    // binding cost is paid once per process.
                    if (CallSiteCache7.IsTrueSite1 == null)
                    {
                        CallSiteCache7.IsTrueSite1 = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                    }
                    if (CallSiteCache7.EqualSite1 == null)
                    {
                        CallSiteCache7.EqualSite1 = CallSite<Func<CallSite, object, string, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                    }
                    if (CallSiteCache7.InvokeSite1 == null)
                    {
                        CallSiteCache7.InvokeSite1 = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(182977), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                    }
                    if (CallSiteCache7.MemberSite1A == null)
                    {
                        CallSiteCache7.MemberSite1A = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(134116), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                    }
                    if (CallSiteCache7.MemberSite1B == null)
                    {
                        CallSiteCache7.MemberSite1B = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(202785), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                    }
                    if (CallSiteCache7.MemberSite1C == null)
                    {
                        CallSiteCache7.MemberSite1C = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(184035), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                    }

                    // First check: a member reached through the application is invoked and
                    // compared by name with the form opened above. The IsTrue site turns the
                    // dynamic equality result into a bool.
                    if (CallSiteCache7.IsTrueSite1.Target(CallSiteCache7.IsTrueSite1, CallSiteCache7.EqualSite1.Target(CallSiteCache7.EqualSite1, CallSiteCache7.InvokeSite1.Target(CallSiteCache7.InvokeSite1, CallSiteCache7.MemberSite1A.Target(CallSiteCache7.MemberSite1A, CallSiteCache7.MemberSite1B.Target(CallSiteCache7.MemberSite1B, CallSiteCache7.MemberSite1C.Target(CallSiteCache7.MemberSite1C, (object)global::Validation.DynamicCallSites3.Application2)))), StringTable.Decode(203364))) == true)
                    {

                        if (CallSiteCache7.IsTrueSite2 == null)
                        {
                            CallSiteCache7.IsTrueSite2 = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }
                        if (CallSiteCache7.EqualSite2 == null)
                        {
                            CallSiteCache7.EqualSite2 = CallSite<Func<CallSite, object, string, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                        }
                        if (CallSiteCache7.InvokeSite2 == null)
                        {
                            CallSiteCache7.InvokeSite2 = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(182977), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }
                        if (CallSiteCache7.MemberSite2A == null)
                        {
                            CallSiteCache7.MemberSite2A = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(192041), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }
                        if (CallSiteCache7.MemberSite2B == null)
                        {
                            CallSiteCache7.MemberSite2B = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(202785), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }
                        if (CallSiteCache7.MemberSite2C == null)
                        {
                            CallSiteCache7.MemberSite2C = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(184035), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        // Second check: the same comparison against the form name, reached through
                        // a different member chain. Both checks must pass before any property is
                        // examined.
                        if (CallSiteCache7.IsTrueSite2.Target(CallSiteCache7.IsTrueSite2, CallSiteCache7.EqualSite2.Target(CallSiteCache7.EqualSite2, CallSiteCache7.InvokeSite2.Target(CallSiteCache7.InvokeSite2, CallSiteCache7.MemberSite2A.Target(CallSiteCache7.MemberSite2A, CallSiteCache7.MemberSite2B.Target(CallSiteCache7.MemberSite2B, CallSiteCache7.MemberSite2C.Target(CallSiteCache7.MemberSite2C, (object)global::Validation.DynamicCallSites3.Application2)))), StringTable.Decode(203364))) == true)
                        {

                            if (CallSiteCache7.IsTrueSite3 == null)
                            {
                                CallSiteCache7.IsTrueSite3 = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                            }
                            if (CallSiteCache7.EqualSite3 == null)
                            {
                                CallSiteCache7.EqualSite3 = CallSite<Func<CallSite, object, bool, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                            }
                            if (CallSiteCache7.MemberSite3A == null)
                            {
                                CallSiteCache7.MemberSite3A = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(203379), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                            }
                            if (CallSiteCache7.MemberSite3B == null)
                            {
                                CallSiteCache7.MemberSite3B = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(202785), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                            }
                            if (CallSiteCache7.MemberSite3C == null)
                            {
                                CallSiteCache7.MemberSite3C = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(184035), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                            }

                            // A form-level property must equal false. If the dynamic result is not
                            // a bool, the equality site decides the outcome at run time.
                            if (CallSiteCache7.IsTrueSite3.Target(CallSiteCache7.IsTrueSite3, CallSiteCache7.EqualSite3.Target(CallSiteCache7.EqualSite3, CallSiteCache7.MemberSite3A.Target(CallSiteCache7.MemberSite3A, CallSiteCache7.MemberSite3B.Target(CallSiteCache7.MemberSite3B, CallSiteCache7.MemberSite3C.Target(CallSiteCache7.MemberSite3C, (object)global::Validation.DynamicCallSites3.Application2))), false)) == true)
                            {

                                if (CallSiteCache7.IsTrueSite4 == null)
                                {
                                    CallSiteCache7.IsTrueSite4 = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                }
                                if (CallSiteCache7.EqualSite4 == null)
                                {
                                    CallSiteCache7.EqualSite4 = CallSite<Func<CallSite, object, bool, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                                }
                                if (CallSiteCache7.MemberSite4A == null)
                                {
                                    CallSiteCache7.MemberSite4A = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(203406), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                }
                                if (CallSiteCache7.MemberSite4B == null)
                                {
                                    CallSiteCache7.MemberSite4B = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(202785), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                }
                                if (CallSiteCache7.MemberSite4C == null)
                                {
                                    CallSiteCache7.MemberSite4C = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(184035), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                }

                                // A second form-level property must equal true.
                                if (CallSiteCache7.IsTrueSite4.Target(CallSiteCache7.IsTrueSite4, CallSiteCache7.EqualSite4.Target(CallSiteCache7.EqualSite4, CallSiteCache7.MemberSite4A.Target(CallSiteCache7.MemberSite4A, CallSiteCache7.MemberSite4B.Target(CallSiteCache7.MemberSite4B, CallSiteCache7.MemberSite4C.Target(CallSiteCache7.MemberSite4C, (object)global::Validation.DynamicCallSites3.Application2))), true)) == true)
                                {

                                    if (CallSiteCache7.IsTrueSite5 == null)
                                    {
                                        CallSiteCache7.IsTrueSite5 = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                    }
                                    if (CallSiteCache7.EqualSite5 == null)
                                    {
                                        CallSiteCache7.EqualSite5 = CallSite<Func<CallSite, object, int, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                                    }
                                    if (CallSiteCache7.MemberSite5A == null)
                                    {
                                        CallSiteCache7.MemberSite5A = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(196133), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                    }
                                    if (CallSiteCache7.MemberSite5B == null)
                                    {
                                        CallSiteCache7.MemberSite5B = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(202785), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                    }
                                    if (CallSiteCache7.MemberSite5C == null)
                                    {
                                        CallSiteCache7.MemberSite5C = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(184035), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                    }

                                    // A property must equal the integer 4.
                                    if (CallSiteCache7.IsTrueSite5.Target(CallSiteCache7.IsTrueSite5, CallSiteCache7.EqualSite5.Target(CallSiteCache7.EqualSite5, CallSiteCache7.MemberSite5A.Target(CallSiteCache7.MemberSite5A, CallSiteCache7.MemberSite5B.Target(CallSiteCache7.MemberSite5B, CallSiteCache7.MemberSite5C.Target(CallSiteCache7.MemberSite5C, (object)global::Validation.DynamicCallSites3.Application2))), 4)) == true)
                                    {

                                        if (CallSiteCache7.IsTrueSite6 == null)
                                        {
                                            CallSiteCache7.IsTrueSite6 = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                        }
                                        if (CallSiteCache7.EqualSite6 == null)
                                        {
                                            CallSiteCache7.EqualSite6 = CallSite<Func<CallSite, object, int, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                                        }
                                        if (CallSiteCache7.MemberSite6A == null)
                                        {
                                            CallSiteCache7.MemberSite6A = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(93794), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                        }
                                        if (CallSiteCache7.MemberSite6B == null)
                                        {
                                            CallSiteCache7.MemberSite6B = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(182892), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                        }
                                        if (CallSiteCache7.MemberSite6C == null)
                                        {
                                            CallSiteCache7.MemberSite6C = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(202785), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                        }
                                        if (CallSiteCache7.MemberSite6D == null)
                                        {
                                            CallSiteCache7.MemberSite6D = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(184035), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                        }

                                        // The form must hold exactly 6 items in the collection
                                        // that is counted here. The loop below walks that same
                                        // collection.
                                        if (CallSiteCache7.IsTrueSite6.Target(CallSiteCache7.IsTrueSite6, CallSiteCache7.EqualSite6.Target(CallSiteCache7.EqualSite6, CallSiteCache7.MemberSite6A.Target(CallSiteCache7.MemberSite6A, CallSiteCache7.MemberSite6B.Target(CallSiteCache7.MemberSite6B, CallSiteCache7.MemberSite6C.Target(CallSiteCache7.MemberSite6C, CallSiteCache7.MemberSite6D.Target(CallSiteCache7.MemberSite6D, (object)global::Validation.DynamicCallSites3.Application2)))), 6)) == true)
                                        {

                                            if (CallSiteCache7.LoopTestSite == null)
                                            {
                                                CallSiteCache7.LoopTestSite = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                            }
                                            if (CallSiteCache7.LessOrEqualSite == null)
                                            {
                                                CallSiteCache7.LessOrEqualSite = CallSite<Func<CallSite, int, object, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.LessThanOrEqual, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                            }
                                            if (CallSiteCache7.SubtractSite == null)
                                            {
                                                CallSiteCache7.SubtractSite = CallSite<Func<CallSite, object, int, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Subtract, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                                            }
                                            if (CallSiteCache7.LoopMemberSiteA == null)
                                            {
                                                CallSiteCache7.LoopMemberSiteA = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(93794), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                            }
                                            if (CallSiteCache7.LoopMemberSiteB == null)
                                            {
                                                CallSiteCache7.LoopMemberSiteB = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(182892), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                            }
                                            if (CallSiteCache7.LoopMemberSiteC == null)
                                            {
                                                CallSiteCache7.LoopMemberSiteC = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(202785), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                            }
                                            if (CallSiteCache7.LoopMemberSiteD == null)
                                            {
                                                CallSiteCache7.LoopMemberSiteD = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(184035), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                            }

                                            {
                                                // k is reset before counting so that only this
                                                // pass's matches are summed.
                                                k = 0;
                                                // The loop runs d from 0 to count - 1 inclusive,
                                                // because it tests d <= count - 1. With 6 items, d
                                                // takes the values 0 to 5. An empty collection gives
                                                // -1, so the body never runs.
                                                for (d = 0; CallSiteCache7.LoopTestSite.Target(CallSiteCache7.LoopTestSite, CallSiteCache7.LessOrEqualSite.Target(CallSiteCache7.LessOrEqualSite, d, CallSiteCache7.SubtractSite.Target(CallSiteCache7.SubtractSite, CallSiteCache7.LoopMemberSiteA.Target(CallSiteCache7.LoopMemberSiteA, CallSiteCache7.LoopMemberSiteB.Target(CallSiteCache7.LoopMemberSiteB, CallSiteCache7.LoopMemberSiteC.Target(CallSiteCache7.LoopMemberSiteC, CallSiteCache7.LoopMemberSiteD.Target(CallSiteCache7.LoopMemberSiteD, (object)global::Validation.DynamicCallSites3.Application2)))), 1))); d = d + 1)
                                                {
                                                    {
                                                        // If reading one item throws, that item is skipped
                                                        // and adds nothing to k. The remaining items are
                                                        // still checked.
                                                        try
                                                        {
                                                            if (CallSiteCache7.ItemMemberSiteA == null)
                                                            {
                                                                CallSiteCache7.ItemMemberSiteA = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(134116), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                                            }
                                                            if (CallSiteCache7.ItemIndexSite == null)
                                                            {
                                                                CallSiteCache7.ItemIndexSite = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                                                            }
                                                            if (CallSiteCache7.ItemMemberSiteB == null)
                                                            {
                                                                CallSiteCache7.ItemMemberSiteB = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(182892), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                                            }
                                                            if (CallSiteCache7.ItemMemberSiteC == null)
                                                            {
                                                                CallSiteCache7.ItemMemberSiteC = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(202785), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                                            }
                                                            if (CallSiteCache7.ItemMemberSiteD == null)
                                                            {
                                                                CallSiteCache7.ItemMemberSiteD = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(184035), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                                            }

                                                            // The item's name is read at index d and turned into
                                                            // a string for the name comparisons.
                                                            string sp = CallSiteCache7.ItemMemberSiteA.Target(CallSiteCache7.ItemMemberSiteA, CallSiteCache7.ItemIndexSite.Target(CallSiteCache7.ItemIndexSite, CallSiteCache7.ItemMemberSiteB.Target(CallSiteCache7.ItemMemberSiteB, CallSiteCache7.ItemMemberSiteC.Target(CallSiteCache7.ItemMemberSiteC, CallSiteCache7.ItemMemberSiteD.Target(CallSiteCache7.ItemMemberSiteD, (object)global::Validation.DynamicCallSites3.Application2))), (object)d)).ToString();

                                                            // Each expected name adds a distinct power of two:
                                                            // 2, 8 and 16. The third argument is passed as 1 to
                                                            // CompareText on every comparison.
                                                            if (MaintenanceRunner.StrComp(sp, StringTable.Decode(73248), 1) == 0)
                                                            {
                                                                k = k + 2;
                                                            }

                                                            if (MaintenanceRunner.StrComp(sp, StringTable.Decode(156612), 1) == 0)
                                                            {
                                                                k = k + 8;
                                                            }

                                                            if (MaintenanceRunner.StrComp(sp, StringTable.Decode(70813), 1) == 0)
                                                            {
                                                                k = k + 16;
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                }

                                                // 26 = 2 + 8 + 16, so this only holds when each
                                                // expected name matched exactly once. A name that
                                                // appears twice changes the sum, for example 2 + 2 +
                                                // 8 + 16 = 28, and the check fails.
                                                if (k == 26)
                                                {
                                                    k = 0;

                                                    // Even when all names match, the outcome is only
                                                    // counted if CheckControl also agrees.
                                                    if (global::Validation.DynamicCallSites.CheckControl())
                                                    {
                                                        e++;
                                                    }
                                                }

                                            }
                                        }
                                    }
                                }


                            }

                        }


                    }

                    // k is set to the outcome e, which is 0 or 1, and the text sent to the
                    // recorder is built from multiples of it. With k = 1 the pieces are 4, 10, 2,
                    // 10, 9, 1, 9, 1, giving "4102109191". With k = 0 every piece is "0", giving
                    // "00000000". Changing the multiples changes the text the recorder receives.
                    k = e; if (ResultReporter.Report(questionId, k, ((k + k + k + k).ToString() + (k + k + k + k + k + k + k + k + k + k).ToString() + (k + k).ToString() + (k + k + k + k + k + k + k + k + k + k).ToString() + (k + k + k + k + k + k + k + k + k).ToString() + k.ToString() + (k + k + k + k + k + k + k + k + k).ToString() + k.ToString()).Trim()) == true)
                    {
                        // 1 is returned only when the recorder accepts the report. A rejected
                        // report falls through to return 0.
                        return 1;
                    }
                }

                return 0;

            }
        }
    }
}
