using System;
using System.Runtime.CompilerServices;

namespace Validation
{
    internal partial class DynamicCallSites2
    {
        /// <summary>
        /// Call sites of ValidateFormState, built on first use and reused:
        /// one field a member read, index, operator or call, typed as its Create call gives it.
        /// </summary>
        private static class ValidateFormStateSites
        {
            public static CallSite<Func<CallSite, object, string, object>> EqualSite1;

            public static CallSite<Func<CallSite, object, string, object>> EqualSite2;

            public static CallSite<Func<CallSite, object, bool, object>> EqualSite3;

            public static CallSite<Func<CallSite, object, bool, object>> EqualSite4;

            public static CallSite<Func<CallSite, object, int, object>> EqualSite5;

            public static CallSite<Func<CallSite, object, int, object>> EqualSite6;

            public static CallSite<Func<CallSite, object, object>> InvokeSite1;

            public static CallSite<Func<CallSite, object, object>> InvokeSite2;

            public static CallSite<Func<CallSite, object, bool>> IsTrueSite1;

            public static CallSite<Func<CallSite, object, bool>> IsTrueSite2;

            public static CallSite<Func<CallSite, object, bool>> IsTrueSite3;

            public static CallSite<Func<CallSite, object, bool>> IsTrueSite4;

            public static CallSite<Func<CallSite, object, bool>> IsTrueSite5;

            public static CallSite<Func<CallSite, object, bool>> IsTrueSite6;

            public static CallSite<Func<CallSite, object, object, object>> ItemIndexSite;

            public static CallSite<Func<CallSite, object, object>> ItemMemberSiteA;

            public static CallSite<Func<CallSite, object, object>> ItemMemberSiteB;

            public static CallSite<Func<CallSite, object, object>> ItemMemberSiteC;

            public static CallSite<Func<CallSite, object, object>> ItemMemberSiteD;

            public static CallSite<Func<CallSite, int, object, object>> LessOrEqualSite;

            public static CallSite<Func<CallSite, object, object>> LoopMemberSiteA;

            public static CallSite<Func<CallSite, object, object>> LoopMemberSiteB;

            public static CallSite<Func<CallSite, object, object>> LoopMemberSiteC;

            public static CallSite<Func<CallSite, object, object>> LoopMemberSiteD;

            public static CallSite<Func<CallSite, object, bool>> LoopTestSite;

            public static CallSite<Func<CallSite, object, object>> MemberSite1A;

            public static CallSite<Func<CallSite, object, object>> MemberSite1B;

            public static CallSite<Func<CallSite, object, object>> MemberSite1C;

            public static CallSite<Func<CallSite, object, object>> MemberSite2A;

            public static CallSite<Func<CallSite, object, object>> MemberSite2B;

            public static CallSite<Func<CallSite, object, object>> MemberSite2C;

            public static CallSite<Func<CallSite, object, object>> MemberSite3A;

            public static CallSite<Func<CallSite, object, object>> MemberSite3B;

            public static CallSite<Func<CallSite, object, object>> MemberSite3C;

            public static CallSite<Func<CallSite, object, object>> MemberSite4A;

            public static CallSite<Func<CallSite, object, object>> MemberSite4B;

            public static CallSite<Func<CallSite, object, object>> MemberSite4C;

            public static CallSite<Func<CallSite, object, object>> MemberSite5A;

            public static CallSite<Func<CallSite, object, object>> MemberSite5B;

            public static CallSite<Func<CallSite, object, object>> MemberSite5C;

            public static CallSite<Func<CallSite, object, object>> MemberSite6A;

            public static CallSite<Func<CallSite, object, object>> MemberSite6B;

            public static CallSite<Func<CallSite, object, object>> MemberSite6C;

            public static CallSite<Func<CallSite, object, object>> MemberSite6D;

            public static CallSite<Func<CallSite, object, int, object>> SubtractSite;
        }
    }
}
