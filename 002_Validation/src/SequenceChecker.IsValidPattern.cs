using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation {
	internal static partial class SequenceChecker {
		/// <summary>
		/// Scores two items: type A earns 2 and type B earns 4, so a full match totals 6. Returns 1
		/// only when the reporter accepts the result; otherwise, or with no input, it returns 0.
		/// </summary>
		public static int IsValidPattern(int checkId)
		{
			int index = 0;
			int score = 0;
			string label = "";
			double[] position = null;
			object item = null;
			if (StateHolder.Keys.Input != null) {
				score = 0;
				// Exactly two items are required. With any other count the loop is skipped and a
				// score of 0 is still reported.
				if (ReadMember(ReadMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 2) {
					// Both items go through the same checks. If two items share a type, that
					// type's points are added twice.
					for (index = 0; index <= 1; index++) {
						item = CallMemberWith(ReadMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), index);
						if (ReadMember(item, StringTable.Decode(284515)) == StringTable.Decode(289169)) {
							position = (double[])ReadMember(item, StringTable.Decode(280471));
							// Each coordinate must be within 0.1 of its target. For example,
							// 415.75 passes and 415.95 fails.
							if (Math.Abs(415.8 - position[0]) <= 0.1) {
								if (Math.Abs(654.7 - position[1]) <= 0.1) {
									position = (double[])ReadMember(item, StringTable.Decode(280492));
									if (Math.Abs(1028.6 - position[0]) <= 0.1) {
										if (Math.Abs(654.7 - position[1]) <= 0.1) {
											// The flag is compared as an exact integer, with no
											// tolerance.
											if (ReadMember(ReadMember(item, StringTable.Decode(283586)), StringTable.Decode(289184)) == -1073741824) {
												if (CallMember(CallMember(ReadMember(item, StringTable.Decode(283520)), StringTable.Decode(182977)), StringTable.Decode(192349)) == StringTable.Decode(289207).ToLower()) {
													if (CallMember(CallMember(ReadMember(item, StringTable.Decode(287053)), StringTable.Decode(182977)), StringTable.Decode(192349)) == StringTable.Decode(289222).ToLower()
														|| CallMember(CallMember(ReadMember(item, StringTable.Decode(287053)), StringTable.Decode(182977)), StringTable.Decode(192349)) == StringTable.Decode(115860)) {
														score += 2;
													}
												}
											}
										}
									}
								}
							}
						}
						else if (ReadMember(item, StringTable.Decode(284515)) == StringTable.Decode(289249)) {
							position = (double[])ReadMember(item, StringTable.Decode(280471));
							if (Math.Abs(415.8 - position[0]) <= 0.1) {
								if (Math.Abs(420.5 - position[1]) <= 0.1) {
									position = (double[])ReadMember(item, StringTable.Decode(280492));
									if (Math.Abs(1028.6 - position[0]) <= 0.1) {
										if (Math.Abs(420.5 - position[1]) <= 0.1) {
											if (ReadMember(ReadMember(item, StringTable.Decode(283586)), StringTable.Decode(289184)) == -1073741824) {
												if (CallMember(CallMember(ReadMember(item, StringTable.Decode(283520)), StringTable.Decode(182977)), StringTable.Decode(192349)) == StringTable.Decode(289207).ToLower()) {
													label = CallMember(CallMember(ReadMember(item, StringTable.Decode(287053)), StringTable.Decode(182977)), StringTable.Decode(192349));
													// The alternative value is normalised to the
													// expected text first, so the label passed to the
													// reporter is the same for both accepted forms.
													if (label == StringTable.Decode(115860)) {
														label = StringTable.Decode(289222).ToLower();
													}
													if (label == StringTable.Decode(289222).ToLower()) {
														score += 4;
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
				// The report string combines five times the score, the last label read and the
				// score three times. For a score of 6 it begins with "30" and ends with "666".
				if (ResultReporter.Report(checkId, score, (score + score + score + score + score).ToString() + label.ToString() + score.ToString() + score.ToString() + score.ToString())) {
					return 1;
				}
			}
			return 0;
		}

		private static dynamic CallMember(object target, string name)
		{
			CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
				Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker),
					new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
			return site.Target(site, target);
		}

		private static dynamic CallMemberWith(object target, string name, object argument)
		{
			CallSite<Func<CallSite, object, object, object>> site = CallSite<Func<CallSite, object, object, object>>.Create(
				Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker),
					new[] {
						CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
						CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
					}));
			return site.Target(site, target, argument);
		}
	}
}
