/*
 * Grades one question by reading members by name at runtime from StateHolder.Keys.ItemValue. It
 * scans a five-element collection for entries of one kind and counts those whose eight coordinates
 * each lie within 0.1 of fixed targets. The count and a string built from it go to
 * ResultReporter.Report. The three helpers build C# runtime-binder call sites to read a member or
 * call a method by name.
 */
using System;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using System.IO;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Xml.Serialization;
using Word = Microsoft.Office.Interop.Word;
using Shell32;
using System.Management;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
namespace Validation
{
    static partial class SequenceChecker
    {
        public static int CheckAnswer(int questionId)
        {
            int index = 0;
            int matches = 0;
            string widthText = "";
            double[] values = null;
            object item = null;
            if (StateHolder.Keys.Input != null)
            {
                // Unless the collection holds exactly five elements, matches stays 0, but Report
                // is still called.
                if (ReadNamedMember(ReadNamedMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 5)
                {
                    for (index = 0; index <= ReadNamedMember(ReadNamedMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) - 1; index++)
                    {
                        dynamic entry = InvokeNamedMember(ReadNamedMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), index);
                        // The kind string comes from reading a member of the entry and then
                        // calling two parameterless methods in a chain.
                        dynamic kind = InvokeNamedMember(InvokeNamedMember(ReadNamedMember(entry, StringTable.Decode(284515)), StringTable.Decode(182977)), StringTable.Decode(192349));
                        if (kind == StringTable.Decode(290451).ToLower())
                        {
                            // This fetches the same element as entry again.
                            item = InvokeNamedMember(ReadNamedMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), index);
                            // The cast throws if the member is not a double array. There must be
                            // at least eight elements or the indexing below throws.
                            values = (double[])ReadNamedMember(item, StringTable.Decode(283347));
                            if (Math.Abs(values[0] - 18579.5) <= 0.1 && Math.Abs(values[1] - 2977.8) <= 0.1 && Math.Abs(values[2] - 19246.2) <= 0.1 && Math.Abs(values[3] - 2977.8) <= 0.1 && Math.Abs(values[4] - 19246.2) <= 0.1 && Math.Abs(values[5] - 3977.8) <= 0.1)
                            {
                                // The value is truncated, not rounded, so 19246.2 gives "19246".
                                var text = "" + (int)values[4];
                                widthText = Convert.ToString(text);
                                if (Math.Abs(values[6] - 18579.5) <= 0.1 && Math.Abs(values[7] - 3977.8) <= 0.1)
                                {
                                    // Each qualifying entry adds one, so more than one match is
                                    // possible.
                                    matches++;
                                }
                            }
                        }
                    }
                }
                // With one match and widthText "19246", the string is "319246111924611111924611".
                // With no kind match it is "000000000".
                if (ResultReporter.Report(questionId, matches,
                    string.Concat(new string[] { (matches + matches + matches).ToString(), widthText, matches.ToString(), matches.ToString(), widthText, matches.ToString(), matches.ToString(),
                        matches.ToString(), matches.ToString(), widthText, matches.ToString(), matches.ToString() })))
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// A new call site is created on every call. A missing member throws
        /// RuntimeBinderException.
        /// </summary>
        private static dynamic ReadNamedMember(object target, string name)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.GetMember(CSharpBinderFlags.None, name, typeof(SequenceChecker),
                    new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        private static dynamic InvokeNamedMember(object target, string name)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker),
                    new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        private static dynamic InvokeNamedMember(object target, string name, object argument)
        {
            // The argument is flagged UseCompileTimeType, so binding uses its static type, object,
            // rather than its runtime type.
            CallSite<Func<CallSite, object, object, object>> site = CallSite<Func<CallSite, object, object, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker),
                    new[]
                    {
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
                    }));
            return site.Target(site, target, argument);
        }
    }
}
