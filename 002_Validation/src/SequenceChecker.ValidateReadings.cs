namespace Validation {
    
    
    internal static partial class SequenceChecker {
        
        /// <summary>
        /// Grades one task and returns 1 only when the input is present and ResultReporter.Report
        /// returns true. It returns 0 when the input is null, without calling the reporter. Every
        /// failed check along the way only leaves matches at 0 and reading empty; the report is
        /// still sent whenever the input is non-null.
        /// </summary>
        public static int ValidateReadings(int taskIndex) {
            // Each call site is created on first use and kept in the static cache for later calls.
            // The binder then reuses its cached binding for the argument types it has already
            // seen.
            if ((SequenceChecker.CallSiteCache76.InputTextSite == null)) {
                SequenceChecker.CallSiteCache76.InputTextSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, string>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.Convert(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, typeof(string), typeof(SequenceChecker)));
            }
            // Target is read after the site exists. The site itself is passed back in as the first
            // argument, which is the calling convention for CallSite delegates.
            System.Func<System.Runtime.CompilerServices.CallSite, object, string> inputToText = SequenceChecker.CallSiteCache76.InputTextSite.Target;
            System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, string>> inputToTextSite = SequenceChecker.CallSiteCache76.InputTextSite;
            if ((SequenceChecker.CallSiteCache76.InputFirstSite == null)) {
                SequenceChecker.CallSiteCache76.InputFirstSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(279759), typeof(SequenceChecker), ((System.Collections.Generic.IEnumerable<Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo>)(new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}))));
            }
            if (((object)StateHolder.Keys.Input == null)) {
                return 0;
            }
            // The member is read from Input and converted to string; the result is not kept. If
            // the conversion fails, the binder throws here, before any grading.
            inputToText(inputToTextSite, SequenceChecker.CallSiteCache76.InputFirstSite.Target(SequenceChecker.CallSiteCache76.InputFirstSite, StateHolder.Keys.Input));
            if ((SequenceChecker.CallSiteCache76.InputTextSite2 == null)) {
                SequenceChecker.CallSiteCache76.InputTextSite2 = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, string>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.Convert(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, typeof(string), typeof(SequenceChecker)));
            }
            System.Func<System.Runtime.CompilerServices.CallSite, object, string> inputToText2 = SequenceChecker.CallSiteCache76.InputTextSite2.Target;
            System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, string>> inputToTextSite2 = SequenceChecker.CallSiteCache76.InputTextSite2;
            if ((SequenceChecker.CallSiteCache76.InputSecondSite == null)) {
                SequenceChecker.CallSiteCache76.InputSecondSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(117171), typeof(SequenceChecker), ((System.Collections.Generic.IEnumerable<Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo>)(new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}))));
            }
            // The same pattern is used for a second member of Input. The conversion runs, and its
            // string result is discarded.
            inputToText2(inputToTextSite2, SequenceChecker.CallSiteCache76.InputSecondSite.Target(SequenceChecker.CallSiteCache76.InputSecondSite, StateHolder.Keys.Input));
            // matches counts full passes and can only be 0 or 1 here. reading starts empty and is
            // filled only once all three coordinates are within tolerance.
            int matches = 0;
            string reading = "";
            double[] values = default(double[]);
            if ((SequenceChecker.CallSiteCache76.InputCheckSite == null)) {
                SequenceChecker.CallSiteCache76.InputCheckSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, bool>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.UnaryOperation(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.IsTrue, typeof(SequenceChecker), ((System.Collections.Generic.IEnumerable<Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo>)(new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}))));
            }
            System.Func<System.Runtime.CompilerServices.CallSite, object, bool> isTrue = SequenceChecker.CallSiteCache76.InputCheckSite.Target;
            System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, bool>> isTrueSite = SequenceChecker.CallSiteCache76.InputCheckSite;
            if ((SequenceChecker.CallSiteCache76.InputNotNullSite == null)) {
                SequenceChecker.CallSiteCache76.InputNotNullSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.BinaryOperation(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.NotEqual, typeof(SequenceChecker), ((System.Collections.Generic.IEnumerable<Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo>)(new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null), 
                                Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.Constant, null)}))));
            }
            // The null test goes through the dynamic binder: NotEqual against a null constant,
            // then IsTrue. A null Input skips both the grading and the report, and the method
            // returns 0.
            if (isTrue(isTrueSite, SequenceChecker.CallSiteCache76.InputNotNullSite.Target(SequenceChecker.CallSiteCache76.InputNotNullSite, StateHolder.Keys.Input, null))) {
                Record record = StateHolder.Keys;
                if ((SequenceChecker.CallSiteCache76.InputValueSite == null)) {
                    SequenceChecker.CallSiteCache76.InputValueSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(279143), typeof(SequenceChecker), ((System.Collections.Generic.IEnumerable<Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo>)(new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                    Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}))));
                }
                // The item value is stored on StateHolder.Keys. The count, labels, coordinates and
                // checksum below all read it back from there rather than from Input. Moving this
                // assignment after those reads would grade stale state.
                record.ItemValue = SequenceChecker.CallSiteCache76.InputValueSite.Target(SequenceChecker.CallSiteCache76.InputValueSite, StateHolder.Keys.Input);
                if ((SequenceChecker.CallSiteCache76.CountCheckSite == null)) {
                    SequenceChecker.CallSiteCache76.CountCheckSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, bool>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.UnaryOperation(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.IsTrue, typeof(SequenceChecker), ((System.Collections.Generic.IEnumerable<Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo>)(new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                    Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}))));
                }
                System.Func<System.Runtime.CompilerServices.CallSite, object, bool> countIsTrue = SequenceChecker.CallSiteCache76.CountCheckSite.Target;
                System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, bool>> countIsTrueSite = SequenceChecker.CallSiteCache76.CountCheckSite;
                // The constant 1 is passed with its compile-time int type. The binder then
                // compares the dynamic count against an int rather than an object.
                if ((SequenceChecker.CallSiteCache76.CountEqualsSite == null)) {
                    SequenceChecker.CallSiteCache76.CountEqualsSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, int, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.BinaryOperation(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.Equal, typeof(SequenceChecker), ((System.Collections.Generic.IEnumerable<Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo>)(new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                    Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null), 
                                    Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create((Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType | Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.Constant), null)}))));
                }
                System.Func<System.Runtime.CompilerServices.CallSite, object, int, object> countEquals = SequenceChecker.CallSiteCache76.CountEqualsSite.Target;
                System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, int, object>> countEqualsSite = SequenceChecker.CallSiteCache76.CountEqualsSite;
                if ((SequenceChecker.CallSiteCache76.CountSite == null)) {
                    SequenceChecker.CallSiteCache76.CountSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(93794), typeof(SequenceChecker), ((System.Collections.Generic.IEnumerable<Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo>)(new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                    Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}))));
                }
                System.Func<System.Runtime.CompilerServices.CallSite, object, object> getCount = SequenceChecker.CallSiteCache76.CountSite.Target;
                System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> getCountSite = SequenceChecker.CallSiteCache76.CountSite;
                if ((SequenceChecker.CallSiteCache76.CountItemsSite == null)) {
                    SequenceChecker.CallSiteCache76.CountItemsSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), ((System.Collections.Generic.IEnumerable<Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo>)(new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                    Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}))));
                }
                // The item count must equal exactly 1. Zero items or several items skip every
                // check below and fall through to the report with matches 0. That guarantees the
                // index 0 lookups that follow have exactly one element to read.
                if (countIsTrue(countIsTrueSite, countEquals(countEqualsSite, getCount(getCountSite, SequenceChecker.CallSiteCache76.CountItemsSite.Target(SequenceChecker.CallSiteCache76.CountItemsSite, StateHolder.Keys.ItemValue)), 1))) {
                    if ((SequenceChecker.CallSiteCache76.FirstCheckSite == null)) {
                        SequenceChecker.CallSiteCache76.FirstCheckSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, bool>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.UnaryOperation(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.IsTrue, typeof(SequenceChecker), ((System.Collections.Generic.IEnumerable<Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo>)(new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                        Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}))));
                    }
                    System.Func<System.Runtime.CompilerServices.CallSite, object, bool> firstIsTrue = SequenceChecker.CallSiteCache76.FirstCheckSite.Target;
                    System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, bool>> firstIsTrueSite = SequenceChecker.CallSiteCache76.FirstCheckSite;
                    if ((SequenceChecker.CallSiteCache76.FirstEqualsSite == null)) {
                        // The right operand keeps its compile-time string type. That makes the
                        // dynamic Equal a string comparison when the left side is a string at run
                        // time.
                        SequenceChecker.CallSiteCache76.FirstEqualsSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, string, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.BinaryOperation(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.Equal, typeof(SequenceChecker), ((System.Collections.Generic.IEnumerable<Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo>)(new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                        Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null), 
                                        Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType, null)}))));
                    }
                    System.Func<System.Runtime.CompilerServices.CallSite, object, string, object> firstEquals = SequenceChecker.CallSiteCache76.FirstEqualsSite.Target;
                    System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, string, object>> firstEqualsSite = SequenceChecker.CallSiteCache76.FirstEqualsSite;
                    if ((SequenceChecker.CallSiteCache76.FirstInvokeSite == null)) {
                        SequenceChecker.CallSiteCache76.FirstInvokeSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.InvokeMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(192349), null, typeof(SequenceChecker), ((System.Collections.Generic.IEnumerable<Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo>)(new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                        Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}))));
                    }
                    System.Func<System.Runtime.CompilerServices.CallSite, object, object> firstInvoke = SequenceChecker.CallSiteCache76.FirstInvokeSite.Target;
                    System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> firstInvokeSite = SequenceChecker.CallSiteCache76.FirstInvokeSite;
                    if ((SequenceChecker.CallSiteCache76.FirstMemberSite == null)) {
                        SequenceChecker.CallSiteCache76.FirstMemberSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(279795), typeof(SequenceChecker), ((System.Collections.Generic.IEnumerable<Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo>)(new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                        Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}))));
                    }
                    System.Func<System.Runtime.CompilerServices.CallSite, object, object> firstMember = SequenceChecker.CallSiteCache76.FirstMemberSite.Target;
                    System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> firstMemberSite = SequenceChecker.CallSiteCache76.FirstMemberSite;
                    if ((SequenceChecker.CallSiteCache76.FirstItemSite == null)) {
                        SequenceChecker.CallSiteCache76.FirstItemSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.InvokeMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), ((System.Collections.Generic.IEnumerable<Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo>)(new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                        Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null), 
                                        Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType, null)}))));
                    }
                    System.Func<System.Runtime.CompilerServices.CallSite, object, object, object> firstItem = SequenceChecker.CallSiteCache76.FirstItemSite.Target;
                    System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object, object>> firstItemSite = SequenceChecker.CallSiteCache76.FirstItemSite;
                    if ((SequenceChecker.CallSiteCache76.FirstItemsSite == null)) {
                        SequenceChecker.CallSiteCache76.FirstItemsSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), ((System.Collections.Generic.IEnumerable<Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo>)(new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                        Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}))));
                    }
                    // Element 0 of the stored items is fetched, and a member of it is invoked. The
                    // result is compared with a lower-cased expected string. The comparison is
                    // only lower-cased on this side, so the invoked result has to produce the
                    // lower-case form to match.
                    if (firstIsTrue(firstIsTrueSite, firstEquals(firstEqualsSite, firstInvoke(firstInvokeSite, firstMember(firstMemberSite, firstItem(firstItemSite, SequenceChecker.CallSiteCache76.FirstItemsSite.Target(SequenceChecker.CallSiteCache76.FirstItemsSite, StateHolder.Keys.ItemValue), ((object)(0))))), StringTable.Decode(279816).ToLower()))) {
                        if ((SequenceChecker.CallSiteCache76.SecondCheckSite == null)) {
                            SequenceChecker.CallSiteCache76.SecondCheckSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, bool>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.UnaryOperation(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.IsTrue, typeof(SequenceChecker), ((System.Collections.Generic.IEnumerable<Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo>)(new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                            Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}))));
                        }
                        System.Func<System.Runtime.CompilerServices.CallSite, object, bool> secondIsTrue = SequenceChecker.CallSiteCache76.SecondCheckSite.Target;
                        System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, bool>> secondIsTrueSite = SequenceChecker.CallSiteCache76.SecondCheckSite;
                        if ((SequenceChecker.CallSiteCache76.SecondEqualsSite == null)) {
                            SequenceChecker.CallSiteCache76.SecondEqualsSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, string, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.BinaryOperation(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.Equal, typeof(SequenceChecker), ((System.Collections.Generic.IEnumerable<Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo>)(new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                            Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null), 
                                            Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType, null)}))));
                        }
                        System.Func<System.Runtime.CompilerServices.CallSite, object, string, object> secondEquals = SequenceChecker.CallSiteCache76.SecondEqualsSite.Target;
                        System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, string, object>> secondEqualsSite = SequenceChecker.CallSiteCache76.SecondEqualsSite;
                        if ((SequenceChecker.CallSiteCache76.SecondInvokeSite == null)) {
                            SequenceChecker.CallSiteCache76.SecondInvokeSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.InvokeMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(192349), null, typeof(SequenceChecker), ((System.Collections.Generic.IEnumerable<Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo>)(new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                            Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}))));
                        }
                        System.Func<System.Runtime.CompilerServices.CallSite, object, object> secondInvoke = SequenceChecker.CallSiteCache76.SecondInvokeSite.Target;
                        System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> secondInvokeSite = SequenceChecker.CallSiteCache76.SecondInvokeSite;
                        if ((SequenceChecker.CallSiteCache76.SecondMemberSite == null)) {
                            SequenceChecker.CallSiteCache76.SecondMemberSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(279839), typeof(SequenceChecker), ((System.Collections.Generic.IEnumerable<Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo>)(new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                            Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}))));
                        }
                        System.Func<System.Runtime.CompilerServices.CallSite, object, object> secondMember = SequenceChecker.CallSiteCache76.SecondMemberSite.Target;
                        System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> secondMemberSite = SequenceChecker.CallSiteCache76.SecondMemberSite;
                        if ((SequenceChecker.CallSiteCache76.SecondItemSite == null)) {
                            SequenceChecker.CallSiteCache76.SecondItemSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.InvokeMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), ((System.Collections.Generic.IEnumerable<Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo>)(new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                            Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null), 
                                            Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType, null)}))));
                        }
                        System.Func<System.Runtime.CompilerServices.CallSite, object, object, object> secondItem = SequenceChecker.CallSiteCache76.SecondItemSite.Target;
                        System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object, object>> secondItemSite = SequenceChecker.CallSiteCache76.SecondItemSite;
                        if ((SequenceChecker.CallSiteCache76.SecondItemsSite == null)) {
                            SequenceChecker.CallSiteCache76.SecondItemsSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), ((System.Collections.Generic.IEnumerable<Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo>)(new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                            Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}))));
                        }
                        // This is the second label check. It reads the same element 0 as the first
                        // check, through a different member, and compares it with a lower-cased
                        // expected string. Both checks must pass, in this order, before any value
                        // is read.
                        if (secondIsTrue(secondIsTrueSite, secondEquals(secondEqualsSite, secondInvoke(secondInvokeSite, secondMember(secondMemberSite, secondItem(secondItemSite, SequenceChecker.CallSiteCache76.SecondItemsSite.Target(SequenceChecker.CallSiteCache76.SecondItemsSite, StateHolder.Keys.ItemValue), ((object)(0))))), StringTable.Decode(280084).ToLower()))) {
                            // This is an extra gate outside the recorded input. The coordinate and
                            // checksum checks run only when FindText returns a positive result for
                            // label 1. Otherwise reading stays empty and matches stays 0.
                            if ((MaintenanceRunner.InStr(1, GetLabel(1), StringTable.Decode(284440), 1) > 0)) {
                                if ((SequenceChecker.CallSiteCache76.ValuesArraySite == null)) {
                                    // ConvertExplicit makes this behave as an explicit (double[])
                                    // cast. Without it, an implicit conversion would fail for
                                    // values that need an explicit cast.
                                    SequenceChecker.CallSiteCache76.ValuesArraySite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, double[]>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.Convert(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.ConvertExplicit, typeof(double[]), typeof(SequenceChecker)));
                                }
                                System.Func<System.Runtime.CompilerServices.CallSite, object, double[]> toArray = SequenceChecker.CallSiteCache76.ValuesArraySite.Target;
                                System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, double[]>> toArraySite = SequenceChecker.CallSiteCache76.ValuesArraySite;
                                if ((SequenceChecker.CallSiteCache76.ValuesMemberSite == null)) {
                                    SequenceChecker.CallSiteCache76.ValuesMemberSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(284032), typeof(SequenceChecker), ((System.Collections.Generic.IEnumerable<Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo>)(new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                                Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}))));
                                }
                                System.Func<System.Runtime.CompilerServices.CallSite, object, object> getValues = SequenceChecker.CallSiteCache76.ValuesMemberSite.Target;
                                System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> getValuesSite = SequenceChecker.CallSiteCache76.ValuesMemberSite;
                                if ((SequenceChecker.CallSiteCache76.ValuesItemSite == null)) {
                                    SequenceChecker.CallSiteCache76.ValuesItemSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.InvokeMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), ((System.Collections.Generic.IEnumerable<Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo>)(new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                                Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null), 
                                                Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType, null)}))));
                                }
                                System.Func<System.Runtime.CompilerServices.CallSite, object, object, object> valuesItem = SequenceChecker.CallSiteCache76.ValuesItemSite.Target;
                                System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object, object>> valuesItemSite = SequenceChecker.CallSiteCache76.ValuesItemSite;
                                if ((SequenceChecker.CallSiteCache76.ValuesItemsSite == null)) {
                                    SequenceChecker.CallSiteCache76.ValuesItemsSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), ((System.Collections.Generic.IEnumerable<Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo>)(new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                                Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}))));
                                }
                                // The explicit conversion requires the member to convert to
                                // double[] at run time. If it does not, the binder throws rather
                                // than returning null. values stays null on every path that does
                                // not reach this line.
                                values = toArray(toArraySite, getValues(getValuesSite, valuesItem(valuesItemSite, SequenceChecker.CallSiteCache76.ValuesItemsSite.Target(SequenceChecker.CallSiteCache76.ValuesItemsSite, StateHolder.Keys.ItemValue), ((object)(0)))));
                                // The tolerance is strict, and all three coordinates must be
                                // within it. -230.15 passes and -230.2 fails. The && chain stops
                                // at the first coordinate that misses. The array must hold at
                                // least three values, or the indexing throws here.
                                if ((System.Math.Abs((values[0] - -230d)) < 0.2) && ((System.Math.Abs((values[1] - 1650d)) < 0.2) && (System.Math.Abs((values[2] - 0d)) < 0.2))) {
                                    // The cast truncates toward zero rather than rounding. 1650.19
                                    // gives "1650", but 1649.85 also passes the tolerance and
                                    // gives "1649". reading is set before the checksum test, so a
                                    // submission with good coordinates and a wrong checksum still
                                    // reports matches 0 with a non-empty reading.
                                    reading = ((int)(values[1])).ToString();
                                    if ((SequenceChecker.CallSiteCache76.HashItemSite == null)) {
                                        SequenceChecker.CallSiteCache76.HashItemSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.InvokeMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), ((System.Collections.Generic.IEnumerable<Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo>)(new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                                    Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null), 
                                                    Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType, null)}))));
                                    }
                                    System.Func<System.Runtime.CompilerServices.CallSite, object, object, object> hashItem = SequenceChecker.CallSiteCache76.HashItemSite.Target;
                                    System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object, object>> hashItemSite = SequenceChecker.CallSiteCache76.HashItemSite;
                                    if ((SequenceChecker.CallSiteCache76.HashItemsSite == null)) {
                                        SequenceChecker.CallSiteCache76.HashItemsSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), ((System.Collections.Generic.IEnumerable<Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo>)(new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                                    Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}))));
                                    }
                                    // The checksum is taken over the same element 0 used for the
                                    // labels and coordinates. It must be within 0.2 of the
                                    // expected value, and only then does matches reach 1. Its
                                    // maximum in this method is 1, because there is no loop.
                                    if ((System.Math.Abs((DynamicCallSites.ToDouble(hashItem(hashItemSite, SequenceChecker.CallSiteCache76.HashItemsSite.Target(SequenceChecker.CallSiteCache76.HashItemsSite, StateHolder.Keys.ItemValue), ((object)(0)))) - 2497324951.24809d)) < 0.2)) {
                                        matches = (matches + 1);
                                    }
                                }
                            }
                        }
                    }
                }
                // The summary is built left to right. (matches + matches) is integer addition, and
                // the first + reading then turns the rest into string concatenation. With matches
                // 0 and reading empty this gives thirteen zeros, "0000000000000". With matches 1
                // and reading "1650" it begins "21650111" and repeats the same pattern. Reordering
                // the terms or adding parentheses changes the string the reporter receives.
                if (ResultReporter.Report(taskIndex, matches, ((matches + matches) + reading + matches + matches + matches + reading + reading + matches + reading + matches + reading + matches + matches + matches + matches + reading + matches + matches + matches))) {
                    return 1;
                }
            }
            return 0;
        }
    }
}
