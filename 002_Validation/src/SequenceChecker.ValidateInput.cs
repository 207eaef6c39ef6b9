/*
 * Checks a dynamically typed input object against a fixed geometric pattern and reports the
 * outcome through ResultReporter.Report. ValidateInput stores the input's item collection in
 * StateHolder.Keys.ItemValue, and InputItemAt, ItemKindMatches and ItemPairMatches read it from
 * there, so that assignment must come before them. All member access, calls, operators and
 * conversions go through the helpers at the end of the file. Each helper builds a C# runtime
 * binder call site with SequenceChecker as the access context.
 */
namespace Validation
{
	using System;
	using System.Linq.Expressions;
	using System.Runtime.CompilerServices;
	using Microsoft.CSharp.RuntimeBinder;

	internal static partial class SequenceChecker
	{
		/// <summary>
		/// Declares the ref parameters that the binder needs so that the called member can write
		/// the two out arguments back to the caller.
		/// </summary>
		private delegate void EndPointCall(CallSite site, object target, ref object start, ref object end);

		/// <summary>
		/// Returns 1 only when the input is non-null and Report accepts the result; otherwise
		/// returns 0.
		/// </summary>
		public static int ValidateInput(int taskNumber)
		{
			int matches = 0;
			string countText = "";
			if (IsInputTrue(OperateOnInput(ExpressionType.NotEqual, CSharpBinderFlags.None, StateHolder.Keys.Input, (object)null, CSharpArgumentInfoFlags.Constant)))
			{
				ConvertInputToString(ReadInputMember(StateHolder.Keys.Input, 279759));
				ConvertInputToString(ReadInputMember(StateHolder.Keys.Input, 117171));
				StateHolder.Keys.ItemValue = ReadInputMember(StateHolder.Keys.Input, 279143);
				object itemCount = ReadInputMember(ReadInputMember(StateHolder.Keys.ItemValue, 279774), 93794);
				// The pair checks run only when the collection holds exactly 4 items. Otherwise
				// matches stays 0 and countText stays empty, but Report is still called.
				if (IsInputTrue(OperateOnInput(ExpressionType.Equal, CSharpBinderFlags.None, itemCount, 4, CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant)))
				{
					// Doubles the count, so a count of 4 gives 8, and turns that into text through
					// a member call on the sum.
					object countSum = OperateOnInput(ExpressionType.Add, CSharpBinderFlags.None, ReadInputMember(ReadInputMember(StateHolder.Keys.ItemValue, 279774), 93794), ReadInputMember(ReadInputMember(StateHolder.Keys.ItemValue, 279774), 93794), CSharpArgumentInfoFlags.None);
					countText = ConvertInputToString(CallInputMember(countSum, 182977));

					object firstKind = ItemKindMatches(2);
					// Behaves like a dynamic && operator: if the first result is false it is kept
					// and the index-3 check never runs, so a failing item 2 skips any work on item
					// 3.
					object bothKinds = IsInputFalse(firstKind)
						? firstKind
						: OperateOnInput(ExpressionType.And, CSharpBinderFlags.BinaryOperationLogical, firstKind, ItemKindMatches(3), CSharpArgumentInfoFlags.None);
					if (IsInputTrue(bothKinds))
					{
						if (ItemPairMatches(2, 3))
						{
							matches++;
						}
						// The reversed order is tried only when the forward order failed, so
						// matches never goes above 1.
						if (matches <= 0 && ItemPairMatches(3, 2))
						{
							matches++;
						}
					}
				}
				string matchText = matches.ToString();
				// The first part is twice matches, "0" or "2", followed by a fixed pattern of the
				// count and match texts. For example, with 4 items and one match the parts are
				// "2", "8" and "1" in that pattern.
				if (ResultReporter.Report(taskNumber, matches, string.Concat(new string[]
				{
					(matches + matches).ToString(),
					countText,
					matchText,
					matchText,
					matchText,
					countText,
					matchText,
					matchText,
					countText,
					matchText,
					matchText,
					matchText,
					countText,
					matchText,
					countText,
					matchText,
					matchText,
					countText,
					matchText,
					matchText
				})))
				{
					return 1;
				}
			}
			return 0;
		}

		private static object InputItemAt(int index)
		{
			// Reads the item at the given position from the collection stored in
			// StateHolder.Keys.ItemValue. It fails if that value was not set first.
			return CallInputMember(ReadInputMember(StateHolder.Keys.ItemValue, 279774), 228717, (object)index);
		}

