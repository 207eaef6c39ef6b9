/*
 * Opens a report in design view through Access automation, then walks an indexed collection
 * reached from the application object by chained dynamic member and index reads. It looks for one
 * entry whose name matches a fixed string, whose value matches one of two version-specific
 * settings, and whose flag matches another fixed string. The count of matches, 0 or 1, goes with a
 * composed text to ResultReporter, and the method returns 1 only when that call returns true.
 * Small helpers create each dynamic CallSite on first use and cache it in a field of
 * OpenReportAndCheckSites, so each site field stays tied to the member name and flags of its first
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using Access = Microsoft.Office.Interop.Access;

namespace Validation
{
    internal partial class DynamicCallSites2
    {
        public static int OpenReportAndCheck(int taskNumber)
        {
            // Position in the collection being scanned, and the number of qualifying entries
            // found; the loop breaks on the first match, so matches ends as 0 or 1.
            int index = 0;
            int matches = 0;
            // Each key is a version value compared with StateHolder.AccessVersion; element 0 is
            // the report name, and elements 1 and 2 are the two accepted values for the matched
            // entry. In the first and third entries those two values are lowercased, while in the
            // middle entry they are used as decoded.
            Dictionary<string, string[]> settings = new Dictionary<string, string[]>();
            settings.Add(StringTable.Decode(1986), new string[]
            {
                StringTable.Decode(92997),
                StringTable.Decode(196165).ToLower(),
                StringTable.Decode(196228).ToLower()
            });
            settings.Add(StringTable.Decode(36425), new string[]
            {
                StringTable.Decode(93072),
                StringTable.Decode(196291),
                StringTable.Decode(196336)
            });
            settings.Add(StringTable.Decode(17179), new string[]
            {
                StringTable.Decode(70907),
                StringTable.Decode(196391).ToLower(),
                StringTable.Decode(196466).ToLower()
            });
            // Casting to object makes this a plain reference check, so no overloaded operator
            // runs; when no application is set, nothing is opened and the method returns 0.
            if ((object)global::Validation.DynamicCallSites3.Application2 != null)
            {
                object app = global::Validation.DynamicCallSites3.Application2;
                // The same object is held twice: typed for DoCmd and Name, and untyped for the
                // dynamic reads below; the cast throws InvalidCastException if the object is not
                // an Access application.
                Access._Application access = (Access._Application)global::Validation.DynamicCallSites3.Application2;
                // The settings lookup throws KeyNotFoundException when AccessVersion is not one of
                // the three keys, before any report is opened.
                access.DoCmd.OpenReport(settings[StateHolder.AccessVersion][0], Access.AcView.acViewDesign, Type.Missing, Type.Missing, Access.AcWindowMode.acWindowNormal, Type.Missing);
                index = 0;
                // The bound is re-read from app on every pass; see IsWithinPropertyCount for how
                // index is compared with the count.
                while (IsWithinPropertyCount(app, index))
                {
                    // Reads the name member of the item at the current index, reaching the
                    // collection through fixed keys 0 and 6 along the same chain that
                    // IsWithinPropertyCount uses.
                    object propertyName = ReadMember(ref OpenReportAndCheckSites.GetMemberSite1, CSharpBinderFlags.None, 182920,
                        ReadIndex(ref OpenReportAndCheckSites.GetIndexSite1,
                            ReadMember(ref OpenReportAndCheckSites.GetMemberSite2, CSharpBinderFlags.ResultIndexed, 182892,
                                ReadIndex(ref OpenReportAndCheckSites.GetIndexSite2,
                                    ReadMember(ref OpenReportAndCheckSites.GetMemberSite3, CSharpBinderFlags.ResultIndexed, 20856,
                                        ReadIndex(ref OpenReportAndCheckSites.GetIndexSite3,
                                            ReadMember(ref OpenReportAndCheckSites.GetMemberSite4, CSharpBinderFlags.ResultIndexed, 183007, app), 0)), 6)), index));

                    // Entries whose converted name does not match are skipped, and the scan moves
                    // on to the next index.
                    if (global::Validation.DynamicCallSites.ConvertToString(propertyName, StringTable.Decode(195925)) == StringTable.Decode(57663))
                    {
                        object firstProperty = ReadIndex(ref OpenReportAndCheckSites.GetIndexSite4,
                            ReadMember(ref OpenReportAndCheckSites.GetMemberSite6, CSharpBinderFlags.ResultIndexed, 182892,
                                ReadIndex(ref OpenReportAndCheckSites.GetIndexSite5,
                                    ReadMember(ref OpenReportAndCheckSites.GetMemberSite7, CSharpBinderFlags.ResultIndexed, 20856,
                                        ReadIndex(ref OpenReportAndCheckSites.GetIndexSite6,
                                            ReadMember(ref OpenReportAndCheckSites.GetMemberSite8, CSharpBinderFlags.ResultIndexed, 183007, app), 0)), 6)), index);
                        // The value read here is compared against settings element 1 first;
                        // element 2 is tried only when that comparison fails.
                        object firstValue = CallMember(ref OpenReportAndCheckSites.InvokeSite1, 192349,
                            CallMember(ref OpenReportAndCheckSites.InvokeSite2, 182977,
                                ReadMember(ref OpenReportAndCheckSites.GetMemberSite5, CSharpBinderFlags.None, 116290, firstProperty)));

                        // The right-hand setting is passed as a non-constant string, so the
                        // equality site is built without the Constant flag.
                        if (IsTrue(ref OpenReportAndCheckSites.IsTrueSite1, AreEqual(ref OpenReportAndCheckSites.EqualSite1, firstValue, settings[StateHolder.AccessVersion][1], false)))
                        {
                            object firstFlagProperty = ReadIndex(ref OpenReportAndCheckSites.GetIndexSite7,
                                ReadMember(ref OpenReportAndCheckSites.GetMemberSite10, CSharpBinderFlags.ResultIndexed, 182892,
                                    ReadIndex(ref OpenReportAndCheckSites.GetIndexSite8,
                                        ReadMember(ref OpenReportAndCheckSites.GetMemberSite11, CSharpBinderFlags.ResultIndexed, 20856,
                                            ReadIndex(ref OpenReportAndCheckSites.GetIndexSite9,
                                                ReadMember(ref OpenReportAndCheckSites.GetMemberSite12, CSharpBinderFlags.ResultIndexed, 183007, app), 0)), 6)), index);
                            object firstFlag = CallMember(ref OpenReportAndCheckSites.InvokeSite3, 182977,
                                ReadMember(ref OpenReportAndCheckSites.GetMemberSite9, CSharpBinderFlags.None, 47747, firstFlagProperty));

                            // An entry whose value matches but whose flag does not is not counted,
                            // and the loop continues with the next index.
                            if (IsTrue(ref OpenReportAndCheckSites.IsTrueSite2, AreEqual(ref OpenReportAndCheckSites.EqualSite2, firstFlag, StringTable.Decode(196541), true)))
                            {
                                // Breaking on the first hit keeps matches at 1 at most.
                                matches++;
                                break;
                            }
                        }
                        else
                        {
                            // The same entry is read again through separate sites, so this branch
                            // binds independently of the element-1 branch.
                            object secondProperty = ReadIndex(ref OpenReportAndCheckSites.GetIndexSite10,
                                ReadMember(ref OpenReportAndCheckSites.GetMemberSite14, CSharpBinderFlags.ResultIndexed, 182892,
                                    ReadIndex(ref OpenReportAndCheckSites.GetIndexSite11,
                                        ReadMember(ref OpenReportAndCheckSites.GetMemberSite15, CSharpBinderFlags.ResultIndexed, 20856,
                                            ReadIndex(ref OpenReportAndCheckSites.GetIndexSite12,
                                                ReadMember(ref OpenReportAndCheckSites.GetMemberSite16, CSharpBinderFlags.ResultIndexed, 183007, app), 0)), 6)), index);
                            object secondValue = CallMember(ref OpenReportAndCheckSites.InvokeSite4, 192349,
                                CallMember(ref OpenReportAndCheckSites.InvokeSite5, 182977,
                                    ReadMember(ref OpenReportAndCheckSites.GetMemberSite13, CSharpBinderFlags.None, 116290, secondProperty)));

                            // When the value matches neither element 1 nor element 2, the entry
                            // does not count.
                            if (IsTrue(ref OpenReportAndCheckSites.IsTrueSite3, AreEqual(ref OpenReportAndCheckSites.EqualSite3, secondValue, settings[StateHolder.AccessVersion][2], false)))
                            {
                                object secondFlagProperty = ReadIndex(ref OpenReportAndCheckSites.GetIndexSite13,
                                    ReadMember(ref OpenReportAndCheckSites.GetMemberSite18, CSharpBinderFlags.ResultIndexed, 182892,
                                        ReadIndex(ref OpenReportAndCheckSites.GetIndexSite14,
                                            ReadMember(ref OpenReportAndCheckSites.GetMemberSite19, CSharpBinderFlags.ResultIndexed, 20856,
                                                ReadIndex(ref OpenReportAndCheckSites.GetIndexSite15,
                                                    ReadMember(ref OpenReportAndCheckSites.GetMemberSite20, CSharpBinderFlags.ResultIndexed, 183007, app), 0)), 6)), index);
                                object secondFlag = CallMember(ref OpenReportAndCheckSites.InvokeSite6, 182977,
                                    ReadMember(ref OpenReportAndCheckSites.GetMemberSite17, CSharpBinderFlags.None, 47747, secondFlagProperty));

                                // The flag test and the string it compares against are the same as
                                // in the element-1 branch.
                                if (IsTrue(ref OpenReportAndCheckSites.IsTrueSite4, AreEqual(ref OpenReportAndCheckSites.EqualSite4, secondFlag, StringTable.Decode(196541), true)))
                                {
                                    matches++;
                                    break;
                                }
                            }
                        }
                    }
                    // Incremented only on non-matching passes, because a match leaves the loop
                    // through break.
                    index++;
                }
                // Closes the same report opened above, with a save prompt, before the result is
                // reported.
                access.DoCmd.Close(Access.AcObjectType.acReport, settings[StateHolder.AccessVersion][0], Access.AcCloseSave.acSavePrompt);
                // With matches = 1 the text is "4", Name, "111", Name, "1", Name, "111", Name,
                // Name joined; with 0 the digits become "0". The ToString call returns the same
                // string, and Trim only strips whitespace at the ends.
                if (ResultReporter.Report(taskNumber, matches, string.Concat(new string[]
                {
                    (matches + matches + matches + matches).ToString(),
                    access.Name,
                    matches.ToString(),
                    matches.ToString(),
                    matches.ToString(),
                    access.Name,
                    matches.ToString(),
                    access.Name,
                    matches.ToString(),
                    matches.ToString(),
                    matches.ToString(),
                    access.Name,
                    access.Name
                }).ToString().Trim()))
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns true while index &lt;= count - 1. For example, a count of 3 gives a last index
        /// of 2, so indexes 0 to 2 pass and 3 ends the loop; a count of 0 gives -1, so the loop
        /// never runs.
        /// </summary>
        private static bool IsWithinPropertyCount(object app, int index)
        {
            object count = ReadMember(ref OpenReportAndCheckSites.GetMemberSite21, CSharpBinderFlags.None, 93794,
                ReadMember(ref OpenReportAndCheckSites.GetMemberSite22, CSharpBinderFlags.None, 182892,
                    ReadIndex(ref OpenReportAndCheckSites.GetIndexSite16,
                        ReadMember(ref OpenReportAndCheckSites.GetMemberSite23, CSharpBinderFlags.ResultIndexed, 20856,
                            ReadIndex(ref OpenReportAndCheckSites.GetIndexSite17,
                                ReadMember(ref OpenReportAndCheckSites.GetMemberSite24, CSharpBinderFlags.ResultIndexed, 183007, app), 0)), 6)));

            // Built once with the literal 1 marked as a compile-time constant operand; later calls
            // reuse the cached site.
            if (OpenReportAndCheckSites.SubtractSite == null)
            {
                OpenReportAndCheckSites.SubtractSite = CallSite<Func<CallSite, object, int, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Subtract, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
                {
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null)
                }));
            }
            // The count comes back untyped, so the subtraction is bound at run time against its
            // actual type.
            object lastIndex = OpenReportAndCheckSites.SubtractSite.Target(OpenReportAndCheckSites.SubtractSite, count, 1);

            if (OpenReportAndCheckSites.LessOrEqualSite == null)
            {
                // Here the left operand is the statically typed int index, and the right is the
                // untyped result of the subtraction.
                OpenReportAndCheckSites.LessOrEqualSite = CallSite<Func<CallSite, int, object, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.LessThanOrEqual, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
                {
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null),
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
                }));
            }
            object comparison = OpenReportAndCheckSites.LessOrEqualSite.Target(OpenReportAndCheckSites.LessOrEqualSite, index, lastIndex);

            // Converts the untyped comparison result to bool through the dynamic IsTrue operator.
            return IsTrue(ref OpenReportAndCheckSites.IsTrueSite5, comparison);
        }

        /// <summary>
        /// Caches one GetMember site per ref field; flags and nameId take effect only when the site
        /// is first created, so a field reused with another name would keep reading the first one.
        /// </summary>
        private static object ReadMember(ref CallSite<Func<CallSite, object, object>> site, CSharpBinderFlags flags, int nameId, object target)
        {
            if (site == null)
            {
                site = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(flags, StringTable.Decode(nameId), typeof(DynamicCallSites2), new CSharpArgumentInfo[]
                {
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
                }));
            }
            return site.Target(site, target);
        }

        /// <summary>
        /// Builds the index-read site on first use, with the key argument bound using its
        /// compile-time type; later calls only invoke the cached target.
        /// </summary>
        private static object ReadIndex(ref CallSite<Func<CallSite, object, object, object>> site, object target, object key)
        {
            if (site == null)
            {
                site = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
                {
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
                }));
            }
            return site.Target(site, target, key);
        }

        /// <summary>
        /// Invokes a parameterless member named by nameId on target; as with ReadMember, the name
        /// is fixed at the site's first creation.
        /// </summary>
        private static object CallMember(ref CallSite<Func<CallSite, object, object>> site, int nameId, object target)
        {
            if (site == null)
            {
                site = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(nameId), null, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
                {
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
                }));
            }
            return site.Target(site, target);
        }

        /// <summary>
        /// isConstant sets whether the right operand carries the Constant flag, and it is honoured
        /// only on the call that creates the site. The result stays untyped until IsTrue converts
        /// it.
        /// </summary>
        private static object AreEqual(ref CallSite<Func<CallSite, object, string, object>> site, object left, string right, bool isConstant)
        {
            if (site == null)
            {
                CSharpArgumentInfoFlags rightFlags = isConstant
                    ? CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant
                    : CSharpArgumentInfoFlags.UseCompileTimeType;
                site = CallSite<Func<CallSite, object, string, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
                {
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                    CSharpArgumentInfo.Create(rightFlags, null)
                }));
            }
            return site.Target(site, left, right);
        }

        /// <summary>
        /// Turns a dynamic comparison result into a bool, so each if statement can test it.
        /// </summary>
        private static bool IsTrue(ref CallSite<Func<CallSite, object, bool>> site, object value)
        {
            if (site == null)
            {
                site = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites2), new CSharpArgumentInfo[]
                {
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
                }));
            }
            return site.Target(site, value);
        }
    }
}
