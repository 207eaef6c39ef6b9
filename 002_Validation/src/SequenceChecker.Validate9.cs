/*
 * Scores one question by following a chain of member reads and calls that starts at the shared
 * input object. A point is given only when every nested check passes. The score, together with a
 * string built from it, is then passed to ResultReporter.Report. The method returns 1 only when
 * input exists and that call succeeds.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
	static partial class SequenceChecker
	{
		public static int Validate9(
			int questionId)
		{
			string inputText = StateHolder.Keys.Input == null ? null :
				ReadMember(StateHolder.Keys.Input, StringTable.Decode(279759));

			string windowName = StateHolder.Keys.Input == null ? null :
				ReadMember(StateHolder.Keys.Input, StringTable.Decode(117171));


			int score = 0;

			string answer = "";

			double [] point = null;



			if (StateHolder.Keys.Input != null)
			{
				// Stores the value in shared state, so the later reads here and any other reader
				// of StateHolder.Keys.ItemValue see it.
				StateHolder.Keys.ItemValue = ReadMember(StateHolder.Keys.Input, StringTable.Decode(279143));

				// Continues only when this read equals exactly 1; the following steps then work on
				// the element at index 0.
				if (ReadMember(
						ReadMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)),
						StringTable.Decode(93794)) == 1)
				{
					if (InvokeMember(
							ReadMember(
								InvokeMember(
									ReadMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)),
									StringTable.Decode(228717), 0),
								StringTable.Decode(279795)),
							StringTable.Decode(192349)) == StringTable.Decode(279816).ToLower())
					{
						if (InvokeMember(
								ReadMember(
									InvokeMember(
										ReadMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)),
										StringTable.Decode(228717), 0),
									StringTable.Decode(279839)),
								StringTable.Decode(192349)) == StringTable.Decode(284445).ToLower())
						{
							point = (double[])ReadMember(
								InvokeMember(
									ReadMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)),
									StringTable.Decode(228717), 0),
								StringTable.Decode(284032));

							// Each coordinate must lie within 0.2 of its target: 245.15 passes,
							// while 245.3 fails.
							if (Math.Abs(point[0] - 245) < 0.2 &&
								Math.Abs(point[1] - 775) < 0.2)
							{
								if (Math.Abs(point[2] - 0) < 0.2)
								{
									// The cast truncates toward zero, so 245.19 gives 245 and
									// 244.85 gives 244.
									answer = ((int)point[0]).ToString();

									// The final numeric check runs only when InStr returns a
									// positive value for the first label.
									if (MaintenanceRunner.InStr(
										1, GetLabel(1), StringTable.Decode(280033), 1) > 0)
									{
										if (Math.Abs(DynamicCallSites.ToDouble(
											(object)InvokeMember(
												ReadMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)),
												StringTable.Decode(228717), 0)) -
											667588438.887831) < 0.2)
										{
											// The score can be at most 1, because this is its only
											// increment.
											score++;
										}
									}
								}
							}
						}
					}
				}

				// The result string depends only on score and answer, so a failed check reports an empty answer
				// and zeros, while a pass embeds the truncated first coordinate, for example 245.
				if (ResultReporter.Report(
					questionId,
					score,
					(score + score + score).ToString() + answer + answer + score.ToString() + score.ToString() + score.ToString() + answer +
					answer.ToString() + score.ToString() + answer + answer + score.ToString() + score.ToString() + score.ToString() +
					score.ToString() + answer + answer + score.ToString()))
				{
					return 1;
				}
			}

			// Reached when input is absent or Report returns false.
			return 0;
		}
	}
}
