using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        /// <summary>
        /// The text of label 1 or 2 of the open drawing: the two texts every check reads from Input
        /// first (the member named by StringTable 279759, then the one named by 117171). Read
        /// late-bound, so a null Input makes the binder throw, as those first reads do.
        /// </summary>
        private static string GetLabel(int index)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(index == 1 ? 279759 : 117171), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return (string)(dynamic)site.Target(site, StateHolder.Keys.Input);
        }
    }
}
