/*
 * Grades one reading by walking a dynamically typed input object and reporting a score for the
 * given id. CheckReading fetches a member of StateHolder.Keys.Input into the shared
 * StateHolder.Keys.ItemValue, then checks that value's list count, its item's kind, a measured
 * number and two coordinate triples. Each check gates the next, and only the last one raises the
 * score. The score and the first coordinate, truncated, are joined into a text that goes to
 * ResultReporter.Report, whose answer decides the return value of 1 or 0. Every dynamic step goes
 * through cached CallSite fields that are bound against the runtime type of the object.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        /// <summary>
        /// Holds one cached C# runtime-binder call site for each dynamic operation in CheckReading.
        /// Each is created once, when the nested class is first used, so rebinding happens only
        /// when a site meets a new runtime type.
        /// </summary>
        private static class CheckReadingSites
        {
            public static readonly CallSite<Func<CallSite, object, string>> RetTypeText = TextSite();
            public static readonly CallSite<Func<CallSite, object, object>> RetTypeMember = MemberSite(279759);
            public static readonly CallSite<Func<CallSite, object, string>> FileText = TextSite();
            public static readonly CallSite<Func<CallSite, object, object>> FileMember = MemberSite(117171);
            public static readonly CallSite<Func<CallSite, object, bool>> InputIsTrue = TruthSite();
            /// <summary>
            /// Binds the dynamic `Input != null`. The second argument is flagged Constant because
            /// it is the literal null, and its result is then passed through InputIsTrue to get a
            /// bool.
            /// </summary>
            public static readonly CallSite<Func<CallSite, object, object, object>> InputNotNull = CallSite<Func<CallSite, object, object, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.NotEqual, typeof(SequenceChecker), Arguments(CSharpArgumentInfoFlags.None, CSharpArgumentInfoFlags.Constant)));
            public static readonly CallSite<Func<CallSite, object, object>> ItemMember = MemberSite(279143);
            public static readonly CallSite<Func<CallSite, object, bool>> CountIsTrue = TruthSite();
            /// <summary>
            /// The right operand is the int 2 and uses its compile-time type, so only the left
            /// operand's runtime type drives the binding.
            /// </summary>
            public static readonly CallSite<Func<CallSite, object, int, object>> CountEquals = CallSite<Func<CallSite, object, int, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(SequenceChecker), Arguments(CSharpArgumentInfoFlags.None, CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant)));
            public static readonly CallSite<Func<CallSite, object, object>> CountMember = MemberSite(93794);
            /// <summary>
            /// This uses the same member name as ListForKind, ListForMeasure and ListForValues, but
            /// each is a separate site with its own binding cache.
            /// </summary>
            public static readonly CallSite<Func<CallSite, object, object>> ListForCount = MemberSite(279774);
            public static readonly CallSite<Func<CallSite, object, bool>> KindIsTrue = TruthSite();
            public static readonly CallSite<Func<CallSite, object, string, object>> KindEquals = CallSite<Func<CallSite, object, string, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(SequenceChecker), Arguments(CSharpArgumentInfoFlags.None, CSharpArgumentInfoFlags.UseCompileTimeType)));
            public static readonly CallSite<Func<CallSite, object, object>> KindInvoke = InvokeNoArgumentSite(192349);
            public static readonly CallSite<Func<CallSite, object, object>> KindMember = MemberSite(279795);
            public static readonly CallSite<Func<CallSite, object, object, object>> KindItem = InvokeOneArgumentSite(228717);
            public static readonly CallSite<Func<CallSite, object, object>> ListForKind = MemberSite(279774);
            public static readonly CallSite<Func<CallSite, object, object, object>> MeasureItem = InvokeOneArgumentSite(228717);
            public static readonly CallSite<Func<CallSite, object, object>> ListForMeasure = MemberSite(279774);
            /// <summary>
            /// Binds a discarded-result method call with two out arguments. Run passes them by ref,
            /// so the callee's values come back into the caller's variables.
            /// </summary>
            public static readonly CallSite<ValueUpdater<CallSite, object, object, object>> ReadValues = CallSite<ValueUpdater<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, StringTable.Decode(279877), null, typeof(SequenceChecker), Arguments(CSharpArgumentInfoFlags.None, CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut)));
            public static readonly CallSite<Func<CallSite, object, object, object>> ValuesItem = InvokeOneArgumentSite(228717);
            public static readonly CallSite<Func<CallSite, object, object>> ListForValues = MemberSite(279774);

            /// <summary>
            /// Builds one CSharpArgumentInfo per flag, in order. The first flag always describes
            /// the receiver, and the rest describe the call's arguments.
            /// </summary>
            private static CSharpArgumentInfo[] Arguments(params CSharpArgumentInfoFlags[] flags)
            {
                CSharpArgumentInfo[] infos = new CSharpArgumentInfo[flags.Length];
                for (int i = 0; i < flags.Length; i++)
                {
                    infos[i] = CSharpArgumentInfo.Create(flags[i], null);
                }
                return infos;
            }

            /// <summary>
            /// Converts a dynamic result to string, and the conversion is resolved at run time.
            /// </summary>
            private static CallSite<Func<CallSite, object, string>> TextSite()
            {
                return CallSite<Func<CallSite, object, string>>.Create(Binder.Convert(CSharpBinderFlags.None, typeof(string), typeof(SequenceChecker)));
            }

            private static CallSite<Func<CallSite, object, object>> MemberSite(int nameKey)
            {
                return CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(nameKey), typeof(SequenceChecker), Arguments(CSharpArgumentInfoFlags.None)));
            }

            /// <summary>
            /// Applies the IsTrue operator, which turns a dynamic comparison result into a bool
            /// that an if statement can use.
            /// </summary>
            private static CallSite<Func<CallSite, object, bool>> TruthSite()
            {
                return CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(SequenceChecker), Arguments(CSharpArgumentInfoFlags.None)));
            }

            private static CallSite<Func<CallSite, object, object>> InvokeNoArgumentSite(int nameKey)
            {
                return CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(nameKey), null, typeof(SequenceChecker), Arguments(CSharpArgumentInfoFlags.None)));
            }

            private static CallSite<Func<CallSite, object, object, object>> InvokeOneArgumentSite(int nameKey)
            {
                return CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(nameKey), null, typeof(SequenceChecker), Arguments(CSharpArgumentInfoFlags.None, CSharpArgumentInfoFlags.UseCompileTimeType)));
            }

            /// <summary>
            /// Each Run overload calls the site's Target delegate and passes the site itself as the
            /// first argument, as CallSite delegates require.
            /// </summary>
            public static string Run(CallSite<Func<CallSite, object, string>> site, object target)
            {
                return site.Target(site, target);
            }

            public static object Run(CallSite<Func<CallSite, object, object>> site, object target)
            {
                return site.Target(site, target);
            }

            public static bool Run(CallSite<Func<CallSite, object, bool>> site, object target)
            {
                return site.Target(site, target);
            }

            public static object Run(CallSite<Func<CallSite, object, object, object>> site, object target, object argument)
            {
                return site.Target(site, target, argument);
            }

            public static object Run(CallSite<Func<CallSite, object, int, object>> site, object target, int argument)
            {
                return site.Target(site, target, argument);
            }

            public static object Run(CallSite<Func<CallSite, object, string, object>> site, object target, string argument)
            {
                return site.Target(site, target, argument);
            }

            /// <summary>
            /// The ref parameters let the out values written by the bound method reach the caller's
            /// locals.
            /// </summary>
            public static void Run(CallSite<ValueUpdater<CallSite, object, object, object>> site, object target, ref object first, ref object second)
            {
                site.Target(site, target, ref first, ref second);
            }
        }

        /// <summary>
        /// Returns 1 only when Input is non-null and the report call returns true. A null Input
        /// skips reporting and returns 0. A failed check before that point still reports, with
        /// score 0.
        /// </summary>
        public static int CheckReading(int id)
        {
            // Both texts are read from Input before its null check, so each read skips a null
            // Input.
            string rettype = StateHolder.Keys.Input != null ? CheckReadingSites.Run(CheckReadingSites.RetTypeText, CheckReadingSites.Run(CheckReadingSites.RetTypeMember, StateHolder.Keys.Input)) : null;
            string file = StateHolder.Keys.Input != null ? CheckReadingSites.Run(CheckReadingSites.FileText, CheckReadingSites.Run(CheckReadingSites.FileMember, StateHolder.Keys.Input)) : null;
            // These defaults are what gets reported when any check along the way fails: score 0
            // and an empty name.
            int score = 0;
            string name = "";
            object lowerCorner = null;
            object upperCorner = null;
            if (CheckReadingSites.Run(CheckReadingSites.InputIsTrue, CheckReadingSites.Run(CheckReadingSites.InputNotNull, StateHolder.Keys.Input, null)))
            {
                // The item is stored in shared state rather than a local, so it remains in
                // StateHolder.Keys.ItemValue after this method returns.
                StateHolder.Keys.ItemValue = CheckReadingSites.Run(CheckReadingSites.ItemMember, StateHolder.Keys.Input);
                object count = CheckReadingSites.Run(CheckReadingSites.CountMember, CheckReadingSites.Run(CheckReadingSites.ListForCount, StateHolder.Keys.ItemValue));
                // The count must equal exactly 2 before the item lookups with argument 1 run.
                if (CheckReadingSites.Run(CheckReadingSites.CountIsTrue, CheckReadingSites.Run(CheckReadingSites.CountEquals, count, 2)))
                {
                    object kindItem = CheckReadingSites.Run(CheckReadingSites.KindItem, CheckReadingSites.Run(CheckReadingSites.ListForKind, StateHolder.Keys.ItemValue), 1);
                    object kind = CheckReadingSites.Run(CheckReadingSites.KindInvoke, CheckReadingSites.Run(CheckReadingSites.KindMember, kindItem));
                    // The kind text is lowercased before the comparison. If both sides are
                    // strings, dynamic equality compares them exactly, so a result that differs
                    // only in case fails.
                    if (CheckReadingSites.Run(CheckReadingSites.KindIsTrue, CheckReadingSites.Run(CheckReadingSites.KindEquals, kind, StringTable.Decode(280265).ToLower())))
                    {
                        object measureItem = CheckReadingSites.Run(CheckReadingSites.MeasureItem, CheckReadingSites.Run(CheckReadingSites.ListForMeasure, StateHolder.Keys.ItemValue), 1);
                        // The absolute tolerance is 0.002. For example, 853509.4505 differs by
                        // about 0.0013 and passes, while 853509.452 differs by about 0.0028 and
                        // fails. A NaN always fails, because any comparison with NaN is false.
                        if (Math.Abs(DynamicCallSites.ToDouble(measureItem) - 853509.449228355) < 0.002)
                        {
                            object valuesItem = CheckReadingSites.Run(CheckReadingSites.ValuesItem, CheckReadingSites.Run(CheckReadingSites.ListForValues, StateHolder.Keys.ItemValue), 1);
                            // The two locals start as null and receive the out values here.
                            CheckReadingSites.Run(CheckReadingSites.ReadValues, valuesItem, ref lowerCorner, ref upperCorner);
                            // These casts throw InvalidCastException if the out values are not
                            // double arrays, and the indexing below needs at least three elements
                            // in each array.
                            double[] first = (double[])lowerCorner;
                            double[] second = (double[])upperCorner;
                            // Each coordinate gets its own tolerance of 0.02. For example, -563.84
                            // differs from the first expected value by about 0.0075 and passes.
                            if (Math.Abs(first[0] - -563.847541000509) < 0.02 && Math.Abs(first[1] - -1622.09595830525) < 0.02)
                            {
                                // The expected third value is essentially zero, so any value
                                // between -0.02 and 0.02 passes.
                                if (Math.Abs(first[2] - -1.13686837721616E-13) < 0.02)
                                {
                                    // The truncated first coordinate, -563, becomes part of the
                                    // verification string. This happens even when the second
                                    // triple later fails, in which case score stays 0.
                                    name = ((int)first[0]).ToString();
                                    // All three coordinates of the second array must be within
                                    // 0.02 for the score to rise.
                                    if (Math.Abs(second[0] - 1003.8475410005) < 0.02 && Math.Abs(second[1] - -766.152458999494) < 0.02 && Math.Abs(second[2] - 745.708248876072) < 0.02)
                                    {
                                        // The score can only be 0 or 1, so the first part of the
                                        // verification string, four times the score, is either "0"
                                        // or "4".
                                        score++;
                                    }
                                }
                            }
                        }
                    }
                }
                // The verification string interleaves the score and name in a fixed pattern. With
                // score = 1 and name "-563", it starts "4-5631-56311-563". With score = 0 and an empty
                // name, it is "0" followed by "0" repeated eleven times.
                if (ResultReporter.Report(id, score, string.Concat(new string[] { (score + score + score + score).ToString(), name, score.ToString(), name, score.ToString(), score.ToString(), name, score.ToString(), score.ToString(), score.ToString(), score.ToString(), name, score.ToString(), name, score.ToString(), score.ToString(), score.ToString(), score.ToString() })))
                {
                    // The text has 18 parts: five copies of the name and thirteen numeric parts,
                    // namely the leading four-times score and twelve copies of the score.
                    return 1;
                }
            }
            // This is reached either when Input is null, which means no report is made, or when
            // the report returns false.
            return 0;
        }
    }
}
