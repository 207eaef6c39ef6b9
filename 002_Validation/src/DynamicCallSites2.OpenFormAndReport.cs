/*
 * Scores a question by opening a form in a live application object, following two chains of
 * late-bound member and index lookups, and passing the outcome to ResultReporter.Report.
 * OpenFormAndReport drives the flow, and the nested OpenFormAndReportSites class provides one
 * helper for each kind of dynamic operation. Each helper creates its call site on first use and
 * stores it in a static field passed by ref, so later calls reuse that binding. The two chains
 * start from the same application object but use separate site fields, because each site is bound
 * to one member name and argument shape.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
	internal partial class DynamicCallSites2
	{
		/// <summary>
		/// Scores one question by opening a form in the candidate's database and checking a control
		/// on it through late-bound calls. Returns 1 only when a database is open and
		/// ResultReporter.Report accepts the result; otherwise 0.
		/// </summary>
		public static int OpenFormAndReport(int questionNumber)
		{
			// num is the score. It stays 0 unless both the first test and the MaintenanceRunner
			// check succeed, so it ends as 0 or 1.
			int num = 0;
			if (DynamicCallSites3.Application2 != null)
			{
				num = 0;
				// OpenForm runs before any lookup, so the chains below see the application state
				// after the form is opened.
				DynamicCallSites3.Application2.DoCmd.OpenForm(StringTable.Decode(204253));
				object application = DynamicCallSites3.Application2;
				// The first chain is five member reads and one index read, each through its own
				// cached site. The collection read passes resultIndexed true because its result is
				// indexed on the next line.
				object value = OpenFormAndReportSites.GetMember(ref OpenFormAndReportSites.FirstRootSite, application, 184035, false);
				value = OpenFormAndReportSites.GetMember(ref OpenFormAndReportSites.FirstParentSite, value, 202785, false);
				value = OpenFormAndReportSites.GetMember(ref OpenFormAndReportSites.FirstCollectionSite, value, 20856, true);
				value = OpenFormAndReportSites.GetIndex(ref OpenFormAndReportSites.FirstItemSite, value, 1);
				value = OpenFormAndReportSites.GetMember(ref OpenFormAndReportSites.FirstChildSite, value, 182892, false);
				value = OpenFormAndReportSites.GetMember(ref OpenFormAndReportSites.FirstValueSite, value, 93794, false);
				// The dynamic == yields an object, which IsTrue converts under operator-true
				// rules. This branch runs only when the read value equals 1.
				if (OpenFormAndReportSites.IsTrue(ref OpenFormAndReportSites.FirstTestSite, OpenFormAndReportSites.IsEqualTo(ref OpenFormAndReportSites.FirstEqualSite, value, 1)))
				{
					// The second chain repeats the first three reads and index 1. It then indexes
					// the child collection at 0, and reads and invokes further members to get the
					// value handed to the check.
					object control = OpenFormAndReportSites.GetMember(ref OpenFormAndReportSites.SecondRootSite, application, 184035, false);
					control = OpenFormAndReportSites.GetMember(ref OpenFormAndReportSites.SecondParentSite, control, 202785, false);
					control = OpenFormAndReportSites.GetMember(ref OpenFormAndReportSites.SecondCollectionSite, control, 20856, true);
					control = OpenFormAndReportSites.GetIndex(ref OpenFormAndReportSites.SecondItemSite, control, 1);
					control = OpenFormAndReportSites.GetMember(ref OpenFormAndReportSites.SecondChildCollectionSite, control, 182892, true);
					control = OpenFormAndReportSites.GetIndex(ref OpenFormAndReportSites.SecondChildSite, control, 0);
					control = OpenFormAndReportSites.GetMember(ref OpenFormAndReportSites.SecondValueSite, control, 116207, false);
					control = OpenFormAndReportSites.InvokeMember(ref OpenFormAndReportSites.SecondInvokeSite, control, 182977);
					// The call is bound as a static call on MaintenanceRunner because the type
					// argument is flagged IsStaticType. The decoded text and the option 1 are
					// bound as constants.
					object checkResult = OpenFormAndReportSites.InvokeStatic(ref OpenFormAndReportSites.CheckSite, typeof(MaintenanceRunner), 203859, control, StringTable.Decode(204276), 1);
					// A check result equal to 0 counts as success and raises num to 1.
					if (OpenFormAndReportSites.IsTrue(ref OpenFormAndReportSites.SecondTestSite, OpenFormAndReportSites.IsEqualTo(ref OpenFormAndReportSites.SecondEqualSite, checkResult, 0)))
					{
						num++;
					}
				}
				// The string is built from num and the application's Name. With num 1 and Name N
				// it is "3N1N11"; with num 0 it is "0N0N00". The method returns 1 only if Report
				// accepts.
				if (ResultReporter.Report(questionNumber, num, ((num + num + num).ToString() + DynamicCallSites3.Application2.Name + num.ToString() + DynamicCallSites3.Application2.Name + num.ToString() + num.ToString()).ToString().Trim()))
				{
					return 1;
				}
			}
			// This is reached when no application object is set or Report does not accept the
			// result.
			return 0;
		}

		/// <summary>
		/// Caches one call site per distinct dynamic operation in OpenFormAndReport, each null
		/// until its helper first runs.
		/// </summary>
		private static class OpenFormAndReportSites
		{
			public static CallSite<Func<CallSite, object, object>> FirstRootSite;
			public static CallSite<Func<CallSite, object, object>> FirstParentSite;
			public static CallSite<Func<CallSite, object, object>> FirstCollectionSite;
			public static CallSite<Func<CallSite, object, object, object>> FirstItemSite;
			public static CallSite<Func<CallSite, object, object>> FirstChildSite;
			public static CallSite<Func<CallSite, object, object>> FirstValueSite;
			/// <summary>
			/// Equality sites take an int right operand, so the compared constant is bound by its
			/// static type.
			/// </summary>
			public static CallSite<Func<CallSite, object, int, object>> FirstEqualSite;
			public static CallSite<Func<CallSite, object, bool>> FirstTestSite;

			public static CallSite<Func<CallSite, object, object>> SecondRootSite;
			public static CallSite<Func<CallSite, object, object>> SecondParentSite;
			public static CallSite<Func<CallSite, object, object>> SecondCollectionSite;
			public static CallSite<Func<CallSite, object, object, object>> SecondItemSite;
			public static CallSite<Func<CallSite, object, object>> SecondChildCollectionSite;
			public static CallSite<Func<CallSite, object, object, object>> SecondChildSite;
			public static CallSite<Func<CallSite, object, object>> SecondValueSite;
			public static CallSite<Func<CallSite, object, object>> SecondInvokeSite;
			public static CallSite<Func<CallSite, Type, object, string, int, object>> CheckSite;
			public static CallSite<Func<CallSite, object, int, object>> SecondEqualSite;
			public static CallSite<Func<CallSite, object, bool>> SecondTestSite;

			/// <summary>
			/// Reads a named member from target. When site is null it binds a GetMember for the
			/// decoded name and stores it through ref, so binding happens once per field.
			/// ResultIndexed tells the binder the result will be indexed.
			/// </summary>
			public static object GetMember(ref CallSite<Func<CallSite, object, object>> site, object target, int nameId, bool resultIndexed)
			{
				if (site == null)
				{
					site = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(resultIndexed ? CSharpBinderFlags.ResultIndexed : CSharpBinderFlags.None, StringTable.Decode(nameId), typeof(DynamicCallSites2), new CSharpArgumentInfo[1]
					{
						CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
					}));
				}
				return site.Target(site, target);
			}

			/// <summary>
			/// Indexes target with one argument. The receiver is bound by its runtime type and the
			/// index by the declared parameter type.
			/// </summary>
			public static object GetIndex(ref CallSite<Func<CallSite, object, object, object>> site, object target, object index)
			{
				if (site == null)
				{
					site = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[2]
					{
						CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
						CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
					}));
				}
				return site.Target(site, target, index);
			}

			/// <summary>
			/// Invokes a member on target by decoded name with no arguments and no explicit type
			/// arguments.
			/// </summary>
			public static object InvokeMember(ref CallSite<Func<CallSite, object, object>> site, object target, int nameId)
			{
				if (site == null)
				{
					site = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(nameId), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[1]
					{
						CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
					}));
				}
				return site.Target(site, target);
			}

			/// <summary>
			/// Binds a static method call on type with value, text and option. Text and option are
			/// treated as constants, and value by its runtime type.
			/// </summary>
			public static object InvokeStatic(ref CallSite<Func<CallSite, Type, object, string, int, object>> site, Type type, int nameId, object value, string text, int option)
			{
				if (site == null)
				{
					site = CallSite<Func<CallSite, Type, object, string, int, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(nameId), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[4]
					{
						CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsStaticType, null),
						CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
						CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null),
						CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null)
					}));
				}
				return site.Target(site, type, value, text, option);
			}

			/// <summary>
			/// Applies the dynamic == operator. The result stays object because the binder decides
			/// its type at run time.
			/// </summary>
			public static object IsEqualTo(ref CallSite<Func<CallSite, object, int, object>> site, object left, int right)
			{
				if (site == null)
				{
					site = CallSite<Func<CallSite, object, int, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(DynamicCallSites2), new CSharpArgumentInfo[2]
					{
						CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
						CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null)
					}));
				}
				return site.Target(site, left, right);
			}

			/// <summary>
			/// Converts a dynamic value to bool through the IsTrue unary operation, as an if
			/// statement on a dynamic condition does.
			/// </summary>
			public static bool IsTrue(ref CallSite<Func<CallSite, object, bool>> site, object value)
			{
				if (site == null)
				{
					site = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites2), new CSharpArgumentInfo[1]
					{
						CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
					}));
				}
				return site.Target(site, value);
			}
		}
	}
}
