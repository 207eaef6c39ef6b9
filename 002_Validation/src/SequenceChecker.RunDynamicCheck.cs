using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
	internal static partial class SequenceChecker
	{
		public static int RunDynamicCheck(int questionId)
		{
			// Each helper builds a new call site per call, so member names are resolved at run
			// time on every read.
			Func<object, int, dynamic> readMember = (target, nameId) =>
			{
				CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(nameId), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
				return site.Target(site, target);
			};
			Func<object, int, dynamic> invokeMember = (target, nameId) =>
			{
				CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(nameId), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
				return site.Target(site, target);
			};
			Func<object, int, int, dynamic> invokeMemberAt = (target, nameId, index) =>
			{
				CallSite<Func<CallSite, object, object, object>> site = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(nameId), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
				return site.Target(site, target, index);
			};

			// These reads run before the null check on Input, so they are skipped when Input is
			// null and the method returns 0.
			string inputName = StateHolder.Keys.Input != null ? readMember(StateHolder.Keys.Input, 279759) : null;
			string inputLabel = StateHolder.Keys.Input != null ? readMember(StateHolder.Keys.Input, 117171) : null;
			int score = 0;
			string answer = "";
			double[] point = null;
			object lowerCorner = null;
			object upperCorner = null;
			if (StateHolder.Keys.Input != null)
			{
				StateHolder.Keys.ItemValue = readMember(StateHolder.Keys.Input, 279143);
				// The remaining checks run only when exactly one item is present; zero or several
				// items leave score at 0.
				if (readMember(readMember(StateHolder.Keys.ItemValue, 279774), 93794) == 1)
				{
					if (invokeMember(readMember(invokeMemberAt(readMember(StateHolder.Keys.ItemValue, 279774), 228717, 0), 279795), 192349) == StringTable.Decode(279816).ToLower())
					{
						if (Math.Abs(DynamicCallSites.ToDouble((object)invokeMemberAt(readMember(StateHolder.Keys.ItemValue, 279774), 228717, 0)) - 688651090.513779) < 0.002)
						{
							// The two out arguments are typed as object so they can be cast to
							// double[] after the call; lowerCorner and upperCorner must be declared before this
							// site.
							CallSite<ValueUpdater<CallSite, object, object, object>> outSite = CallSite<ValueUpdater<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, StringTable.Decode(279877), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null) }));
							outSite.Target(outSite, (object)invokeMemberAt(readMember(StateHolder.Keys.ItemValue, 279774), 228717, 0), ref lowerCorner, ref upperCorner);
							double[] lower = (double[])lowerCorner;
							double[] upper = (double[])upperCorner;
							// Coordinates use a tolerance of 0.02, while the scalar and second
							// point set use 0.002, so small drawing drift passes here but not
							// below.
							if (Math.Abs(lower[0] - -946.00473380007) < 0.02 && Math.Abs(lower[1] - 317.58416329063) < 0.02)
							{
								if (Math.Abs(lower[2] - 0d) < 0.02)
								{
									if (Math.Abs(upper[0] - 237.907800031599) < 0.02)
									{
										if (Math.Abs(upper[1] - 1573.43913819753) < 0.02 && Math.Abs(upper[2] - 631.695107253741) < 0.02)
										{
											// Truncation toward zero, e.g. 237.9078 gives "237".
											answer = ((int)upper[0]).ToString();
											point = (double[])readMember(invokeMemberAt(readMember(StateHolder.Keys.ItemValue, 279774), 228717, 0), 280248);
											if (Math.Abs(point[0] - -492.818593643243) < 0.002)
											{
												if (Math.Abs(point[1] - 945.511650744081) < 0.002)
												{
													if (Math.Abs(point[2] - 277.540253518015) < 0.002)
													{
														score++;
													}
												}
											}
											// The second point set is checked only when the first
											// did not match, so score stays at 0 or 1 and never
											// counts both.
											if (score <= 0)
											{
												if (Math.Abs(point[0] - -492.818593643243) < 0.002)
												{
													if (Math.Abs(point[1] - 945.511650744081) < 0.002)
													{
														if (Math.Abs(point[2] - 354.154853735726) < 0.002)
														{
															score++;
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
				// The score string is built only from score and answer, so when any outer check fails
				// it holds zeros and empty text; a nonzero return needs Report to accept it.
				if (ResultReporter.Report(questionId, score, string.Concat(new string[] { (score + score + score).ToString(), answer, score.ToString(), score.ToString(), answer, score.ToString(), score.ToString(), answer, score.ToString(), score.ToString(), score.ToString(), score.ToString(), answer, score.ToString(), score.ToString(), answer, score.ToString(), score.ToString(), score.ToString() })))
				{
					return 1;
				}
			}
			return 0;
		}
	}
}
