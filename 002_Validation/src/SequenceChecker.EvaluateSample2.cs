namespace Validation
{
    using System;
    using System.Linq.Expressions;
    using System.Runtime.CompilerServices;
    using Microsoft.CSharp.RuntimeBinder;

    internal static partial class SequenceChecker
    {
        public static int EvaluateSample2(int testIndex)
        {
            string firstText = StateHolder.Keys.Input != null ? ConvertToString(ReadMember(StateHolder.Keys.Input, 279759)) : null;
            string secondText = StateHolder.Keys.Input != null ? ConvertToString(ReadMember(StateHolder.Keys.Input, 117171)) : null;
            int matches = 0;
            string resultText = "";
            object first = null;
            object second = null;
            if (IsTrue(Compare<object>(ExpressionType.NotEqual, StateHolder.Keys.Input, null, CSharpArgumentInfoFlags.Constant)))
            {
                StateHolder.Keys.ItemValue = ReadMember(StateHolder.Keys.Input, 279143);
                if (IsTrue(Compare(ExpressionType.Equal, ReadMember(ReadMember(StateHolder.Keys.ItemValue, 279774), 93794), 2, CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant)))
                {
                    if (MatchesReference((object)1, ref resultText, ref first, ref second))
                    {
                        matches++;
                    }
                }
                if ((matches <= 0))
                {
                    if (IsTrue(Compare(ExpressionType.Equal, ReadMember(ReadMember(StateHolder.Keys.ItemValue, 279774), 93794), 1, CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant)))
                    {
                        if (MatchesReference((object)0, ref resultText, ref first, ref second))
                        {
                            matches++;
                        }
                    }
                }
                if (ResultReporter.Report(testIndex, matches, string.Concat(new string[] {
                    (matches + matches + matches + matches + matches).ToString(), resultText, matches.ToString(), resultText, matches.ToString(), resultText.ToString(),
                    matches.ToString(), matches.ToString(), matches.ToString(), matches.ToString(), matches.ToString(), resultText, matches.ToString(), resultText,
                    matches.ToString(), matches.ToString() }).ToString()))
                {
                    return 1;
                }
            }
            return 0;
        }

        private static bool MatchesReference(object position, ref string resultText, ref object first, ref object second)
        {
            if (!IsTrue(Compare(ExpressionType.Equal, CallMember(ReadMember(EntryAt(position), 279795), 192349), StringTable.Decode(279816).ToLower(), CSharpArgumentInfoFlags.UseCompileTimeType)))
            {
                return false;
            }
            if (!IsTrue(Compare(ExpressionType.Equal, CallMember(ReadMember(EntryAt(position), 279839), 192349), StringTable.Decode(279906).ToLower(), CSharpArgumentInfoFlags.UseCompileTimeType)))
            {
                return false;
            }
            ReadPair(EntryAt(position), ref first, ref second);
            double[] firstValues = (double[])first;
            double[] secondValues = (double[])second;
            if (!(Math.Abs(firstValues[0] - 402.214948555181) < 0.02
                && Math.Abs(firstValues[1] - -47.779358655463) < 0.02
                && Math.Abs(firstValues[2] - -742.215899751578) < 0.02
                && Math.Abs(secondValues[0] - 647.857589901086) < 0.02
                && Math.Abs(secondValues[1] - -1.50089971093317) < 0.02
                && Math.Abs(secondValues[2] - 0.00100000000058042) < 0.02))
            {
                return false;
            }
            resultText = ((int)secondValues[0]).ToString();
            if (!(Math.Abs(DynamicCallSites.ToDouble(EntryAt(position)) - 338931.785694153) < 0.002
                || Math.Abs(DynamicCallSites.ToDouble(EntryAt(position)) - 338894.593418837) < 0.002))
            {
                return false;
            }
            object property = CallMember(StateHolder.Keys.ItemValue, 279917, StringTable.Decode(279940), CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant);
            return IsTrue(Compare(ExpressionType.Equal, CallMember(property, 182977), StringTable.Decode(38012), CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant));
        }

        private static object EntryAt(object position)
        {
            return CallMember(ReadMember(StateHolder.Keys.ItemValue, 279774), 228717, position, CSharpArgumentInfoFlags.UseCompileTimeType);
        }

        private static CSharpArgumentInfo Argument(CSharpArgumentInfoFlags flags)
        {
            return CSharpArgumentInfo.Create(flags, null);
        }

        private static string ConvertToString(object value)
        {
            CallSite<Func<CallSite, object, string>> site = CallSite<Func<CallSite, object, string>>.Create(Binder.Convert(CSharpBinderFlags.None, typeof(string), typeof(SequenceChecker)));
            return site.Target(site, value);
        }

        private static bool IsTrue(object value)
        {
            CallSite<Func<CallSite, object, bool>> site = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(SequenceChecker), new CSharpArgumentInfo[] {
                Argument(CSharpArgumentInfoFlags.None) }));
            return site.Target(site, value);
        }

        private static object CallMember<T>(object target, int nameKey, T argument, CSharpArgumentInfoFlags argumentFlags)
        {
            CallSite<Func<CallSite, object, T, object>> site = CallSite<Func<CallSite, object, T, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(nameKey), null, typeof(SequenceChecker), new CSharpArgumentInfo[] {
                Argument(CSharpArgumentInfoFlags.None),
                Argument(argumentFlags) }));
            return site.Target(site, target, argument);
        }

        private static object Compare<T>(ExpressionType operation, object left, T right, CSharpArgumentInfoFlags rightFlags)
        {
            CallSite<Func<CallSite, object, T, object>> site = CallSite<Func<CallSite, object, T, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, operation, typeof(SequenceChecker), new CSharpArgumentInfo[] {
                Argument(CSharpArgumentInfoFlags.None),
                Argument(rightFlags) }));
            return site.Target(site, left, right);
        }

        private static void ReadPair(object target, ref object first, ref object second)
        {
            CallSite<ValueUpdater<CallSite, object, object, object>> site = CallSite<ValueUpdater<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, StringTable.Decode(279877), null, typeof(SequenceChecker), new CSharpArgumentInfo[] {
                Argument(CSharpArgumentInfoFlags.None),
                Argument(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut),
                Argument(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut) }));
            site.Target(site, target, ref first, ref second);
        }
    }
}
