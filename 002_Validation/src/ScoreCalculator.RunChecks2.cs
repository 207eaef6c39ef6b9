/*
 * Scores a set of checks against two script-host objects, a package file on disk and either a
 * record query or a folder listing. Each check passes with MarkPassed and one point, or appends a
 * FailMessage to the errors text. The code first probes ScriptHost.Document2 and
 * ScriptHost.Primary by reading one property from each. A probe that throws records its own
 * failure, and the later checks on that object are skipped without any pass or fail.
 * StateHolder.AccessVersion then selects one of three near-identical check branches, and
 * StateHolder.PrinterState selects how steps 4723 to 4726 are checked. The result is reported only
 * in one host kind or in batch mode.
 */
using System;
using System.IO;
using System.Text;
namespace Validation
{
    internal partial class ScoreCalculator
    {
        /// <summary>
        /// Returns the points gathered from the step codes 4716 to 4726, at most 11: four from the
        /// Primary checks (4716 to 4719), two from the document checks (4720 and 4721), one from
        /// the file check (4722) and four from the record or folder checks (4723 to 4726). Steps
        /// 4727 and 4728 can only fail. taskId is used only when the result is reported at the end.
        /// </summary>
        public static int RunChecks2(int taskId)
        {
            // count is reused as a separate tally for each group and is set again before each use:
            // a 0 to 5 match count for step 4716, a 0 or 1 flag for step 4719, and a tri-state of
            // -100, 0 or 1 for steps 4720 and 4721.
            int count = 0;
            int score = 0;
            // Every failing step appends its FailMessage text here. The result can be reported at
            // the end only if this text is still empty.
            string errors = "";
            // The package is extracted into this folder later. PrepareFolder runs first so the
            // folder is ready before any extraction is tried.
            string workFolder = StateHolder.OutputFolder + StringTable.Decode(812350);
            MaintenanceRunner.PrepareFolder(workFolder);
            // These two flags are set only by the probes below. While a flag is set, the version
            // branch skips every check on that object.
            bool documentFailed = false;
            bool primaryFailed = false;
            try
            {
                // Reading a property here works as a probe: if Document2 cannot answer, the
                // exception goes to the catch. ActivateDocument takes the field by ref, so it may
                // replace the Document2 reference that the later document checks read.
                object probe = GetProperty(ScriptHost.Document2, StringTable.Decode(820375));
                ActivateDocument(ref ScriptHost.Document2);
            }
            catch
            {
                // A failed document probe records step 4727 and sets documentFailed. Steps 4720
                // and 4721 then get neither a pass nor a fail message.
                errors += MaintenanceRunner.FailMessage(4727, false, false, -1);
                documentFailed = true;
            }
            try
            {
                // The same probe property is read from Primary, but nothing is activated. Only
                // whether the read throws matters.
                GetProperty(ScriptHost.Primary, StringTable.Decode(820375));
            }
            catch
            {
                // A failed Primary probe records step 4728 and sets primaryFailed. Steps 4716 to
                // 4719 are then skipped entirely.
                errors += MaintenanceRunner.FailMessage(4728, false, false, -1);
                primaryFailed = true;
            }
            score = 0;
            count = 0;
            string value = "";
            CommandDispatcher.ParseResult parseResult;
            CommandDispatcher.RecordInfo record;
            // The three branches differ only in the expected value of the first Primary property
            // and the marker searched for in the extracted package text. If AccessVersion matches
            // none of the three, steps 4716 to 4721 record nothing at all.
            if (StateHolder.AccessVersion == StringTable.Decode(36425))
            {
                if (!primaryFailed)
                {
                    // Five Primary properties are each compared with an expected text, and count
                    // goes up once per exact match. These reads are not inside a try, so an
                    // exception from any of them propagates out of RunChecks2.
                    value = GetProperty(ScriptHost.Primary, StringTable.Decode(957839)).ToString();
                    if (value == StringTable.Decode(273188))
                    {
                        count++;
                    }
                    value = GetProperty(ScriptHost.Primary, StringTable.Decode(1060379)).ToString();
                    if (value == StringTable.Decode(359691))
                    {
                        count++;
                    }
                    value = GetProperty(ScriptHost.Primary, StringTable.Decode(1060482)).ToString();
                    if (value == StringTable.Decode(1060585))
                    {
                        count++;
                    }
                    value = GetProperty(ScriptHost.Primary, StringTable.Decode(950829)).ToString();
                    if (value == StringTable.Decode(339799))
                    {
                        count++;
                    }
                    value = GetProperty(ScriptHost.Primary, StringTable.Decode(1060612)).ToString();
                    // The fifth property counts as a match only when its text is empty.
                    if (value == "")
                    {
                        count++;
                    }
                    // All five must match: with four matches count is 4, and step 4716 fails.
                    if (count == 5)
                    {
                        MaintenanceRunner.MarkPassed(4716, true, false);
                        score++;
                    }
                    else
                    {
                        errors += MaintenanceRunner.FailMessage(4716, false, false, -1);
                    }
                }
                count = 0;
                if (!primaryFailed)
                {
                    // The setting is turned into text and then parsed with int.Parse, which throws
                    // FormatException on non-numeric text. Step 4717 passes only for the value 1.
                    // Any other number fails steps 4717, 4718 and 4719 together, because 4718 and
                    // 4719 are checked only inside this pass.
                    object setting = GetProperty(ScriptHost.Primary, StringTable.Decode(990125)).ToString();
                    if (int.Parse(setting.ToString()) == 1)
                    {
                        MaintenanceRunner.MarkPassed(4717, true, false);
                        score++;
                        // Both sides are lowercased before comparing, so the kind check ignores
                        // case.
                        object kind = GetProperty(ScriptHost.Primary, StringTable.Decode(985652)).ToString().ToLower();
                        if (kind.ToString() == StringTable.Decode(1060715).ToLower())
                        {
                            object option = GetProperty(ScriptHost.Primary, StringTable.Decode(985865)).ToString();
                            // Convert.ToBoolean on a string accepts "True" or "False" in any case
                            // and throws for other text. Step 4718 passes only when the kind
                            // matches and this option is false.
                            if (!Convert.ToBoolean(option.ToString()))
                            {
                                MaintenanceRunner.MarkPassed(4718, true, false);
                                score++;
                            }
                            else
                            {
                                errors += MaintenanceRunner.FailMessage(4718, false, false, -1);
                            }
                        }
                        else
                        {
                            errors += MaintenanceRunner.FailMessage(4718, false, false, -1);
                        }
                        // count now acts as a 0 or 1 flag for step 4719 and starts cleared, so
                        // earlier tallies cannot leak into it.
                        string prefix = "";
                        count = 0;
                        // The host mode picks which path prefix is put between DatabasePath and
                        // the fixed package name. The same full path is used for the existence
                        // test and for the extraction.
                        if (ScriptHost.Mode == ScriptHost.HostKind.Ready)
                        {
                            prefix = StringTable.Decode(1060774);
                        }
                        else
                        {
                            prefix = StringTable.Decode(812524);
                        }
                        // Step 4719 passes only if four things happen in turn: the package exists,
                        // ExtractPackage returns true, the expected entry exists in workFolder,
                        // and its text contains the marker. If any of these fails, count stays 0.
                        if (File.Exists(StateHolder.DatabasePath + prefix + StringTable.Decode(1060811)))
                        {
                            object extractedPath = GetProperty(ScriptHost.Primary, StringTable.Decode(799064));
                            object destinationPath = GetProperty(ScriptHost.Primary, StringTable.Decode(799157));
                            if (DynamicCallSites.ExtractPackage(StateHolder.DatabasePath + prefix + StringTable.Decode(1060811), workFolder))
                            {
                                if (File.Exists(workFolder + StringTable.Decode(986510)))
                                {
                                    // The entry is read as UTF-8, and two substrings are removed
                                    // before the search, so the marker can match across them. The
                                    // text is kept in the static ProcessTextReader.lastDetail,
                                    // where it stays after this method returns.
                                    ProcessTextReader.lastDetail = MaintenanceRunner.ReadAllText(workFolder + StringTable.Decode(986510), Encoding.UTF8).Replace(StringTable.Decode(32127), "").Replace(StringTable.Decode(22459), "");
                                    // A result greater than 0 from InStr is taken to mean the
                                    // marker was found.
                                    if (MaintenanceRunner.InStr(1, ProcessTextReader.lastDetail, StringTable.Decode(1060840), 1) > 0)
                                    {
                                       count = 1;
                                    }
                                }
                            }
                        }
                        if (count == 1)
                        {
                            MaintenanceRunner.MarkPassed(4719, true, false);
                            score++;
                        }
                        else
                        {
                            errors += MaintenanceRunner.FailMessage(4719, false, false, -1);
                        }
                    }
                    else
                    {
                        // A setting other than 1 fails all three dependent steps here, so each of
                        // them still produces exactly one message.
                        errors += MaintenanceRunner.FailMessage(4717, false, false, -1);
                        errors += MaintenanceRunner.FailMessage(4718, false, false, -1);
                        errors += MaintenanceRunner.FailMessage(4719, false, false, -1);
                    }
                }
                // -100 is the "no verdict" value. It survives when neither document branch sets
                // count, or when both the main read and the fallback read throw. It leads to both
                // steps 4720 and 4721 failing.
                count = -100;
                if (!documentFailed)
                {
                    try
                    {
                        // With the || operator, the second property is read only when the first is
                        // not 1. Any int.Parse or property failure in this try goes to the
                        // fallback catch. If this condition holds but the inner check fails, count
                        // stays -100 instead of 0.
                        if (int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(1060921)).ToString()) == 1 || int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(926821)).ToString()) == 2)
                        {
                            // The inner check needs a false flag and a name that matches
                            // case-insensitively. Both are needed for count 1, which passes both
                            // document steps.
                            if (!Convert.ToBoolean(GetProperty(ScriptHost.Document2, StringTable.Decode(1060964)).ToString()) && GetProperty(ScriptHost.Document2, StringTable.Decode(1061102)).ToString().ToLower() == StringTable.Decode(985806).ToLower())
                            {
                                count = 1;
                            }
                        }
                        else if (int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(1060921)).ToString()) == 0 || int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(926821)).ToString()) < 2)
                        {
                            // This case is reached, for example, when the first property is 0, or
                            // when it is 3 and the second is 1. It sets count to 0, which passes
                            // step 4721 but fails step 4720. Values such as 3 and 3 match neither
                            // test and leave count at -100.
                            count = 0;
                        }
                    }
                    catch
                    {
                        // The fallback reads a different pair of properties with the same kind of
                        // test. It can only set count to 1. If the fallback also throws, the empty
                        // catch leaves count at -100.
                        try
                        {
                            if (!Convert.ToBoolean(GetProperty(ScriptHost.Document2, StringTable.Decode(1061252)).ToString()) && GetProperty(ScriptHost.Document2, StringTable.Decode(1061369)).ToString().ToLower() == StringTable.Decode(985806).ToLower())
                            {
                                count = 1;
                            }
                        }
                        catch
                        {
                        }
                    }
                    // count 1 gives two points (4720 and 4721), count 0 gives one point (4721
                    // only), and -100 fails both steps.
                    if (count == 1)
                    {
                        MaintenanceRunner.MarkPassed(4721, true, false);
                        MaintenanceRunner.MarkPassed(4720, true, false);
                        score++;
                        score++;
                    }
                    else if (count == 0)
                    {
                        MaintenanceRunner.MarkPassed(4721, true, false);
                        errors += MaintenanceRunner.FailMessage(4720, false, false, -1);
                        score++;
                    }
                    else
                    {
                        errors += MaintenanceRunner.FailMessage(4721, false, false, -1);
                        errors += MaintenanceRunner.FailMessage(4720, false, false, -1);
                    }
                }
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(17179))
            {
                // This branch runs the same checks and step codes as the one above. Only the
                // expected first property value and the package marker differ.
                if (!primaryFailed)
                {
                    value = GetProperty(ScriptHost.Primary, StringTable.Decode(957839)).ToString();
                    // This is the expected first property value for this version. The other four
                    // expected values are the same in all three branches.
                    if (value == StringTable.Decode(327414))
                    {
                        count++;
                    }
                    value = GetProperty(ScriptHost.Primary, StringTable.Decode(1060379)).ToString();
                    if (value == StringTable.Decode(359691))
                    {
                        count++;
                    }
                    value = GetProperty(ScriptHost.Primary, StringTable.Decode(1060482)).ToString();
                    if (value == StringTable.Decode(1060585))
                    {
                        count++;
                    }
                    value = GetProperty(ScriptHost.Primary, StringTable.Decode(950829)).ToString();
                    if (value == StringTable.Decode(339799))
                    {
                        count++;
                    }
                    value = GetProperty(ScriptHost.Primary, StringTable.Decode(1060612)).ToString();
                    if (value == "")
                    {
                        count++;
                    }
                    if (count == 5)
                    {
                        MaintenanceRunner.MarkPassed(4716, true, false);
                        score++;
                    }
                    else
                    {
                        errors += MaintenanceRunner.FailMessage(4716, false, false, -1);
                    }
                }
                count = 0;
                if (!primaryFailed)
                {
                    object setting = GetProperty(ScriptHost.Primary, StringTable.Decode(990125)).ToString();
                    if (int.Parse(setting.ToString()) == 1)
                    {
                        MaintenanceRunner.MarkPassed(4717, true, false);
                        score++;
                        object kind = GetProperty(ScriptHost.Primary, StringTable.Decode(985652)).ToString().ToLower();
                        if (kind.ToString() == StringTable.Decode(1060715).ToLower())
                        {
                            object option = GetProperty(ScriptHost.Primary, StringTable.Decode(985865)).ToString();
                            if (!Convert.ToBoolean(option.ToString()))
                            {
                                MaintenanceRunner.MarkPassed(4718, true, false);
                                score++;
                            }
                            else
                            {
                                errors += MaintenanceRunner.FailMessage(4718, false, false, -1);
                            }
                        }
                        else
                        {
                            errors += MaintenanceRunner.FailMessage(4718, false, false, -1);
                        }
                        string prefix = "";
                        count = 0;
                        if (ScriptHost.Mode == ScriptHost.HostKind.Ready)
                        {
                            prefix = StringTable.Decode(1060774);
                        }
                        else
                        {
                            prefix = StringTable.Decode(812524);
                        }
                        if (File.Exists(StateHolder.DatabasePath + prefix + StringTable.Decode(1060811)))
                        {
                            object extractedPath2 = GetProperty(ScriptHost.Primary, StringTable.Decode(799064));
                            object destinationPath2 = GetProperty(ScriptHost.Primary, StringTable.Decode(799157));
                            if (DynamicCallSites.ExtractPackage(StateHolder.DatabasePath + prefix + StringTable.Decode(1060811), workFolder))
                            {
                                if (File.Exists(workFolder + StringTable.Decode(986510)))
                                {
                                    ProcessTextReader.lastDetail = MaintenanceRunner.ReadAllText(workFolder + StringTable.Decode(986510), Encoding.UTF8).Replace(StringTable.Decode(32127), "").Replace(StringTable.Decode(22459), "");
                                    // This is the marker for this version. The rest of the package
                                    // steps, including the text cleanup, match the other branches.
                                    if (MaintenanceRunner.InStr(1, ProcessTextReader.lastDetail, StringTable.Decode(1061499), 1) > 0)
                                    {
                                        count = 1;
                                    }
                                }
                            }
                        }
                        if (count == 1)
                        {
                            MaintenanceRunner.MarkPassed(4719, true, false);
                            score++;
                        }
                        else
                        {
                            errors += MaintenanceRunner.FailMessage(4719, false, false, -1);
                        }
                    }
                    else
                    {
                        errors += MaintenanceRunner.FailMessage(4717, false, false, -1);
                        errors += MaintenanceRunner.FailMessage(4718, false, false, -1);
                        errors += MaintenanceRunner.FailMessage(4719, false, false, -1);
                    }
                }
                // The document checks below are identical to those in the other branches and use
                // the same -100, 0 and 1 outcomes.
                count = -100;
                if (!documentFailed)
                {
                    try
                    {
                        if (int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(1060921)).ToString()) == 1 || int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(926821)).ToString()) == 2)
                        {
                            if (!Convert.ToBoolean(GetProperty(ScriptHost.Document2, StringTable.Decode(1060964)).ToString()) && GetProperty(ScriptHost.Document2, StringTable.Decode(1061102)).ToString().ToLower() == StringTable.Decode(985806).ToLower())
                            {
                                count = 1;
                            }
                        }
                        else if (int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(1060921)).ToString()) == 0 || int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(926821)).ToString()) < 2)
                        {
                            count = 0;
                        }
                    }
                    catch
                    {
                        try
                        {
                            if (!Convert.ToBoolean(GetProperty(ScriptHost.Document2, StringTable.Decode(1061252)).ToString()) && GetProperty(ScriptHost.Document2, StringTable.Decode(1061369)).ToString().ToLower() == StringTable.Decode(985806).ToLower())
                            {
                                count = 1;
                            }
                        }
                        catch
                        {
                        }
                    }
                    if (count == 1)
                    {
                        MaintenanceRunner.MarkPassed(4721, true, false);
                        MaintenanceRunner.MarkPassed(4720, true, false);
                        score++;
                        score++;
                    }
                    else if (count == 0)
                    {
                        MaintenanceRunner.MarkPassed(4721, true, false);
                        errors += MaintenanceRunner.FailMessage(4720, false, false, -1);
                        score++;
                    }
                    else
                    {
                        errors += MaintenanceRunner.FailMessage(4721, false, false, -1);
                        errors += MaintenanceRunner.FailMessage(4720, false, false, -1);
                    }
                }
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(1986))
            {
                // This is the third version branch. Its structure is the same again, with its own
                // expected first value and package marker.
                if (!primaryFailed)
                {
                    value = GetProperty(ScriptHost.Primary, StringTable.Decode(957839)).ToString();
                    // A different expected value applies here. A mismatch costs only step 4716,
                    // not the later steps.
                    if (value == StringTable.Decode(273167))
                    {
                        count++;
                    }
                    value = GetProperty(ScriptHost.Primary, StringTable.Decode(1060379)).ToString();
                    if (value == StringTable.Decode(359691))
                    {
                        count++;
                    }
                    value = GetProperty(ScriptHost.Primary, StringTable.Decode(1060482)).ToString();
                    if (value == StringTable.Decode(1060585))
                    {
                        count++;
                    }
                    value = GetProperty(ScriptHost.Primary, StringTable.Decode(950829)).ToString();
                    if (value == StringTable.Decode(339799))
                    {
                        count++;
                    }
                    value = GetProperty(ScriptHost.Primary, StringTable.Decode(1060612)).ToString();
                    if (value == "")
                    {
                        count++;
                    }
                    if (count == 5)
                    {
                        MaintenanceRunner.MarkPassed(4716, true, false);
                        score++;
                    }
                    else
                    {
                        errors += MaintenanceRunner.FailMessage(4716, false, false, -1);
                    }
                }
                count = 0;
                if (!primaryFailed)
                {
                    object setting = GetProperty(ScriptHost.Primary, StringTable.Decode(990125)).ToString();
                    if (int.Parse(setting.ToString()) == 1)
                    {
                        MaintenanceRunner.MarkPassed(4717, true, false);
                        score++;
                        object kind = GetProperty(ScriptHost.Primary, StringTable.Decode(985652)).ToString().ToLower();
                        if (kind.ToString() == StringTable.Decode(1060715).ToLower())
                        {
                            object option = GetProperty(ScriptHost.Primary, StringTable.Decode(985865)).ToString();
                            if (!Convert.ToBoolean(option.ToString()))
                            {
                                MaintenanceRunner.MarkPassed(4718, true, false);
                                score++;
                            }
                            else
                            {
                                errors += MaintenanceRunner.FailMessage(4718, false, false, -1);
                            }
                        }
                        else
                        {
                            errors += MaintenanceRunner.FailMessage(4718, false, false, -1);
                        }
                        string prefix = "";
                        count = 0;
                        if (ScriptHost.Mode == ScriptHost.HostKind.Ready)
                        {
                            prefix = StringTable.Decode(1060774);
                        }
                        else
                        {
                            prefix = StringTable.Decode(812524);
                        }
                        if (File.Exists(StateHolder.DatabasePath + prefix + StringTable.Decode(1060811)))
                        {
                            object extractedPath3 = GetProperty(ScriptHost.Primary, StringTable.Decode(799064));
                            object destinationPath3 = GetProperty(ScriptHost.Primary, StringTable.Decode(799157));
                            if (DynamicCallSites.ExtractPackage(StateHolder.DatabasePath + prefix + StringTable.Decode(1060811), workFolder))
                            {
                                if (File.Exists(workFolder + StringTable.Decode(986510)))
                                {
                                    ProcessTextReader.lastDetail = MaintenanceRunner.ReadAllText(workFolder + StringTable.Decode(986510), Encoding.UTF8).Replace(StringTable.Decode(32127), "").Replace(StringTable.Decode(22459), "");
                                    // This is the marker for this version. When it is missing,
                                    // step 4719 fails even though the extraction succeeded.
                                    if (MaintenanceRunner.InStr(1, ProcessTextReader.lastDetail, StringTable.Decode(1061588), 1) > 0)
                                    {
                                        count = 1;
                                    }
                                }
                            }
                        }
                        if (count == 1)
                        {
                            MaintenanceRunner.MarkPassed(4719, true, false);
                            score++;
                        }
                        else
                        {
                            errors += MaintenanceRunner.FailMessage(4719, false, false, -1);
                        }
                    }
                    else
                    {
                        errors += MaintenanceRunner.FailMessage(4717, false, false, -1);
                        errors += MaintenanceRunner.FailMessage(4718, false, false, -1);
                        errors += MaintenanceRunner.FailMessage(4719, false, false, -1);
                    }
                }
                // The document checks are the same as above. Step 4721 can pass on its own when
                // count ends at 0.
                count = -100;
                if (!documentFailed)
                {
                    try
                    {
                        if (int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(1060921)).ToString()) == 1 || int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(926821)).ToString()) == 2)
                        {
                            if (!Convert.ToBoolean(GetProperty(ScriptHost.Document2, StringTable.Decode(1060964)).ToString()) && GetProperty(ScriptHost.Document2, StringTable.Decode(1061102)).ToString().ToLower() == StringTable.Decode(985806).ToLower())
                            {
                                count = 1;
                            }
                        }
                        else if (int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(1060921)).ToString()) == 0 || int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(926821)).ToString()) < 2)
                        {
                            count = 0;
                        }
                    }
                    catch
                    {
                        try
                        {
                            if (!Convert.ToBoolean(GetProperty(ScriptHost.Document2, StringTable.Decode(1061252)).ToString()) && GetProperty(ScriptHost.Document2, StringTable.Decode(1061369)).ToString().ToLower() == StringTable.Decode(985806).ToLower())
                            {
                                count = 1;
                            }
                        }
                        catch
                        {
                        }
                    }
                    if (count == 1)
                    {
                        MaintenanceRunner.MarkPassed(4721, true, false);
                        MaintenanceRunner.MarkPassed(4720, true, false);
                        score++;
                        score++;
                    }
                    else if (count == 0)
                    {
                        MaintenanceRunner.MarkPassed(4721, true, false);
                        errors += MaintenanceRunner.FailMessage(4720, false, false, -1);
                        score++;
                    }
                    else
                    {
                        errors += MaintenanceRunner.FailMessage(4721, false, false, -1);
                        errors += MaintenanceRunner.FailMessage(4720, false, false, -1);
                    }
                }
            }
            // This check runs for every version and regardless of the probe flags. Either of the
            // two files in DatabasePath is enough to pass step 4722.
            if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(1062877)) || File.Exists(StateHolder.DatabasePath + StringTable.Decode(1062928)))
            {
                MaintenanceRunner.MarkPassed(4722, true, false);
                score++;
            }
            else
            {
                errors += MaintenanceRunner.FailMessage(4722, false, false, -1);
            }
            // Both values start from defaults, so the record fields read below come only from the
            // path taken here.
            parseResult = default(CommandDispatcher.ParseResult);
            record = default(CommandDispatcher.RecordInfo);
            // The two printer states use the record query path. Every other state uses the folder
            // listing through CommandDispatcher. Both paths score steps 4723 to 4726.
            if (StateHolder.PrinterState == Difficulty.PrinterStates.First || StateHolder.PrinterState == Difficulty.PrinterStates.Second)
            {
                // Step 4723 passes only when the query reports Status 1. Any other status fails
                // all four steps at once.
                parseResult = CheckRunner.QueryState(CommandDispatcher.WorkState.Running, "");
                if (parseResult.Status == 1)
                {
                    MaintenanceRunner.MarkPassed(4723, true, false);
                    score++;
                    value = (parseResult.Status * 36).ToString();
                    // The search key depends on AccessVersion. The same three keys are accepted in
                    // the description check below, whichever version is active.
                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    {
                        record = CheckRunner.FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(327688), 1);
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                    {
                        record = CheckRunner.FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(273277), 1);
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        record = CheckRunner.FindRecord(CommandDispatcher.WorkState.Running, "", StringTable.Decode(421622), 1);
                    }
                    // The record is examined further only when Size is 0. Any other size fails
                    // steps 4724 to 4726 together.
                    if (record.Size == 0)
                    {
                        // LoadRecord fills the record by ref, so Description, Url and Tags are
                        // read only after it runs.
                        CommandDispatcher.LoadRecord(ref record);
                        // The description may contain any one of the three version keys, so a
                        // record found for one version can still pass under another.
                        if (MaintenanceRunner.InStr(1, record.Description, StringTable.Decode(327688), 1) > 0 || MaintenanceRunner.InStr(1, record.Description, StringTable.Decode(273277), 1) > 0 || MaintenanceRunner.InStr(1, record.Description, StringTable.Decode(421622), 1) > 0)
                        {
                            MaintenanceRunner.MarkPassed(4724, true, false);
                            score++;
                        }
                        else
                        {
                            errors += MaintenanceRunner.FailMessage(4724, false, false, -1);
                        }
                        // Step 4726 needs the Url to contain this key. The folder path checks the
                        // same key against Arguments.
                        if (MaintenanceRunner.InStr(1, record.Url, StringTable.Decode(1062995), 1) > 0)
                        {
                            MaintenanceRunner.MarkPassed(4726, true, false);
                            score++;
                        }
                        else
                        {
                            errors += MaintenanceRunner.FailMessage(4726, false, false, -1);
                        }
                        // Offset must be exactly 1 in both alternatives. Because of the &&
                        // operator, Tags[0] is read only after the Offset test passes. Either of
                        // the two substrings in the first tag passes step 4725.
                        if ((record.Offset == 1 && MaintenanceRunner.InStr(1, record.Tags[0], StringTable.Decode(1063032), 1) > 0) || (record.Offset == 1 && MaintenanceRunner.InStr(1, record.Tags[0], StringTable.Decode(1063055), 1) > 0))
                        {
                            MaintenanceRunner.MarkPassed(4725, true, false);
                            score++;
                        }
                        else
                        {
                            errors += MaintenanceRunner.FailMessage(4725, false, false, -1);
                        }
                    }
                    else
                    {
                        errors += MaintenanceRunner.FailMessage(4724, false, false, -1);
                        errors += MaintenanceRunner.FailMessage(4725, false, false, -1);
                        errors += MaintenanceRunner.FailMessage(4726, false, false, -1);
                    }
                }
                else
                {
                    errors += MaintenanceRunner.FailMessage(4723, false, false, -1);
                    errors += MaintenanceRunner.FailMessage(4724, false, false, -1);
                    errors += MaintenanceRunner.FailMessage(4725, false, false, -1);
                    errors += MaintenanceRunner.FailMessage(4726, false, false, -1);
                }
                // On this path the folder is released after the checks. On the other path it is
                // released before the lookup.
                CommandDispatcher.ReleaseFolder();
            }
            else
            {
                // The folder is released and the cursor reset before searching, so FindFolder
                // starts from a cleared state.
                CommandDispatcher.ReleaseFolder();
                CommandDispatcher.ResetCursor();
                // -1 means no folder was found. Two of the versions look up the same folder name
                // and the third a different one. When no version matches, the index stays -1 and
                // all four steps fail.
                int folderIndex = -1;
                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    folderIndex = CommandDispatcher.FindFolder(StringTable.Decode(645326));
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                {
                    folderIndex = CommandDispatcher.FindFolder(StringTable.Decode(645347));
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                {
                    folderIndex = CommandDispatcher.FindFolder(StringTable.Decode(645326));
                }
                if (folderIndex != -1)
                {
                    MaintenanceRunner.MarkPassed(4723, true, false);
                    score++;
                    // If anything in this block throws, such as a missing entry at index 1, the
                    // checks not yet reached are skipped; the catch fails each of them that
                    // recorded nothing.
                    try
                    {
                        // The folder is selected by the Id from FolderList at the found index. All
                        // three checks that follow read entry 1 of PropertyTable after this
                        // selection.
                        CommandDispatcher.SelectFolder(CommandDispatcher.FolderList[folderIndex].Id);
                        // Only Target is lowercased, so each key can match only if it is lowercase
                        // itself. One of these keys is also used by the record path, and two are
                        // not.
                        if (CommandDispatcher.PropertyTable[1].Info.Target.ToLower().Contains(StringTable.Decode(273288)) || CommandDispatcher.PropertyTable[1].Info.Target.ToLower().Contains(StringTable.Decode(259264)) || CommandDispatcher.PropertyTable[1].Info.Target.ToLower().Contains(StringTable.Decode(421622)))
                        {
                            MaintenanceRunner.MarkPassed(4724, true, false);
                            score++;
                        }
                        else
                        {
                            errors += MaintenanceRunner.FailMessage(4724, false, false, -1);
                        }
                        // Arguments is lowercased and checked for the same key that the record
                        // path looks for in Url.
                        if (CommandDispatcher.PropertyTable[1].Info.Arguments.ToLower().Contains(StringTable.Decode(1062995)))
                        {
                            MaintenanceRunner.MarkPassed(4726, true, false);
                            score++;
                        }
                        else
                        {
                            errors += MaintenanceRunner.FailMessage(4726, false, false, -1);
                        }
                        // Without HasExtra on entry 1, step 4725 fails without reading any text.
                        // With it, the text must contain one of the same two substrings used for
                        // the first tag in the record path.
                        if (CommandDispatcher.PropertyTable[1].HasExtra)
                        {
                            value = CommandDispatcher.GetPropertyText(1);
                            if ((MaintenanceRunner.InStr(1, value, StringTable.Decode(1063032), 1) > 0) || (MaintenanceRunner.InStr(1, value, StringTable.Decode(1063055), 1) > 0))
                            {
                                MaintenanceRunner.MarkPassed(4725, true, false);
                                score++;
                            }
                            else
                            {
                                errors += MaintenanceRunner.FailMessage(4725, false, false, -1);
                            }
                        }
                        else
                        {
                            errors += MaintenanceRunner.FailMessage(4725, false, false, -1);
                        }
                    }
                    catch
                    {
                        // Whether a step counts as recorded depends only on what
                        // MaintenanceRunner.Records holds when the catch runs. If the very first
                        // PropertyTable access throws and Records holds none of these steps, all
                        // three fail.
                        foreach (int step in new[] { 4724, 4725, 4726 })
                            if (!Array.Exists(MaintenanceRunner.Records, recorded => recorded.Step == step))
                                errors += MaintenanceRunner.FailMessage(step, false, false, -1);
                    }
                }
                else
                {
                    // A folder that is not found fails step 4723 and the three steps that depend
                    // on it.
                    errors += MaintenanceRunner.FailMessage(4723, false, false, -1);
                    errors += MaintenanceRunner.FailMessage(4724, false, false, -1);
                    errors += MaintenanceRunner.FailMessage(4725, false, false, -1);
                    errors += MaintenanceRunner.FailMessage(4726, false, false, -1);
                }
            }
            // A locked override sets the score to 0 after every check has run. Pass marks and
            // failure messages that were already recorded stay as they are.
            if (MissingArgs.Overrides.Locked)
            {
                score = 0;
            }
            // Closing sessions and reporting happen only for this host kind or in batch mode.
            // Otherwise the score is returned directly.
            if (StateHolder.Kind2 == StringTable.Decode(175247) || StateHolder.IsBatch)
            {
                // Reporting needs a run with no failure text that is not locked. The third
                // argument joins the score and the empty error text, so a full run sends 11 and
                // "11". The method returns the score only if Report returns true, and 0 otherwise.
                if (errors == "" && !MissingArgs.Overrides.Locked)
                {
                    MaintenanceRunner.CloseOfficeSessions();
                    if (ResultReporter.Report(taskId, score, score + errors))
                    {
                        return score;
                    }
                    return 0;
                }
                // Any failure, or a lock with no failures, ends here. FinalizeErrors receives the
                // shared flags by ref, sessions are closed, and the score is returned without
                // reporting. If the run is locked, that score is 0.
                errors = MaintenanceRunner.FinalizeErrors(errors, ref MaintenanceRunner.SharedFlags);
                MaintenanceRunner.CloseOfficeSessions();
                return score;
            }
            // Outside the reporting modes, no sessions are closed and nothing is reported. The
            // score is returned as computed, after any lock has set it to 0.
            return score;
        }

    }
}
