/*
 * Opens an Access form through an automation application object, reads its controls by late
 * binding, and reports a score for how they are filled in. A version-keyed table gives the form
 * name and three expected values. Named controls whose value equals the expected value each add a
 * point, as do other detail-section controls with an empty value. The method returns 1 only when
 * the reporter accepts the result, and 0 when no application object exists. Each helper builds a
 * new call site on every call, and each lambda looks up the form again.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Access;

namespace Validation {
	internal partial class DynamicCallSites2
	{
		public static int CheckNamedAndEmptyControls(int taskId)
		{
			int controlIndex = 0;
			int matches = 0;
			int k = 0;

			// Index 0 of each entry is the form name. Indexes 1 to 3 serve both as control names
			// and as the values those controls must hold. The indexer throws KeyNotFoundException
			// if AccessVersion is none of the three keys.
			System.Collections.Generic.Dictionary<string, string[]> formControlsByVersion = new System.Collections.Generic.Dictionary<string, string[]>();
			formControlsByVersion.Add(StringTable.Decode(1986), new string[] { StringTable.Decode(48804), StringTable.Decode(48207), StringTable.Decode(47500), StringTable.Decode(48222) });
			formControlsByVersion.Add(StringTable.Decode(36425), new string[] { StringTable.Decode(48575), StringTable.Decode(48187), StringTable.Decode(47460), StringTable.Decode(48196) });
			formControlsByVersion.Add(StringTable.Decode(17179), new string[] { StringTable.Decode(49007), StringTable.Decode(48231), StringTable.Decode(47536), StringTable.Decode(48236) });

			if (DynamicCallSites3.Application2 != null)
			{
				k = 0;
				// Matches starts at a baseline of 1, so three named matches and two empty controls
				// give 5.
				matches = 1;

				DynamicCallSites3.Application2.DoCmd.OpenForm(formControlsByVersion[StateHolder.AccessVersion][0], AcFormView.acNormal, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);

				string formsMember = StringTable.Decode(182909);
				string controlsMember = StringTable.Decode(182892);
				string sectionMember = StringTable.Decode(20856);
				string valueMember = StringTable.Decode(116290);
				string keyMember = StringTable.Decode(134116);
				string countMember = StringTable.Decode(93794);
				string convertMethod = StringTable.Decode(182977);

				// Every call resolves Forms[name] anew instead of caching the form object.
				Func<object> form = () => GetDynamicIndex(GetDynamicMemberForNamedAndEmptyControls(DynamicCallSites3.Application2, formsMember, true), formControlsByVersion[StateHolder.AccessVersion][0]);
				// The control is looked up by the string at index i, and its converted value is
				// then compared with that same string.
				Func<int, dynamic> namedValue = i => InvokeDynamicMemberForNamedAndEmptyControls(GetDynamicMemberForNamedAndEmptyControls(GetDynamicIndex(GetDynamicMemberForNamedAndEmptyControls(form(), controlsMember, true), formControlsByVersion[StateHolder.AccessVersion][i]), valueMember, false), convertMethod);
				// Section index 0 is taken, and the control is picked by position rather than by
				// name.
				Func<int, object> detailControl = i => GetDynamicIndex(GetDynamicMemberForNamedAndEmptyControls(GetDynamicIndex(GetDynamicMemberForNamedAndEmptyControls(form(), sectionMember, true), 0), controlsMember, true), i);
				Func<int, dynamic> controlKey = i => InvokeDynamicMemberForNamedAndEmptyControls(GetDynamicMemberForNamedAndEmptyControls(detailControl(i), keyMember, false), convertMethod);
				Func<int, dynamic> controlValue = i => InvokeDynamicMemberForNamedAndEmptyControls(GetDynamicMemberForNamedAndEmptyControls(detailControl(i), valueMember, false), convertMethod);

				if (namedValue(1) == formControlsByVersion[StateHolder.AccessVersion][1]) { matches++; }
				if (namedValue(2) == formControlsByVersion[StateHolder.AccessVersion][2]) { matches++; }
				if (namedValue(3) == formControlsByVersion[StateHolder.AccessVersion][3]) { matches++; }

				k = 0;
				// The late-bound Count is re-read on every iteration. A count of 8 visits indices
				// 0 through 7.
				for (controlIndex = 0; controlIndex <= (dynamic)GetDynamicMemberForNamedAndEmptyControls(GetDynamicMemberForNamedAndEmptyControls(GetDynamicIndex(GetDynamicMemberForNamedAndEmptyControls(form(), sectionMember, true), 0), controlsMember, false), countMember, false) - 1; controlIndex++)
				{
					try
					{
						// k counts visited detail controls before any call that may throw, so a
						// control whose key or value cannot be read still counts but adds nothing
						// to matches.
						k++;
						// The key is fetched again for each comparison, so it may be read up to
						// three times. A control whose key equals any of the three names is
						// skipped.
						dynamic other = controlKey(controlIndex) != formControlsByVersion[StateHolder.AccessVersion][1] && controlKey(controlIndex) != formControlsByVersion[StateHolder.AccessVersion][2] && controlKey(controlIndex) != formControlsByVersion[StateHolder.AccessVersion][3];
						if (other)
						{
							// Only values that convert to exactly an empty string add a point.
							if (controlValue(controlIndex) == "")
							{
								matches++;
							}
						}
					}
					catch { }
				}
				// The extra point needs all three named controls matched plus two empty-valued
				// other controls (matches == 5, since matches starts at 1) and exactly eight detail controls
				// visited.
				if (matches == 5 && k == 8) { k++; }

				// The submitted detail string is 3 * matches + k.
				if (ResultReporter.Report(taskId, k, (matches + matches + matches + k).ToString().Trim()))
				{
					// The outcome depends on the reporter's return value. For example, a full
					// score sends k = 9 with the detail string "24".
					return (1);
				}
			}

			return 0;
		}

		private static object GetDynamicMemberForNamedAndEmptyControls(object target, string name, bool indexed)
		{
			// ResultIndexed is set when the caller indexes the result, as with Forms and Controls.
			CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(indexed ? CSharpBinderFlags.ResultIndexed : CSharpBinderFlags.None, name, typeof(DynamicCallSites2), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
			return site.Target(site, target);
		}

		private static object GetDynamicIndex(object target, object index)
		{
			// The indexer is bound at run time, so either a string name or an integer position
			// works.
			return ((dynamic)target)[index];
		}

		private static dynamic InvokeDynamicMemberForNamedAndEmptyControls(object target, string name)
		{
			// Binds a call to the named method with no arguments; the single argument info
			// describes the receiver.
			CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(DynamicCallSites2), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
			return site.Target(site, target);
		}
	}
}
