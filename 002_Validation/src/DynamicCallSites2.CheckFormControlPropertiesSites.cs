using System;
using System.Runtime.CompilerServices;

namespace Validation
{
    internal partial class DynamicCallSites2
    {
        /// <summary>
        /// Call sites of CheckFormControlProperties, built on first use and reused:
        /// one field a member read, index, operator or call, typed as its Create call gives it.
        /// </summary>
        private static class CallSiteCache31
        {
            public static CallSite<Func<CallSite, object, object, object>> BinarySite01;

            public static CallSite<Func<CallSite, object, object, object>> BinarySite02;

            public static CallSite<Func<CallSite, object, object, object>> BinarySite03;

            public static CallSite<Func<CallSite, object, object, object>> BinarySite04;

            public static CallSite<Func<CallSite, object, object, object>> BinarySite05;

            public static CallSite<Func<CallSite, object, object, object>> BinarySite06;

            public static CallSite<Func<CallSite, object, object, object>> BinarySite07;

            public static CallSite<Func<CallSite, object, object, object>> BinarySite08;

            public static CallSite<Func<CallSite, object, object, object>> BinarySite09;

            public static CallSite<Func<CallSite, object, object, object>> BinarySite10;

            public static CallSite<Func<CallSite, object, object, object>> BinarySite11;

            public static CallSite<Func<CallSite, object, object, object>> BinarySite12;

            public static CallSite<Func<CallSite, object, object, object>> BinarySite13;

            public static CallSite<Func<CallSite, object, object, object>> BinarySite14;

            public static CallSite<Func<CallSite, object, object, object>> BinarySite15;

            public static CallSite<Func<CallSite, object, object, object>> BinarySite16;

            public static CallSite<Func<CallSite, object, object, object>> BinarySite17;

            public static CallSite<Func<CallSite, object, object, object>> BinarySite18;

            public static CallSite<Func<CallSite, object, object, object>> BinarySite19;

            public static CallSite<Func<CallSite, object, object, object>> BinarySite20;

            public static CallSite<Func<CallSite, Type, object, string, bool, object>> ConvertSite01;

            public static CallSite<Func<CallSite, object, int, object>> IndexGetSite01;

            public static CallSite<Func<CallSite, object, int>> IntConversionSite01;

            public static CallSite<Func<CallSite, object, string, object>> MemberGetSite01;

            public static CallSite<Func<CallSite, object, string, object>> MemberGetSite02;

            public static CallSite<Func<CallSite, object, string, object>> MemberGetSite03;

            public static CallSite<Func<CallSite, object, string, object>> MemberGetSite04;

            public static CallSite<Func<CallSite, object, string, string, object>> MemberInvokeSite01;

            public static CallSite<Func<CallSite, object, string, string, object>> MemberInvokeSite02;

            public static CallSite<Func<CallSite, object, bool>> TruthSite01;

            public static CallSite<Func<CallSite, object, bool>> TruthSite02;

            public static CallSite<Func<CallSite, object, bool>> TruthSite03;

            public static CallSite<Func<CallSite, object, bool>> TruthSite04;

            public static CallSite<Func<CallSite, object, bool>> TruthSite05;

            public static CallSite<Func<CallSite, object, object>> UnarySite01;

            public static CallSite<Func<CallSite, object, object>> UnarySite02;

            public static CallSite<Func<CallSite, object, object>> UnarySite03;

            public static CallSite<Func<CallSite, object, object>> UnarySite04;

            public static CallSite<Func<CallSite, object, object>> UnarySite05;

            public static CallSite<Func<CallSite, object, object>> UnarySite06;

            public static CallSite<Func<CallSite, object, object>> UnarySite07;

            public static CallSite<Func<CallSite, object, object>> UnarySite08;

            public static CallSite<Func<CallSite, object, object>> UnarySite09;

            public static CallSite<Func<CallSite, object, object>> UnarySite10;

            public static CallSite<Func<CallSite, object, object>> UnarySite11;

            public static CallSite<Func<CallSite, object, object>> UnarySite12;

            public static CallSite<Func<CallSite, object, object>> UnarySite13;

            public static CallSite<Func<CallSite, object, object>> UnarySite14;

            public static CallSite<Func<CallSite, object, object>> UnarySite15;

            public static CallSite<Func<CallSite, object, object>> UnarySite16;

            public static CallSite<Func<CallSite, object, object>> UnarySite17;

            public static CallSite<Func<CallSite, object, object>> UnarySite18;

            public static CallSite<Func<CallSite, object, object>> UnarySite19;

            public static CallSite<Func<CallSite, object, object>> UnarySite20;

            public static CallSite<Func<CallSite, object, object>> UnarySite21;

            public static CallSite<Func<CallSite, object, object>> UnarySite22;

            public static CallSite<Func<CallSite, object, object>> UnarySite23;

            public static CallSite<Func<CallSite, object, object>> UnarySite24;

            public static CallSite<Func<CallSite, object, object>> UnarySite25;

            public static CallSite<Func<CallSite, object, object>> UnarySite26;

            public static CallSite<Func<CallSite, object, object>> UnarySite27;

            public static CallSite<Func<CallSite, object, object>> UnarySite28;

            public static CallSite<Func<CallSite, object, object>> UnarySite29;

            public static CallSite<Func<CallSite, object, object>> UnarySite30;

            public static CallSite<Func<CallSite, object, object>> UnarySite31;

            public static CallSite<Func<CallSite, object, object>> UnarySite32;

            public static CallSite<Func<CallSite, object, object>> UnarySite33;

            public static CallSite<Func<CallSite, object, object>> UnarySite34;

            public static CallSite<Func<CallSite, object, object>> UnarySite35;
        }
    }
}