		private static object ItemKindMatches(int index)
		{
			object kind = CallInputMember(ReadInputMember(InputItemAt(index), 279795), 192349);
			// The comparison text is lower-cased here, so the match depends on the lowered value
			// of the decoded string.
			return OperateOnInput(ExpressionType.Equal, CSharpBinderFlags.None, kind, StringTable.Decode(280265).ToLower(), CSharpArgumentInfoFlags.UseCompileTimeType);
		}

		private static bool ItemPairMatches(int first, int second)
		{
			// Both item values must lie within 0.002 of their fixed targets before any end points
			// are read.
			if (Math.Abs(DynamicCallSites.ToDouble(InputItemAt(first)) - 736307.062505907) >= 0.002)
			{
				return false;
			}
			if (Math.Abs(DynamicCallSites.ToDouble(InputItemAt(second)) - 2.72463447275381e+06) >= 0.002)
			{
				return false;
			}
			object startPoint = null;
			object endPoint = null;
			ReadInputEndPoints(InputItemAt(first), ref startPoint, ref endPoint);
			if (!IsNearPoint((double[])startPoint, -657.219095148452, -489.583703877259) || !IsNearPoint((double[])endPoint, 311.024298348404, 478.659689619596))
			{
				return false;
			}
			startPoint = null;
			endPoint = null;
			ReadInputEndPoints(InputItemAt(second), ref startPoint, ref endPoint);
			if (!IsNearPoint((double[])startPoint, -1541.25095229663, 570.555933344421) || !IsNearPoint((double[])endPoint, -36.9027086317415, 2381.72863502955))
			{
				return false;
			}
			// After all points match, the label of item 1 must also give a positive result from
			// MaintenanceRunner.InStr.
			return MaintenanceRunner.InStr(1, GetLabel(1), StringTable.Decode(280976), 1) > 0;
		}

		private static bool IsNearPoint(double[] point, double x, double y)
		{
			// The point must have at least three elements and a z value near zero. Each coordinate
			// must be within 0.02, a looser tolerance than the 0.002 used for the item values.
			return Math.Abs(point[0] - x) < 0.02 && Math.Abs(point[1] - y) < 0.02 && Math.Abs(point[2] - 0d) < 0.02;
		}

		private static object ReadInputMember(object target, int nameId)
		{
			// A new call site is created on every call, so no binding is cached between calls.
			CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(nameId), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
			return site.Target(site, target);
		}

		private static object CallInputMember(object target, int nameId)
		{
			CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(nameId), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
			return site.Target(site, target);
		}

		private static object CallInputMember(object target, int nameId, object argument)
		{
			// The argument is bound by its static type, object, rather than by its runtime type.
			CallSite<Func<CallSite, object, object, object>> site = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(nameId), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
			return site.Target(site, target, argument);
		}

		private static void ReadInputEndPoints(object target, ref object startPoint, ref object endPoint)
		{
			// The result is discarded. The two points arrive only through the out arguments, which
			// the (double[]) casts in ItemPairMatches then expect.
			CallSite<EndPointCall> site = CallSite<EndPointCall>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, StringTable.Decode(279877), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null) }));
			site.Target(site, target, ref startPoint, ref endPoint);
		}

		private static object OperateOnInput<TRight>(ExpressionType operation, CSharpBinderFlags flags, object left, TRight right, CSharpArgumentInfoFlags rightInfo)
		{
			// When rightInfo includes UseCompileTimeType, the binder uses TRight, for example int
			// or string, as the right operand's type instead of its runtime type.
			CallSite<Func<CallSite, object, TRight, object>> site = CallSite<Func<CallSite, object, TRight, object>>.Create(Binder.BinaryOperation(flags, operation, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(rightInfo, null) }));
			return site.Target(site, left, right);
		}

		private static bool IsInputTrue(object value)
		{
			// Applies operator true semantics, so a non-boolean value that has no conversion fails
			// at bind time.
			CallSite<Func<CallSite, object, bool>> site = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
			return site.Target(site, value);
		}

		private static bool IsInputFalse(object value)
		{
			CallSite<Func<CallSite, object, bool>> site = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsFalse, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
			return site.Target(site, value);
		}

		private static string ConvertInputToString(object value)
		{
			// Performs a dynamic conversion to string, which throws RuntimeBinderException when
			// the value has no such conversion.
			CallSite<Func<CallSite, object, string>> site = CallSite<Func<CallSite, object, string>>.Create(Binder.Convert(CSharpBinderFlags.None, typeof(string), typeof(SequenceChecker)));
			return site.Target(site, value);
		}
	}
}
