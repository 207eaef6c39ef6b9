/*
 * Checks one property of an Access form through late-bound automation calls and reports the
 * result. The form name and a lookup key are picked by the current Access version, and the form is
 * opened in preview. A value is then read through a chain of dynamic member and index lookups and
 * compared with an expected string. The form is closed and the score goes to ResultReporter. The
 * binder call sites are created on the first run, kept in static fields of
 * CheckFormPropertyTextSites, and reused on later runs.
 */
namespace Validation {
    
    
    internal partial class DynamicCallSites2 {
        
        /// <summary>
        /// Returns 1 only when the report call accepts the result. It returns 0 when there is no
        /// application object or when the report call returns false. taskNumber is only passed on
        /// to ResultReporter.Report.
        /// </summary>
        public static int CheckFormPropertyText(int taskNumber) {
            // Starts at 0 and becomes 1 only if the property check passes.
            int score = default(int);
            // Maps each Access version key to a pair of strings. Element 0 is the form name, used
            // to open, index and close the form. Element 1 is the key used in the inner index
            // step. Add throws ArgumentException if two decoded version keys are equal. A
            // StateHolder.AccessVersion outside these three keys makes every later lookup throw
            // KeyNotFoundException.
            System.Collections.Generic.Dictionary<string, string[]> formAndKeyByVersion = new System.Collections.Generic.Dictionary<string, string[]>();
            formAndKeyByVersion.Add(StringTable.Decode(1986), new string[] {
                        StringTable.Decode(38365),
                        StringTable.Decode(70790)});
            formAndKeyByVersion.Add(StringTable.Decode(36425), new string[] {
                        StringTable.Decode(38319),
                        StringTable.Decode(70875)});
            formAndKeyByVersion.Add(StringTable.Decode(17179), new string[] {
                        StringTable.Decode(93579),
                        StringTable.Decode(70907)});
            // With no application object, nothing is opened or reported and the method falls
            // through to return 0.
            if ((DynamicCallSites3.Application2 != null)) {
                // The form must be open before the lookup below, because the Access Forms
                // collection holds only open forms. Preview view with property-settings data mode
                // opens it for reading without editing.
                DynamicCallSites3.Application2.DoCmd.OpenForm(formAndKeyByVersion[StateHolder.AccessVersion][0], Microsoft.Office.Interop.Access.AcFormView.acPreview, System.Type.Missing, System.Type.Missing, Microsoft.Office.Interop.Access.AcFormOpenDataMode.acFormPropertySettings, Microsoft.Office.Interop.Access.AcWindowMode.acWindowNormal, System.Type.Missing);
                // Each call site is built only while its static field is still null. Every later
                // run reuses the same site and its cached binding.
                if ((CheckFormPropertyTextSites.OuterMemberSite == null)) {
                    CheckFormPropertyTextSites.OuterMemberSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(196133), typeof(DynamicCallSites2), new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}));
                }
                // The delegate is copied together with its site because a call-site Target must be
                // invoked with that same site as its first argument.
                System.Func<System.Runtime.CompilerServices.CallSite, object, object> outerMemberCall = CheckFormPropertyTextSites.OuterMemberSite.Target;
                System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> outerMemberSite = CheckFormPropertyTextSites.OuterMemberSite;
                if ((CheckFormPropertyTextSites.MemberSite == null)) {
                    CheckFormPropertyTextSites.MemberSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(196156), typeof(DynamicCallSites2), new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}));
                }
                System.Func<System.Runtime.CompilerServices.CallSite, object, object> memberCall = CheckFormPropertyTextSites.MemberSite.Target;
                System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> memberSite = CheckFormPropertyTextSites.MemberSite;
                if ((CheckFormPropertyTextSites.NameIndexSite == null)) {
                    // Index sites take the receiver plus one index. UseCompileTimeType makes the
                    // binder use the static type of the index argument, string or int, when it
                    // picks the indexer.
                    CheckFormPropertyTextSites.NameIndexSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetIndex(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, typeof(DynamicCallSites2), new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null), 
                                Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType, null)}));
                }
                System.Func<System.Runtime.CompilerServices.CallSite, object, object, object> nameIndexCall = CheckFormPropertyTextSites.NameIndexSite.Target;
                System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object, object>> nameIndexSite = CheckFormPropertyTextSites.NameIndexSite;
                if ((CheckFormPropertyTextSites.IndexedMemberSite == null)) {
                    // ResultIndexed marks a member read whose result is indexed right away, as in
                    // obj.Member[i].
                    CheckFormPropertyTextSites.IndexedMemberSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.ResultIndexed, StringTable.Decode(182892), typeof(DynamicCallSites2), new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}));
                }
                System.Func<System.Runtime.CompilerServices.CallSite, object, object> indexedMemberCall = CheckFormPropertyTextSites.IndexedMemberSite.Target;
                System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> indexedMemberSite = CheckFormPropertyTextSites.IndexedMemberSite;
                if ((CheckFormPropertyTextSites.ZeroIndexSite == null)) {
                    CheckFormPropertyTextSites.ZeroIndexSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetIndex(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, typeof(DynamicCallSites2), new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null), 
                                Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType, null)}));
                }
                System.Func<System.Runtime.CompilerServices.CallSite, object, object, object> zeroIndexCall = CheckFormPropertyTextSites.ZeroIndexSite.Target;
                System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object, object>> zeroIndexSite = CheckFormPropertyTextSites.ZeroIndexSite;
                if ((CheckFormPropertyTextSites.CollectionSite == null)) {
                    CheckFormPropertyTextSites.CollectionSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.ResultIndexed, StringTable.Decode(20856), typeof(DynamicCallSites2), new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}));
                }
                System.Func<System.Runtime.CompilerServices.CallSite, object, object> collectionCall = CheckFormPropertyTextSites.CollectionSite.Target;
                System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> collectionSite = CheckFormPropertyTextSites.CollectionSite;
                if ((CheckFormPropertyTextSites.FormIndexSite == null)) {
                    CheckFormPropertyTextSites.FormIndexSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetIndex(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, typeof(DynamicCallSites2), new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null), 
                                Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType, null)}));
                }
                System.Func<System.Runtime.CompilerServices.CallSite, object, object, object> formIndexCall = CheckFormPropertyTextSites.FormIndexSite.Target;
                System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object, object>> formIndexSite = CheckFormPropertyTextSites.FormIndexSite;
                if ((CheckFormPropertyTextSites.FormsSite == null)) {
                    // This site is used inline in the expression below rather than being copied to
                    // locals first.
                    CheckFormPropertyTextSites.FormsSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.ResultIndexed, StringTable.Decode(182909), typeof(DynamicCallSites2), new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}));
                }
                // The chain is evaluated inside out. First the Forms member of the application is
                // read and indexed by the form name. Next, a member of that form is read and
                // indexed with 0. Then another member is read and indexed by element 1 of the
                // pair. Two more member reads follow, the inner one and then the outer one. The
                // final object's ToString result is compared with the decoded expected text using
                // string ==, which is ordinal and case-sensitive. Any binder failure or missing
                // item throws here, before the form is closed.
                if (((outerMemberCall(outerMemberSite, memberCall(memberSite, nameIndexCall(nameIndexSite, indexedMemberCall(indexedMemberSite, zeroIndexCall(zeroIndexSite, collectionCall(collectionSite, formIndexCall(formIndexSite, CheckFormPropertyTextSites.FormsSite.Target(CheckFormPropertyTextSites.FormsSite, DynamicCallSites3.Application2), formAndKeyByVersion[StateHolder.AccessVersion][0])), 0)), formAndKeyByVersion[StateHolder.AccessVersion][1])))).ToString() == StringTable.Decode(16461))) {
                    // score is only ever 0 or 1, since there is a single check.
                    score = (score + 1);
                }
                // The form is closed with a save prompt whether or not the check passed, before
                // anything is reported.
                DynamicCallSites3.Application2.DoCmd.Close(Microsoft.Office.Interop.Access.AcObjectType.acForm, formAndKeyByVersion[StateHolder.AccessVersion][0], Microsoft.Office.Interop.Access.AcCloseSave.acSavePrompt);
                // The third argument is built from the score and the application name. With score = 1
                // it begins with "4", then the name, then "111". Any change to this order or these
                // parts gives a different string.
                if (ResultReporter.Report(taskNumber, score, ((score + score + score + score).ToString() + DynamicCallSites3.Application2.Name + score.ToString() + score.ToString() + score.ToString() + DynamicCallSites3.Application2.Name + score.ToString() + DynamicCallSites3.Application2.Name + score.ToString() + score.ToString() + score.ToString() + DynamicCallSites3.Application2.Name + DynamicCallSites3.Application2.Name + DynamicCallSites3.Application2.Name + score.ToString()).ToString().Trim())) {
                    // A true result from the report call is the only path that returns 1.
                    return 1;
                }
            }
            // Reached when the application object is null or when Report returns false.
            return 0;
        }
    }
}
