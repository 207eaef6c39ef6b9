using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
	internal partial class ColorRuleChecker
	{
		/// <summary>
		/// Reads the member named name of a document late-bound. A document that lacks it, or a null
		/// one, makes the binder throw: the checks use a first read as a probe for that.
		/// </summary>
		private static object GetProperty(object target, string name)
		{
			CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, name, typeof(ColorRuleChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
			return site.Target(site, target);
		}
	}
}
