/*
 * Scores an Access form against expected control values. A table keyed by version supplies a form
 * name and seven control names, and the form is opened through the shared Application2 object.
 * Each control's value is read through late-bound member lookups and compared with an expected
 * string. Matches add weighted points, a full score of 9 sets a pass flag, and a digit string
 * built from both values is sent to ResultReporter.Report.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
	internal partial class DynamicCallSites2
	{
		public static int CheckFormControlValues(int checkId)
		{
			int points = 0;
			int passed = 0;
			// Each entry maps an AccessVersion key to the form name at index 0, followed by seven
			// control names at indexes 1 to 7. An AccessVersion with no entry makes the lookups
			// below throw KeyNotFoundException.
			Dictionary<string, string[]> controlNames = new Dictionary<string, string[]>();
			controlNames.Add(StringTable.Decode(1986), new string[] { StringTable.Decode(38365), StringTable.Decode(71054), StringTable.Decode(73248), StringTable.Decode(115917), StringTable.Decode(173610), StringTable.Decode(115936), StringTable.Decode(100138), StringTable.Decode(116240) });
			controlNames.Add(StringTable.Decode(36425), new string[] { StringTable.Decode(38319), StringTable.Decode(71182), StringTable.Decode(73280), StringTable.Decode(116094), StringTable.Decode(173601), StringTable.Decode(116109), StringTable.Decode(100143), StringTable.Decode(140206) });
			controlNames.Add(StringTable.Decode(17179), new string[] { StringTable.Decode(38407), StringTable.Decode(71334), StringTable.Decode(73329), StringTable.Decode(116018), StringTable.Decode(200987), StringTable.Decode(201006), StringTable.Decode(100148), StringTable.Decode(140257) });
			// Without an application object, nothing is opened or reported and the method returns
			// 0.
			if ((object)DynamicCallSites3.Application2 != null)
			{
				// The form is opened before any control is read, because ControlValueMatches finds
				// it by this same name.
				object formName = controlNames[StateHolder.AccessVersion][0];
				((Microsoft.Office.Interop.Access._Application)DynamicCallSites3.Application2).DoCmd.OpenForm(formName);
				// The weights total 9: controls 1 and 5 are worth two points each, and the other
				// five are worth one point each.
				if (ControlValueMatches(formName, controlNames[StateHolder.AccessVersion][1], StringTable.Decode(16461)))
				{
					points = points + 2;
				}
				if (ControlValueMatches(formName, controlNames[StateHolder.AccessVersion][2], StringTable.Decode(16172)))
				{
					points = points + 1;
				}
				if (ControlValueMatches(formName, controlNames[StateHolder.AccessVersion][3], StringTable.Decode(37978)))
				{
					points = points + 1;
				}
				if (ControlValueMatches(formName, controlNames[StateHolder.AccessVersion][4], StringTable.Decode(38577)))
				{
					points = points + 1;
				}
				if (ControlValueMatches(formName, controlNames[StateHolder.AccessVersion][5], StringTable.Decode(70787)))
				{
					points = points + 2;
				}
				if (ControlValueMatches(formName, controlNames[StateHolder.AccessVersion][6], StringTable.Decode(192754)))
				{
					points = points + 1;
				}
				if (ControlValueMatches(formName, controlNames[StateHolder.AccessVersion][7], StringTable.Decode(38012)))
				{
					points = points + 1;
				}
				// Points reach 9 only when all seven controls match, so passed ends as 0 or 1.
				if (points == 9)
				{
					passed = passed + 1;
				}
				// With points 9 and passed 1, the string is "27", "1", "9999" and "111" joined,
				// giving 2719999111. The method returns 1 only when Report returns true.
				if (ResultReporter.Report(checkId, passed, ((points + points + points).ToString() + passed.ToString() + points.ToString() + points.ToString() + points.ToString() + points.ToString() + passed.ToString() + passed.ToString() + passed.ToString()).ToString().Trim()))
				{
					return 1;
				}
			}
			return 0;
		}

		/// <summary>
		/// Goes from the application to an indexed collection, then the form by name, then an
		/// indexed control collection, then the control by name, then a member, and finally a call
		/// with no arguments. The result is compared with expected using dynamic ==, resolved at
		/// run time against the value's actual type.
		/// </summary>
		private static bool ControlValueMatches(object formName, object controlName, string expected)
		{
			object forms = GetNamedMember(DynamicCallSites3.Application2, StringTable.Decode(182909), CSharpBinderFlags.ResultIndexed);
			object form = ((dynamic)forms)[formName];
			object controls = GetNamedMember(form, StringTable.Decode(182892), CSharpBinderFlags.ResultIndexed);
			object control = ((dynamic)controls)[controlName];
			object member = GetNamedMember(control, StringTable.Decode(195625), CSharpBinderFlags.None);
			dynamic value = InvokeNamedMember(member, StringTable.Decode(182977));
			if (value == expected)
			{
				return true;
			}
			return false;
		}

		private static object GetNamedMember(object target, string name, CSharpBinderFlags flags)
		{
			// A new call site is built on every call, so no binding is cached between lookups.
			// ResultIndexed tells the binder that the result is indexed next, which
			// ControlValueMatches does.
			CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(flags, name, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
			return site.Target(site, target);
		}

		private static object InvokeNamedMember(object target, string name)
		{
			// The only argument info describes the receiver, so the member is invoked with no
			// arguments.
			CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
			return site.Target(site, target);
		}
	}
}
