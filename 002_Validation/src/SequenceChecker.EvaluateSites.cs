using System;
using System.Runtime.CompilerServices;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        /// <summary>
        /// The call sites Evaluate2 creates on first use and keeps for later calls.
        /// </summary>
        private static class EvaluateSites
        {
            public static CallSite<Func<CallSite, object, string>> ToStringSite;
            public static CallSite<Func<CallSite, object, object>> FirstMemberSite;
            public static CallSite<Func<CallSite, object, string>> SecondToStringSite;
            public static CallSite<Func<CallSite, object, object>> SecondMemberSite;
            public static CallSite<Func<CallSite, object, bool>> IsTrueSite;
            public static CallSite<Func<CallSite, object, object, object>> NotEqualNullSite;
            public static CallSite<Func<CallSite, object, object>> ItemMemberSite;
            public static CallSite<Func<CallSite, object, bool>> CountIsTrueSite;
            public static CallSite<Func<CallSite, object, int, object>> EqualIntSite;
            public static CallSite<Func<CallSite, object, object>> CountMemberSite;
            public static CallSite<Func<CallSite, object, object>> ValueMemberSite;
            public static CallSite<Func<CallSite, object, bool>> NameIsTrueSite;
            public static CallSite<Func<CallSite, object, string, object>> EqualStringSite;
            public static CallSite<Func<CallSite, object, object>> NoArgInvokeSite;
            public static CallSite<Func<CallSite, object, object>> NameMemberSite;
            public static CallSite<Func<CallSite, object, object, object>> ItemInvokeSite;
            public static CallSite<Func<CallSite, object, object>> SecondValueMemberSite;
            public static CallSite<Func<CallSite, object, bool>> TypeIsTrueSite;
            public static CallSite<Func<CallSite, object, string, object>> SecondEqualStringSite;
            public static CallSite<Func<CallSite, object, object>> SecondNoArgInvokeSite;
            public static CallSite<Func<CallSite, object, object>> TypeMemberSite;
            public static CallSite<Func<CallSite, object, object, object>> SecondItemInvokeSite;
            public static CallSite<Func<CallSite, object, object>> ThirdValueMemberSite;
            public static CallSite<ValueUpdater<CallSite, object, object, object>> OutInvokeSite;
            public static CallSite<Func<CallSite, object, object, object>> ThirdItemInvokeSite;
            public static CallSite<Func<CallSite, object, object>> FourthValueMemberSite;
            public static CallSite<Func<CallSite, object, object, object>> FourthItemInvokeSite;
            public static CallSite<Func<CallSite, object, object>> FifthValueMemberSite;
        }
    }
}
