using System;
using System.Runtime.CompilerServices;

namespace Validation
{
    internal partial class DynamicCallSites2
    {
        /// <summary>
        /// Call sites of CheckFormPropertyText, built on first use and reused:
        /// one field a member read, index, operator or call, typed as its Create call gives it.
        /// </summary>
        private static class CheckFormPropertyTextSites
        {
            public static CallSite<Func<CallSite, object, object>> CollectionSite;

            public static CallSite<Func<CallSite, object, object, object>> FormIndexSite;

            public static CallSite<Func<CallSite, object, object>> FormsSite;

            public static CallSite<Func<CallSite, object, object>> IndexedMemberSite;

            public static CallSite<Func<CallSite, object, object>> MemberSite;

            public static CallSite<Func<CallSite, object, object, object>> NameIndexSite;

            public static CallSite<Func<CallSite, object, object>> OuterMemberSite;

            public static CallSite<Func<CallSite, object, object, object>> ZeroIndexSite;
        }
    }
}
