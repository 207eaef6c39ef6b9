/*
 * Evaluates criteria 989 to 994 against a document object whose members are found by name at run
 * time, using names returned by StringTable.Decode. Each criterion that holds is passed to
 * MaintenanceRunner.MarkPassed and adds one to score. Each one that fails appends
 * MaintenanceRunner.FailMessage text to feedback. CriteriaLateBinding builds C# runtime binder
 * call sites for property reads and for method calls with no argument or one int argument.
 * Criterion 994 has its own try block, so its exceptions only fail that criterion; any earlier
 * exception ends the run with false, keeping score and feedback as updated so far.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
	internal partial class DynamicCallSites
	{
		/// <summary>
		/// Returns true once every criterion has been tried, whatever the outcomes; score and
		/// feedback are ref, so the caller's running totals build up across calls.
		/// </summary>
		public static bool CheckCriteria989To994(object document, ref string feedback, ref int score)
		{
			try
			{
				// The dynamic cast makes == bind at run time, so the fetched value is compared
				// with 2 according to its runtime type.
				if ((dynamic)CriteriaLateBinding.Get(CriteriaLateBinding.Call(document, StringTable.Decode(321304)), StringTable.Decode(93794)) == 2)
				{
					MaintenanceRunner.MarkPassed(989, true, false);
					score = score + 1;
				}
				else
				{
					feedback = string.Concat(feedback, MaintenanceRunner.FailMessage(989, false, false, -1));
				}

				// Calls the same method as criterion 989, but with argument 1; criterion 991
				// passes 2 and expects 65.
				if ((dynamic)CriteriaLateBinding.Get(CriteriaLateBinding.Call(document, StringTable.Decode(321304), 1), StringTable.Decode(323386)) == 51)
				{
					MaintenanceRunner.MarkPassed(990, true, false);
					score = score + 1;
				}
				else
				{
					feedback = string.Concat(feedback, MaintenanceRunner.FailMessage(990, false, false, -1));
				}

				if ((dynamic)CriteriaLateBinding.Get(CriteriaLateBinding.Call(document, StringTable.Decode(321304), 2), StringTable.Decode(323386)) == 65)
				{
					MaintenanceRunner.MarkPassed(991, true, false);
					score = score + 1;
				}
				else
				{
					feedback = string.Concat(feedback, MaintenanceRunner.FailMessage(991, false, false, -1));
				}

				// The fetched value is the condition itself, so it must convert to bool at run
				// time, or the exception ends the method with false.
				if ((dynamic)CriteriaLateBinding.Get(document, StringTable.Decode(323405)))
				{
					MaintenanceRunner.MarkPassed(992, true, false);
					score = score + 1;
				}
				else
				{
					feedback = string.Concat(feedback, MaintenanceRunner.FailMessage(992, false, false, -1));
				}

				if ((dynamic)CriteriaLateBinding.Get(document, StringTable.Decode(323258)))
				{
					MaintenanceRunner.MarkPassed(993, true, false);
					score = score + 1;
				}
				else
				{
					feedback = string.Concat(feedback, MaintenanceRunner.FailMessage(993, false, false, -1));
				}

				try
				{
					// Passes if this final call's result equals the lowercased decoded string, or
					// if the value before that last call equals a second decoded string.
					dynamic matches = (dynamic)CriteriaLateBinding.Call(
						CriteriaLateBinding.Call(
							CriteriaLateBinding.Get(
								CriteriaLateBinding.Get(
									CriteriaLateBinding.Call(document, StringTable.Decode(321213), 2),
									StringTable.Decode(323422)),
								StringTable.Decode(116207)),
							StringTable.Decode(182977)),
						StringTable.Decode(192349)) == StringTable.Decode(323441).ToLower();

					// The || short-circuits, so the second lookup chain runs only when matches is
					// false; an exception in either goes to the catch below.
					if (matches || (dynamic)CriteriaLateBinding.Call(
						CriteriaLateBinding.Get(
							CriteriaLateBinding.Get(
								CriteriaLateBinding.Call(document, StringTable.Decode(321213), 2),
								StringTable.Decode(323422)),
							StringTable.Decode(116207)),
						StringTable.Decode(182977)) == StringTable.Decode(323456))
					{
						MaintenanceRunner.MarkPassed(994, true, false);
						score = score + 1;
					}
					else
					{
						feedback = string.Concat(feedback, MaintenanceRunner.FailMessage(994, false, false, -1));
					}
				}
				catch
				{
					feedback = string.Concat(feedback, MaintenanceRunner.FailMessage(994, false, false, -1));
				}

				return true;
			}
			catch
			{
				// Any exception from criteria 989 to 993 skips all remaining criteria.
				return false;
			}
		}

		private static class CriteriaLateBinding
		{
			public static object Get(object target, string name)
			{
				// Each lookup creates a new call site, so no binding is cached between calls;
				// typeof(DynamicCallSites) sets the accessibility context.
				CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
					Binder.GetMember(CSharpBinderFlags.None, name, typeof(DynamicCallSites),
						new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
				return site.Target(site, target);
			}

			public static object Call(object target, string name)
			{
				CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
					Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(DynamicCallSites),
						new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
				return site.Target(site, target);
			}

			public static object Call(object target, string name, int argument)
			{
				// UseCompileTimeType binds the argument as int, so overload resolution on the
				// target sees an int.
				CallSite<Func<CallSite, object, int, object>> site = CallSite<Func<CallSite, object, int, object>>.Create(
					Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(DynamicCallSites),
						new[]
						{
							CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
							CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
						}));
				return site.Target(site, target, argument);
			}
		}
	}
}
