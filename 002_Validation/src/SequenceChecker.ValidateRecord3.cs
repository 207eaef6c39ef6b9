/*
 * Scores a single item read from shared state by runtime member names. It needs exactly one item,
 * whose two member strings match expected lowercased texts, whose point lies within 0.2 of (300,
 * 900, 0), and whose converted value lies within 0.2 of a target. The score and a concatenated
 * summary go to ResultReporter, and 1 is returned only when that report succeeds. DynamicMembers
 * builds C# runtime binder call sites so that member names can be passed as strings.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
	internal static partial class SequenceChecker
	{
		public static int ValidateRecord3(int questionId)
		{
			int score = 0;
			string answer = "";
			double[] point = null;
			// Without an input object nothing is read or reported, and the method returns 0.
			if ((dynamic)StateHolder.Keys.Input != null)
			{
				string inputLabel = (string)(dynamic)DynamicMembers.Get(StateHolder.Keys.Input, StringTable.Decode(279759));
				string inputText = (string)(dynamic)DynamicMembers.Get(StateHolder.Keys.Input, StringTable.Decode(117171));
				// ItemValue is written to shared StateHolder state before any check runs, so it
				// keeps this value even when the item scores 0.
				StateHolder.Keys.ItemValue = DynamicMembers.Get(StateHolder.Keys.Input, StringTable.Decode(279143));
				// Only a collection holding exactly one item is scored. Any other count skips the
				// checks but still reports score = 0.
				if ((dynamic)DynamicMembers.Get(DynamicMembers.Get(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 1)
				{
					object firstItem = DynamicMembers.Invoke(DynamicMembers.Get(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0);
					// The method result is compared against the lowercased expected text as an
					// exact, case-sensitive string match.
					if ((dynamic)DynamicMembers.Invoke(DynamicMembers.Get(firstItem, StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(279816).ToLower())
					{
						object secondLookup = DynamicMembers.Invoke(DynamicMembers.Get(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0);
						if ((dynamic)DynamicMembers.Invoke(DynamicMembers.Get(secondLookup, StringTable.Decode(279839)), StringTable.Decode(192349)) == StringTable.Decode(280095).ToLower())
						{
							object thirdLookup = DynamicMembers.Invoke(DynamicMembers.Get(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0);
							// Indexing point assumes at least three elements. The cast throws if the
							// member is not a double array.
							point = (double[])(dynamic)DynamicMembers.Get(thirdLookup, StringTable.Decode(284032));
							// Each coordinate passes only when strictly within 0.2 of its target,
							// so 300.1 passes and 300.2 or 300.25 fail.
							if (Math.Abs(point[0] - 300d) < 0.2)
							{
								if (Math.Abs(point[1] - 900d) < 0.2)
								{
									if (Math.Abs(point[2] - 0d) < 0.2)
									{
										// The int cast truncates toward zero, so 300.15 gives
										// "300" and 299.9 gives "299".
										answer = ((int)point[0]).ToString();
										object fourthLookup = DynamicMembers.Invoke(DynamicMembers.Get(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0);
										// The value converted from the item must lie within 0.2 of
										// this target before the single point is scored.
										if (Math.Abs(DynamicCallSites.ToDouble(fourthLookup) - 7.15273754963646e+08) < 0.2)
										{
											score++;
										}
									}
								}
							}
						}
					}
				}
				// The score is 1 only when every nested check passes, otherwise 0. With score = 1 and
				// answer = "300", the summary starts "7", "300", "1", "300"; with score = 0, answer stays empty
				// and every count reads "0".
				if (ResultReporter.Report(questionId, score, string.Concat(new string[] { (score + score + score + score + score + score + score).ToString(), answer, score.ToString(), answer, score.ToString(), answer, score.ToString(), score.ToString(), score.ToString(), score.ToString(), answer, score.ToString(), score.ToString(), score.ToString() })))
				{
					// A false result from Report falls through to return 0 even when the item
					// scored 1.
					return 1;
				}
			}
			return 0;
		}
	}

	internal static class DynamicMembers
	{
		/// <summary>
		/// Reads a property or field by name, with access judged as from SequenceChecker. A missing
		/// member throws RuntimeBinderException at run time.
		/// </summary>
		public static object Get(object target, string name)
		{
			CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
				Binder.GetMember(CSharpBinderFlags.None, name, typeof(SequenceChecker),
					new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
			return site.Target(site, target);
		}

		/// <summary>
		/// Calls a parameterless method by name and returns its result boxed as object.
		/// </summary>
		public static object Invoke(object target, string name)
		{
			CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
				Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker),
					new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
			return site.Target(site, target);
		}

		/// <summary>
		/// With UseCompileTimeType, the argument binds by its declared type, object, rather than by
		/// its runtime type when overloads are chosen.
		/// </summary>
		public static object Invoke(object target, string name, object argument)
		{
			CallSite<Func<CallSite, object, object, object>> site = CallSite<Func<CallSite, object, object, object>>.Create(
				Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker),
					new[]
					{
						CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
						CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
					}));
			return site.Target(site, target, argument);
		}
	}
}
