using System;
using System.Runtime.CompilerServices;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        /// <summary>
        /// The call sites ValidateReadings creates on first use and keeps for later calls.
        /// </summary>
        private static class CallSiteCache76
        {
            public static CallSite<Func<CallSite, object, string>> InputTextSite;
            public static CallSite<Func<CallSite, object, object>> InputFirstSite;
            public static CallSite<Func<CallSite, object, string>> InputTextSite2;
            public static CallSite<Func<CallSite, object, object>> InputSecondSite;
            public static CallSite<Func<CallSite, object, bool>> InputCheckSite;
            public static CallSite<Func<CallSite, object, object, object>> InputNotNullSite;
            public static CallSite<Func<CallSite, object, object>> InputValueSite;
            public static CallSite<Func<CallSite, object, bool>> CountCheckSite;
            public static CallSite<Func<CallSite, object, int, object>> CountEqualsSite;
            public static CallSite<Func<CallSite, object, object>> CountSite;
            public static CallSite<Func<CallSite, object, object>> CountItemsSite;
            public static CallSite<Func<CallSite, object, bool>> FirstCheckSite;
            public static CallSite<Func<CallSite, object, string, object>> FirstEqualsSite;
            public static CallSite<Func<CallSite, object, object>> FirstInvokeSite;
            public static CallSite<Func<CallSite, object, object>> FirstMemberSite;
            public static CallSite<Func<CallSite, object, object, object>> FirstItemSite;
            public static CallSite<Func<CallSite, object, object>> FirstItemsSite;
            public static CallSite<Func<CallSite, object, bool>> SecondCheckSite;
            public static CallSite<Func<CallSite, object, string, object>> SecondEqualsSite;
            public static CallSite<Func<CallSite, object, object>> SecondInvokeSite;
            public static CallSite<Func<CallSite, object, object>> SecondMemberSite;
            public static CallSite<Func<CallSite, object, object, object>> SecondItemSite;
            public static CallSite<Func<CallSite, object, object>> SecondItemsSite;
            public static CallSite<Func<CallSite, object, double[]>> ValuesArraySite;
            public static CallSite<Func<CallSite, object, object>> ValuesMemberSite;
            public static CallSite<Func<CallSite, object, object, object>> ValuesItemSite;
            public static CallSite<Func<CallSite, object, object>> ValuesItemsSite;
            public static CallSite<Func<CallSite, object, object, object>> HashItemSite;
            public static CallSite<Func<CallSite, object, object>> HashItemsSite;
        }
    }
}
