using System;
using System.Runtime.CompilerServices;

namespace Validation
{
    internal partial class DynamicCallSites2
    {
        /// <summary>
        /// Call sites of OpenReportAndCheck, built on first use and reused:
        /// one field a member read, index, operator or call, typed as its Create call gives it.
        /// </summary>
        private static class OpenReportAndCheckSites
        {
            public static CallSite<Func<CallSite, object, string, object>> EqualSite1;

            public static CallSite<Func<CallSite, object, string, object>> EqualSite2;

            public static CallSite<Func<CallSite, object, string, object>> EqualSite3;

            public static CallSite<Func<CallSite, object, string, object>> EqualSite4;

            public static CallSite<Func<CallSite, object, object, object>> GetIndexSite1;

            public static CallSite<Func<CallSite, object, object, object>> GetIndexSite2;

            public static CallSite<Func<CallSite, object, object, object>> GetIndexSite3;

            public static CallSite<Func<CallSite, object, object, object>> GetIndexSite4;

            public static CallSite<Func<CallSite, object, object, object>> GetIndexSite5;

            public static CallSite<Func<CallSite, object, object, object>> GetIndexSite6;

            public static CallSite<Func<CallSite, object, object, object>> GetIndexSite7;

            public static CallSite<Func<CallSite, object, object, object>> GetIndexSite8;

            public static CallSite<Func<CallSite, object, object, object>> GetIndexSite9;

            public static CallSite<Func<CallSite, object, object, object>> GetIndexSite10;

            public static CallSite<Func<CallSite, object, object, object>> GetIndexSite11;

            public static CallSite<Func<CallSite, object, object, object>> GetIndexSite12;

            public static CallSite<Func<CallSite, object, object, object>> GetIndexSite13;

            public static CallSite<Func<CallSite, object, object, object>> GetIndexSite14;

            public static CallSite<Func<CallSite, object, object, object>> GetIndexSite15;

            public static CallSite<Func<CallSite, object, object, object>> GetIndexSite16;

            public static CallSite<Func<CallSite, object, object, object>> GetIndexSite17;

            public static CallSite<Func<CallSite, object, object>> GetMemberSite1;

            public static CallSite<Func<CallSite, object, object>> GetMemberSite2;

            public static CallSite<Func<CallSite, object, object>> GetMemberSite3;

            public static CallSite<Func<CallSite, object, object>> GetMemberSite4;

            public static CallSite<Func<CallSite, object, object>> GetMemberSite5;

            public static CallSite<Func<CallSite, object, object>> GetMemberSite6;

            public static CallSite<Func<CallSite, object, object>> GetMemberSite7;

            public static CallSite<Func<CallSite, object, object>> GetMemberSite8;

            public static CallSite<Func<CallSite, object, object>> GetMemberSite9;

            public static CallSite<Func<CallSite, object, object>> GetMemberSite10;

            public static CallSite<Func<CallSite, object, object>> GetMemberSite11;

            public static CallSite<Func<CallSite, object, object>> GetMemberSite12;

            public static CallSite<Func<CallSite, object, object>> GetMemberSite13;

            public static CallSite<Func<CallSite, object, object>> GetMemberSite14;

            public static CallSite<Func<CallSite, object, object>> GetMemberSite15;

            public static CallSite<Func<CallSite, object, object>> GetMemberSite16;

            public static CallSite<Func<CallSite, object, object>> GetMemberSite17;

            public static CallSite<Func<CallSite, object, object>> GetMemberSite18;

            public static CallSite<Func<CallSite, object, object>> GetMemberSite19;

            public static CallSite<Func<CallSite, object, object>> GetMemberSite20;

            public static CallSite<Func<CallSite, object, object>> GetMemberSite21;

            public static CallSite<Func<CallSite, object, object>> GetMemberSite22;

            public static CallSite<Func<CallSite, object, object>> GetMemberSite23;

            public static CallSite<Func<CallSite, object, object>> GetMemberSite24;

            public static CallSite<Func<CallSite, object, object>> InvokeSite1;

            public static CallSite<Func<CallSite, object, object>> InvokeSite2;

            public static CallSite<Func<CallSite, object, object>> InvokeSite3;

            public static CallSite<Func<CallSite, object, object>> InvokeSite4;

            public static CallSite<Func<CallSite, object, object>> InvokeSite5;

            public static CallSite<Func<CallSite, object, object>> InvokeSite6;

            public static CallSite<Func<CallSite, object, bool>> IsTrueSite1;

            public static CallSite<Func<CallSite, object, bool>> IsTrueSite2;

            public static CallSite<Func<CallSite, object, bool>> IsTrueSite3;

            public static CallSite<Func<CallSite, object, bool>> IsTrueSite4;

            public static CallSite<Func<CallSite, object, bool>> IsTrueSite5;

            public static CallSite<Func<CallSite, int, object, object>> LessOrEqualSite;

            public static CallSite<Func<CallSite, object, int, object>> SubtractSite;
        }
    }
}
