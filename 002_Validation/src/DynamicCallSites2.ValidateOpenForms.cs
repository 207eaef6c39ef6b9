/*
 * Grades one Access task by reading a property of a single form in the session held in
 * DynamicCallSites3.Application2, then passes the score to ResultReporter.Report.
 * StateHolder.AccessVersion picks one of three branches. Each branch has its own form name, its
 * own pair of accepted answers and its own call-site slots, and otherwise follows the same steps.
 * In each branch the form may be opened first. A late-bound chain reaches the form and a gate
 * value is tested against true, and only then does a second chain read the answer text, normalise
 * it and compare it.
 */
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Access;
using System;
using System.Runtime.CompilerServices;

namespace Validation
{
	internal partial class DynamicCallSites2
	{
		/// <summary>
		/// Grades one task by reading a property of one Access form and checking it against two
		/// accepted answers. The form and the answers depend on StateHolder.AccessVersion. Returns 1 only
		/// when a session exists in DynamicCallSites3.Application2 and ResultReporter.Report
		/// returns true. Otherwise it returns 0, whatever the score was.
		/// </summary>
		public static int ValidateOpenForms(int taskId)
		{
			// Holds the answer text read from the form. It is assigned only inside a passing gate,
			// so on every other path it keeps its initial value and is never compared.
			string text = "";
			// The score. At most one branch runs and each branch adds at most 1, so num always
			// ends as 0 or 1.
			int num = 0;
			// With no session, nothing is read and Report is never called, so the method returns 0
			// at once. With a session, Report is reached even when no AccessVersion branch
			// matches, and it then receives a score of 0.
			if (DynamicCallSites3.Application2 != null)
			{
				// String == is an exact, case-sensitive match, so the version value must equal the
				// decoded entry character for character. Otherwise the next else-if is tried.
				if (StateHolder.AccessVersion == StringTable.Decode(36425))
				{
					// When ChartType equals 10000, this method opens the form itself. It uses
					// normal view, the data mode from the form's own properties and a normal
					// window. For any other ChartType the form is not opened here, so the IsLoaded
					// check passes only if the form was already open.
					if (StateHolder.ChartType == 10000)
					{
						// OpenForm returns nothing that is checked. Whether the form really opened
						// is decided only by the IsLoaded test that follows.
						DynamicCallSites3.Application2.DoCmd.OpenForm(StringTable.Decode(48575), AcFormView.acNormal, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
					}
					// IsLoaded guards every late-bound read below; if the form is not open, this
					// branch leaves num at 0. The same decoded name is used for the open call,
					// this check and both indexer lookups, so all four must stay in step.
					if (DynamicCallSites3.Application2.CurrentProject.AllForms[StringTable.Decode(48575)].IsLoaded)
					{
						// Each call site is created on first use, stored in a static ValidateOpenFormsSites
						// field and reused on later calls. Every site has its own slot, so the
						// three branches never share bindings.
						if (DynamicCallSites2.ValidateOpenFormsSites.BoolSite07 == null)
						{
							// IsTrue site. The equality test below returns a dynamic value, and
							// this site turns it into a real bool the if statement can use.
							DynamicCallSites2.ValidateOpenFormsSites.BoolSite07 = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.IsTrue, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
							{
								CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
							}));
						}
						// Each delegate and its site are copied into locals before the nested call
						// is built. Every invocation passes its site back in as the first
						// argument, so the binder can cache the bound operation on that site.
						Func<CallSite, object, bool> isTrueCall = DynamicCallSites2.ValidateOpenFormsSites.BoolSite07.Target;
						CallSite<Func<CallSite, object, bool>> isTrueSite = DynamicCallSites2.ValidateOpenFormsSites.BoolSite07;
						// Equality site that compares a dynamic value with the constant true. The
						// UseCompileTimeType and Constant flags on the second argument make the
						// binder treat it as a bool literal. Its result is still dynamic, hence
						// the separate IsTrue site.
						if (DynamicCallSites2.ValidateOpenFormsSites.BoolSite06 == null)
						{
							DynamicCallSites2.ValidateOpenFormsSites.BoolSite06 = CallSite<Func<CallSite, object, bool, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.Equal, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
							{
								CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
								CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null)
							}));
						}
						Func<CallSite, object, bool, object> equalsTrueCall = DynamicCallSites2.ValidateOpenFormsSites.BoolSite06.Target;
						CallSite<Func<CallSite, object, bool, object>> equalsTrueSite = DynamicCallSites2.ValidateOpenFormsSites.BoolSite06;
						// Calls a static method, named by a string-table entry, on the Convert
						// type. IsStaticType on the first argument makes typeof(Convert) stand for
						// the type itself rather than a System.Type instance. The second argument
						// is the value produced by the gate chain.
						if (DynamicCallSites2.ValidateOpenFormsSites.TypedSite05 == null)
						{
							DynamicCallSites2.ValidateOpenFormsSites.TypedSite05 = CallSite<Func<CallSite, Type, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(185016), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
							{
								CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsStaticType, null),
								CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
							}));
						}
						Func<CallSite, Type, object, object> convertMethodCall = DynamicCallSites2.ValidateOpenFormsSites.TypedSite05.Target;
						CallSite<Func<CallSite, Type, object, object>> convertMethodSite = DynamicCallSites2.ValidateOpenFormsSites.TypedSite05;
						// Receiver for the static call bound above. Combined with IsStaticType it
						// resolves against Convert's own static methods, not the members of
						// System.Type.
						Type typeFromHandle = typeof(Convert);
						// Member call that takes no arguments besides the receiver and is applied
						// to the gate property value. The answer chain binds the same string-table
						// entry, but in its own slot.
						if (DynamicCallSites2.ValidateOpenFormsSites.UnarySite04 == null)
						{
							DynamicCallSites2.ValidateOpenFormsSites.UnarySite04 = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(182977), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
							{
								CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
							}));
						}
						Func<CallSite, object, object> gateInvokeCall = DynamicCallSites2.ValidateOpenFormsSites.UnarySite04.Target;
						CallSite<Func<CallSite, object, object>> gateInvokeSite = DynamicCallSites2.ValidateOpenFormsSites.UnarySite04;
						// Reads the gate property by name from the indexed form object.
						if (DynamicCallSites2.ValidateOpenFormsSites.UnarySite03 == null)
						{
							DynamicCallSites2.ValidateOpenFormsSites.UnarySite03 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(191623), typeof(DynamicCallSites2), new CSharpArgumentInfo[]
							{
								CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
							}));
						}
						Func<CallSite, object, object> gatePropertyCall = DynamicCallSites2.ValidateOpenFormsSites.UnarySite03.Target;
						CallSite<Func<CallSite, object, object>> gatePropertySite = DynamicCallSites2.ValidateOpenFormsSites.UnarySite03;
						// Indexer site that takes the collection from the first read and the form
						// name. UseCompileTimeType on the name makes the key bind as a string.
						if (DynamicCallSites2.ValidateOpenFormsSites.BinarySite02 == null)
						{
							DynamicCallSites2.ValidateOpenFormsSites.BinarySite02 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
							{
								CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
								CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
							}));
						}
						Func<CallSite, object, object, object> formIndexCall = DynamicCallSites2.ValidateOpenFormsSites.BinarySite02.Target;
						CallSite<Func<CallSite, object, object, object>> formIndexSite = DynamicCallSites2.ValidateOpenFormsSites.BinarySite02;
						// First link of the chain: a member read on the Access application object.
						// ResultIndexed tells the binder its result is indexed at once, which the
						// indexer site above does.
						if (DynamicCallSites2.ValidateOpenFormsSites.UnarySite01 == null)
						{
							DynamicCallSites2.ValidateOpenFormsSites.UnarySite01 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(182909), typeof(DynamicCallSites2), new CSharpArgumentInfo[]
							{
								CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
							}));
						}
						// Evaluated innermost first: application member, indexed by form name,
						// gate property, member call, Convert call, comparison with true, then
						// IsTrue. Only a true result leads on to reading the answer; a false one
						// leaves num at 0 for this branch. Nothing here catches exceptions, so a
						// failure in the COM object or in binding propagates to the caller.
						if (isTrueCall(isTrueSite, equalsTrueCall(equalsTrueSite, convertMethodCall(convertMethodSite, typeFromHandle, gateInvokeCall(gateInvokeSite, gatePropertyCall(gatePropertySite, formIndexCall(formIndexSite, DynamicCallSites2.ValidateOpenFormsSites.UnarySite01.Target(DynamicCallSites2.ValidateOpenFormsSites.UnarySite01, DynamicCallSites3.Application2), StringTable.Decode(48575))))), true)))
						{
							// Conversion site that turns the dynamic answer into a string. Once
							// converted, the Replace, ToLower and Equals calls below bind at
							// compile time.
							if (DynamicCallSites2.ValidateOpenFormsSites.StringSite12 == null)
							{
								DynamicCallSites2.ValidateOpenFormsSites.StringSite12 = CallSite<Func<CallSite, object, string>>.Create(Binder.Convert(CSharpBinderFlags.None, typeof(string), typeof(DynamicCallSites2)));
							}
							Func<CallSite, object, string> stringConversionCall = DynamicCallSites2.ValidateOpenFormsSites.StringSite12.Target;
							CallSite<Func<CallSite, object, string>> stringConversionSite = DynamicCallSites2.ValidateOpenFormsSites.StringSite12;
							// Uses the same member-call name as the gate chain, but in its own
							// slot, and applies it to the answer property instead.
							if (DynamicCallSites2.ValidateOpenFormsSites.UnarySite11 == null)
							{
								DynamicCallSites2.ValidateOpenFormsSites.UnarySite11 = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(182977), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
								{
									CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
								}));
							}
							Func<CallSite, object, object> answerInvokeCall = DynamicCallSites2.ValidateOpenFormsSites.UnarySite11.Target;
							CallSite<Func<CallSite, object, object>> answerInvokeSite = DynamicCallSites2.ValidateOpenFormsSites.UnarySite11;
							// Reads the answer property, which is named by a different
							// string-table entry than the gate property.
							if (DynamicCallSites2.ValidateOpenFormsSites.UnarySite10 == null)
							{
								DynamicCallSites2.ValidateOpenFormsSites.UnarySite10 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(38068), typeof(DynamicCallSites2), new CSharpArgumentInfo[]
								{
									CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
								}));
							}
							Func<CallSite, object, object> answerPropertyCall = DynamicCallSites2.ValidateOpenFormsSites.UnarySite10.Target;
							CallSite<Func<CallSite, object, object>> answerPropertySite = DynamicCallSites2.ValidateOpenFormsSites.UnarySite10;
							// Second indexer site for the same form, kept separate from the gate
							// chain's indexer site.
							if (DynamicCallSites2.ValidateOpenFormsSites.BinarySite09 == null)
							{
								DynamicCallSites2.ValidateOpenFormsSites.BinarySite09 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
								{
									CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
									CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
								}));
							}
							Func<CallSite, object, object, object> answerFormIndexCall = DynamicCallSites2.ValidateOpenFormsSites.BinarySite09.Target;
							CallSite<Func<CallSite, object, object, object>> answerFormIndexSite = DynamicCallSites2.ValidateOpenFormsSites.BinarySite09;
							// Same application member as the first link of the gate chain. It is
							// read again here rather than reused from the gate evaluation.
							if (DynamicCallSites2.ValidateOpenFormsSites.UnarySite08 == null)
							{
								DynamicCallSites2.ValidateOpenFormsSites.UnarySite08 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(182909), typeof(DynamicCallSites2), new CSharpArgumentInfo[]
								{
									CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
								}));
							}
							// The answer chain repeats the first two links of the gate chain, then
							// reads the answer property, calls the member on it and converts the
							// result to a string.
							text = stringConversionCall(stringConversionSite, answerInvokeCall(answerInvokeSite, answerPropertyCall(answerPropertySite, answerFormIndexCall(answerFormIndexSite, DynamicCallSites2.ValidateOpenFormsSites.UnarySite08.Target(DynamicCallSites2.ValidateOpenFormsSites.UnarySite08, DynamicCallSites3.Application2), StringTable.Decode(48575)))));
							// Removes two substrings and lowercases the rest before any
							// comparison. Text that differs from an accepted answer only by those
							// substrings or by letter case still matches after this step.
							text = text.Replace(StringTable.Decode(38083), "").Replace(StringTable.Decode(38086), "").ToLower();
							// The accepted answers are lowercased too, so case is ignored on both
							// sides. Equals is otherwise ordinal, so any other character
							// difference fails. A match with either answer counts.
							if (text.Equals(StringTable.Decode(191642).ToLower()) || text.Equals(StringTable.Decode(191693).ToLower()))
							{
								// The only place num grows, and it runs at most once per call.
								num++;
							}
						}
					}
				}
				else if (StateHolder.AccessVersion == StringTable.Decode(17179))
				{
					// Same ChartType rule as the first branch, applied to this branch's form.
					if (StateHolder.ChartType == 10000)
					{
						// Opens this branch's form with the same view, data mode and window
						// settings as the first branch.
						DynamicCallSites3.Application2.DoCmd.OpenForm(StringTable.Decode(49007), AcFormView.acNormal, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
					}
					// Guards the reads below exactly as in the first branch; the same form name
					// must be used here and in both indexer lookups.
					if (DynamicCallSites3.Application2.CurrentProject.AllForms[StringTable.Decode(49007)].IsLoaded)
					{
						// Gate sites for this branch, kept in separate slots from the first
						// branch. Their bindings and caches never mix with the other branches.
						if (DynamicCallSites2.ValidateOpenFormsSites.BoolSite19 == null)
						{
							DynamicCallSites2.ValidateOpenFormsSites.BoolSite19 = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.IsTrue, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
							{
								CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
							}));
						}
						Func<CallSite, object, bool> isTrueCall = DynamicCallSites2.ValidateOpenFormsSites.BoolSite19.Target;
						CallSite<Func<CallSite, object, bool>> isTrueSite = DynamicCallSites2.ValidateOpenFormsSites.BoolSite19;
						if (DynamicCallSites2.ValidateOpenFormsSites.BoolSite18 == null)
						{
							DynamicCallSites2.ValidateOpenFormsSites.BoolSite18 = CallSite<Func<CallSite, object, bool, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.Equal, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
							{
								CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
								CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null)
							}));
						}
						Func<CallSite, object, bool, object> equalsTrueCall = DynamicCallSites2.ValidateOpenFormsSites.BoolSite18.Target;
						CallSite<Func<CallSite, object, bool, object>> equalsTrueSite = DynamicCallSites2.ValidateOpenFormsSites.BoolSite18;
						if (DynamicCallSites2.ValidateOpenFormsSites.TypedSite17 == null)
						{
							DynamicCallSites2.ValidateOpenFormsSites.TypedSite17 = CallSite<Func<CallSite, Type, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(185016), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
							{
								CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsStaticType, null),
								CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
							}));
						}
						Func<CallSite, Type, object, object> convertMethodCall = DynamicCallSites2.ValidateOpenFormsSites.TypedSite17.Target;
						CallSite<Func<CallSite, Type, object, object>> convertMethodSite = DynamicCallSites2.ValidateOpenFormsSites.TypedSite17;
						Type typeFromHandle2 = typeof(Convert);
						if (DynamicCallSites2.ValidateOpenFormsSites.UnarySite16 == null)
						{
							DynamicCallSites2.ValidateOpenFormsSites.UnarySite16 = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(182977), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
							{
								CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
							}));
						}
						Func<CallSite, object, object> gateInvokeCall = DynamicCallSites2.ValidateOpenFormsSites.UnarySite16.Target;
						CallSite<Func<CallSite, object, object>> gateInvokeSite = DynamicCallSites2.ValidateOpenFormsSites.UnarySite16;
						if (DynamicCallSites2.ValidateOpenFormsSites.UnarySite15 == null)
						{
							DynamicCallSites2.ValidateOpenFormsSites.UnarySite15 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(191623), typeof(DynamicCallSites2), new CSharpArgumentInfo[]
							{
								CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
							}));
						}
						Func<CallSite, object, object> gatePropertyCall = DynamicCallSites2.ValidateOpenFormsSites.UnarySite15.Target;
						CallSite<Func<CallSite, object, object>> gatePropertySite = DynamicCallSites2.ValidateOpenFormsSites.UnarySite15;
						if (DynamicCallSites2.ValidateOpenFormsSites.BinarySite14 == null)
						{
							DynamicCallSites2.ValidateOpenFormsSites.BinarySite14 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
							{
								CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
								CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
							}));
						}
						Func<CallSite, object, object, object> formIndexCall = DynamicCallSites2.ValidateOpenFormsSites.BinarySite14.Target;
						CallSite<Func<CallSite, object, object, object>> formIndexSite = DynamicCallSites2.ValidateOpenFormsSites.BinarySite14;
						if (DynamicCallSites2.ValidateOpenFormsSites.UnarySite13 == null)
						{
							DynamicCallSites2.ValidateOpenFormsSites.UnarySite13 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(182909), typeof(DynamicCallSites2), new CSharpArgumentInfo[]
							{
								CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
							}));
						}
						// Same gate chain as the first branch, rooted at this branch's form name.
						// A false result leaves num at 0.
						if (isTrueCall(isTrueSite, equalsTrueCall(equalsTrueSite, convertMethodCall(convertMethodSite, typeFromHandle2, gateInvokeCall(gateInvokeSite, gatePropertyCall(gatePropertySite, formIndexCall(formIndexSite, DynamicCallSites2.ValidateOpenFormsSites.UnarySite13.Target(DynamicCallSites2.ValidateOpenFormsSites.UnarySite13, DynamicCallSites3.Application2), StringTable.Decode(49007))))), true)))
						{
							// Start of this branch's answer chain, reached only when the gate test
							// above is true.
							if (DynamicCallSites2.ValidateOpenFormsSites.StringSite24 == null)
							{
								DynamicCallSites2.ValidateOpenFormsSites.StringSite24 = CallSite<Func<CallSite, object, string>>.Create(Binder.Convert(CSharpBinderFlags.None, typeof(string), typeof(DynamicCallSites2)));
							}
							Func<CallSite, object, string> stringConversionCall = DynamicCallSites2.ValidateOpenFormsSites.StringSite24.Target;
							CallSite<Func<CallSite, object, string>> stringConversionSite = DynamicCallSites2.ValidateOpenFormsSites.StringSite24;
							if (DynamicCallSites2.ValidateOpenFormsSites.UnarySite23 == null)
							{
								DynamicCallSites2.ValidateOpenFormsSites.UnarySite23 = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(182977), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
								{
									CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
								}));
							}
							Func<CallSite, object, object> answerInvokeCall = DynamicCallSites2.ValidateOpenFormsSites.UnarySite23.Target;
							CallSite<Func<CallSite, object, object>> answerInvokeSite = DynamicCallSites2.ValidateOpenFormsSites.UnarySite23;
							if (DynamicCallSites2.ValidateOpenFormsSites.UnarySite22 == null)
							{
								DynamicCallSites2.ValidateOpenFormsSites.UnarySite22 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(38068), typeof(DynamicCallSites2), new CSharpArgumentInfo[]
								{
									CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
								}));
							}
							Func<CallSite, object, object> answerPropertyCall = DynamicCallSites2.ValidateOpenFormsSites.UnarySite22.Target;
							CallSite<Func<CallSite, object, object>> answerPropertySite = DynamicCallSites2.ValidateOpenFormsSites.UnarySite22;
							if (DynamicCallSites2.ValidateOpenFormsSites.BinarySite21 == null)
							{
								DynamicCallSites2.ValidateOpenFormsSites.BinarySite21 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
								{
									CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
									CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
								}));
							}
							Func<CallSite, object, object, object> answerFormIndexCall = DynamicCallSites2.ValidateOpenFormsSites.BinarySite21.Target;
							CallSite<Func<CallSite, object, object, object>> answerFormIndexSite = DynamicCallSites2.ValidateOpenFormsSites.BinarySite21;
							if (DynamicCallSites2.ValidateOpenFormsSites.UnarySite20 == null)
							{
								DynamicCallSites2.ValidateOpenFormsSites.UnarySite20 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(182909), typeof(DynamicCallSites2), new CSharpArgumentInfo[]
								{
									CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
								}));
							}
							// Same application member, indexer, answer property and member call as
							// the first branch, applied to this branch's form.
							text = stringConversionCall(stringConversionSite, answerInvokeCall(answerInvokeSite, answerPropertyCall(answerPropertySite, answerFormIndexCall(answerFormIndexSite, DynamicCallSites2.ValidateOpenFormsSites.UnarySite20.Target(DynamicCallSites2.ValidateOpenFormsSites.UnarySite20, DynamicCallSites3.Application2), StringTable.Decode(49007)))));
							// Same normalisation as the first branch, so this branch's answers are
							// matched under identical rules.
							text = text.Replace(StringTable.Decode(38083), "").Replace(StringTable.Decode(38086), "").ToLower();
							// This branch's own two accepted answers, lowercased before comparing,
							// as in the first branch.
							if (text.Equals(StringTable.Decode(191774).ToLower()) || text.Equals(StringTable.Decode(191827).ToLower()))
							{
								// One point for a match, as in the first branch.
								num++;
							}
						}
					}
				}
				else if (StateHolder.AccessVersion == StringTable.Decode(1986))
				{
					// Same ChartType rule, applied to the third form.
					if (StateHolder.ChartType == 10000)
					{
						DynamicCallSites3.Application2.DoCmd.OpenForm(StringTable.Decode(48804), AcFormView.acNormal, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
					}
					// Same IsLoaded guard for the third form.
					if (DynamicCallSites3.Application2.CurrentProject.AllForms[StringTable.Decode(48804)].IsLoaded)
					{
						if (DynamicCallSites2.ValidateOpenFormsSites.BoolSite31 == null)
						{
							DynamicCallSites2.ValidateOpenFormsSites.BoolSite31 = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.IsTrue, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
							{
								CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
							}));
						}
						Func<CallSite, object, bool> isTrueCall = DynamicCallSites2.ValidateOpenFormsSites.BoolSite31.Target;
						CallSite<Func<CallSite, object, bool>> isTrueSite = DynamicCallSites2.ValidateOpenFormsSites.BoolSite31;
						if (DynamicCallSites2.ValidateOpenFormsSites.BoolSite30 == null)
						{
							DynamicCallSites2.ValidateOpenFormsSites.BoolSite30 = CallSite<Func<CallSite, object, bool, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.Equal, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
							{
								CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
								CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null)
							}));
						}
						Func<CallSite, object, bool, object> equalsTrueCall = DynamicCallSites2.ValidateOpenFormsSites.BoolSite30.Target;
						CallSite<Func<CallSite, object, bool, object>> equalsTrueSite = DynamicCallSites2.ValidateOpenFormsSites.BoolSite30;
						if (DynamicCallSites2.ValidateOpenFormsSites.TypedSite29 == null)
						{
							DynamicCallSites2.ValidateOpenFormsSites.TypedSite29 = CallSite<Func<CallSite, Type, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(185016), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
							{
								CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsStaticType, null),
								CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
							}));
						}
						Func<CallSite, Type, object, object> convertMethodCall = DynamicCallSites2.ValidateOpenFormsSites.TypedSite29.Target;
						CallSite<Func<CallSite, Type, object, object>> convertMethodSite = DynamicCallSites2.ValidateOpenFormsSites.TypedSite29;
						Type typeFromHandle3 = typeof(Convert);
						if (DynamicCallSites2.ValidateOpenFormsSites.UnarySite28 == null)
						{
							DynamicCallSites2.ValidateOpenFormsSites.UnarySite28 = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(182977), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
							{
								CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
							}));
						}
						Func<CallSite, object, object> gateInvokeCall = DynamicCallSites2.ValidateOpenFormsSites.UnarySite28.Target;
						CallSite<Func<CallSite, object, object>> gateInvokeSite = DynamicCallSites2.ValidateOpenFormsSites.UnarySite28;
						if (DynamicCallSites2.ValidateOpenFormsSites.UnarySite27 == null)
						{
							DynamicCallSites2.ValidateOpenFormsSites.UnarySite27 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(191623), typeof(DynamicCallSites2), new CSharpArgumentInfo[]
							{
								CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
							}));
						}
						Func<CallSite, object, object> gatePropertyCall = DynamicCallSites2.ValidateOpenFormsSites.UnarySite27.Target;
						CallSite<Func<CallSite, object, object>> gatePropertySite = DynamicCallSites2.ValidateOpenFormsSites.UnarySite27;
						if (DynamicCallSites2.ValidateOpenFormsSites.BinarySite26 == null)
						{
							DynamicCallSites2.ValidateOpenFormsSites.BinarySite26 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
							{
								CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
								CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
							}));
						}
						Func<CallSite, object, object, object> formIndexCall = DynamicCallSites2.ValidateOpenFormsSites.BinarySite26.Target;
						CallSite<Func<CallSite, object, object, object>> formIndexSite = DynamicCallSites2.ValidateOpenFormsSites.BinarySite26;
						if (DynamicCallSites2.ValidateOpenFormsSites.UnarySite25 == null)
						{
							DynamicCallSites2.ValidateOpenFormsSites.UnarySite25 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(182909), typeof(DynamicCallSites2), new CSharpArgumentInfo[]
							{
								CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
							}));
						}
						// Same gate chain, rooted at the third form name; the answer is read only
						// when it yields true.
						if (isTrueCall(isTrueSite, equalsTrueCall(equalsTrueSite, convertMethodCall(convertMethodSite, typeFromHandle3, gateInvokeCall(gateInvokeSite, gatePropertyCall(gatePropertySite, formIndexCall(formIndexSite, DynamicCallSites2.ValidateOpenFormsSites.UnarySite25.Target(DynamicCallSites2.ValidateOpenFormsSites.UnarySite25, DynamicCallSites3.Application2), StringTable.Decode(48804))))), true)))
						{
							// Start of the third branch's answer chain.
							if (DynamicCallSites2.ValidateOpenFormsSites.StringSite36 == null)
							{
								DynamicCallSites2.ValidateOpenFormsSites.StringSite36 = CallSite<Func<CallSite, object, string>>.Create(Binder.Convert(CSharpBinderFlags.None, typeof(string), typeof(DynamicCallSites2)));
							}
							Func<CallSite, object, string> stringConversionCall = DynamicCallSites2.ValidateOpenFormsSites.StringSite36.Target;
							CallSite<Func<CallSite, object, string>> stringConversionSite = DynamicCallSites2.ValidateOpenFormsSites.StringSite36;
							if (DynamicCallSites2.ValidateOpenFormsSites.UnarySite35 == null)
							{
								DynamicCallSites2.ValidateOpenFormsSites.UnarySite35 = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(182977), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
								{
									CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
								}));
							}
							Func<CallSite, object, object> answerInvokeCall = DynamicCallSites2.ValidateOpenFormsSites.UnarySite35.Target;
							CallSite<Func<CallSite, object, object>> answerInvokeSite = DynamicCallSites2.ValidateOpenFormsSites.UnarySite35;
							if (DynamicCallSites2.ValidateOpenFormsSites.UnarySite34 == null)
							{
								DynamicCallSites2.ValidateOpenFormsSites.UnarySite34 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(38068), typeof(DynamicCallSites2), new CSharpArgumentInfo[]
								{
									CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
								}));
							}
							Func<CallSite, object, object> answerPropertyCall = DynamicCallSites2.ValidateOpenFormsSites.UnarySite34.Target;
							CallSite<Func<CallSite, object, object>> answerPropertySite = DynamicCallSites2.ValidateOpenFormsSites.UnarySite34;
							if (DynamicCallSites2.ValidateOpenFormsSites.BinarySite33 == null)
							{
								DynamicCallSites2.ValidateOpenFormsSites.BinarySite33 = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
								{
									CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
									CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
								}));
							}
							Func<CallSite, object, object, object> answerFormIndexCall = DynamicCallSites2.ValidateOpenFormsSites.BinarySite33.Target;
							CallSite<Func<CallSite, object, object, object>> answerFormIndexSite = DynamicCallSites2.ValidateOpenFormsSites.BinarySite33;
							if (DynamicCallSites2.ValidateOpenFormsSites.UnarySite32 == null)
							{
								DynamicCallSites2.ValidateOpenFormsSites.UnarySite32 = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(182909), typeof(DynamicCallSites2), new CSharpArgumentInfo[]
								{
									CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
								}));
							}
							// Same answer chain as the other branches, rooted at the third form.
							text = stringConversionCall(stringConversionSite, answerInvokeCall(answerInvokeSite, answerPropertyCall(answerPropertySite, answerFormIndexCall(answerFormIndexSite, DynamicCallSites2.ValidateOpenFormsSites.UnarySite32.Target(DynamicCallSites2.ValidateOpenFormsSites.UnarySite32, DynamicCallSites3.Application2), StringTable.Decode(48804)))));
							// Same substring removal and lowercasing as the other branches.
							text = text.Replace(StringTable.Decode(38083), "").Replace(StringTable.Decode(38086), "").ToLower();
							// The third branch's two accepted answers.
							if (text.Equals(StringTable.Decode(191906).ToLower()) || text.Equals(StringTable.Decode(191953).ToLower()))
							{
								num++;
							}
						}
					}
				}
				// Report receives the task id, the score and a string built from the score and the
				// application Name. With num = 1 the string is "6", then Name twice, then "11",
				// then Name. With num = 0 it is "0", Name twice, "00", Name. Trim strips leading
				// and trailing whitespace.
				if (ResultReporter.Report(taskId, num, ((num + num + num + num + num + num).ToString() + DynamicCallSites3.Application2.Name + DynamicCallSites3.Application2.Name + num.ToString() + num.ToString() + DynamicCallSites3.Application2.Name).Trim()))
				{
					// Returns 1 only when Report returns true. The score itself has already gone
					// to Report.
					return 1;
				}
			}
			// Reached when there is no session or when Report returned false, even if num is 1.
			return 0;
		}
	}
}
