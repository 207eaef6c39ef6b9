/*
 * Checks whether the shared input holds one item whose numeric values and text match fixed
 * expectations, and counts at most one match. It then passes the page, the count and a string
 * built from the count and the first value to ResultReporter.Report. The method returns 1 when
 * Report returns true and 0 otherwise, including when there is no input and nothing is reported.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
	internal static partial class SequenceChecker
	{
		public static int CheckPage(int page)
		{
			object input = StateHolder.Keys.Input;
			string caption = input == null ? null : (string)(dynamic)GetMember(input, 279759);
			string label = input == null ? null : (string)(dynamic)GetMember(input, 117171);
			int count = 0;
			string first = "";
			double[] values = null;
			if ((dynamic)input != null)
			{
				var keys = StateHolder.Keys;
				// The item is written into the shared keys and then read back, so anything else
				// reading ItemValue sees the same object.
				keys.ItemValue = GetMember(input, 279143);
				object item = StateHolder.Keys.ItemValue;
				if ((dynamic)GetMember(GetMember(item, 279774), 93794) == 1)
				{
					dynamic match = (dynamic)InvokeMember(GetMember(InvokeMember(GetMember(item, 279774), 228717, 0), 279795), 192349) == StringTable.Decode(284209).ToLower();
					if (match || (dynamic)InvokeMember(GetMember(InvokeMember(GetMember(item, 279774), 228717, 0), 279795), 192349) == StringTable.Decode(284351).ToLower())
					{
						values = (double[])(dynamic)GetMember(InvokeMember(GetMember(item, 279774), 228717, 0), 283347);
						// Each value check allows a tolerance of 0.2, so 650.1 passes as 650 but
						// 650.3 does not.
						if (Math.Abs(values[0] - 650.0) < 0.2 && Math.Abs(values[1] - 700.0) < 0.2)
						{
							if (Math.Abs(values[2] - 0.0) < 0.2)
							{
								// first holds the truncated whole part of the first value, so
								// 650.1 gives "650". It stays empty when an earlier check fails.
								first = ((int)values[0]).ToString();
								if (Math.Abs(values[75] - 150.0) < 0.2 && Math.Abs(values[76] - 700.0) < 0.2 && Math.Abs(values[77] - 1000.0) < 0.2)
								{
									// The caption's lowercased text decides which of the two inner
									// tests must hold for count to rise.
									if (MaintenanceRunner.Mid(caption.ToLower(), 1, 4) == StringTable.Decode(284200) || MaintenanceRunner.Mid(caption.ToLower(), 1, 4) == StringTable.Decode(281292))
									{
										if (DynamicCallSites.ToInt(InvokeMember(GetMember(item, 279774), 228717, 0)) == 26)
										{
											count++;
										}
									}
									else
									{
										if ((dynamic)GetMember(InvokeMember(GetMember(item, 279774), 228717, 0), 284307) == 2 && (dynamic)GetMember(InvokeMember(GetMember(item, 279774), 228717, 0), 284282) == 25)
										{
											count++;
										}
									}
								}
							}
						}
					}
				}
				// count can only be 0 or 1, so the string is the two pieces repeated in a fixed
				// order. With count 1 and first "650" it begins "165065016501".
				if (ResultReporter.Report(page, count, string.Concat(new string[]
				{
					count.ToString(), first, first, count.ToString(), first, count.ToString(), count.ToString(), count.ToString(), count.ToString(), first.ToString(),
					count.ToString(), count.ToString(), count.ToString(), count.ToString(), count.ToString(), first, first, first, count.ToString(), count.ToString()
				}).ToString()))
				{
					return 1;
				}
			}
			return 0;
		}
	}
}
