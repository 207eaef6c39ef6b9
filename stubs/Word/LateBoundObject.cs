// Stand-in for the objects Word hands out through late binding (an embedded object, the VBA
// project of a document), whose members the checks reach by name: it answers from what a test
// put in. A member holding a delegate is called with the call's arguments; calling a member that
// holds a LateBoundObject with one index gives its item there, as a COM collection's default
// member does.
using System;
using System.Collections.Generic;
using System.Dynamic;

namespace Microsoft.Office.Interop.Word
{
    public class LateBoundObject : DynamicObject
    {
        public Dictionary<string, object> Members { get; } = new Dictionary<string, object>();
        // Items by 1-based index, for [i] on the object.
        public Dictionary<int, object> Items { get; } = new Dictionary<int, object>();

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            return Members.TryGetValue(binder.Name, out result);
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            Members[binder.Name] = value;
            return true;
        }

        public override bool TryGetIndex(GetIndexBinder binder, object[] indexes, out object result)
        {
            result = null;
            return indexes.Length == 1 && indexes[0] is int && Items.TryGetValue((int)indexes[0], out result);
        }

        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            return Invoke(Members, binder.Name, args, out result);
        }

        internal static bool Invoke(Dictionary<string, object> members, string name, object[] args, out object result)
        {
            result = null;
            object member;
            if (!members.TryGetValue(name, out member)) return false;
            Delegate call = member as Delegate;
            LateBoundObject collection = member as LateBoundObject;
            if (call != null) result = call.DynamicInvoke(args);
            else if (collection != null && args.Length == 1 && args[0] is int) result = collection.Items[(int)args[0]];
            else result = member;
            return true;
        }
    }
}
