using System;
using System.Runtime.CompilerServices;

namespace Validation
{
    internal partial class DynamicCallSites2
    {
        /// <summary>
        /// Call sites of ValidateOpenForms, built on first use and reused:
        /// one field a member read, index, operator or call, typed as its Create call gives it.
        /// </summary>
        private static class ValidateOpenFormsSites
        {
            public static CallSite<Func<CallSite, object, object, object>> BinarySite02;

            public static CallSite<Func<CallSite, object, object, object>> BinarySite09;

            public static CallSite<Func<CallSite, object, object, object>> BinarySite14;

            public static CallSite<Func<CallSite, object, object, object>> BinarySite21;

            public static CallSite<Func<CallSite, object, object, object>> BinarySite26;

            public static CallSite<Func<CallSite, object, object, object>> BinarySite33;

            public static CallSite<Func<CallSite, object, bool, object>> BoolSite06;

            public static CallSite<Func<CallSite, object, bool>> BoolSite07;

            public static CallSite<Func<CallSite, object, bool, object>> BoolSite18;

            public static CallSite<Func<CallSite, object, bool>> BoolSite19;

            public static CallSite<Func<CallSite, object, bool, object>> BoolSite30;

            public static CallSite<Func<CallSite, object, bool>> BoolSite31;

            public static CallSite<Func<CallSite, object, string>> StringSite12;

            public static CallSite<Func<CallSite, object, string>> StringSite24;

            public static CallSite<Func<CallSite, object, string>> StringSite36;

            public static CallSite<Func<CallSite, Type, object, object>> TypedSite05;

            public static CallSite<Func<CallSite, Type, object, object>> TypedSite17;

            public static CallSite<Func<CallSite, Type, object, object>> TypedSite29;

            public static CallSite<Func<CallSite, object, object>> UnarySite01;

            public static CallSite<Func<CallSite, object, object>> UnarySite03;

            public static CallSite<Func<CallSite, object, object>> UnarySite04;

            public static CallSite<Func<CallSite, object, object>> UnarySite08;

            public static CallSite<Func<CallSite, object, object>> UnarySite10;

            public static CallSite<Func<CallSite, object, object>> UnarySite11;

            public static CallSite<Func<CallSite, object, object>> UnarySite13;

            public static CallSite<Func<CallSite, object, object>> UnarySite15;

            public static CallSite<Func<CallSite, object, object>> UnarySite16;

            public static CallSite<Func<CallSite, object, object>> UnarySite20;

            public static CallSite<Func<CallSite, object, object>> UnarySite22;

            public static CallSite<Func<CallSite, object, object>> UnarySite23;

            public static CallSite<Func<CallSite, object, object>> UnarySite25;

            public static CallSite<Func<CallSite, object, object>> UnarySite27;

            public static CallSite<Func<CallSite, object, object>> UnarySite28;

            public static CallSite<Func<CallSite, object, object>> UnarySite32;

            public static CallSite<Func<CallSite, object, object>> UnarySite34;

            public static CallSite<Func<CallSite, object, object>> UnarySite35;
        }
    }
}
