/*
 * Scores one question by reading members of a dynamic input object through C# runtime binder call
 * sites that are created on first use and then cached. Verify6 reads two header members of the
 * current input and stores an item read from it in StateHolder.Keys.ItemValue. It then asks
 * MatchesEntry to test that item, first with an entry count of 2 at index 1 and, if that fails,
 * with a count of 1 at index 0. MatchesEntry reads the item back through CurrentItem, so the store
 * has to happen before either match. The score and a detail string go to ResultReporter.Report,
 * and the method returns 1 only when the reporter accepts them.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
	internal static partial class SequenceChecker
	{
		/// <summary>
		/// Returns 0 without reporting anything when the current input is null; otherwise it
		/// reports a score of 0 or 1.
		/// </summary>
		public static int Verify6(int questionNumber)
		{
			int score = 0;
			// MatchesEntry writes this before its last three checks, so a pass that fails late can
			// still leave a non-empty value here while score stays 0.
			string answer = "";
			// IsNotNull returns a dynamic comparison result, and IsTrue turns it into a bool
			// through the binder's IsTrue operation.
			if (Verify6Sites.IsTrue(Verify6Sites.IsNotNull(Verify6Sites.CurrentInput)))
			{
				// The converted text is not kept, but the reads still run. A value the binder
				// cannot convert to string raises a RuntimeBinderException here.
				Verify6Sites.ToText(Verify6Sites.ReadFirstHeader(Verify6Sites.CurrentInput));
				Verify6Sites.ToText(Verify6Sites.ReadSecondHeader(Verify6Sites.CurrentInput));
				// This is shared state: every later MatchesEntry call reads this stored value back
				// through CurrentItem.
				StateHolder.Keys.ItemValue = Verify6Sites.ReadItem(Verify6Sites.CurrentInput);
				// The index is passed as a boxed int, and EntryAt forwards it unchanged to the
				// dynamic call.
				if (Verify6Sites.MatchesEntry(2, 1, ref answer))
				{
					score++;
				}
				// The second expectation is tried only when the first did not match, so score never
				// exceeds 1 and answer comes from at most one successful pass.
				if (score <= 0)
				{
					// Fallback expectation: exactly one entry, examined at index 0.
					if (Verify6Sites.MatchesEntry(1, 0, ref answer))
					{
						score++;
					}
				}
				// The returned value of 1 depends on the reporter accepting the result, not on
				// whether a match was found. Both score and answer are repeated many times in the
				// check string, so the string's exact layout has to stay the same as the layout
				// the reporter expects.
				if (ResultReporter.Report(questionNumber, score, string.Concat(new string[]
				{
					(score + score + score).ToString(),
					answer,
					score.ToString(),
					score.ToString(),
					answer,
					answer,
					score.ToString(),
					answer.ToString(),
					score.ToString(),
					score.ToString(),
					answer,
					score.ToString(),
					answer,
					score.ToString(),
					score.ToString(),
					answer,
					score.ToString(),
					score.ToString()
				}).ToString()))
				{
					return 1;
				}
			}
			return 0;
		}

		/// <summary>
		/// Holds one cached call site per dynamic operation. Each field stays null until its helper
		/// first runs, and every later call reuses that site.
		/// </summary>
		private static class Verify6Sites
		{
			/// <summary>
			/// A Func cannot carry ref parameters, so this delegate shape lets the points call
			/// write its two out arguments back to the caller.
			/// </summary>
			internal delegate void PointReader(CallSite site, object target, ref object start, ref object end);

			private static CallSite<Func<CallSite, object, bool>> truthSite;
			private static CallSite<Func<CallSite, object, object, object>> notNullSite;
			private static CallSite<Func<CallSite, object, int, object>> countEqualsSite;
			private static CallSite<Func<CallSite, object, string, object>> textEqualsSite;
			private static CallSite<Func<CallSite, object, string, object>> constantTextEqualsSite;
			private static CallSite<Func<CallSite, object, string>> textSite;
			private static CallSite<Func<CallSite, object, object>> firstHeaderSite;
			private static CallSite<Func<CallSite, object, object>> secondHeaderSite;
			private static CallSite<Func<CallSite, object, object>> itemSite;
			private static CallSite<Func<CallSite, object, object>> entriesSite;
			private static CallSite<Func<CallSite, object, object>> countSite;
			private static CallSite<Func<CallSite, object, object>> firstPartSite;
			private static CallSite<Func<CallSite, object, object>> secondPartSite;
			private static CallSite<Func<CallSite, object, object>> normalizeSite;
			private static CallSite<Func<CallSite, object, object>> valueSite;
			private static CallSite<Func<CallSite, object, object, object>> entryAtSite;
			private static CallSite<Func<CallSite, object, string, object>> lookupSite;
			private static CallSite<PointReader> pointsSite;

			/// <summary>
			/// Re-reads StateHolder.Keys.Input on every access, so callers always see the current
			/// value rather than a copy.
			/// </summary>
			public static object CurrentInput
			{
				get { return StateHolder.Keys.Input; }
			}

			public static object CurrentItem
			{
				get { return StateHolder.Keys.ItemValue; }
			}

			/// <summary>
			/// Runs an ordered chain of checks and returns false at the first one that fails. Each
			/// step reads the entries again from CurrentItem instead of keeping them.
			/// </summary>
			public static bool MatchesEntry(int expectedCount, object index, ref string detail)
			{
				// The dynamic == must hold exactly, so an item with 3 entries fails both the
				// count-2 and the count-1 expectation.
				if (!IsTrue(EqualsCount(ReadCount(ReadEntries(CurrentItem)), expectedCount)))
				{
					return false;
				}
				// The expected text is lower-cased before the comparison, so this matches only if
				// the normalized value comes back in that same lower case.
				if (!IsTrue(EqualsText(Normalize(ReadFirstPart(EntryAt(ReadEntries(CurrentItem), index))), StringTable.Decode(279816).ToLower())))
				{
					return false;
				}
				if (!IsTrue(EqualsText(Normalize(ReadSecondPart(EntryAt(ReadEntries(CurrentItem), index))), StringTable.Decode(279906).ToLower())))
				{
					return false;
				}
				// Both values start as null and are filled only by the out arguments of the
				// dynamic call in ReadPoints.
				object startValue = null;
				object endValue = null;
				ReadPoints(EntryAt(ReadEntries(CurrentItem), index), ref startValue, ref endValue);
				// The casts require double arrays, and the indexing below needs at least three
				// elements in each; any other type throws InvalidCastException.
				double[] start = (double[])startValue;
				double[] end = (double[])endValue;
				// Each of the six coordinates must lie within an absolute 0.02 of its target. For
				// example, a start[0] of 6.41 differs by about 0.007 and passes, while 6.43
				// differs by about 0.027 and fails.
				if (!(Math.Abs(start[0] - 6.40302016660325) < 0.02 && Math.Abs(start[1] - -1.21392151738585) < 0.02 && Math.Abs(start[2] - -0.001) < 0.02 && Math.Abs(end[0] - 6.72696791847301) < 0.02 && Math.Abs(end[1] - -0.977233422318857) < 0.02 && Math.Abs(end[2] - 0.65766291209923) < 0.02))
				{
					return false;
				}
				// The cast truncates toward zero, so an end[0] of 6.727 gives the detail "6".
				detail = ((int)end[0]).ToString();
				// The converted entry value must lie within 0.002 of its target, a tighter
				// tolerance than the one used for the coordinates.
				if (!(Math.Abs(DynamicCallSites.ToDouble(EntryAt(ReadEntries(CurrentItem), index)) - 0.00268155513903696) < 0.002))
				{
					return false;
				}
				// Looks up a member of the item by key, reads its value, and compares it with the
				// expected text.
				if (!IsTrue(EqualsConstantText(ReadValue(Lookup(CurrentItem, StringTable.Decode(279940))), StringTable.Decode(38012))))
				{
					return false;
				}
				// The final step succeeds only when InStr, searching from position 1 with compare
				// mode 1, returns a value greater than zero.
				return MaintenanceRunner.InStr(1, GetLabel(1), StringTable.Decode(279963), 1) > 0;
			}

			/// <summary>
			/// Each reader passes its own field by ref, so GetMember creates the site for that
			/// member name only once.
			/// </summary>
			public static object ReadFirstHeader(object target)
			{
				return GetMember(ref firstHeaderSite, 279759, target);
			}

			public static object ReadSecondHeader(object target)
			{
				return GetMember(ref secondHeaderSite, 117171, target);
			}

			public static object ReadItem(object target)
			{
				return GetMember(ref itemSite, 279143, target);
			}

			public static object ReadEntries(object target)
			{
				return GetMember(ref entriesSite, 279774, target);
			}

			public static object ReadCount(object target)
			{
				return GetMember(ref countSite, 93794, target);
			}

			public static object ReadFirstPart(object target)
			{
				return GetMember(ref firstPartSite, 279795, target);
			}

			public static object ReadSecondPart(object target)
			{
				return GetMember(ref secondPartSite, 279839, target);
			}

			/// <summary>
			/// Invokes a method that takes no arguments, unlike the readers above, which only read
			/// a member.
			/// </summary>
			public static object Normalize(object target)
			{
				return InvokeWithoutArguments(ref normalizeSite, 192349, target);
			}

			public static object ReadValue(object target)
			{
				return InvokeWithoutArguments(ref valueSite, 182977, target);
			}

			/// <summary>
			/// The index is bound with its compile-time type, object, not with the type of the
			/// boxed value it holds.
			/// </summary>
			public static object EntryAt(object target, object index)
			{
				if (entryAtSite == null)
				{
					entryAtSite = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), Arguments(CSharpArgumentInfoFlags.None, CSharpArgumentInfoFlags.UseCompileTimeType)));
				}
				return entryAtSite.Target(entryAtSite, target, index);
			}

			public static object Lookup(object target, string key)
			{
				if (lookupSite == null)
				{
					// The key is flagged as a constant string, so the binder treats it as a
					// literal string argument.
					lookupSite = CallSite<Func<CallSite, object, string, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(279917), null, typeof(SequenceChecker), Arguments(CSharpArgumentInfoFlags.None, CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant)));
				}
				return lookupSite.Target(lookupSite, target, key);
			}

			public static void ReadPoints(object target, ref object start, ref object end)
			{
				if (pointsSite == null)
				{
					// The call's return value is discarded. Both arguments are flagged IsOut, so
					// the target method's out parameters flow back through the ref parameters of
					// PointReader.
					pointsSite = CallSite<PointReader>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, StringTable.Decode(279877), null, typeof(SequenceChecker), Arguments(CSharpArgumentInfoFlags.None, CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut)));
				}
				pointsSite.Target(pointsSite, target, ref start, ref end);
			}

			/// <summary>
			/// Throws a RuntimeBinderException when the value has no conversion to true or false.
			/// </summary>
			public static bool IsTrue(object value)
			{
				if (truthSite == null)
				{
					truthSite = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(SequenceChecker), Arguments(CSharpArgumentInfoFlags.None)));
				}
				return truthSite.Target(truthSite, value);
			}

			/// <summary>
			/// Compares the value with a constant null using dynamic !=, and returns the result as
			/// an object for IsTrue to evaluate.
			/// </summary>
			public static object IsNotNull(object value)
			{
				if (notNullSite == null)
				{
					notNullSite = CallSite<Func<CallSite, object, object, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.NotEqual, typeof(SequenceChecker), Arguments(CSharpArgumentInfoFlags.None, CSharpArgumentInfoFlags.Constant)));
				}
				return notNullSite.Target(notNullSite, value, null);
			}

			public static object EqualsCount(object value, int expected)
			{
				if (countEqualsSite == null)
				{
					countEqualsSite = CallSite<Func<CallSite, object, int, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(SequenceChecker), Arguments(CSharpArgumentInfoFlags.None, CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant)));
				}
				return countEqualsSite.Target(countEqualsSite, value, expected);
			}

			public static object EqualsText(object value, string expected)
			{
				if (textEqualsSite == null)
				{
					textEqualsSite = CallSite<Func<CallSite, object, string, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(SequenceChecker), Arguments(CSharpArgumentInfoFlags.None, CSharpArgumentInfoFlags.UseCompileTimeType)));
				}
				return textEqualsSite.Target(textEqualsSite, value, expected);
			}

			/// <summary>
			/// Differs from EqualsText only in the Constant flag. Flags are fixed when a site is
			/// created, so the two need separate fields.
			/// </summary>
			public static object EqualsConstantText(object value, string expected)
			{
				if (constantTextEqualsSite == null)
				{
					constantTextEqualsSite = CallSite<Func<CallSite, object, string, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(SequenceChecker), Arguments(CSharpArgumentInfoFlags.None, CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant)));
				}
				return constantTextEqualsSite.Target(constantTextEqualsSite, value, expected);
			}

			public static string ToText(object value)
			{
				if (textSite == null)
				{
					textSite = CallSite<Func<CallSite, object, string>>.Create(Binder.Convert(CSharpBinderFlags.None, typeof(string), typeof(SequenceChecker)));
				}
				return textSite.Target(textSite, value);
			}

			/// <summary>
			/// The cache is tied to the field, not to nameId. Each field must therefore always be
			/// used with the same nameId, or a stale site would bind to the wrong member.
			/// </summary>
			private static object GetMember(ref CallSite<Func<CallSite, object, object>> site, int nameId, object target)
			{
				if (site == null)
				{
					site = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(nameId), typeof(SequenceChecker), Arguments(CSharpArgumentInfoFlags.None)));
				}
				return site.Target(site, target);
			}

			/// <summary>
			/// Uses the same caching rule as GetMember, but binds a method call with no arguments
			/// instead of a member read.
			/// </summary>
			private static object InvokeWithoutArguments(ref CallSite<Func<CallSite, object, object>> site, int nameId, object target)
			{
				if (site == null)
				{
					site = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(nameId), null, typeof(SequenceChecker), Arguments(CSharpArgumentInfoFlags.None)));
				}
				return site.Target(site, target);
			}

			/// <summary>
			/// Builds one CSharpArgumentInfo per flag, with no argument names. The first flag
			/// describes the receiver, and an empty input gives an empty array.
			/// </summary>
			private static CSharpArgumentInfo[] Arguments(params CSharpArgumentInfoFlags[] flags)
			{
				CSharpArgumentInfo[] result = new CSharpArgumentInfo[flags.Length];
				for (int i = 0; i < flags.Length; i++)
				{
					result[i] = CSharpArgumentInfo.Create(flags[i], null);
				}
				return result;
			}
		}
	}
}
