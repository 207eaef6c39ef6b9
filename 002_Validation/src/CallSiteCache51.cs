using System;
using System.Runtime.CompilerServices;

namespace Validation
{
    /// <summary>
    /// The call sites SequenceChecker.Verify16 creates on first use and keeps for later calls.
    /// </summary>
    internal static class CallSiteCache51
    {
        public static CallSite<Func<CallSite, object, string>> FirstStringSite;
        public static CallSite<Func<CallSite, object, object>> FirstMemberSite;
        public static CallSite<Func<CallSite, object, string>> SecondStringSite;
        public static CallSite<Func<CallSite, object, object>> SecondMemberSite;
        public static CallSite<Func<CallSite, object, bool>> IsTrueSite;
        public static CallSite<Func<CallSite, object, object, object>> NotEqualNullSite;
        public static CallSite<Func<CallSite, object, object>> ItemsMemberSite;
        public static CallSite<Func<CallSite, object, bool>> CountIsTrueSite;
        public static CallSite<Func<CallSite, object, int, object>> EqualIntSite;
        public static CallSite<Func<CallSite, object, object>> CountMemberSite;
        public static CallSite<Func<CallSite, object, object>> ItemMemberSite;
        public static CallSite<Func<CallSite, object, bool>> FirstMatchIsTrueSite;
        public static CallSite<Func<CallSite, object, string, object>> FirstEqualStringSite;
        public static CallSite<Func<CallSite, object, object>> FirstInvokeSite;
        public static CallSite<Func<CallSite, object, object>> FirstNameMemberSite;
        public static CallSite<Func<CallSite, object, object, object>> FirstIndexSite;
        public static CallSite<Func<CallSite, object, object>> FirstItemMemberSite;
        public static CallSite<Func<CallSite, object, bool>> SecondMatchIsTrueSite;
        public static CallSite<Func<CallSite, object, string, object>> SecondEqualStringSite;
        public static CallSite<Func<CallSite, object, object>> SecondInvokeSite;
        public static CallSite<Func<CallSite, object, object>> SecondNameMemberSite;
        public static CallSite<Func<CallSite, object, object, object>> SecondIndexSite;
        public static CallSite<Func<CallSite, object, object>> SecondItemMemberSite;
        public static CallSite<Func<CallSite, object, double[]>> DoubleArraySite;
        public static CallSite<Func<CallSite, object, object>> ValuesMemberSite;
        public static CallSite<Func<CallSite, object, object, object>> ThirdIndexSite;
        public static CallSite<Func<CallSite, object, object>> ThirdItemMemberSite;
        public static CallSite<Func<CallSite, object, object, object>> FourthIndexSite;
        public static CallSite<Func<CallSite, object, object>> FourthItemMemberSite;
    }
}
