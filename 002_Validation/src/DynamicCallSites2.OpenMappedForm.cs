/*
 * Opens a form chosen by the current version and then reads one control value from it through
 * late-bound calls. The lookup goes root collection, then the form, then its first child, then an
 * item, then a value, then an invoke, then a static conversion, then a truth test. The resulting
 * one-point score goes to ResultReporter. The call sites live in static fields and are built on
 * first use, so later calls reuse the same binders.
 */
using System;



using System.Collections.Generic;




using System.Diagnostics.CodeAnalysis;


using System.Windows;

using System.Windows.Threading;

using System.Windows.Controls;

using System.Windows.Controls.Primitives;




using System.Windows.Interop;


using System.Windows.Media.Animation;





using System.Linq.Expressions;

using System.Runtime.CompilerServices;

using Microsoft.CSharp.RuntimeBinder;


namespace Validation

{
    internal partial class DynamicCallSites2

    {

        /// <summary>
        /// Holds the cached dynamic call sites, one per step of the member chain walked in
        /// OpenMappedForm; each stays null until that method first builds it.
        /// </summary>
        private static class ControlCheckSites

        {

            public static CallSite<Func<CallSite, object, bool>> IsTrueSite;

            public static CallSite<Func<CallSite, Type, object, object>> ConvertSite;

            public static CallSite<Func<CallSite, object, object>> InvokeSite;

            public static CallSite<Func<CallSite, object, object>> ValueMemberSite;

            public static CallSite<Func<CallSite, object, object, object>> ItemIndexSite;

            public static CallSite<Func<CallSite, object, object>> ItemMemberSite;

            public static CallSite<Func<CallSite, object, object, object>> ChildIndexSite;

            public static CallSite<Func<CallSite, object, object>> ChildMemberSite;

            public static CallSite<Func<CallSite, object, object, object>> RootIndexSite;

            public static CallSite<Func<CallSite, object, object>> RootMemberSite;

        }


        /// <summary>
        /// Builds count argument descriptors with no flags, so the binder takes each argument's
        /// runtime type; PlainArguments(1) describes just the receiver.
        /// </summary>
        private static CSharpArgumentInfo[] PlainArguments(int count)

        {

            CSharpArgumentInfo[] arguments = new CSharpArgumentInfo[count];

            for (int i = 0; i < count; i++)

            {

                arguments[i] = CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null);

            }

            return arguments;

        }


        /// <summary>
        /// Describes an indexer call: the receiver is bound by runtime type and the index by its
        /// compile-time type, which here is object because the indexes are passed boxed.
        /// </summary>
        private static CSharpArgumentInfo[] IndexArguments()

