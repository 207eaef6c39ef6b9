// Stand-in for the late-bound side of Access automation objects (forms, controls, the application
// reached through IDispatch). Members the caller reaches by a name the stand-in does not declare are
// answered from what a test put in with Set(name, value); a stored delegate is called with the
// arguments of a late-bound call.
using System;
using System.Collections.Generic;
using System.Dynamic;

namespace Microsoft.Office.Interop.Access
{
    public class LateBound : DynamicObject
    {
        private readonly Dictionary<string, object> members = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public LateBound Set(string name, object value)
        {
            members[name] = value;
            return this;
        }

        public bool Has(string name)
        {
            return members.ContainsKey(name);
        }

        public object Get(string name)
        {
            return members[name];
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            return members.TryGetValue(binder.Name, out result);
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            members[binder.Name] = value;
            return true;
        }

        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            result = null;
            object member;
            if (!members.TryGetValue(binder.Name, out member))
            {
                return false;
            }
            Delegate call = member as Delegate;
            if (call != null)
            {
                result = call.DynamicInvoke(args);
                return true;
            }
            if (args.Length != 0)
            {
                return false;
            }
            result = member;
            return true;
        }
    }
}
