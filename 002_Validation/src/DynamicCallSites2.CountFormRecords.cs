/*
 * Opens a form through Access interop, then uses late-bound reflection calls to scan the controls
 * of the application's first open form. It looks for the first control whose formatted, trimmed
 * value starts and ends with particular characters. For that control it checks further form and
 * control properties, any of which may bump the found index by one. It then passes the result to
 * ResultReporter. Every step reads the shared DynamicCallSites3.Application2 object.
 */
using System;
using System.Reflection;
using Microsoft.Office.Interop.Access;

namespace Validation
{
    internal partial class DynamicCallSites2
    {
        /// <summary>
        /// Returns 1 only when Application2 is set and Report returns true; otherwise it returns 0.
        /// </summary>
        public static int CountFormRecords(int itemNumber)
        {
            string value = "";
            int index = 0;
            int foundIndex = 0;

            if (DynamicCallSites3.Application2 != null)
            {
                foundIndex = 0;

                ((_Application)DynamicCallSites3.Application2).DoCmd.OpenForm(StringTable.Decode(48804), AcFormView.acNormal, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);

                // A value of -1 means no control matched, and the loop overwrites it only on a
                // match.
                foundIndex = -1;
                index = 0;

                // The control count is read again on every pass, and index runs from 0 to count-1,
                // so a count of 0 skips the loop. For example, a count of 3 visits 0, 1 and 2.
                while (index <= Convert.ToInt32(GetProperty(GetProperty(GetFirstForm(), StringTable.Decode(182892)), StringTable.Decode(93794))) - 1)
                {
                    value = "";

                    // An exception while reading one control's value is swallowed, so that control
                    // is skipped and the scan moves on to the next.
                    try
                    {
                        value = Validation.DynamicCallSites.Format(
                            GetProperty(GetItem(GetProperty(GetFirstForm(), StringTable.Decode(182892)), index), StringTable.Decode(182920)),
                            StringTable.Decode(93594)).ToString();

                        value = value.Trim();

                        // Both checks take one character, so a one-character value is compared
                        // against both strings using that same character.
                        if (MaintenanceRunner.Left(value, 1) == StringTable.Decode(38083))
                        {
                            if (MaintenanceRunner.Right(value, 1) == StringTable.Decode(38086))
                            {
                                foundIndex = index;
                                break;
                            }
                        }
                    }
                    catch
                    {
                    }

                    index++;
                }

                // This is skipped when nothing matched, which leaves -1 to be reported.
                if (foundIndex >= 0)
                {
                    if (Validation.DynamicCallSites.Format(
                            GetProperty(GetItem(GetProperty(GetFirstForm(), StringTable.Decode(182892)), foundIndex), StringTable.Decode(182920)),
                            StringTable.Decode(203984)).ToString() == StringTable.Decode(204013))
                    {
                        if (Convert.ToBoolean(GetProperty(GetFirstForm(), StringTable.Decode(204044))))
                        {
                            value = (string)GetItem(
                                GetProperty(GetProperty(GetFirstForm(), StringTable.Decode(204074)), StringTable.Decode(204063)),
                                1,
                                GetProperty(GetProperty(GetFirstForm(), StringTable.Decode(204074)), StringTable.Decode(204087)));

                            // Each of these three calls strips a piece from value before the InStr
                            // searches below.
                            value = MaintenanceRunner.Replace(value, StringTable.Decode(204112), "", 1, -1, 1);
                            value = MaintenanceRunner.Replace(value, StringTable.Decode(204115), "", 1, -1, 1);
                            value = MaintenanceRunner.Replace(value, ' '.ToString(), "", 1, -1, 1);

                            object controlText = CallMethod(
                                GetProperty(GetItem(GetProperty(GetFirstForm(), StringTable.Decode(182892)), foundIndex), StringTable.Decode(134116)),
                                StringTable.Decode(182977));

                            // InStr returns a position greater than 0 only when the text is found,
                            // so both searches must succeed.
                            if (MaintenanceRunner.InStr(1, value, controlText + StringTable.Decode(204129), 1) > 0)
                            {
                                if (MaintenanceRunner.InStr(1, value, StringTable.Decode(204142), 1) > 0)
                                {
                                    if (Convert.ToInt64(GetProperty(GetItem(GetProperty(GetFirstForm(), StringTable.Decode(20856)), 0), StringTable.Decode(116505))) != -2147483633)
                                    {
                                        // After this increment, the reported number is one more
                                        // than the matched control's position. For example, a
                                        // match at 2 is reported as 3.
                                        foundIndex++;
                                    }
                                }
                            }
                        }
                    }
                }

                // The eight added terms equal foundIndex times 8. For example, 3 gives "24" and -1
                // gives "-8".
                if (ResultReporter.Report(itemNumber, foundIndex, (foundIndex + foundIndex + foundIndex + foundIndex + foundIndex + foundIndex + foundIndex + foundIndex).ToString().Trim()))
                {
                    return 1;
                }
            }

            return 0;
        }

        private static object GetFirstForm()
        {
            // The collection is fetched again on every call, and item 0 is returned from it.
            return GetItem(GetProperty(DynamicCallSites3.Application2, StringTable.Decode(182909)), 0);
        }

        private static object GetProperty(object target, string name)
        {
            // Reads the property by name at run time, so a missing member only fails when the call
            // runs, as an exception.
            return target.GetType().InvokeMember(name, BindingFlags.GetProperty, null, target, null);
        }

        private static object GetItem(object target, params object[] index)
        {
            // "[DISPID=0]" calls the object's default member, and every index argument is
            // forwarded. For example, GetItem(x, 1, y) passes two arguments.
            return target.GetType().InvokeMember("[DISPID=0]", BindingFlags.GetProperty, null, target, index);
        }

        private static object CallMethod(object target, string name)
        {
            // Calls the named method with no arguments and returns whatever it produces.
            return target.GetType().InvokeMember(name, BindingFlags.InvokeMethod, null, target, null);
        }
    }
}