        {

            return new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) };

        }


        /// <summary>
        /// Returns 1 when ResultReporter accepts the report and 0 otherwise; the score itself is
        /// only ever 0 or 1.
        /// </summary>
        public static int OpenMappedForm(int taskId)

        {

            int score = 0;

            Dictionary<string, object[]> formsByVersion = new Dictionary<string, object[]>();

            formsByVersion.Add(StringTable.Decode(1986), new object[]{StringTable.Decode(70790), 4});

            formsByVersion.Add(StringTable.Decode(36425), new object[]{StringTable.Decode(70875), 8});

            formsByVersion.Add(StringTable.Decode(17179), new object[]{StringTable.Decode(70907), 8});

            // Indexing by StateHolder.AccessVersion throws KeyNotFoundException if the current
            // version is not one of the three keys, so nothing below runs in that case.
            DynamicCallSites3.Application2.DoCmd.OpenForm(formsByVersion[StateHolder.AccessVersion][0]);

            // Each site is created only while its field is null, so the binder set-up cost is paid
            // once and later calls go straight to the cached Target delegates.
            if (ControlCheckSites.IsTrueSite == null)

            {

                ControlCheckSites.IsTrueSite = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites2), PlainArguments(1)));

            }

            if (ControlCheckSites.ConvertSite == null)

            {

                ControlCheckSites.ConvertSite = CallSite<Func<CallSite, Type, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(185016), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsStaticType, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));

            }

            if (ControlCheckSites.InvokeSite == null)

            {

                ControlCheckSites.InvokeSite = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(182977), null, typeof(DynamicCallSites2), PlainArguments(1)));

            }

            if (ControlCheckSites.ValueMemberSite == null)

            {

                ControlCheckSites.ValueMemberSite = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(196727), typeof(DynamicCallSites2), PlainArguments(1)));

            }

            if (ControlCheckSites.ItemIndexSite == null)

            {

                ControlCheckSites.ItemIndexSite = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), IndexArguments()));

            }

            if (ControlCheckSites.ItemMemberSite == null)

            {

                ControlCheckSites.ItemMemberSite = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(182892), typeof(DynamicCallSites2), PlainArguments(1)));

            }

            if (ControlCheckSites.ChildIndexSite == null)

            {

                ControlCheckSites.ChildIndexSite = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), IndexArguments()));

            }

            if (ControlCheckSites.ChildMemberSite == null)

            {

                ControlCheckSites.ChildMemberSite = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(20856), typeof(DynamicCallSites2), PlainArguments(1)));

            }

            if (ControlCheckSites.RootIndexSite == null)

            {

                ControlCheckSites.RootIndexSite = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), IndexArguments()));

            }

            if (ControlCheckSites.RootMemberSite == null)

            {

                ControlCheckSites.RootMemberSite = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(182909), typeof(DynamicCallSites2), PlainArguments(1)));

            }

            // The chain must run in this order because each step's result is the receiver of the
            // next; a missing member at any step throws RuntimeBinderException.
            object root = ControlCheckSites.RootMemberSite.Target(ControlCheckSites.RootMemberSite, (object)DynamicCallSites3.Application2);

            // Uses the same form name that was passed to OpenForm, so the form being inspected is
            // the one just opened.
            object form = ControlCheckSites.RootIndexSite.Target(ControlCheckSites.RootIndexSite, root, formsByVersion[StateHolder.AccessVersion][0]);

            object children = ControlCheckSites.ChildMemberSite.Target(ControlCheckSites.ChildMemberSite, form);

            // Always takes the child at index 0, whatever the version.
            object child = ControlCheckSites.ChildIndexSite.Target(ControlCheckSites.ChildIndexSite, children, (object)0);

            object items = ControlCheckSites.ItemMemberSite.Target(ControlCheckSites.ItemMemberSite, child);

            // The item index depends on the version: 4 for the first key, 8 for the other two.
            object item = ControlCheckSites.ItemIndexSite.Target(ControlCheckSites.ItemIndexSite, items, formsByVersion[StateHolder.AccessVersion][1]);

            object value = ControlCheckSites.ValueMemberSite.Target(ControlCheckSites.ValueMemberSite, item);

            // Calls the bound method on the value with no arguments, and the static conversion
            // below works on that result.
            object invoked = ControlCheckSites.InvokeSite.Target(ControlCheckSites.InvokeSite, value);

            object converted = ControlCheckSites.ConvertSite.Target(ControlCheckSites.ConvertSite, typeof(Convert), invoked);

            // The IsTrue site applies C#'s truth test to the converted result, so anything not
            // convertible to bool throws at runtime and does not count as false.
            if (ControlCheckSites.IsTrueSite.Target(ControlCheckSites.IsTrueSite, converted))

            {

                score = score + 1;

            }

            // The third argument sums score nine times, giving "0" when the score is 0 and "9"
            // when it is 1; Trim has no effect on these digit strings.
            if (ResultReporter.Report(taskId, Convert.ToInt32(score), (score + Convert.ToInt32(score) + score + score + score + score + score + score + score).ToString().Trim()))

            {

                return 1;

            }

            return 0;

        }
    }
}
