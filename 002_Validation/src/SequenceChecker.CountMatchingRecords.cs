using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
	internal static partial class SequenceChecker
	{
		/// <summary>
		/// Grades one task and returns 1 only when the input is non-null and ResultReporter.Report
		/// accepts the result; otherwise returns 0. Score is 0 or 1.
		/// </summary>
		public static int CountMatchingRecords(int taskIndex)
		{
			string text = StateHolder.Keys.Input != null ? ReadNamedMember(StateHolder.Keys.Input, 279759) : null;
			string caption = StateHolder.Keys.Input != null ? ReadNamedMember(StateHolder.Keys.Input, 117171) : null;
			int score = 0;
			string sizeText = "";
			double[] values = null;
			if (StateHolder.Keys.Input != null)
			{
				StateHolder.Keys.ItemValue = ReadNamedMember(StateHolder.Keys.Input, 279143);
				if (ReadNamedMember(ReadNamedMember(StateHolder.Keys.ItemValue, 279774), 93794) == 1)
				{
					dynamic matches = CallNamedMember(ReadNamedMember(CallNamedMember(ReadNamedMember(StateHolder.Keys.ItemValue, 279774), 228717, 0), 279795), 192349) == StringTable.Decode(284209).ToLower();
					if (matches || CallNamedMember(ReadNamedMember(CallNamedMember(ReadNamedMember(StateHolder.Keys.ItemValue, 279774), 228717, 0), 279795), 192349) == StringTable.Decode(284351).ToLower())
					{
						values = (double[])ReadNamedMember(CallNamedMember(ReadNamedMember(StateHolder.Keys.ItemValue, 279774), 228717, 0), 283347);
						// Size must be within 0.2 of 380 by 500, for example 380.15 passes and
						// 380.2 fails; each bound is strict.
						if (Math.Abs(values[0] - 380d) < 0.2 && Math.Abs(values[1] - 500d) < 0.2)
						{
							if (Math.Abs(values[2] - 67.92) < 0.2)
							{
								sizeText = ((int)values[0]).ToString();
								// Mid takes four characters starting at position 1 of the
								// lowercased text; a text shorter than that depends on how Mid
								// handles short input.
								if (MaintenanceRunner.Mid(text.ToLower(), 1, 4) == StringTable.Decode(284200) || MaintenanceRunner.Mid(text.ToLower(), 1, 4) == StringTable.Decode(281292))
								{
									if (DynamicCallSites.ToInt((object)CallNamedMember(ReadNamedMember(StateHolder.Keys.ItemValue, 279774), 228717, 0)) == 377)
									{
										score++;
									}
								}
								else
								{
									// Items whose label misses both prefixes score only when these
									// two members equal 25 and 17.
									matches = ReadNamedMember(CallNamedMember(ReadNamedMember(StateHolder.Keys.ItemValue, 279774), 228717, 0), 284307) == 25;
									if (matches && ReadNamedMember(CallNamedMember(ReadNamedMember(StateHolder.Keys.ItemValue, 279774), 228717, 0), 284282) == 17)
									{
										score++;
									}
								}
							}
						}
					}
				}
				// The report string repeats score and sizeText in a fixed order; sizeText is empty
				// unless the size and angle checks passed, so reordering changes the reported
				// value.
				if (ResultReporter.Report(taskIndex, score, (score + score + score + score + score + score).ToString() + sizeText + sizeText + score + sizeText + score + sizeText + score + score + score + score + sizeText + score + score + score))
				{
					return 1;
				}
			}
			return 0;
		}

		private static dynamic ReadNamedMember(object target, int nameKey)
		{
			// A new call site is built on each call, so binding is not cached between calls.
			CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
				Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(nameKey), typeof(SequenceChecker),
					new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
			return site.Target(site, target);
		}

		private static dynamic CallNamedMember(object target, int nameKey)
		{
			CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
				Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(nameKey), null, typeof(SequenceChecker),
					new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
			return site.Target(site, target);
		}

		/// <summary>
		/// The argument is bound by its compile-time type, object, rather than its runtime type.
		/// </summary>
		private static dynamic CallNamedMember(object target, int nameKey, object argument)
		{
			CallSite<Func<CallSite, object, object, object>> site = CallSite<Func<CallSite, object, object, object>>.Create(
				Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(nameKey), null, typeof(SequenceChecker),
					new CSharpArgumentInfo[]
					{
						CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
						CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
					}));
			return site.Target(site, target, argument);
		}
	}
}
