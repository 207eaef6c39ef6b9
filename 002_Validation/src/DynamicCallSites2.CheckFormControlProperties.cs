/*
 * Scores one exercise against a form in the running Access application. It reads the shared
 * application object `DynamicCallSites3.Application2` and walks the form's controls through
 * late-bound dynamic call sites. It compares selected values of each control with expected strings
 * chosen by `StateHolder.AccessVersion`. The call sites are created lazily and kept in the static
 * fields of `DynamicCallSites2.CallSiteCache31`, so later calls reuse them. The order of steps is:
 * build the expectation table, open the form in preview, count the controls, score each control in
 * one of two branches chosen by a property read through `MaintenanceRunner.GetProperty`, close the
 * form, and pass the total to `ResultReporter.Report`, whose answer sets the return value.
 */
namespace Validation
{
    using System;
    using System.Linq.Expressions;
    using System.Runtime.CompilerServices;
    using Microsoft.CSharp.RuntimeBinder;

    internal partial class DynamicCallSites2
    {
        /// <summary>
        /// Returns 1 only when `ResultReporter.Report` accepts the score for `questionNumber`, and
        /// 0 in every other case. That includes the case where no application object is available,
        /// in which nothing is opened or reported. `questionNumber` is used only as the first
        /// argument to the report. The score itself is built from weighted matches: 1 or 100 points
        /// per passing check, summed over all controls of the form.
        /// </summary>
        public static int CheckFormControlProperties(int questionNumber)
        {
            // Loop counter over the controls. It also serves as the index into the control
            // collection in every per-control expression chain, so it must stay in step with the
            // loop.
            int index = 0;
            // Number of controls, read once before the loop. The loop bound is not refreshed while
            // the loop runs.
            int controlCount = 0;
            // Running total of points. A control in the first branch can add 1, 100 and 100 (up to
            // 201); a control in the second branch can add 1 and 1 (up to 2). The totals of all
            // controls are summed.
            int score = 0;
            // Each version key maps to seven expected strings. Slot 0 is the form name used both
            // to open and to close the form. Slots 1 to 3 feed the three checks of the first
            // control branch, slot 4 the first check of the second branch, and slots 5 and 6 are
            // spliced into the text that the last check compares against.
            System.Collections.Generic.Dictionary<string, string[]> expectations = new System.Collections.Generic.Dictionary<string, string[]>();
            // The arrays are indexed by position only, so every entry must keep exactly this slot
            // order. In this entry, slots 2 and 5 use the same string-table index, as do slots 3
            // and 6, so each pair holds the same text.
            expectations.Add(StringTable.Decode(1986), new string[] { StringTable.Decode(38365), StringTable.Decode(117127), StringTable.Decode(71054), StringTable.Decode(73248), StringTable.Decode(129409), StringTable.Decode(71054), StringTable.Decode(73248) });
            // The second version key. Slot 4 uses the same string-table index as slot 4 of the
            // first entry, so both versions expect the same text there.
            expectations.Add(StringTable.Decode(36425), new string[] { StringTable.Decode(38319), StringTable.Decode(117171), StringTable.Decode(134116), StringTable.Decode(73280), StringTable.Decode(129409), StringTable.Decode(172923), StringTable.Decode(172896) });
            // The third version key. Slots 2 and 6 share one string-table index and slots 3 and 5
            // share another, which is the reverse of the pairing in the first entry. If
            // `StateHolder.AccessVersion` matches none of the three keys, the first lookup (in
            // `OpenForm`) throws `KeyNotFoundException`.
            expectations.Add(StringTable.Decode(17179), new string[] { StringTable.Decode(38407), StringTable.Decode(195875), StringTable.Decode(71334), StringTable.Decode(73329), StringTable.Decode(195900), StringTable.Decode(73329), StringTable.Decode(71334) });
            // Without an application object, the method skips straight to returning 0. Otherwise
            // it opens the form named in slot 0 in preview view, which must happen before the
            // control chains below are evaluated against the application.
            if (DynamicCallSites3.Application2 != null)
            {
                ((Microsoft.Office.Interop.Access._Application)DynamicCallSites3.Application2)
                    .DoCmd.OpenForm(expectations[StateHolder.AccessVersion][0], Microsoft.Office.Interop.Access.AcFormView.acPreview);
                // Resets the tally right before scoring starts. Nothing between the declaration
                // and this point changes the score.
                score = 0;
                // Each call site is created on first use and stored in a static field; later
                // calls, and later iterations of the loop, skip the binder setup. The null test is
                // the only guard around that creation.
                if (DynamicCallSites2.CallSiteCache31.IntConversionSite01 == null)
                {
                    // This binds an implicit conversion of the dynamic count value to `int`. If
                    // the runtime value cannot be converted, the binder raises
                    // `RuntimeBinderException` when the site is invoked.
                    DynamicCallSites2.CallSiteCache31.IntConversionSite01 = CallSite<Func<CallSite, object, int>>.Create(Binder.Convert(CSharpBinderFlags.None, typeof(int), typeof(DynamicCallSites2)));
                }

                // The delegate is copied into a local and later called as `Target(site, ...)`. The
                // site is passed back in so it can extend its own rule cache when it meets new
                // runtime types.
                Func<CallSite, object, int> countToIntCall = DynamicCallSites2.CallSiteCache31.IntConversionSite01.Target;
                CallSite<Func<CallSite, object, int>> countToIntSite = DynamicCallSites2.CallSiteCache31.IntConversionSite01;
                if (DynamicCallSites2.CallSiteCache31.UnarySite04 == null)
                {
                    // This is a plain member read (no `ResultIndexed`), applied to the collection
                    // produced by `UnarySite03`. Its result is what the conversion site turns into
                    // the loop bound.
                    DynamicCallSites2.CallSiteCache31.UnarySite04 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(93794), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                }

                Func<CallSite, object, object> countMemberCall = DynamicCallSites2.CallSiteCache31.UnarySite04.Target;
                CallSite<Func<CallSite, object, object>> countMemberSite = DynamicCallSites2.CallSiteCache31.UnarySite04;
                if (DynamicCallSites2.CallSiteCache31.UnarySite03 == null)
                {
                    // The collection member is read here without `ResultIndexed` because the next
                    // step reads a member from it. The per-control chains bind the same member
                    // name with `ResultIndexed`, because there the collection is indexed by the
                    // loop counter.
                    DynamicCallSites2.CallSiteCache31.UnarySite03 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(182892), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                }

                Func<CallSite, object, object> countListCall = DynamicCallSites2.CallSiteCache31.UnarySite03.Target;
                CallSite<Func<CallSite, object, object>> countListSite = DynamicCallSites2.CallSiteCache31.UnarySite03;
                if (DynamicCallSites2.CallSiteCache31.BinarySite02 == null)
                {
                    // This is an index read with a dynamic receiver and an `int` index whose
                    // compile-time type is kept (`UseCompileTimeType`). It is applied with index 0
                    // to the value produced by `UnarySite02`.
                    DynamicCallSites2.CallSiteCache31.BinarySite02 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                }

                Func<CallSite, object, object, object> countItemIndexCall = DynamicCallSites2.CallSiteCache31.BinarySite02.Target;
                CallSite<Func<CallSite, object, object, object>> countItemIndexSite = DynamicCallSites2.CallSiteCache31.BinarySite02;
                if (DynamicCallSites2.CallSiteCache31.UnarySite02 == null)
                {
                    // `ResultIndexed` tells the binder that the member's value is indexed right
                    // away, as in `x.Member[0]`; this lets it handle indexed properties of the
                    // late-bound object.
                    DynamicCallSites2.CallSiteCache31.UnarySite02 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(20856), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                }

                Func<CallSite, object, object> countItemCall = DynamicCallSites2.CallSiteCache31.UnarySite02.Target;
                CallSite<Func<CallSite, object, object>> countItemSite = DynamicCallSites2.CallSiteCache31.UnarySite02;
                if (DynamicCallSites2.CallSiteCache31.BinarySite01 == null)
                {
                    // This index site is applied with index 0 to the first member read from the
                    // application object.
                    DynamicCallSites2.CallSiteCache31.BinarySite01 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                }

                Func<CallSite, object, object, object> countRootIndexCall = DynamicCallSites2.CallSiteCache31.BinarySite01.Target;
                CallSite<Func<CallSite, object, object, object>> countRootIndexSite = DynamicCallSites2.CallSiteCache31.BinarySite01;
                if (DynamicCallSites2.CallSiteCache31.UnarySite01 == null)
                {
                    // This is the first link of the chain: a member read directly on
                    // `DynamicCallSites3.Application2`, whose result is then indexed.
                    DynamicCallSites2.CallSiteCache31.UnarySite01 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(182909), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                }

                // Read this from the inside out: application → `UnarySite01` member → `[0]` →
                // `UnarySite02` member → `[0]` → `UnarySite03` collection → `UnarySite04` member →
                // `int`. For example, if the last member yields 5, the loop below visits indices 0
                // to 4.
                controlCount = countToIntCall(
                    countToIntSite,
                    countMemberCall(
                        countMemberSite,
                        countListCall(
                            countListSite,
                            countItemIndexCall(
                                countItemIndexSite,
                                countItemCall(
                                    countItemSite,
                                    countRootIndexCall(
                                        countRootIndexSite,
                                        DynamicCallSites2.CallSiteCache31.UnarySite01.Target(
                                            DynamicCallSites2.CallSiteCache31.UnarySite01,
                                            DynamicCallSites3.Application2),
                                        0)),
                                0))));
                // Resets the counter for the loop. It has not been changed since it was declared.
                index = 0;

                // If the count is 0, no control is scored. The score stays 0, yet the form is
                // still closed and the zero score is still reported.
                for (; index < controlCount; index++)
                {
                    if (DynamicCallSites2.CallSiteCache31.UnarySite08 == null)
                    {
                        // This member read is the last step of the control chain. It is applied to
                        // the collection item at the loop index, and its result is the object
                        // handed to `MaintenanceRunner.GetProperty` to pick the branch.
                        DynamicCallSites2.CallSiteCache31.UnarySite08 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(182920), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                    }

                    Func<CallSite, object, object> controlMemberCall = DynamicCallSites2.CallSiteCache31.UnarySite08.Target;
                    CallSite<Func<CallSite, object, object>> controlMemberSite = DynamicCallSites2.CallSiteCache31.UnarySite08;
                    if (DynamicCallSites2.CallSiteCache31.BinarySite05 == null)
                    {
                        // This index site takes the loop counter rather than a constant, so it
                        // selects a different item on each pass.
                        DynamicCallSites2.CallSiteCache31.BinarySite05 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                    }

                    Func<CallSite, object, object, object> controlIndexCall = DynamicCallSites2.CallSiteCache31.BinarySite05.Target;
                    CallSite<Func<CallSite, object, object, object>> controlIndexSite = DynamicCallSites2.CallSiteCache31.BinarySite05;
                    if (DynamicCallSites2.CallSiteCache31.UnarySite07 == null)
                    {
                        // The same collection member as `UnarySite03`, but with `ResultIndexed`,
                        // because here the collection is indexed immediately by `index`.
                        DynamicCallSites2.CallSiteCache31.UnarySite07 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(182892), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                    }

                    Func<CallSite, object, object> controlListCall = DynamicCallSites2.CallSiteCache31.UnarySite07.Target;
                    CallSite<Func<CallSite, object, object>> controlListSite = DynamicCallSites2.CallSiteCache31.UnarySite07;
                    if (DynamicCallSites2.CallSiteCache31.BinarySite04 == null)
                    {
                        // This index site is applied with index 0 to the value of `UnarySite06`.
                        // It mirrors `BinarySite02` in the counting chain.
                        DynamicCallSites2.CallSiteCache31.BinarySite04 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                    }

                    Func<CallSite, object, object, object> controlItemIndexCall = DynamicCallSites2.CallSiteCache31.BinarySite04.Target;
                    CallSite<Func<CallSite, object, object, object>> controlItemIndexSite = DynamicCallSites2.CallSiteCache31.BinarySite04;
                    if (DynamicCallSites2.CallSiteCache31.UnarySite06 == null)
                    {
                        // The same member name as `UnarySite02`, bound again on a site of its own.
                        // Each expression chain keeps separate sites and therefore separate rule
                        // caches.
                        DynamicCallSites2.CallSiteCache31.UnarySite06 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(20856), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                    }

                    Func<CallSite, object, object> controlItemCall = DynamicCallSites2.CallSiteCache31.UnarySite06.Target;
                    CallSite<Func<CallSite, object, object>> controlItemSite = DynamicCallSites2.CallSiteCache31.UnarySite06;
                    if (DynamicCallSites2.CallSiteCache31.BinarySite03 == null)
                    {
                        // This index site is applied with index 0 to the application-level member
                        // read by `UnarySite05`.
                        DynamicCallSites2.CallSiteCache31.BinarySite03 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                    }

                    Func<CallSite, object, object, object> controlRootIndexCall = DynamicCallSites2.CallSiteCache31.BinarySite03.Target;
                    CallSite<Func<CallSite, object, object, object>> controlRootIndexSite = DynamicCallSites2.CallSiteCache31.BinarySite03;
                    if (DynamicCallSites2.CallSiteCache31.UnarySite05 == null)
                    {
                        // The same first link as `UnarySite01`, on its own site. It is evaluated
                        // anew from the application object on every iteration.
                        DynamicCallSites2.CallSiteCache31.UnarySite05 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(182909), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                    }

                    // The whole path is rebuilt from the application on each pass: application →
                    // member `[0]` → member `[0]` → collection `[index]` → member. Only the call
                    // sites carry over between iterations; no intermediate object does.
                    object control = controlMemberCall(
                        controlMemberSite,
                        controlIndexCall(
                            controlIndexSite,
                            controlListCall(
                                controlListSite,
                                controlItemIndexCall(
                                    controlItemIndexSite,
                                    controlItemCall(
                                        controlItemSite,
                                        controlRootIndexCall(
                                            controlRootIndexSite,
                                            DynamicCallSites2.CallSiteCache31.UnarySite05.Target(
                                                DynamicCallSites2.CallSiteCache31.UnarySite05,
                                                DynamicCallSites3.Application2),
                                            0)),
                                    0)),
                            index));
                    // The branch is chosen by one property of the control, read by name and
                    // compared with `==` on strings, which is ordinal and case-sensitive.
                    // `ToString` is called directly on the property value, so that value must be
                    // non-null. A control matching neither text scores nothing.
                    if (MaintenanceRunner.GetProperty(control, StringTable.Decode(195925)).ToString() ==
                        StringTable.Decode(26118))
                    {
                        // The `IsTrue` operation turns the object result of the dynamic equality
                        // test into the `bool` that the `if` needs.
                        if (DynamicCallSites2.CallSiteCache31.TruthSite01 == null)
                        {
                            // Each of the five checks has its own `IsTrue` site (`TruthSite01` to
                            // `TruthSite05`), even though they are all bound with identical
                            // arguments.
                            DynamicCallSites2.CallSiteCache31.TruthSite01 = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        Func<CallSite, object, bool> firstTruthCall = DynamicCallSites2.CallSiteCache31.TruthSite01.Target;
                        CallSite<Func<CallSite, object, bool>> firstTruthSite = DynamicCallSites2.CallSiteCache31.TruthSite01;
                        if (DynamicCallSites2.CallSiteCache31.IndexGetSite01 == null)
                        {
                            // Binary equality between a dynamic value and the constant integer 0.
                            // The result is compared with 0, so this check passes only when the
                            // static call below returns a value equal to zero.
                            DynamicCallSites2.CallSiteCache31.IndexGetSite01 = CallSite<Func<CallSite, object, int, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                        }

                        Func<CallSite, object, int, object> firstEqualCall = DynamicCallSites2.CallSiteCache31.IndexGetSite01.Target;
                        CallSite<Func<CallSite, object, int, object>> firstEqualSite = DynamicCallSites2.CallSiteCache31.IndexGetSite01;
                        if (DynamicCallSites2.CallSiteCache31.ConvertSite01 == null)
                        {
                            // A late-bound static call on the type passed as the first argument:
                            // `IsStaticType` marks that argument as a type, not an instance. The
                            // call takes three more arguments: the control's text, a compile-time
                            // string, and a constant `bool`.
                            DynamicCallSites2.CallSiteCache31.ConvertSite01 = CallSite<Func<CallSite, Type, object, string, bool, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(195948), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsStaticType, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                        }

                        Func<CallSite, Type, object, string, bool, object> firstCompareCall = DynamicCallSites2.CallSiteCache31.ConvertSite01.Target;
                        CallSite<Func<CallSite, Type, object, string, bool, object>> firstCompareSite = DynamicCallSites2.CallSiteCache31.ConvertSite01;
                        // This is the receiver for the static call above. Because the call is
                        // bound against `string`, the method is looked up among the static members
                        // of `string`.
                        Type firstCompareType = typeof(string);
                        if (DynamicCallSites2.CallSiteCache31.UnarySite13 == null)
                        {
                            // A no-argument method call on the value produced by `UnarySite12`.
                            // Its result is the text handed to the static call.
                            DynamicCallSites2.CallSiteCache31.UnarySite13 = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(182977), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        Func<CallSite, object, object> firstTextCall = DynamicCallSites2.CallSiteCache31.UnarySite13.Target;
                        CallSite<Func<CallSite, object, object>> firstTextSite = DynamicCallSites2.CallSiteCache31.UnarySite13;
                        if (DynamicCallSites2.CallSiteCache31.UnarySite12 == null)
                        {
                            // This member is read from the control item at the current index. The
                            // second and third checks read the same member name through their own
                            // sites.
                            DynamicCallSites2.CallSiteCache31.UnarySite12 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(116207), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        Func<CallSite, object, object> firstMemberCall = DynamicCallSites2.CallSiteCache31.UnarySite12.Target;
                        CallSite<Func<CallSite, object, object>> firstMemberSite = DynamicCallSites2.CallSiteCache31.UnarySite12;
                        if (DynamicCallSites2.CallSiteCache31.BinarySite08 == null)
                        {
                            // This index site takes `index`, which selects the same control the
                            // branch test was run on.
                            DynamicCallSites2.CallSiteCache31.BinarySite08 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                        }

                        Func<CallSite, object, object, object> firstIndexCall = DynamicCallSites2.CallSiteCache31.BinarySite08.Target;
                        CallSite<Func<CallSite, object, object, object>> firstIndexSite = DynamicCallSites2.CallSiteCache31.BinarySite08;
                        if (DynamicCallSites2.CallSiteCache31.UnarySite11 == null)
                        {
                            // The collection member with `ResultIndexed`, the same binding as
                            // `UnarySite07`, on a separate site for this check.
                            DynamicCallSites2.CallSiteCache31.UnarySite11 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(182892), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        Func<CallSite, object, object> firstListCall = DynamicCallSites2.CallSiteCache31.UnarySite11.Target;
                        CallSite<Func<CallSite, object, object>> firstListSite = DynamicCallSites2.CallSiteCache31.UnarySite11;
                        if (DynamicCallSites2.CallSiteCache31.BinarySite07 == null)
                        {
                            // This index site is applied with constant 0 to the value of
                            // `UnarySite10`.
                            DynamicCallSites2.CallSiteCache31.BinarySite07 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                        }

                        Func<CallSite, object, object, object> firstItemIndexCall = DynamicCallSites2.CallSiteCache31.BinarySite07.Target;
                        CallSite<Func<CallSite, object, object, object>> firstItemIndexSite = DynamicCallSites2.CallSiteCache31.BinarySite07;
                        if (DynamicCallSites2.CallSiteCache31.UnarySite10 == null)
                        {
                            // The same member name as `UnarySite02` and `UnarySite06`, with
                            // `ResultIndexed` because `[0]` follows.
                            DynamicCallSites2.CallSiteCache31.UnarySite10 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(20856), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        Func<CallSite, object, object> firstItemCall = DynamicCallSites2.CallSiteCache31.UnarySite10.Target;
                        CallSite<Func<CallSite, object, object>> firstItemSite = DynamicCallSites2.CallSiteCache31.UnarySite10;
                        if (DynamicCallSites2.CallSiteCache31.BinarySite06 == null)
                        {
                            // This index site is applied with constant 0 to the application-level
                            // member read by `UnarySite09`.
                            DynamicCallSites2.CallSiteCache31.BinarySite06 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                        }

                        Func<CallSite, object, object, object> firstRootIndexCall = DynamicCallSites2.CallSiteCache31.BinarySite06.Target;
                        CallSite<Func<CallSite, object, object, object>> firstRootIndexSite = DynamicCallSites2.CallSiteCache31.BinarySite06;
                        if (DynamicCallSites2.CallSiteCache31.UnarySite09 == null)
                        {
                            // The first link of the first check's chain. It re-reads the
                            // application-level member instead of reusing the control object found
                            // earlier.
                            DynamicCallSites2.CallSiteCache31.UnarySite09 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(182909), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        // Evaluated as `string.M(item.Member.Call(), slot1, true) == 0`, where
                        // `item` is the control at `index`. The chain is walked from the
                        // application object again. The comparison is dynamic, so a non-numeric
                        // result from the static call would make the equality binding fail at run
                        // time.
                        if (
                            firstTruthCall(
                                firstTruthSite,
                                firstEqualCall(
                                    firstEqualSite,
                                    firstCompareCall(
                                        firstCompareSite,
                                        firstCompareType,
                                        firstTextCall(
                                            firstTextSite,
                                            firstMemberCall(
                                                firstMemberSite,
                                                firstIndexCall(
                                                    firstIndexSite,
                                                    firstListCall(
                                                        firstListSite,
                                                        firstItemIndexCall(
                                                            firstItemIndexSite,
                                                            firstItemCall(
                                                                firstItemSite,
                                                                firstRootIndexCall(
                                                                    firstRootIndexSite,
                                                                    DynamicCallSites2.CallSiteCache31.UnarySite09.Target(
                                                                        DynamicCallSites2.CallSiteCache31.UnarySite09,
                                                                        DynamicCallSites3.Application2),
                                                                    0)),
                                                            0)),
                                                    index))),
                                        expectations[StateHolder.AccessVersion][1],
                                        true),
                                    0)))
                        {
                            // A pass here is worth one point. That keeps it distinguishable from
                            // the 100-point checks: for example, a total of 201 means one control
                            // passed all three first-branch checks.
                            score++;
                        }

                        // The second check uses a direct string equality instead of the static
                        // three-argument call of the first check.
                        if (DynamicCallSites2.CallSiteCache31.TruthSite02 == null)
                        {
                            DynamicCallSites2.CallSiteCache31.TruthSite02 = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        Func<CallSite, object, bool> secondTruthCall = DynamicCallSites2.CallSiteCache31.TruthSite02.Target;
                        CallSite<Func<CallSite, object, bool>> secondTruthSite = DynamicCallSites2.CallSiteCache31.TruthSite02;
                        if (DynamicCallSites2.CallSiteCache31.MemberGetSite01 == null)
                        {
                            // Binary equality between a dynamic value and a compile-time `string`.
                            // When the dynamic side is a string at run time, this is ordinal,
                            // case-sensitive string equality.
                            DynamicCallSites2.CallSiteCache31.MemberGetSite01 = CallSite<Func<CallSite, object, string, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                        }

                        // The equality site's result is still typed `object` here. `TruthSite02`
                        // is what reduces it to a `bool`.
                        Func<CallSite, object, string, object> secondEqualCall = DynamicCallSites2.CallSiteCache31.MemberGetSite01.Target;
                        CallSite<Func<CallSite, object, string, object>> secondEqualSite = DynamicCallSites2.CallSiteCache31.MemberGetSite01;
                        if (DynamicCallSites2.CallSiteCache31.UnarySite18 == null)
                        {
                            // Binds the same no-argument method name as `UnarySite13`. Applied to
                            // the same member of the same control, it yields the same value the
                            // first check inspected.
                            DynamicCallSites2.CallSiteCache31.UnarySite18 = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(182977), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        Func<CallSite, object, object> secondTextCall = DynamicCallSites2.CallSiteCache31.UnarySite18.Target;
                        CallSite<Func<CallSite, object, object>> secondTextSite = DynamicCallSites2.CallSiteCache31.UnarySite18;
                        if (DynamicCallSites2.CallSiteCache31.UnarySite17 == null)
                        {
                            // The same member name as `UnarySite12`, read again from the control
                            // at `index`.
                            DynamicCallSites2.CallSiteCache31.UnarySite17 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(116207), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        Func<CallSite, object, object> secondMemberCall = DynamicCallSites2.CallSiteCache31.UnarySite17.Target;
                        CallSite<Func<CallSite, object, object>> secondMemberSite = DynamicCallSites2.CallSiteCache31.UnarySite17;
                        if (DynamicCallSites2.CallSiteCache31.BinarySite11 == null)
                        {
                            // This index site takes `index`, so the second check targets the same
                            // control as the first.
                            DynamicCallSites2.CallSiteCache31.BinarySite11 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                        }

                        Func<CallSite, object, object, object> secondIndexCall = DynamicCallSites2.CallSiteCache31.BinarySite11.Target;
                        CallSite<Func<CallSite, object, object, object>> secondIndexSite = DynamicCallSites2.CallSiteCache31.BinarySite11;
                        if (DynamicCallSites2.CallSiteCache31.UnarySite16 == null)
                        {
                            // The collection member with `ResultIndexed`, rebound for this check.
                            DynamicCallSites2.CallSiteCache31.UnarySite16 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(182892), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        Func<CallSite, object, object> secondListCall = DynamicCallSites2.CallSiteCache31.UnarySite16.Target;
                        CallSite<Func<CallSite, object, object>> secondListSite = DynamicCallSites2.CallSiteCache31.UnarySite16;
                        if (DynamicCallSites2.CallSiteCache31.BinarySite10 == null)
                        {
                            // This index site is applied with constant 0 to the value of
                            // `UnarySite15`.
                            DynamicCallSites2.CallSiteCache31.BinarySite10 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                        }

                        Func<CallSite, object, object, object> secondItemIndexCall = DynamicCallSites2.CallSiteCache31.BinarySite10.Target;
                        CallSite<Func<CallSite, object, object, object>> secondItemIndexSite = DynamicCallSites2.CallSiteCache31.BinarySite10;
                        if (DynamicCallSites2.CallSiteCache31.UnarySite15 == null)
                        {
                            // The same member name as `UnarySite10`, on this check's own site.
                            DynamicCallSites2.CallSiteCache31.UnarySite15 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(20856), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        Func<CallSite, object, object> secondItemCall = DynamicCallSites2.CallSiteCache31.UnarySite15.Target;
                        CallSite<Func<CallSite, object, object>> secondItemSite = DynamicCallSites2.CallSiteCache31.UnarySite15;
                        if (DynamicCallSites2.CallSiteCache31.BinarySite09 == null)
                        {
                            // This index site is applied with constant 0 to the application-level
                            // member of `UnarySite14`.
                            DynamicCallSites2.CallSiteCache31.BinarySite09 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                        }

                        Func<CallSite, object, object, object> secondRootIndexCall = DynamicCallSites2.CallSiteCache31.BinarySite09.Target;
                        CallSite<Func<CallSite, object, object, object>> secondRootIndexSite = DynamicCallSites2.CallSiteCache31.BinarySite09;
                        if (DynamicCallSites2.CallSiteCache31.UnarySite14 == null)
                        {
                            // The first link of the second check's chain, read from
                            // `DynamicCallSites3.Application2`.
                            DynamicCallSites2.CallSiteCache31.UnarySite14 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(182909), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        // Evaluated as `item.Member.Call() == slot2`. The value compared is
                        // produced by the same member and method names as in the first check, here
                        // compared exactly against slot 2 of the version's array.
                        if (
                            secondTruthCall(
                                secondTruthSite,
                                secondEqualCall(
                                    secondEqualSite,
                                    secondTextCall(
                                        secondTextSite,
                                        secondMemberCall(
                                            secondMemberSite,
                                            secondIndexCall(
                                                secondIndexSite,
                                                secondListCall(
                                                    secondListSite,
                                                    secondItemIndexCall(
                                                        secondItemIndexSite,
                                                        secondItemCall(
                                                            secondItemSite,
                                                            secondRootIndexCall(
                                                                secondRootIndexSite,
                                                                DynamicCallSites2.CallSiteCache31.UnarySite14.Target(
                                                                    DynamicCallSites2.CallSiteCache31.UnarySite14,
                                                                    DynamicCallSites3.Application2),
                                                                0)),
                                                        0)),
                                                index))),
                                    expectations[StateHolder.AccessVersion][2])))
                        {
                            // Adds 100 points. Example: a first-branch control that passes only
                            // this check contributes 100; one that also passes the first check
                            // contributes 101.
                            score = score + 100;
                        }

                        // The third check repeats the path of the second one with its own sites,
                        // comparing against slot 3.
                        if (DynamicCallSites2.CallSiteCache31.TruthSite03 == null)
                        {
                            DynamicCallSites2.CallSiteCache31.TruthSite03 = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        Func<CallSite, object, bool> thirdTruthCall = DynamicCallSites2.CallSiteCache31.TruthSite03.Target;
                        CallSite<Func<CallSite, object, bool>> thirdTruthSite = DynamicCallSites2.CallSiteCache31.TruthSite03;
                        if (DynamicCallSites2.CallSiteCache31.MemberGetSite02 == null)
                        {
                            // Equality between a dynamic value and a compile-time string, bound
                            // the same way as `MemberGetSite01`.
                            DynamicCallSites2.CallSiteCache31.MemberGetSite02 = CallSite<Func<CallSite, object, string, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                        }

                        Func<CallSite, object, string, object> thirdEqualCall = DynamicCallSites2.CallSiteCache31.MemberGetSite02.Target;
                        CallSite<Func<CallSite, object, string, object>> thirdEqualSite = DynamicCallSites2.CallSiteCache31.MemberGetSite02;
                        if (DynamicCallSites2.CallSiteCache31.UnarySite23 == null)
                        {
                            // The same no-argument method name as `UnarySite13` and `UnarySite18`.
                            DynamicCallSites2.CallSiteCache31.UnarySite23 = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(182977), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        Func<CallSite, object, object> thirdTextCall = DynamicCallSites2.CallSiteCache31.UnarySite23.Target;
                        CallSite<Func<CallSite, object, object>> thirdTextSite = DynamicCallSites2.CallSiteCache31.UnarySite23;
                        if (DynamicCallSites2.CallSiteCache31.UnarySite22 == null)
                        {
                            // The same member name as the first and second checks, read from the
                            // control at `index`.
                            DynamicCallSites2.CallSiteCache31.UnarySite22 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(116207), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        Func<CallSite, object, object> thirdMemberCall = DynamicCallSites2.CallSiteCache31.UnarySite22.Target;
                        CallSite<Func<CallSite, object, object>> thirdMemberSite = DynamicCallSites2.CallSiteCache31.UnarySite22;
                        if (DynamicCallSites2.CallSiteCache31.BinarySite14 == null)
                        {
                            // This index site takes `index` for the third check's chain.
                            DynamicCallSites2.CallSiteCache31.BinarySite14 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                        }

                        Func<CallSite, object, object, object> thirdIndexCall = DynamicCallSites2.CallSiteCache31.BinarySite14.Target;
                        CallSite<Func<CallSite, object, object, object>> thirdIndexSite = DynamicCallSites2.CallSiteCache31.BinarySite14;
                        if (DynamicCallSites2.CallSiteCache31.UnarySite21 == null)
                        {
                            // The collection member with `ResultIndexed`, rebound for the third
                            // check.
                            DynamicCallSites2.CallSiteCache31.UnarySite21 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(182892), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        Func<CallSite, object, object> thirdListCall = DynamicCallSites2.CallSiteCache31.UnarySite21.Target;
                        CallSite<Func<CallSite, object, object>> thirdListSite = DynamicCallSites2.CallSiteCache31.UnarySite21;
                        if (DynamicCallSites2.CallSiteCache31.BinarySite13 == null)
                        {
                            // This index site is applied with constant 0 to the value of
                            // `UnarySite20`.
                            DynamicCallSites2.CallSiteCache31.BinarySite13 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                        }

                        Func<CallSite, object, object, object> thirdItemIndexCall = DynamicCallSites2.CallSiteCache31.BinarySite13.Target;
                        CallSite<Func<CallSite, object, object, object>> thirdItemIndexSite = DynamicCallSites2.CallSiteCache31.BinarySite13;
                        if (DynamicCallSites2.CallSiteCache31.UnarySite20 == null)
                        {
                            // The same member name as `UnarySite15`, on the third check's site.
                            DynamicCallSites2.CallSiteCache31.UnarySite20 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(20856), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        Func<CallSite, object, object> thirdItemCall = DynamicCallSites2.CallSiteCache31.UnarySite20.Target;
                        CallSite<Func<CallSite, object, object>> thirdItemSite = DynamicCallSites2.CallSiteCache31.UnarySite20;
                        if (DynamicCallSites2.CallSiteCache31.BinarySite12 == null)
                        {
                            // This index site is applied with constant 0 to the application-level
                            // member of `UnarySite19`.
                            DynamicCallSites2.CallSiteCache31.BinarySite12 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                        }

                        Func<CallSite, object, object, object> thirdRootIndexCall = DynamicCallSites2.CallSiteCache31.BinarySite12.Target;
                        CallSite<Func<CallSite, object, object, object>> thirdRootIndexSite = DynamicCallSites2.CallSiteCache31.BinarySite12;
                        if (DynamicCallSites2.CallSiteCache31.UnarySite19 == null)
                        {
                            // The first link of the third check's chain.
                            DynamicCallSites2.CallSiteCache31.UnarySite19 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(182909), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        // Evaluated as `item.Member.Call() == slot3`: the same value as in the
                        // second check, compared with slot 3 instead of slot 2. Both can pass only
                        // when slots 2 and 3 hold equal text for the active version.
                        if (
                            thirdTruthCall(
                                thirdTruthSite,
                                thirdEqualCall(
                                    thirdEqualSite,
                                    thirdTextCall(
                                        thirdTextSite,
                                        thirdMemberCall(
                                            thirdMemberSite,
                                            thirdIndexCall(
                                                thirdIndexSite,
                                                thirdListCall(
                                                    thirdListSite,
                                                    thirdItemIndexCall(
                                                        thirdItemIndexSite,
                                                        thirdItemCall(
                                                            thirdItemSite,
                                                            thirdRootIndexCall(
                                                                thirdRootIndexSite,
                                                                DynamicCallSites2.CallSiteCache31.UnarySite19.Target(
                                                                    DynamicCallSites2.CallSiteCache31.UnarySite19,
                                                                    DynamicCallSites3.Application2),
                                                                0)),
                                                        0)),
                                                index))),
                                    expectations[StateHolder.AccessVersion][3])))
                        {
                            // Adds another 100 points, so a first-branch control can contribute at
                            // most 1 + 100 + 100 = 201.
                            score = score + 100;
                        }
                    }
                    else if (
                        MaintenanceRunner.GetProperty(control, StringTable.Decode(195925)).ToString() ==
                        StringTable.Decode(57663))
                    {
                        // The second branch is reached when the same property equals the other
                        // text. A control's property is read again for this test, and both checks
                        // in this branch are worth one point each.
                        if (DynamicCallSites2.CallSiteCache31.TruthSite04 == null)
                        {
                            DynamicCallSites2.CallSiteCache31.TruthSite04 = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        Func<CallSite, object, bool> fourthTruthCall = DynamicCallSites2.CallSiteCache31.TruthSite04.Target;
                        CallSite<Func<CallSite, object, bool>> fourthTruthSite = DynamicCallSites2.CallSiteCache31.TruthSite04;
                        if (DynamicCallSites2.CallSiteCache31.MemberGetSite03 == null)
                        {
                            // Equality between a dynamic value and a compile-time string. It
                            // compares the result of two chained calls with slot 4.
                            DynamicCallSites2.CallSiteCache31.MemberGetSite03 = CallSite<Func<CallSite, object, string, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                        }

                        Func<CallSite, object, string, object> fourthEqualCall = DynamicCallSites2.CallSiteCache31.MemberGetSite03.Target;
                        CallSite<Func<CallSite, object, string, object>> fourthEqualSite = DynamicCallSites2.CallSiteCache31.MemberGetSite03;
                        if (DynamicCallSites2.CallSiteCache31.UnarySite29 == null)
                        {
                            // A second no-argument method call. It is applied to the result of
                            // `UnarySite28`, so two calls are chained on the member value.
                            DynamicCallSites2.CallSiteCache31.UnarySite29 = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(192349), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        Func<CallSite, object, object> fourthInvokeCall = DynamicCallSites2.CallSiteCache31.UnarySite29.Target;
                        CallSite<Func<CallSite, object, object>> fourthInvokeSite = DynamicCallSites2.CallSiteCache31.UnarySite29;
                        if (DynamicCallSites2.CallSiteCache31.UnarySite28 == null)
                        {
                            // The same no-argument method name as in the first branch, applied
                            // here to a different member.
                            DynamicCallSites2.CallSiteCache31.UnarySite28 = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(182977), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        Func<CallSite, object, object> fourthTextCall = DynamicCallSites2.CallSiteCache31.UnarySite28.Target;
                        CallSite<Func<CallSite, object, object>> fourthTextSite = DynamicCallSites2.CallSiteCache31.UnarySite28;
                        if (DynamicCallSites2.CallSiteCache31.UnarySite27 == null)
                        {
                            // This branch reads a member name different from the one the first
                            // branch uses, from the control at `index`.
                            DynamicCallSites2.CallSiteCache31.UnarySite27 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(134116), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        Func<CallSite, object, object> fourthMemberCall = DynamicCallSites2.CallSiteCache31.UnarySite27.Target;
                        CallSite<Func<CallSite, object, object>> fourthMemberSite = DynamicCallSites2.CallSiteCache31.UnarySite27;
                        if (DynamicCallSites2.CallSiteCache31.BinarySite17 == null)
                        {
                            // This index site takes `index`, which selects the control that
                            // matched the second branch.
                            DynamicCallSites2.CallSiteCache31.BinarySite17 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                        }

                        Func<CallSite, object, object, object> fourthIndexCall = DynamicCallSites2.CallSiteCache31.BinarySite17.Target;
                        CallSite<Func<CallSite, object, object, object>> fourthIndexSite = DynamicCallSites2.CallSiteCache31.BinarySite17;
                        if (DynamicCallSites2.CallSiteCache31.UnarySite26 == null)
                        {
                            // The collection member with `ResultIndexed`, rebound for the fourth
                            // check.
                            DynamicCallSites2.CallSiteCache31.UnarySite26 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(182892), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        Func<CallSite, object, object> fourthListCall = DynamicCallSites2.CallSiteCache31.UnarySite26.Target;
                        CallSite<Func<CallSite, object, object>> fourthListSite = DynamicCallSites2.CallSiteCache31.UnarySite26;
                        if (DynamicCallSites2.CallSiteCache31.BinarySite16 == null)
                        {
                            // This index site is applied with constant 0 to the value of
                            // `UnarySite25`.
                            DynamicCallSites2.CallSiteCache31.BinarySite16 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                        }

                        Func<CallSite, object, object, object> fourthItemIndexCall = DynamicCallSites2.CallSiteCache31.BinarySite16.Target;
                        CallSite<Func<CallSite, object, object, object>> fourthItemIndexSite = DynamicCallSites2.CallSiteCache31.BinarySite16;
                        if (DynamicCallSites2.CallSiteCache31.UnarySite25 == null)
                        {
                            // The same member name as the other chains' second link, on this
                            // check's own site.
                            DynamicCallSites2.CallSiteCache31.UnarySite25 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(20856), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        Func<CallSite, object, object> fourthItemCall = DynamicCallSites2.CallSiteCache31.UnarySite25.Target;
                        CallSite<Func<CallSite, object, object>> fourthItemSite = DynamicCallSites2.CallSiteCache31.UnarySite25;
                        if (DynamicCallSites2.CallSiteCache31.BinarySite15 == null)
                        {
                            // This index site is applied with constant 0 to the application-level
                            // member of `UnarySite24`.
                            DynamicCallSites2.CallSiteCache31.BinarySite15 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                        }

                        Func<CallSite, object, object, object> fourthRootIndexCall = DynamicCallSites2.CallSiteCache31.BinarySite15.Target;
                        CallSite<Func<CallSite, object, object, object>> fourthRootIndexSite = DynamicCallSites2.CallSiteCache31.BinarySite15;
                        if (DynamicCallSites2.CallSiteCache31.UnarySite24 == null)
                        {
                            // The first link of the fourth check's chain.
                            DynamicCallSites2.CallSiteCache31.UnarySite24 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(182909), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        // Evaluated as `item.Member2.Call1().Call2() == slot4`. The inner call
                        // uses the same method name as the first branch's text call; the outer
                        // call is the extra no-argument method bound by `UnarySite29`.
                        if (
                            fourthTruthCall(
                                fourthTruthSite,
                                fourthEqualCall(
                                    fourthEqualSite,
                                    fourthInvokeCall(
                                        fourthInvokeSite,
                                        fourthTextCall(
                                            fourthTextSite,
                                            fourthMemberCall(
                                                fourthMemberSite,
                                                fourthIndexCall(
                                                    fourthIndexSite,
                                                    fourthListCall(
                                                        fourthListSite,
                                                        fourthItemIndexCall(
                                                            fourthItemIndexSite,
                                                            fourthItemCall(
                                                                fourthItemSite,
                                                                fourthRootIndexCall(
                                                                    fourthRootIndexSite,
                                                                    DynamicCallSites2.CallSiteCache31.UnarySite24.Target(
                                                                        DynamicCallSites2.CallSiteCache31.UnarySite24,
                                                                        DynamicCallSites3.Application2),
                                                                    0)),
                                                            0)),
                                                    index)))),
                                    expectations[StateHolder.AccessVersion][4])))
                        {
                            // A match adds one point.
                            score++;
                        }

                        // The fifth check applies two extra two-argument calls before comparing,
                        // and it builds its expected text at run time.
                        if (DynamicCallSites2.CallSiteCache31.TruthSite05 == null)
                        {
                            DynamicCallSites2.CallSiteCache31.TruthSite05 = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        Func<CallSite, object, bool> fifthTruthCall = DynamicCallSites2.CallSiteCache31.TruthSite05.Target;
                        CallSite<Func<CallSite, object, bool>> fifthTruthSite = DynamicCallSites2.CallSiteCache31.TruthSite05;
                        if (DynamicCallSites2.CallSiteCache31.MemberGetSite04 == null)
                        {
                            // Equality between the transformed text and the lowercased expected
                            // string assembled in the condition below.
                            DynamicCallSites2.CallSiteCache31.MemberGetSite04 = CallSite<Func<CallSite, object, string, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                        }

                        Func<CallSite, object, string, object> fifthEqualCall = DynamicCallSites2.CallSiteCache31.MemberGetSite04.Target;
                        CallSite<Func<CallSite, object, string, object>> fifthEqualSite = DynamicCallSites2.CallSiteCache31.MemberGetSite04;
                        if (DynamicCallSites2.CallSiteCache31.MemberInvokeSite02 == null)
                        {
                            // A method call with two constant string arguments. It is bound with
                            // the same method name as `MemberInvokeSite01` and is applied to that
                            // site's result, giving two passes of the same operation with
                            // different arguments.
                            DynamicCallSites2.CallSiteCache31.MemberInvokeSite02 = CallSite<Func<CallSite, object, string, string, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(192066), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                        }

                        Func<CallSite, object, string, string, object> fifthOuterCall = DynamicCallSites2.CallSiteCache31.MemberInvokeSite02.Target;
                        CallSite<Func<CallSite, object, string, string, object>> fifthOuterSite = DynamicCallSites2.CallSiteCache31.MemberInvokeSite02;
                        if (DynamicCallSites2.CallSiteCache31.MemberInvokeSite01 == null)
                        {
                            // The inner of the two chained calls. It receives the result of
                            // `UnarySite35` and two compile-time constant strings, the second of
                            // which is empty.
                            DynamicCallSites2.CallSiteCache31.MemberInvokeSite01 = CallSite<Func<CallSite, object, string, string, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(192066), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                        }

                        Func<CallSite, object, string, string, object> fifthInnerCall = DynamicCallSites2.CallSiteCache31.MemberInvokeSite01.Target;
                        CallSite<Func<CallSite, object, string, string, object>> fifthInnerSite = DynamicCallSites2.CallSiteCache31.MemberInvokeSite01;
                        if (DynamicCallSites2.CallSiteCache31.UnarySite35 == null)
                        {
                            // The same no-argument method name as `UnarySite29`, applied after the
                            // first method call, as in the fourth check.
                            DynamicCallSites2.CallSiteCache31.UnarySite35 = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(192349), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        Func<CallSite, object, object> fifthInvokeCall = DynamicCallSites2.CallSiteCache31.UnarySite35.Target;
                        CallSite<Func<CallSite, object, object>> fifthInvokeSite = DynamicCallSites2.CallSiteCache31.UnarySite35;
                        if (DynamicCallSites2.CallSiteCache31.UnarySite34 == null)
                        {
                            // The same no-argument method name as `UnarySite28`, here applied to
                            // the fifth check's member.
                            DynamicCallSites2.CallSiteCache31.UnarySite34 = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(182977), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        Func<CallSite, object, object> fifthTextCall = DynamicCallSites2.CallSiteCache31.UnarySite34.Target;
                        CallSite<Func<CallSite, object, object>> fifthTextSite = DynamicCallSites2.CallSiteCache31.UnarySite34;
                        if (DynamicCallSites2.CallSiteCache31.UnarySite33 == null)
                        {
                            // A third member name, different from those read by the first branch
                            // and by the fourth check. It is read from the control at `index`.
                            DynamicCallSites2.CallSiteCache31.UnarySite33 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(116290), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        Func<CallSite, object, object> fifthMemberCall = DynamicCallSites2.CallSiteCache31.UnarySite33.Target;
                        CallSite<Func<CallSite, object, object>> fifthMemberSite = DynamicCallSites2.CallSiteCache31.UnarySite33;
                        if (DynamicCallSites2.CallSiteCache31.BinarySite20 == null)
                        {
                            // This index site takes `index` for the fifth check's chain.
                            DynamicCallSites2.CallSiteCache31.BinarySite20 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                        }

                        Func<CallSite, object, object, object> fifthIndexCall = DynamicCallSites2.CallSiteCache31.BinarySite20.Target;
                        CallSite<Func<CallSite, object, object, object>> fifthIndexSite = DynamicCallSites2.CallSiteCache31.BinarySite20;
                        if (DynamicCallSites2.CallSiteCache31.UnarySite32 == null)
                        {
                            // The collection member with `ResultIndexed`, rebound for the fifth
                            // check.
                            DynamicCallSites2.CallSiteCache31.UnarySite32 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(182892), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        Func<CallSite, object, object> fifthListCall = DynamicCallSites2.CallSiteCache31.UnarySite32.Target;
                        CallSite<Func<CallSite, object, object>> fifthListSite = DynamicCallSites2.CallSiteCache31.UnarySite32;
                        if (DynamicCallSites2.CallSiteCache31.BinarySite19 == null)
                        {
                            // This index site is applied with constant 0 to the value of
                            // `UnarySite31`.
                            DynamicCallSites2.CallSiteCache31.BinarySite19 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                        }

                        Func<CallSite, object, object, object> fifthItemIndexCall = DynamicCallSites2.CallSiteCache31.BinarySite19.Target;
                        CallSite<Func<CallSite, object, object, object>> fifthItemIndexSite = DynamicCallSites2.CallSiteCache31.BinarySite19;
                        if (DynamicCallSites2.CallSiteCache31.UnarySite31 == null)
                        {
                            // The same member name as the other chains' second link, on the fifth
                            // check's site.
                            DynamicCallSites2.CallSiteCache31.UnarySite31 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(20856), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        Func<CallSite, object, object> fifthItemCall = DynamicCallSites2.CallSiteCache31.UnarySite31.Target;
                        CallSite<Func<CallSite, object, object>> fifthItemSite = DynamicCallSites2.CallSiteCache31.UnarySite31;
                        if (DynamicCallSites2.CallSiteCache31.BinarySite18 == null)
                        {
                            // This index site is applied with constant 0 to the application-level
                            // member of `UnarySite30`.
                            DynamicCallSites2.CallSiteCache31.BinarySite18 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                        }

                        Func<CallSite, object, object, object> fifthRootIndexCall = DynamicCallSites2.CallSiteCache31.BinarySite18.Target;
                        CallSite<Func<CallSite, object, object, object>> fifthRootIndexSite = DynamicCallSites2.CallSiteCache31.BinarySite18;
                        if (DynamicCallSites2.CallSiteCache31.UnarySite30 == null)
                        {
                            // The first link of the fifth check's chain.
                            DynamicCallSites2.CallSiteCache31.UnarySite30 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(182909), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }

                        // The actual side is `item.Member3.Call1().Call2().M(a, "").M(b, c)`. The
                        // expected side is the concatenation prefix + slot 6 + piece + two
                        // double-quote characters + piece + slot 5 + suffix, then `ToLower()`.
                        // Only the expected side is lowercased here, so a match needs the actual
                        // text to arrive in lowercase. For example, slot values "X" and "Y" enter
                        // the expected text as "y" and "x".
                        if (
                            fifthTruthCall(
                                fifthTruthSite,
                                fifthEqualCall(
                                    fifthEqualSite,
                                    fifthOuterCall(
                                        fifthOuterSite,
                                        fifthInnerCall(
                                            fifthInnerSite,
                                            fifthInvokeCall(
                                                fifthInvokeSite,
                                                fifthTextCall(
                                                    fifthTextSite,
                                                    fifthMemberCall(
                                                        fifthMemberSite,
                                                        fifthIndexCall(
                                                            fifthIndexSite,
                                                            fifthListCall(
                                                                fifthListSite,
                                                                fifthItemIndexCall(
                                                                    fifthItemIndexSite,
                                                                    fifthItemCall(
                                                                        fifthItemSite,
                                                                        fifthRootIndexCall(
                                                                            fifthRootIndexSite,
                                                                            DynamicCallSites2.CallSiteCache31.UnarySite30.Target(
                                                                                DynamicCallSites2.CallSiteCache31.UnarySite30,
                                                                                DynamicCallSites3.Application2),
                                                                            0)),
                                                                    0)),
                                                            index)))),
                                            StringTable.Decode(20656),
                                            ""),
                                        StringTable.Decode(195963),
                                        StringTable.Decode(16175)),
                                    (StringTable.Decode(195966) + expectations[StateHolder.AccessVersion][6] +
                                    StringTable.Decode(195971) + '\"'.ToString() + '\"'.ToString() +
                                    StringTable.Decode(195976) + expectations[StateHolder.AccessVersion][5] +
                                    StringTable.Decode(38086)).ToLower())))
                        {
                            // A match adds one point, so a second-branch control contributes at
                            // most 2.
                            score++;
                        }
                    }
                }

                ((Microsoft.Office.Interop.Access._Application)DynamicCallSites3.Application2).DoCmd.Close(Microsoft.Office.Interop.Access.AcObjectType.acForm, expectations[StateHolder.AccessVersion][0], Microsoft.Office.Interop.Access.AcCloseSave.acSavePrompt);
                // The form has just been closed with `acSavePrompt` under the slot 0 name. Report
                // receives the question number, the score and a derived text: three times the
                // score, the application name, the score written six times, and the name again,
                // trimmed. Example: a score of 201 and a name N give "603" + N +
                // "201201201201201201" + N.
                if (ResultReporter.Report(questionNumber, score, ((score + score + score).ToString() + ((Microsoft.Office.Interop.Access._Application)DynamicCallSites3.Application2).Name + score.ToString() + score.ToString() + score.ToString() + score.ToString() + score.ToString() + score.ToString() + ((Microsoft.Office.Interop.Access._Application)DynamicCallSites3.Application2).Name).ToString().Trim()))
                {
                    // Reached only when `Report` returns true.
                    return 1;
                }
            }

            // Reached when there is no application object or when `Report` returns false. The
            // score itself is never returned.
            return 0;
        }
    }
}
