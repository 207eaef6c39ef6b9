using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using Word = Microsoft.Office.Interop.Word;

namespace Validation
{
    internal partial class DynamicCallSites
    {
        /// <summary>
        /// Returns true only when the open document holds exactly one image at least 150 wide that
        /// passes the application-specific kind check; any other outcome, including a thrown
        /// exception, yields false.
        /// </summary>
        public static bool HasQualifyingImage()
        {
            object document = MissingArgs.ActiveDocument;
            try
            {
                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    if ((dynamic)ReadDynamicMember(ReadDynamicMember(document, StringTable.Decode(327280)), StringTable.Decode(93794)) == 1)
                    {
                        // Collections reached through late binding are also 1-based here, so [1]
                        // is the only item after the count check above.
                        object firstItem = ((dynamic)ReadDynamicMember(document, StringTable.Decode(327280), CSharpBinderFlags.ResultIndexed))[1];
                        if ((dynamic)ReadDynamicMember(firstItem, StringTable.Decode(20172)) >= 150)
                        {
                            // This branch reads position (2, 2), while the other two read (1, 2);
                            // the expected text is lower-cased before the call.
                            if ((dynamic)CallDynamicMember(ReadNestedValue(document, 2, 2), StringTable.Decode(192332), StringTable.Decode(331048).ToLower()))
                            {
                                return true;
                            }
                        }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                {
                    // The Word branch binds statically through the interop type; the index is
                    // 1-based, so [1] is the sole shape once Count equals 1.
                    if (((Word._Document)MissingArgs.ActiveDocument).InlineShapes.Count == 1 && ((Word._Document)MissingArgs.ActiveDocument).InlineShapes[1].Width >= 150f)
                    {
                        // The Word branch reads position (1, 2) and compares against a string that
                        // is not lower-cased, unlike the other two branches.
                        if ((dynamic)CallDynamicMember(ReadNestedValue(document, 1, 2), StringTable.Decode(192332), StringTable.Decode(331067)))
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    if ((dynamic)ReadDynamicMember(ReadDynamicMember(document, StringTable.Decode(327280)), StringTable.Decode(93794)) == 1)
                    {
                        object firstItem = ((dynamic)ReadDynamicMember(document, StringTable.Decode(327280), CSharpBinderFlags.ResultIndexed))[1];
                        if ((dynamic)ReadDynamicMember(firstItem, StringTable.Decode(20172)) >= 150)
                        {
                            if ((dynamic)CallDynamicMember(ReadNestedValue(document, 1, 2), StringTable.Decode(192332), StringTable.Decode(331080).ToLower()))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            // Reached when any condition fails or when a late-bound call throws, since the empty
            // catch swallows every error.
            return false;
        }

        private static object ReadNestedValue(object document, int first, int second)
        {
            object item = CallDynamicMember(document, StringTable.Decode(327280), 1);
            object inner = ReadDynamicMember(ReadDynamicMember(item, StringTable.Decode(323518)), StringTable.Decode(323505));
            // The first and second arguments select the element; both are passed through unchanged
            // as the two-argument call.
            object part = CallDynamicMember(CallDynamicMember(inner, StringTable.Decode(316936), 1), StringTable.Decode(327532), first, second);
            object value = ReadDynamicMember(part, StringTable.Decode(33551));
            return CallDynamicMember(CallDynamicMember(value, StringTable.Decode(182977)), StringTable.Decode(192349));
        }

        /// <summary>
        /// A new call site is created on every call, so nothing is cached between reads.
        /// </summary>
        private static object ReadDynamicMember(object target, string name, CSharpBinderFlags flags = CSharpBinderFlags.None)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.GetMember(flags, name, typeof(DynamicCallSites), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        /// <summary>
        /// Handles at most two arguments: the default case reads only args[0] and args[1], so a
        /// third argument would be dropped.
        /// </summary>
        private static object CallDynamicMember(object target, string name, params object[] args)
        {
            // The binder expects one more argument info than there are arguments, because the
            // target object fills the first slot.
            CSharpArgumentInfo[] argumentInfo = new CSharpArgumentInfo[args.Length + 1];
            for (int i = 0; i < argumentInfo.Length; i++)
            {
                argumentInfo[i] = CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null);
            }
            CallSiteBinder binder = Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(DynamicCallSites), argumentInfo);
            switch (args.Length)
            {
                case 0:
                    {
                        CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(binder);
                        return site.Target(site, target);
                    }
                case 1:
                    {
                        CallSite<Func<CallSite, object, object, object>> site = CallSite<Func<CallSite, object, object, object>>.Create(binder);
                        return site.Target(site, target, args[0]);
                    }
                default:
                    {
                        CallSite<Func<CallSite, object, object, object, object>> site = CallSite<Func<CallSite, object, object, object, object>>.Create(binder);
                        return site.Target(site, target, args[0], args[1]);
                    }
            }
        }
    }
}
