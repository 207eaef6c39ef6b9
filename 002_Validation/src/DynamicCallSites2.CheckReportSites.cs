using System;
using System.Runtime.CompilerServices;

namespace Validation
{
    internal partial class DynamicCallSites2
    {
        /// <summary>
        /// Call sites of CheckReport, built on first use and reused:
        /// one field a member read, index, operator or call, typed as its Create call gives it.
        /// </summary>
        private static class CheckReportSites
        {
            public static CallSite<Func<CallSite, object, object>> Site01;

            public static CallSite<Func<CallSite, object, object, object>> Site02;

            public static CallSite<Func<CallSite, object, object>> Site03;

            public static CallSite<Func<CallSite, object, object, object>> Site04;

            public static CallSite<Func<CallSite, object, object>> Site05;

            public static CallSite<Func<CallSite, object, object>> Site06;

            public static CallSite<Func<CallSite, object, int, object>> Site07;

            public static CallSite<Func<CallSite, int, object, object>> Site08;

            public static CallSite<Func<CallSite, object, bool>> Site09;

            public static CallSite<Func<CallSite, object, object>> Site10;

            public static CallSite<Func<CallSite, object, object, object>> Site11;

            public static CallSite<Func<CallSite, object, object>> Site12;

            public static CallSite<Func<CallSite, object, object, object>> Site13;

            public static CallSite<Func<CallSite, object, object>> Site14;

            public static CallSite<Func<CallSite, object, object, object>> Site15;

            public static CallSite<Func<CallSite, object, object>> Site16;

            public static CallSite<Func<CallSite, object, object>> Site17;

            public static CallSite<Func<CallSite, object, string>> Site18;

            public static CallSite<Func<CallSite, object, object>> Site19;

            public static CallSite<Func<CallSite, object, object, object>> Site20;

            public static CallSite<Func<CallSite, object, object>> Site21;

            public static CallSite<Func<CallSite, object, object, object>> Site22;

            public static CallSite<Func<CallSite, object, object>> Site23;

            public static CallSite<Func<CallSite, object, object, object>> Site24;

            public static CallSite<Func<CallSite, object, object>> Site25;

            public static CallSite<Func<CallSite, object, object>> Site26;

            public static CallSite<Func<CallSite, object, string, object>> Site27;

            public static CallSite<Func<CallSite, object, bool>> Site28;

            public static CallSite<Func<CallSite, object, object>> Site29;

            public static CallSite<Func<CallSite, object, object, object>> Site30;

            public static CallSite<Func<CallSite, object, object>> Site31;

            public static CallSite<Func<CallSite, object, object, object>> Site32;

            public static CallSite<Func<CallSite, object, object>> Site33;

            public static CallSite<Func<CallSite, object, object, object>> Site34;

            public static CallSite<Func<CallSite, object, object>> Site35;

            public static CallSite<Func<CallSite, object, object>> Site36;

            public static CallSite<Func<CallSite, object, string, object>> Site37;

            public static CallSite<Func<CallSite, object, bool>> Site38;
        }
    }
}
