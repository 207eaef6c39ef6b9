using System;
using System.Runtime.CompilerServices;

namespace Validation
{
    /// <summary>
    /// The call sites SequenceChecker.Verify7 creates on first use and keeps for later calls.
    /// </summary>
    internal static class CallSiteCache9
    {
        public static CallSite<Func<CallSite, object, string>> StringConvertSite;
        public static CallSite<Func<CallSite, object, object>> FirstMemberSite;
        public static CallSite<Func<CallSite, object, string>> SecondStringConvertSite;
        public static CallSite<Func<CallSite, object, object>> SecondMemberSite;
        public static CallSite<Func<CallSite, object, bool>> IsTrueSite;
        public static CallSite<Func<CallSite, object, object, object>> NotEqualNullSite;
        public static CallSite<Func<CallSite, object, object>> ItemMemberSite;
        public static CallSite<Func<CallSite, object, bool>> CountIsTrueSite;
        public static CallSite<Func<CallSite, object, int, object>> EqualIntSite;
        public static CallSite<Func<CallSite, object, object>> CountMemberSite;
        public static CallSite<Func<CallSite, object, object>> EntriesMemberSite;
        public static CallSite<Func<CallSite, object, bool>> NameIsTrueSite;
        public static CallSite<Func<CallSite, object, string, object>> EqualStringSite;
        public static CallSite<Func<CallSite, object, object>> NoArgInvokeSite;
        public static CallSite<Func<CallSite, object, object>> NameMemberSite;
        public static CallSite<Func<CallSite, object, object, object>> IndexInvokeSite;
        public static CallSite<Func<CallSite, object, object>> EntriesMemberSite2;
        public static CallSite<Func<CallSite, object, object, object>> IndexInvokeSite2;
        public static CallSite<Func<CallSite, object, object>> EntriesMemberSite3;
        public static CallSite<Func<CallSite, object, bool>> TypeIsTrueSite;
        public static CallSite<Func<CallSite, object, string, object>> EqualConstantSite;
        public static CallSite<Func<CallSite, object, object>> ResultInvokeSite;
        public static CallSite<Func<CallSite, object, string, object>> NamedInvokeSite;
        public static CallSite<ValueUpdater<CallSite, object, object, object>> OutInvokeSite;
        public static CallSite<Func<CallSite, object, object, object>> IndexInvokeSite3;
        public static CallSite<Func<CallSite, object, object>> EntriesMemberSite4;
    }
}
