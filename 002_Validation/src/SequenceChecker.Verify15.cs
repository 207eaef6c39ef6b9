/*
 * Verify15 checks an input object reached only through late binding and reports a score. It reads
 * a member of StateHolder.Keys.Input into StateHolder.Keys.ItemValue. Depending on whether a value
 * read two members deep equals 2 or 1, it examines item 1 or item 0 of that member. The chosen
 * item must pass two string comparisons, return two double arrays through out parameters near six
 * reference values, and convert to a double near a seventh. The private helpers build C# runtime
 * binder call sites so members are resolved by name at run time.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
	internal static partial class SequenceChecker
	{
		/// <summary>
		/// Matches the call-site shape used by InvokeMemberWithOutputs: the two ref parameters let
		/// the binder write the invoked method's out arguments back into the caller's variables.
		/// </summary>
		private delegate void OutputInvoker(CallSite site, object target, ref object first, ref object second);

		/// <summary>
		/// Returns 1 only when Input is set and ResultReporter.Report accepts the score, otherwise
		/// 0. matches never exceeds 1, because the second branch runs only after the first found
		/// nothing.
		/// </summary>
		public static int Verify15(int taskIndex)
		{
			int matches = 0;
			string valueText = "";
			object firstOutput = null;
			object secondOutput = null;
			if (StateHolder.Keys.Input != null)
			{
				StateHolder.Keys.ItemValue = GetMemberByName(StateHolder.Keys.Input, StringTable.Decode(279143));
				if (GetMemberByName(GetMemberByName(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 2)
				{
					if (InvokeMemberByName(GetMemberByName(GetCollectionItem(1), StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(279816).ToLower())
					{
						if (InvokeMemberByName(GetMemberByName(GetCollectionItem(1), StringTable.Decode(279839)), StringTable.Decode(192349)) == StringTable.Decode(279906).ToLower())
						{
							InvokeMemberWithOutputs(GetCollectionItem(1), StringTable.Decode(279877), ref firstOutput, ref secondOutput);
							double[] firstValues = (double[])firstOutput;
							double[] secondValues = (double[])secondOutput;
							// Each element passes if within 0.02 of its reference; for example
							// 1.99 differs from 1.98420943016241 by about 0.0058 and passes.
							if (Math.Abs(firstValues[0] - 1.98420943016241d) < 0.02d)
							{
								if (Math.Abs(firstValues[1] - 0.382765058668778d) < 0.02d)
								{
									if (Math.Abs(firstValues[2] - -0.00100000000002726d) < 0.02d)
									{
										if (Math.Abs(secondValues[0] - 5.86678158518986d) < 0.02d)
										{
											if (Math.Abs(secondValues[1] - 1.43403155462208d) < 0.02d)
											{
												if (Math.Abs(secondValues[2] - 2.84567974433772d) < 0.02d)
												{
													// The cast truncates toward zero, and
													// secondValues[0] already lies within 0.02 of
													// 5.8668, so valueText is always "5" when this line
													// runs, even if the next check fails.
													valueText = ((int)secondValues[0]).ToString();
													// The item's own double conversion must meet a
													// tolerance ten times tighter, 0.002.
													if (Math.Abs(DynamicCallSites.ToDouble((object)GetCollectionItem(1)) - 1.57597012626415d) < 0.002d)
													{
														matches = matches + 1;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
				// The same checks are applied to item 0 when the value equals 1 instead of 2. The
				// out variables from the first branch are reused and overwritten.
				if (matches <= 0)
				{
					if (GetMemberByName(GetMemberByName(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 1)
					{
						if (InvokeMemberByName(GetMemberByName(GetCollectionItem(0), StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(279816).ToLower())
						{
							if (InvokeMemberByName(GetMemberByName(GetCollectionItem(0), StringTable.Decode(279839)), StringTable.Decode(192349)) == StringTable.Decode(279906).ToLower())
							{
								InvokeMemberWithOutputs(GetCollectionItem(0), StringTable.Decode(279877), ref firstOutput, ref secondOutput);
								double[] firstValues = (double[])firstOutput;
								double[] secondValues = (double[])secondOutput;
								if (Math.Abs(firstValues[0] - 1.98420943016241d) < 0.02d)
								{
									if (Math.Abs(firstValues[1] - 0.382765058668778d) < 0.02d)
									{
										if (Math.Abs(firstValues[2] - -0.00100000000002726d) < 0.02d)
										{
											if (Math.Abs(secondValues[0] - 5.86678158518986d) < 0.02d)
											{
												if (Math.Abs(secondValues[1] - 1.43403155462208d) < 0.02d)
												{
													if (Math.Abs(secondValues[2] - 2.84567974433772d) < 0.02d)
													{
														valueText = ((int)secondValues[0]).ToString();
														if (Math.Abs(DynamicCallSites.ToDouble((object)GetCollectionItem(0)) - 1.57597012626415d) < 0.002d)
														{
															matches = matches + 1;
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
				// The report text repeats the score and valueText in a fixed order. With matches 1
				// and valueText "5" it is "75151111111511"; with both unset it is eleven zeros.
				if (ResultReporter.Report(taskIndex, matches, string.Concat(new string[] { (matches + matches + matches + matches + matches + matches + matches).ToString(), valueText, matches.ToString(), valueText, matches.ToString(), matches.ToString(), matches.ToString(), matches.ToString(), matches.ToString(), matches.ToString(), matches.ToString(), valueText, matches.ToString(), matches.ToString() })))
				{
					return 1;
				}
			}
			return 0;
		}

		private static dynamic GetCollectionItem(object index)
		{
			// Invokes a named method, passing the index, on the same member whose nested value
			// chooses the branch. Both branches fetch their item through here.
			return InvokeMemberByName(GetMemberByName(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), index);
		}

		private static dynamic GetMemberByName(object target, string name)
		{
			// typeof(SequenceChecker) is the access context the binder uses to decide which
			// members are visible.
			CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, name, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
			return site.Target(site, target);
		}

		private static dynamic InvokeMemberByName(object target, string name, object argument)
		{
			// UseCompileTimeType makes the binder treat the argument as its static type object
			// rather than inspecting its runtime type.
			CallSite<Func<CallSite, object, object, object>> site = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
			return site.Target(site, target, argument);
		}

		private static void InvokeMemberWithOutputs(object target, string name, ref object first, ref object second)
		{
			// ResultDiscarded tells the binder the return value is ignored. IsOut marks both
			// trailing arguments as out, so the results land in first and second.
			CallSite<OutputInvoker> site = CallSite<OutputInvoker>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, name, null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null) }));
			site.Target(site, target, ref first, ref second);
		}
	}
}
