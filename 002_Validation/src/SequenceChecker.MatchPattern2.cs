namespace Validation {
    using System;
    using System.Runtime.CompilerServices;
    using Microsoft.CSharp.RuntimeBinder;

    internal static partial class SequenceChecker {

        /// <summary>
        /// Returns 1 only when the input exists and ResultReporter.Report accepts the result. Every
        /// other path returns 0.
        /// </summary>
        public static int MatchPattern2(int stepNumber) {
            string inputName = StateHolder.Keys.Input != null ? GetDynamicMember(StateHolder.Keys.Input, StringTable.Decode(279759)) : null;
            string inputLabel = StateHolder.Keys.Input != null ? GetDynamicMember(StateHolder.Keys.Input, StringTable.Decode(117171)) : null;
            int rowIndex = 0;
            int matchCount = 0;
            string scaledText = "";
            dynamic input = StateHolder.Keys.Input;
            // A null input skips the row walk and the report entirely, so nothing is reported for
            // this step.
            if (input != null) {
                StateHolder.Keys.ItemValue = GetDynamicMember(StateHolder.Keys.Input, StringTable.Decode(279143));
                InvokeDynamicAction(StateHolder.Keys.ItemValue, StringTable.Decode(279374), string.Concat(StringTable.Decode(281331), MaintenanceRunner.Chr(13)));
                rowIndex = 0;
                // The row count is read again on every pass. With no rows the loop body never runs
                // and matchCount stays 0.
                while (rowIndex <= GetDynamicMember(GetDynamicMember(StateHolder.Keys.ItemValue, StringTable.Decode(281301)), StringTable.Decode(93794)) - 1) {
                    dynamic rows = GetDynamicMember(StateHolder.Keys.ItemValue, StringTable.Decode(281301));
                    dynamic row = InvokeDynamicMember(rows, StringTable.Decode(228717), (object)rowIndex);
                    // The right-hand side is lowercased, so the member's result must already be in
                    // lowercase to compare equal.
                    if (InvokeDynamicMember(GetDynamicMember(row, StringTable.Decode(134116)), StringTable.Decode(192349)) == StringTable.Decode(282142).ToLower()) {
                        // The capture runs again for every row that matches the marker. The path
                        // comes from StateHolder.DatabasePath plus a fixed suffix.
                        InvokeDynamicAction(StateHolder.Keys.ItemValue, StringTable.Decode(281134), StringTable.Decode(281147), string.Concat(StateHolder.DatabasePath, StringTable.Decode(281193)), StringTable.Decode(281172), 25);
                        // The text is read with the system's default ANSI code page, not UTF-8.
                        ProcessTextReader.Content = MaintenanceRunner.CleanText(System.IO.File.ReadAllText(string.Concat(StateHolder.DatabasePath, StringTable.Decode(281222)), System.Text.Encoding.Default));
                        // The first two phrase checks lowercase both sides, so they ignore case.
                        if (ProcessTextReader.Content.ToLower().Contains(StringTable.Decode(283148).ToLower())) {
                            if (ProcessTextReader.Content.ToLower().Contains(StringTable.Decode(282174).ToLower())) {
                                if (MaintenanceRunner.InStr(1, ProcessTextReader.Content, StringTable.Decode(283181), 1) > 0) {
                                    // Only a count of exactly one passes. scaledText then becomes
                                    // the member called on 1 * 5 = 5.
                                    if (GetDynamicMember(GetDynamicMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 1) {
                                        scaledText = InvokeDynamicMember(GetDynamicMember(GetDynamicMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) * 5, StringTable.Decode(182977));
                                        dynamic firstEntry = InvokeDynamicMember(GetDynamicMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), (object)0);
                                        if (InvokeDynamicMember(GetDynamicMember(firstEntry, StringTable.Decode(281418)), StringTable.Decode(192349)) == StringTable.Decode(282142).ToLower()) {
                                            matchCount++;
                                            // Leaving at the first match keeps matchCount at 0 or
                                            // 1.
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    rowIndex++;
                }
                // The code string concatenates the tripled count, then the count and scaledText in
                // a fixed pattern. With no match scaledText is empty, so the code is twelve "0"
                // characters.
                if (ResultReporter.Report(stepNumber, matchCount, string.Concat(new string[] { (matchCount + matchCount + matchCount).ToString(), scaledText, matchCount.ToString(), scaledText, matchCount.ToString(), scaledText, matchCount.ToString(), scaledText.ToString(), matchCount.ToString(), matchCount.ToString(), matchCount.ToString(), scaledText, matchCount.ToString(), scaledText, scaledText, matchCount.ToString(), matchCount.ToString(), matchCount.ToString(), matchCount.ToString() }))) {
                    return 1;
                }
            }
            return 0;
        }

        private static dynamic InvokeDynamicMember(object target, string name) {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        private static dynamic InvokeDynamicMember(object target, string name, object argument) {
            // UseCompileTimeType binds the argument by its static type, object, not by its runtime
            // type.
            CallSite<Func<CallSite, object, object, object>> site = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
            return site.Target(site, target, argument);
        }

        private static void InvokeDynamicAction(object target, string name, string argument) {
            // ResultDiscarded lets the call bind to a method with any return type, including void.
            CallSite<Action<CallSite, object, string>> site = CallSite<Action<CallSite, object, string>>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, name, null, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
            site.Target(site, target, argument);
        }

        private static void InvokeDynamicAction(object target, string name, string firstName, string first, string secondName, int second) {
            // Both trailing arguments are passed as named arguments, so the callee must have
            // parameters with exactly those names.
            CallSite<Action<CallSite, object, string, int>> site = CallSite<Action<CallSite, object, string, int>>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, name, null, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.NamedArgument, firstName), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant | CSharpArgumentInfoFlags.NamedArgument, secondName) }));
            site.Target(site, target, first, second);
        }
    }
}
