/*
 * Decides whether a task on the active document is finished by reading ten values from it through
 * late-bound calls and requiring all of them to match expected values. IsTaskCompleted first
 * invokes a member on the first item of an indexed member, waits two seconds, then compares values
 * fetched through ValueOf and TextOf. Both walk the same chain from that first item via
 * Collection. Every member name comes from Text, which looks entries up by number. Member, Item
 * and Call each build a C# runtime binder call site, so names resolve at run time against whatever
 * object the document exposes.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.IO;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Automation;
using Microsoft.CSharp.RuntimeBinder;
namespace Validation {
	class DocumentTaskCheck {
		public static bool IsTaskCompleted() {
			object document = Validation.MissingArgs.ActiveDocument;
			int score = 0;
			// Runs a member on the first item before anything is read; the sleep below delays the
			// reads by two seconds after this call.
			InvokeDiscarded(Member(Item(IndexedMember(document, Text(327280)), 1), Text(323518)), Text(327271));
			Thread.Sleep(2000);
			// An exception from any lookup, binding or comparison resets score to zero, so a
			// missing member makes the method return false instead of throwing.
			try {
				if ((dynamic)ValueOf(document, Text(323769)) == "") {
					score++;
				}
				if ((dynamic)ValueOf(document, Text(323774)) == 2002) {
					score++;
				}
				if ((dynamic)ValueOf(document, Text(323792)) == 2003) {
					score++;
				}
				// TextOf yields text, so this check compares strings rather than numbers.
				if ((dynamic)TextOf(document, Text(324212)) == Text(4375)) {
					score++;
				}
				if ((dynamic)ValueOf(document, Text(40136)) == 0.8) {
					score++;
				}
				if ((dynamic)ValueOf(document, Text(324217)) == 0.9) {
					score++;
				}
				// Either of two expected strings earns the point.
				if ((dynamic)TextOf(document, Text(324222)) == Text(324487) || (dynamic)TextOf(document, Text(324222)) == Text(324509)) {
					score++;
				}
				if ((dynamic)ValueOf(document, Text(192143)) == 0.2) {
					score++;
				}
				if ((dynamic)ValueOf(document, Text(324227)) == 0.1) {
					score++;
				}
				// This check walks its own chain, invoking the first-level member with argument 1
				// instead of indexing it, and expects the result 2.
				if ((dynamic)Member(Member(Member(Member(Call(document, Text(327280), 1), Text(323518)), Text(323505)), Text(321304)), Text(93794)) == 2) {
					score++;
				}
			} catch {
				score = 0;
			}
			// Only all ten checks passing gives true; nine of ten still returns false.
			if (score == 10) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Rebuilt on every call, so each of the checks walks the chain from the document again
		/// rather than sharing one object.
		/// </summary>
		private static object Collection(object document) {
			object first = Item(IndexedMember(document, Text(327280)), 1);
			return Member(Member(Member(Member(first, Text(323518)), Text(323505)), Text(323746)), Text(323727));
		}

		private static object ValueOf(object document, string key) {
			return Member(Call(Collection(document), Text(323716), key), Text(33551));
		}

		/// <summary>
		/// Looks the key up through a different method than ValueOf, then applies three
		/// parameterless calls in a row to the found value to get what is compared.
		/// </summary>
		private static object TextOf(object document, string key) {
			object value = Member(Call(Collection(document), Text(327305), key), Text(33551));
			return Call(Call(Call(value, Text(323135)), Text(192349)), Text(182977));
		}

		private static string Text(int id) {
			return Validation.StringTable.Decode(id);
		}

		private static object Member(object target, string name) {
			return Member(target, name, CSharpBinderFlags.None);
		}

		/// <summary>
		/// ResultIndexed tells the binder the result is indexed next, as Item does in Collection
		/// and in IsTaskCompleted.
		/// </summary>
		private static object IndexedMember(object target, string name) {
			return Member(target, name, CSharpBinderFlags.ResultIndexed);
		}

		/// <summary>
		/// typeof(DocumentTaskCheck) is the binding context that decides which members are
		/// accessible.
		/// </summary>
		private static object Member(object target, string name, CSharpBinderFlags flags) {
			CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(flags, name, typeof(DocumentTaskCheck), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
			return site.Target(site, target);
		}

		private static object Item(object target, int index) {
			// UseCompileTimeType binds the index argument as int.
			CallSite<Func<CallSite, object, int, object>> site = CallSite<Func<CallSite, object, int, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DocumentTaskCheck), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
			return site.Target(site, target, index);
		}

		private static object Call(object target, string name) {
			CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(DocumentTaskCheck), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
			return site.Target(site, target);
		}

		private static object Call(object target, string name, object argument) {
			CallSite<Func<CallSite, object, object, object>> site = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(DocumentTaskCheck), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
			return site.Target(site, target, argument);
		}

		private static void InvokeDiscarded(object target, string name) {
			// ResultDiscarded lets the call bind even when the member returns nothing.
			CallSite<Action<CallSite, object>> site = CallSite<Action<CallSite, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, name, null, typeof(DocumentTaskCheck), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
			site.Target(site, target);
		}
	}
}
