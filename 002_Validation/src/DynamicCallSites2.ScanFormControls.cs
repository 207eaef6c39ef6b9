/*
 * Opens a form in the Access application object held by DynamicCallSites3.Application2, walks the
 * controls of that form's first section, and counts child items whose values equal strings chosen
 * by StateHolder.AccessVersion. The count becomes a score and a result text passed to
 * ResultReporter.Report. Every Access object below the application is reached through C#
 * runtime-binder call sites built by the private helpers, and comparisons and loop bounds are also
 * evaluated dynamically. No state is kept between calls.
 */
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Access;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Binder = Microsoft.CSharp.RuntimeBinder.Binder;

namespace Validation
{
    internal partial class DynamicCallSites2
    {
        public static int ScanFormControls(int questionId)
        {
            int controlIndex = 0;
            int matches = 0;
            int score = 0;
            // Keyed by Access version; in each entry, index 0 is the form name, index 1 is the
            // value a control must match, and indexes 2 and 3 are the values expected for the two
            // item checks.
            Dictionary<string, string[]> dictionary = new Dictionary<string, string[]>();
            dictionary.Add(StringTable.Decode(1986), new string[]
            {
                StringTable.Decode(38365),
                StringTable.Decode(44462),
                StringTable.Decode(198011),
                StringTable.Decode(198022)
            });
            dictionary.Add(StringTable.Decode(36425), new string[]
            {
                StringTable.Decode(38319),
                StringTable.Decode(44320),
                StringTable.Decode(198031),
                StringTable.Decode(198040)
            });
            dictionary.Add(StringTable.Decode(17179), new string[]
            {
                StringTable.Decode(38407),
                StringTable.Decode(44558),
                StringTable.Decode(198053),
                StringTable.Decode(198070)
            });
            // With no application object nothing is opened or reported, and the method returns 0.
            if ((object)Validation.DynamicCallSites3.Application2 != null)
            {
                score = 0;
                matches = 0;
                // This lookup is outside every try block, so an AccessVersion that is not one of
                // the three keys throws KeyNotFoundException out of the method.
                string formName = dictionary[StateHolder.AccessVersion][0];
                ((_Application)Validation.DynamicCallSites3.Application2).DoCmd.OpenForm(formName, AcFormView.acNormal, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
                // The bound is fetched again on each pass, and IsWithinCount makes this index <
                // count; a count of 3 visits 0, 1 and 2, and a count of 0 runs no pass.
                for (controlIndex = 0; IsWithinCount(controlIndex, GetMember(GetMember(GetSection(formName), StringTable.Decode(182892), false), StringTable.Decode(93794), false)); controlIndex++)
                {
                    // Any binder or COM failure while inspecting one control is swallowed, so that
                    // control is skipped and the scan moves on to the next.
                    try
                    {
                        if (IsEqual(InvokeMemberForScanFormControls(InvokeMemberForScanFormControls(GetMember(GetControl(formName, controlIndex), StringTable.Decode(116290), false), StringTable.Decode(182977)), StringTable.Decode(192349)), dictionary[StateHolder.AccessVersion][1]))
                        {
                            if (IsEqual(InvokeMemberForScanFormControls(GetMember(GetControl(formName, controlIndex), StringTable.Decode(100172), false), StringTable.Decode(182977)), StringTable.Decode(16461)))
                            {
                                object items = GetMember(GetControl(formName, controlIndex), StringTable.Decode(182892), false);
                                // The item count comes from a member call on the collection's
                                // count, passed through a static method of int, before the dynamic
                                // comparison.
                                for (int itemIndex = 0; IsWithinCount(itemIndex, InvokeStatic(typeof(int), StringTable.Decode(182966), InvokeMemberForScanFormControls(GetMember(items, StringTable.Decode(93794), false), StringTable.Decode(182977)))); itemIndex++)
                                {
                                    // A failure on one item skips only that item, so earlier
                                    // matches on the same control still count.
                                    try
                                    {
                                        // Both checks run on every item, so one item can satisfy
                                        // at most one of them only if the two strings differ; each
                                        // match adds one.
                                        if (GetProperty(Validation.DynamicCallSites.GetItem(items, itemIndex), StringTable.Decode(198087)).ToString() == StringTable.Decode(16461))
                                        {
                                            // Compares a property of element 0 in the item's own
                                            // child collection with the version's expected value.
                                            if (GetProperty(Validation.DynamicCallSites.GetItem(GetProperty(Validation.DynamicCallSites.GetItem(items, itemIndex), StringTable.Decode(182892)), 0), StringTable.Decode(116207)).ToString() == dictionary[StateHolder.AccessVersion][2])
                                            {
                                                matches++;
                                            }
                                        }
                                        if (GetProperty(Validation.DynamicCallSites.GetItem(items, itemIndex), StringTable.Decode(198087)).ToString() == StringTable.Decode(38012))
                                        {
                                            if (GetProperty(Validation.DynamicCallSites.GetItem(GetProperty(Validation.DynamicCallSites.GetItem(items, itemIndex), StringTable.Decode(182892)), 0), StringTable.Decode(116207)).ToString() == dictionary[StateHolder.AccessVersion][3])
                                            {
                                                matches++;
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                // The score depends only on the total, not on which checks matched, so three
                // matches leave the score at 0 and the text "6".
                if (matches == 2)
                {
                    score = matches + 4;
                }
                // The score passed is 6 only when both checks matched, else 0; the result text is
                // matches + matches + score, e.g. "10" when both matched (2 + 2 + 6), "2" for one match,
                // "0" for none.
                if (ResultReporter.Report(questionId, score, (matches + matches + score).ToString().Trim()))
                {
                    // Returns 1 only when the reporter accepts the result; a rejected report falls
                    // through to 0.
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Resolves the whole path from the application object on every call: the forms collection,
        /// indexed by the form name, then its sections, indexed by 0. The string index and the int
        /// index pick different indexer overloads through GetIndex's compile-time type.
        /// </summary>
        private static object GetSection(string formName)
        {
            object forms = GetMember((object)Validation.DynamicCallSites3.Application2, StringTable.Decode(182909), true);
            object form = GetIndex(forms, formName);
            object sections = GetMember(form, StringTable.Decode(20856), true);
            return GetIndex(sections, (object)0);
        }

        /// <summary>
        /// Builds the path again from the application for each control; in the scan loop this runs
        /// several times per control.
        /// </summary>
        private static object GetControl(string formName, int index)
        {
            return GetIndex(GetMember(GetSection(formName), StringTable.Decode(182892), true), (object)index);
        }

        /// <summary>
        /// Creates a new call site on every call rather than storing it in a field. ResultIndexed
        /// tells the binder that the fetched value will be indexed next.
        /// </summary>
        private static object GetMember(object target, string name, bool resultIndexed)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(resultIndexed ? CSharpBinderFlags.ResultIndexed : CSharpBinderFlags.None, name, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
            {
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
            }));
            return site.Target(site, target);
        }

        /// <summary>
        /// Only the receiver has argument info, so this calls a member with no arguments and
        /// returns its result as object.
        /// </summary>
        private static object InvokeMemberForScanFormControls(object target, string name)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
            {
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
            }));
            return site.Target(site, target);
        }

        /// <summary>
        /// The first argument is flagged IsStaticType with its compile-time type, so the binder
        /// calls a static method of the given type with one dynamic argument.
        /// </summary>
        private static object InvokeStatic(Type type, string name, object argument)
        {
            CallSite<Func<CallSite, Type, object, object>> site = CallSite<Func<CallSite, Type, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
            {
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsStaticType, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
            }));
            return site.Target(site, type, argument);
        }

        /// <summary>
        /// The index is bound by its compile-time type T, so a string name and an int position can
        /// reach different indexers on the same target.
        /// </summary>
        private static object GetIndex<T>(object target, T index)
        {
            CallSite<Func<CallSite, object, T, object>> site = CallSite<Func<CallSite, object, T, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
            {
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
            }));
            return site.Target(site, target, index);
        }

        /// <summary>
        /// Applies dynamic == with the right side typed as string, then converts the result to bool
        /// through IsTrue.
        /// </summary>
        private static bool IsEqual(object left, string right)
        {
            CallSite<Func<CallSite, object, string, object>> site = CallSite<Func<CallSite, object, string, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
            {
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
            }));
            return IsTrue(site.Target(site, left, right));
        }

        /// <summary>
        /// Computes index &lt;= count - 1 with both steps bound at runtime; with count 2, index 1
        /// gives 1 &lt;= 1 (true) and index 2 gives 2 &lt;= 1 (false).
        /// </summary>
        private static bool IsWithinCount(int index, object count)
        {
            CallSite<Func<CallSite, object, int, object>> subtractSite = CallSite<Func<CallSite, object, int, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Subtract, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
            {
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null)
            }));
            CallSite<Func<CallSite, int, object, object>> compareSite = CallSite<Func<CallSite, int, object, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.LessThanOrEqual, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
            {
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
            }));
            return IsTrue(compareSite.Target(compareSite, index, subtractSite.Target(subtractSite, count, 1)));
        }

        /// <summary>
        /// Applies the C# truth test to a dynamic value, so a result that is not bool needs an
        /// operator true or a conversion the binder can find.
        /// </summary>
        private static bool IsTrue(object value)
        {
            CallSite<Func<CallSite, object, bool>> site = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
            {
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
            }));
            return site.Target(site, value);
        }
    }
}
