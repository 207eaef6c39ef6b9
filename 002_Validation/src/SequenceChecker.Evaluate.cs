using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        public static int Evaluate(int questionIndex)
        {
            // Each helper builds a dynamic call site bound by member name, which lets members be
            // resolved at run time from decoded names.
            Func<object, string, object> readMember = (target, name) =>
            {
                CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, name, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                return site.Target(site, target);
            };
            Func<object, string, object> callMember = (target, name) =>
            {
                CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                return site.Target(site, target);
            };
            Func<object, string, object, object> callMemberWithArgument = (target, name, argument) =>
            {
                CallSite<Func<CallSite, object, object, object>> site = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                return site.Target(site, target, argument);
            };
            Func<Type, string, object, object> callStatic = (type, name, argument) =>
            {
                CallSite<Func<CallSite, Type, object, object>> site = CallSite<Func<CallSite, Type, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsStaticType, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                return site.Target(site, type, argument);
            };

            object input = StateHolder.Keys.Input;
            object itemValue = StateHolder.Keys.ItemValue;
            string firstValue = input == null ? null : (dynamic)readMember(input, StringTable.Decode(279759));
            string secondValue = input == null ? null : (dynamic)readMember(input, StringTable.Decode(117171));
            int passed = 0;
            string valueText = StringTable.Decode(188528);
            object item = null;
            // When the input is null nothing is reported and the method returns 0 without
            // recording a result.
            if ((dynamic)input != null)
            {
                // The item at index 4 is read only when the collection reports exactly 5 entries,
                // so the indexed lookup that follows cannot fall outside the range.
                if ((dynamic)readMember(readMember(itemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 5)
                {
                    item = callMemberWithArgument(readMember(itemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 4);
                    // Both sides are compared after conversion, the expected text lowered with
                    // ToLower, so a name that differs only in letter case still matches.
                    if ((dynamic)callMember(callMember(readMember(item, StringTable.Decode(291277)), StringTable.Decode(182977)), StringTable.Decode(192349)) == StringTable.Decode(291302).ToLower())
                    {
                        // The dynamic call receives the item's value minus 10, so the check passes
                        // only when that value lies within 0.1 of ten; for example 9.95 gives a
                        // difference of 0.05 and passes.
                        if ((dynamic)callStatic(typeof(System.Math), StringTable.Decode(192245), (object)((dynamic)readMember(item, StringTable.Decode(286990)) - 10)) <= 0.1)
                        {
                            // The value is cast to int, which truncates it, so 10.08 is recorded
                            // as "10" and 9.95 as "9".
                            valueText = ((int)(dynamic)readMember(item, StringTable.Decode(286990))).ToString();
                            passed++;
                        }
                    }
                }
                // Returns 1 only when the reporter accepts the result; a refused report falls
                // through to 0.
                if (ResultReporter.Report(questionIndex, passed, (passed + passed).ToString() + valueText + passed.ToString() + passed.ToString() + passed.ToString() + valueText.ToString() + passed.ToString() + passed.ToString() + passed.ToString() + valueText + valueText + passed.ToString() + passed.ToString() + valueText + passed.ToString()))
                {
                    return 1;
                }
            }
            return 0;
        }
    }
}
