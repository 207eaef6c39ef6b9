/*
 * Checks one scenario against stored input by reading members through runtime-bound dynamic calls
 * whose names come from StringTable keys, then hands the outcome to ResultReporter. RunScenarios
 * goes from StateHolder.Keys.Input to the first child item and compares a name text, a numeric
 * value and three point triples against expected constants within small tolerances. It counts a
 * pass only when every check holds. Along the way it stores the item value into
 * StateHolder.Keys.ItemValue, so later readers of that shared state see this run's value.
 */
using System;
using Microsoft.CSharp;
using System.CodeDom;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.CodeDom.Compiler;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation {
	static partial class SequenceChecker {
		public static int RunScenarios(int scenarioId) {
			String inputName = StateHolder.Keys.Input != null ? (dynamic)ReadNamedMember(StateHolder.Keys.Input, 279759) : null;
			String inputLabel = StateHolder.Keys.Input != null ? (dynamic)ReadNamedMember(StateHolder.Keys.Input, 117171) : null;
			var passedCount = 0;
			var startLabel = ""; double[] finalPosition = null; object startValue = null; object endValue = null;
			if (StateHolder.Keys.Input != null) {
				// ItemValue is written to shared state before any check, so it is set even when
				// the later checks fail.
				StateHolder.Keys.ItemValue = ReadNamedMember(StateHolder.Keys.Input, 279143);
				// The chain requires the count read here to be exactly 1 before index 0 is fetched
				// below.
				if ((dynamic)ReadNamedMember(ReadNamedMember(StateHolder.Keys.ItemValue, 279774), 93794) == 1) {
					if ((dynamic)CallNamedMember(ReadNamedMember(CallNamedMember(ReadNamedMember(StateHolder.Keys.ItemValue, 279774), 228717, 0), 279795), 192349) == StringTable.Decode(279816).ToLower()) {
						if (Math.Abs(DynamicCallSites.ToDouble(CallNamedMember(ReadNamedMember(StateHolder.Keys.ItemValue, 279774), 228717, 0)) - 1.45432e+08) < 0.002) {
							CallNamedMemberWithOut(CallNamedMember(ReadNamedMember(StateHolder.Keys.ItemValue, 279774), 228717, 0), 279877, ref startValue, ref endValue);
							double[] startPoint = (double[])startValue;
							double[] endPoint = (double[])endValue;
							// Each coordinate must fall within 0.02 of its expected value; for
							// example -840.01 passes, while -840.03 stops the chain with
							// passedCount still 0.
							if (Math.Abs(startPoint[0] - -840d) < 0.02) {
								if (Math.Abs(startPoint[1] - 800d) < 0.02) {
									if (Math.Abs(startPoint[2] - 0d) < 0.02) {
										// The cast truncates, so 800.01 gives "800" but 799.99
										// gives "799"; the label is kept even if the end-point
										// checks that follow fail.
										startLabel = ((int)startPoint[1]).ToString();
										if (Math.Abs(endPoint[0] - -140d) < 0.02) {
											if (Math.Abs(endPoint[1] - 1500d) < 0.02) {
												if (Math.Abs(endPoint[2] - 700d) < 0.02) {
													finalPosition = (double[])(dynamic)ReadNamedMember(CallNamedMember(ReadNamedMember(StateHolder.Keys.ItemValue, 279774), 228717, 0), 280248);
													if (Math.Abs(finalPosition[0] - -537.547169811321) < 0.002 && Math.Abs(finalPosition[1] - 1150d) < 0.002 && Math.Abs(finalPosition[2] - 350d) < 0.002) {
														passedCount++;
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
				// Reached only when Input is non-null, and the method returns 1 only if Report
				// returns true; with one pass and label "800" the string begins "2800800111800".
				if(ResultReporter.Report(scenarioId,passedCount,(new StringBuilder()).Append((passedCount+passedCount)).Append(startLabel).Append(startLabel).Append(passedCount).Append(passedCount).Append(passedCount).Append(startLabel).Append(passedCount).Append(startLabel).Append(passedCount).Append(passedCount).Append(startLabel).Append(passedCount).Append(passedCount).Append(startLabel).Append(passedCount).Append(passedCount).Append(startLabel).Append(passedCount).Append(startLabel).ToString()))
				{return 1;
				}
			}
			return 0;
		}

		/// <summary>
		/// Builds a new call site on each call that invokes the decoded member name with two out
		/// arguments, whose values come back through first and second.
		/// </summary>
		private static void CallNamedMemberWithOut(object target, int nameKey, ref object first, ref object second) {
			var site = CallSite<ValueUpdater<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, StringTable.Decode(nameKey), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null) }));
			site.Target(site, target, ref first, ref second);
		}
	}
}
