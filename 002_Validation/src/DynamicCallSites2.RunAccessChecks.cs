using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Access;

namespace Validation
{
	internal partial class DynamicCallSites2
	{
		/// <summary>
		/// Call sites are created lazily on first use and then reused for every later read; they
		/// are not locked, so concurrent first calls may each build one.
		/// </summary>
		private static CallSite<Func<CallSite, object, object>> containerSite;
		private static CallSite<Func<CallSite, object, object, object>> containerIndexSite;
		private static CallSite<Func<CallSite, object, object>> itemsSite;
		private static CallSite<Func<CallSite, object, object, object>> itemIndexSite;
		private static CallSite<Func<CallSite, object, object>> valueSite;
		private static CallSite<Func<CallSite, object, string>> textSite;

		public static int RunAccessChecks(int taskNumber)
		{
			int result = 0;
			// With no application object nothing is checked or reported, and the method returns 0.
			if ((object)DynamicCallSites3.Application2 != null)
			{
				// An unmatched version leaves the score at 0, yet a summary is still built and
				// reported.
				if (StateHolder.AccessVersion == StringTable.Decode(1986))
				{
					result = CheckFormItems(StringTable.Decode(48804));
				}
				else if (StateHolder.AccessVersion == StringTable.Decode(36425))
				{
					result = CheckFormItems(StringTable.Decode(166017));
				}
				else if (StateHolder.AccessVersion == StringTable.Decode(17179))
				{
					result = CheckFormItems(StringTable.Decode(49007));
				}
				_Application application = (_Application)DynamicCallSites3.Application2;
				// The score is summed four times in the first term, so a score of 5 starts the
				// summary with "20".
				string summary = ((result + result + result + result).ToString() + application.Name + application.Name + result.ToString() + result.ToString() + result.ToString() + result.ToString() + application.Name + result.ToString() + application.Name + result.ToString() + result.ToString() + result.ToString() + application.Name + result.ToString() + result.ToString() + application.Name).Trim();
				// Returns 1 only when the reporter accepts the result; otherwise 0.
				if (ResultReporter.Report(taskNumber, result, summary))
				{
					return 1;
				}
			}
			return 0;
		}

		private static int CheckFormItems(string formName)
		{
			((_Application)DynamicCallSites3.Application2).DoCmd.OpenForm(formName, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			int result = 0;
			// Checks indexes 0 through 4, so each form gets exactly five read attempts.
			for (int index = 0; index <= 4; index++)
			{
				try
				{
					ReadItemText(DynamicCallSites3.Application2, formName, index);
					result++;
				}
				catch
				{
					// A failed read adds 100 and a success adds 1, so the tens and hundreds digits
					// stay separate: three readable items and two failures give 203.
					result += 100;
				}
			}
			return result;
		}

		private static string ReadItemText(object application, string formName, int index)
		{
			if (containerSite == null)
			{
				containerSite = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(182909), typeof(DynamicCallSites2), new CSharpArgumentInfo[]
				{
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
				}));
			}
			if (containerIndexSite == null)
			{
				containerIndexSite = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
				{
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
				}));
			}
			if (itemsSite == null)
			{
				itemsSite = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Decode(20856), typeof(DynamicCallSites2), new CSharpArgumentInfo[]
				{
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
				}));
			}
			if (itemIndexSite == null)
			{
				itemIndexSite = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
				{
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
				}));
			}
			if (valueSite == null)
			{
				valueSite = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(134116), typeof(DynamicCallSites2), new CSharpArgumentInfo[]
				{
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
				}));
			}
			if (textSite == null)
			{
				textSite = CallSite<Func<CallSite, object, string>>.Create(Binder.Convert(CSharpBinderFlags.None, typeof(string), typeof(DynamicCallSites2)));
			}
			// Each step feeds the next, so an error anywhere in the chain throws out of this
			// method and counts as a failed item in CheckFormItems.
			object container = containerSite.Target(containerSite, application);
			object form = containerIndexSite.Target(containerIndexSite, container, formName);
			object items = itemsSite.Target(itemsSite, form);
			object item = itemIndexSite.Target(itemIndexSite, items, index);
			object value = valueSite.Target(valueSite, item);
			// The final site converts the value to a string, so a value that cannot be converted
			// also throws.
			return textSite.Target(textSite, value);
		}
	}
}
