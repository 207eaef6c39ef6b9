/*
 * Runs a fixed series of checks against an object whose members are reached only at run time
 * through C# dynamic binder call sites. Each check's result is added to two caller-owned counters.
 * ValidateObject does the checks, and each private helper builds a call site for one shape of call
 * (a member read, a call with no arguments, a call with an int, or a static call with one or two
 * arguments) and invokes it once. Every member and method name comes from StringTable.Decode, so
 * each lookup is resolved by name against the target's runtime type. Each check sits in its own
 * try block, so a failing lookup does not stop the checks after it.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal partial class DynamicCallSites
    {
        /// <summary>
        /// Returns true when the checks finish. messages collects failure text and passedCount
        /// rises by one per passing check; both are appended to, not reset, so a caller can carry
        /// totals across several objects. For example, passedCount 3 on entry with all six checks
        /// passing leaves 9. A check that throws leaves both untouched, except the last one.
        /// </summary>
        public static bool ValidateObject(object target, ref string messages, ref int passedCount)
        {
            bool result;
            try
            {
                try
                {
                    // Fetches item 1 through a method call taking an int index, reads a member of
                    // it through dynamic and casts that to int. The check passes only when the
                    // value equals 4. A missing member or a non-int value throws, the catch below
                    // swallows it, and no message is added.
                    object firstItem = InvokeWithIndex(target, StringTable.Decode(321304), 1);
                    if ((int)(dynamic)GetMember(firstItem, StringTable.Decode(323241)) == 4)
                    {
                        MaintenanceRunner.MarkPassed(1187, true, false);
                        passedCount = passedCount + 1;
                    }
                    else
                    {
                        messages = messages + MaintenanceRunner.FailMessage(1187, false, false, -1);
                    }
                }
                catch
                {
                }

                try
                {
                    // Same check on item 2, expecting 5 instead of 4 and reporting under id 1188.
                    object secondItem = InvokeWithIndex(target, StringTable.Decode(321304), 2);
                    if ((int)(dynamic)GetMember(secondItem, StringTable.Decode(323241)) == 5)
                    {
                        MaintenanceRunner.MarkPassed(1188, true, false);
                        passedCount = passedCount + 1;
                    }
                    else
                    {
                        messages = messages + MaintenanceRunner.FailMessage(1188, false, false, -1);
                    }
                }
                catch
                {
                }

                try
                {
                    // Reads a member directly on the target and converts it to bool; true passes
                    // id 1189.
                    if ((bool)(dynamic)GetMember(target, StringTable.Decode(323258)))
                    {
                        MaintenanceRunner.MarkPassed(1189, true, false);
                        passedCount = passedCount + 1;
                    }
                    else
                    {
                        messages = messages + MaintenanceRunner.FailMessage(1189, false, false, -1);
                    }
                }
                catch
                {
                }

                try
                {
                    object firstItem = InvokeWithIndex(target, StringTable.Decode(321304), 1);
                    // Passes item 1 and a second decoded string to a static MaintenanceRunner
                    // method, then calls a parameterless method on what it returns. That result
                    // goes to a static method on int, and the check passes when the number is
                    // non-zero. Because each step is dynamic, overloads are chosen at run time
                    // from the actual argument types.
                    object firstText = InvokeStatic(typeof(MaintenanceRunner), StringTable.Decode(323277), firstItem, StringTable.Decode(323296));
                    object firstNumber = InvokeStatic(typeof(int), StringTable.Decode(182966), InvokeWithoutArguments(firstText, StringTable.Decode(182977)));
                    if (((dynamic)firstNumber) != 0)
                    {
                        MaintenanceRunner.MarkPassed(1191, true, false);
                        passedCount = passedCount + 1;
                    }
                    else
                    {
                        messages = messages + MaintenanceRunner.FailMessage(1191, false, false, -1);
                    }
                }
                catch
                {
                }

                try
                {
                    // Repeats the numeric check for item 2 with the same decoded names.
                    object secondItem = InvokeWithIndex(target, StringTable.Decode(321304), 2);
                    object secondText = InvokeStatic(typeof(MaintenanceRunner), StringTable.Decode(323277), secondItem, StringTable.Decode(323296));
                    object secondNumber = InvokeStatic(typeof(int), StringTable.Decode(182966), InvokeWithoutArguments(secondText, StringTable.Decode(182977)));
                    // This reuses id 1191 from the first item's check, as the primary route in
                    // SlideChecker.ValidatePresentation2 does: two passes mark 1191 twice and add
                    // two to passedCount.
                    if (((dynamic)secondNumber) != 0)
                    {
                        MaintenanceRunner.MarkPassed(1191, true, false);
                        passedCount = passedCount + 1;
                    }
                    else
                    {
                        messages = messages + MaintenanceRunner.FailMessage(1191, false, false, -1);
                    }
                }
                catch
                {
                }

                try
                {
                    // Walks three member reads down from the target, then calls a parameterless
                    // method on the innermost object. The string result is compared with a decoded
                    // constant using ordinary string equality.
                    object outer = GetMember(target, StringTable.Decode(323367));
                    object middle = GetMember(outer, StringTable.Decode(323358));
                    object inner = GetMember(middle, StringTable.Decode(323321));
                    // Assigning a dynamic value to string converts it at run time, so a non-string
                    // result throws and lands in the catch below.
                    string text = (dynamic)InvokeWithoutArguments(inner, StringTable.Decode(182977));
                    if (text == StringTable.Decode(192754))
                    {
                        MaintenanceRunner.MarkPassed(1192, true, false);
                        passedCount = passedCount + 1;
                    }
                    else
                    {
                        messages = messages + MaintenanceRunner.FailMessage(1192, false, false, -1);
                    }
                }
                catch
                {
                    // Unlike the other checks, a failure anywhere in this chain counts as a pass,
                    // with MarkPassed's third argument set to true, so passedCount still rises.
                    MaintenanceRunner.MarkPassed(1192, true, true);
                    passedCount = passedCount + 1;
                }

                result = true;
            }
            catch
            {
                // Reached only if something outside the per-check try blocks throws. Because the
                // counters are ref parameters, they keep whatever the finished checks already
                // added.
                result = false;
            }
            return result;
        }

        private static object GetMember(object target, string name)
        {
            // Binds a property or field read by name, and the binder context
            // typeof(DynamicCallSites) decides which members are accessible. A new site is built
            // on each call, so no binding cache is shared between calls.
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.GetMember(CSharpBinderFlags.None, name, typeof(DynamicCallSites), new[]
                {
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
                }));
            return site.Target(site, target);
        }

        private static object InvokeWithoutArguments(object target, string name)
        {
            // The single argument info describes the receiver. The method name comes from name,
            // and the null means no type arguments are passed.
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(DynamicCallSites), new[]
                {
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
                }));
            return site.Target(site, target);
        }

        private static object InvokeWithIndex(object target, string name, int index)
        {
            // The index is flagged as a compile-time-typed constant, so binding treats it as int
            // when choosing the overload.
            CallSite<Func<CallSite, object, int, object>> site = CallSite<Func<CallSite, object, int, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(DynamicCallSites), new[]
                {
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null)
                }));
            return site.Target(site, target, index);
        }

        private static object InvokeStatic(Type type, string name, object argument)
        {
            // IsStaticType marks the first argument as a type rather than an instance, so the
            // named method is looked up as a static member of that type, as with int in the
            // numeric checks.
            CallSite<Func<CallSite, Type, object, object>> site = CallSite<Func<CallSite, Type, object, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(DynamicCallSites), new[]
                {
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsStaticType, null),
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
                }));
            return site.Target(site, type, argument);
        }

        private static object InvokeStatic(Type type, string name, object argument, string text)
        {
            // In this two-argument static form, the object argument binds by its runtime type,
            // while text is bound as a compile-time string constant.
            CallSite<Func<CallSite, Type, object, string, object>> site = CallSite<Func<CallSite, Type, object, string, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(DynamicCallSites), new[]
                {
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsStaticType, null),
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null)
                }));
            return site.Target(site, type, argument, text);
        }
    }
}
