namespace Validation {
    internal partial class CommandDispatcher {
        /// <summary>
        /// Runs one numbered exam task. The phase decides the work: Prepare sets the exercise up
        /// and Evaluate grades it. Any other phase skips most case bodies, though some file, folder
        /// and setting steps run before the phase check. The return value is always 0, so callers
        /// cannot use it to tell success from failure.
        /// </summary>
        public static int Dispatch(int command) {
            // In the Evaluate phase the learner's chosen suite and its three settings are copied
            // in and applied first, so every grading step below sees the same configuration that
            // was used to prepare the task.
            if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
            {
                StateHolder.ActiveSuite = StateHolder.Suite;
                PrimarySetting = StateHolder.PrimarySetting;
                SecondarySetting = StateHolder.SecondarySetting;
                TertiarySetting = StateHolder.TertiarySetting;
                ApplySettings();
            }
            else
            {
                // Outside Evaluate the default suite is used, so suite-specific branches below
                // only matter when grading.
                StateHolder.ActiveSuite = StateHolder.DefaultSuite;
            }
            // These two counters are cleared on every call. A grading step must set ProcessId
            // itself before anything reads it, as the window-title wait in task 7590 does.
            StepCount = 0;
            ProcessId = 0;
            // Before grading, the listed processes are closed so that files they hold are released
            // and reflect the learner's saved work.
            if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
            {
                MaintenanceRunner.CloseProcess(new string[]
                {
                    StringTable.Decode(789008),
                    StringTable.Decode(789031)
                });
                // For the fallback suite this value is set to 0 on every grading pass. Task 7502
                // writes the same value again.
                if (StateHolder.Suite == Difficulty.PrinterStates.Fallback)
                {
                    RegistryHelper.WriteValue(StringTable.Decode(763428), StringTable.Decode(789052), 0, false);
                }
            }
            // Scratch integer reused by several cases for registry reads and time parts. It
            // carries no value from one case to another.
            int d;
            switch (command)
            {
                // Task 7501 differs from the common pattern only for the Secondary suite, which
                // also records and overwrites a registry value.
                case 7501:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(0, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary)
                            {
                                RunPatchStep(0);
                            }
                            else if (StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                // Content is cleared before the step so a value left by an earlier
                                // task cannot leak into it.
                                ProcessTextReader.Content = "";
                                RunPatchStep(0);
                                // The old value is read and kept in Content as text before it is
                                // overwritten with 1. Swapping these two lines would lose the
                                // original value.
                                d = RegistryHelper.ReadValue(StringTable.Decode(760418), StringTable.Decode(760527), false);
                                ProcessTextReader.Content = d.ToString();
                                RegistryHelper.WriteValue(StringTable.Decode(760418), StringTable.Decode(760527), 1, false);
                            }
                            else
                            {
                                RunFallbackStep(0);
                            }
                            FinishStep();
                        }
                    }
                    break;
                // Evaluate runs the fallback step and the registry write for every suite.
                case 7502:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(0, true, true);
                    }
                    else if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                    {
                        RunFallbackStep(0);
                        RegistryHelper.WriteValue(StringTable.Decode(763428), StringTable.Decode(789052), 0, false);
                        FinishStep();
                    }
                    break;
                // Most cases below follow one shape. Prepare opens the task, Evaluate runs the
                // patch step for Primary or Secondary and the fallback step otherwise, and then
                // FinishStep closes the grading pass.
                case 7503:
                case 7504:
                case 7505:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(0, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary || StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(0);
                            }
                            else
                            {
                                RunFallbackStep(0);
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7506:
                    // The folder and file are written before the phase check, so they exist in
                    // both Prepare and Evaluate.
                    MaintenanceRunner.PrepareFolder(StateHolder.DatabasePath + StringTable.Decode(450329));
                    System.IO.File.WriteAllText(StateHolder.DatabasePath + StringTable.Decode(685347), StringTable.Decode(789079));
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(0, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary || StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(0);
                            }
                            else
                            {
                                RunFallbackStep(0);
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7507:
                case 7508:
                case 7509:
                    // The folder is removed and then created again, so each run of these tasks
                    // starts from an empty folder rather than from what a previous attempt left.
                    MaintenanceRunner.DeleteFile(StateHolder.DatabasePath + StringTable.Decode(450329), false);
                    MaintenanceRunner.PrepareFolder(StateHolder.DatabasePath + StringTable.Decode(450329));
                    // The file is rewritten on every call, overwriting any change the learner made
                    // to it earlier.
                    System.IO.File.WriteAllText(StateHolder.DatabasePath + StringTable.Decode(685347), StringTable.Decode(789079));
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(0, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            // Any output from an earlier run is deleted first. A file found later
                            // can then only have come from the command below.
                            if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(760288)))
                            {
                                System.IO.File.Delete(StateHolder.DatabasePath + StringTable.Decode(760288));
                            }
                            if (StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                // The paths are wrapped in double quotes so that a database path
                                // containing spaces stays a single argument.
                                ProcessTextReader.Content = string.Concat(new string[]
                                {
                                    StringTable.Decode(789136),
                                    '"'.ToString(),
                                    StateHolder.DatabasePath,
                                    StringTable.Decode(760288),
                                    '"'.ToString(),
                                    StringTable.Decode(20656),
                                    '"'.ToString(),
                                    StringTable.Decode(761855),
                                    '"'.ToString()
                                });
                                // For Secondary the last argument is true, while the Primary
                                // branch passes false to the same call.
                                MaintenanceRunner.RunCommand(StringTable.Decode(761964), ProcessTextReader.Content, true);
                                // The patch step runs after the command, so it sees the file the
                                // command produced.
                                RunPatchStep(0);
                                // The resource is extracted before the command that uses it.
                                // Reordering these lines would run the command against a missing
                                // file.
                                DynamicBinder.PrepareFile(StringTable.Decode(789145), StateHolder.LocalRootPath + StringTable.Decode(789198), false, false, false, false);
                                MaintenanceRunner.RunCommand(StringTable.Decode(761964), StringTable.Decode(761979) + StateHolder.LocalRootPath + StringTable.Decode(789227), true);
                                // Refresh follows the external command, and the registry entry is
                                // written only after it.
                                MemoryCleaner.Refresh();
                                RegistryHelper.WriteValue(StringTable.Decode(761577), StringTable.Decode(315952), StateHolder.DatabasePath + StringTable.Decode(685347), false);
                            }
                            else
                            {
                                // The Primary branch mirrors the Secondary one but uses its own
                                // registry key, resource and target names.
                                if (StateHolder.Suite == Difficulty.PrinterStates.Primary)
                                {
                                    ProcessTextReader.Content = string.Concat(new string[]
                                    {
                                        StringTable.Decode(789136),
                                        '"'.ToString(),
                                        StateHolder.DatabasePath,
                                        StringTable.Decode(760288),
                                        '"'.ToString(),
                                        StringTable.Decode(20656),
                                        '"'.ToString(),
                                        StringTable.Decode(760319),
                                        '"'.ToString()
                                    });
                                    MaintenanceRunner.RunCommand(StringTable.Decode(761964), ProcessTextReader.Content, false);
                                    RunPatchStep(0);
                                    DynamicBinder.PrepareFile(StringTable.Decode(789258), StateHolder.LocalRootPath + StringTable.Decode(789301), false, false, false, false);
                                    MaintenanceRunner.RunCommand(StringTable.Decode(761964), StringTable.Decode(761979) + StateHolder.LocalRootPath + StringTable.Decode(789332), false);
                                    MemoryCleaner.Refresh();
                                    RegistryHelper.WriteValue(StringTable.Decode(762023), StringTable.Decode(315952), StateHolder.DatabasePath + StringTable.Decode(685347), false);
                                }
                                else
                                {
                                    // Suites other than Primary and Secondary skip the quoted-path
                                    // command and go straight to the fallback step and their own
                                    // resource.
                                    RunFallbackStep(0);
                                    DynamicBinder.PrepareFile(StringTable.Decode(789365), StateHolder.LocalRootPath + StringTable.Decode(789398), false, false, false, false);
                                    MaintenanceRunner.RunCommand(StringTable.Decode(761964), StringTable.Decode(761979) + StateHolder.LocalRootPath + StringTable.Decode(789419), false);
                                    MemoryCleaner.Refresh();
                                    RegistryHelper.WriteValue(StringTable.Decode(762266), StringTable.Decode(315952), StateHolder.DatabasePath + StringTable.Decode(685347), false);
                                }
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7510:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(0, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary || StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(0);
                            }
                            else
                            {
                                RunFallbackStep(0);
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7511:
                    MaintenanceRunner.Initialize();
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(0, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary || StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(0);
                            }
                            else
                            {
                                RunFallbackStep(0);
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7512:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(0, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary || StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(0);
                            }
                            else
                            {
                                RunFallbackStep(0);
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7513:
                case 7514:
                case 7515:
                case 7516:
                case 7517:
                case 7518:
                case 7519:
                case 7520:
                case 7521:
                case 7522:
                case 7523:
                case 7524:
                case 7525:
                case 7526:
                case 7527:
                case 7618:
                case 7624:
                case 7630:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(0, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary || StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(0);
                            }
                            else
                            {
                                RunFallbackStep(0);
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7528:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(0, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary || StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(1);
                            }
                            else
                            {
                                RunFallbackStep(1);
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7529:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(0, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary || StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(0);
                            }
                            else
                            {
                                RunFallbackStep(0);
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7530:
                case 7531:
                case 7532:
                    // The folder is prepared in every phase for these three tasks, before the
                    // phase check.
                    MaintenanceRunner.PrepareFolder(StateHolder.DatabasePath + StringTable.Decode(450329));
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(0, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary || StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(0);
                            }
                            else
                            {
                                RunFallbackStep(0);
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7533:
                case 7534:
                case 7535:
                case 7536:
                case 7537:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(0, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary || StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(0);
                            }
                            else
                            {
                                RunFallbackStep(0);
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7538:
                    MaintenanceRunner.PrepareFolder(StateHolder.DatabasePath + StringTable.Decode(450329));
                    // The resource is extracted in both phases, so Prepare opens the task with the
                    // file already present.
                    DynamicBinder.PrepareFile(StringTable.Decode(789442), StateHolder.DatabasePath + StringTable.Decode(685783), false, false, false, false);
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(0, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary || StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(0);
                            }
                            else
                            {
                                RunFallbackStep(0);
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7539:
                case 7540:
                case 7541:
                case 7542:
                case 7543:
                case 7544:
                case 7545:
                case 7546:
                case 7547:
                case 7548:
                case 7549:
                case 7550:
                case 7551:
                case 7552:
                case 7553:
                case 7554:
                case 7556:
                case 7557:
                case 7558:
                case 7559:
                case 7560:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        // Task 7551 shares this case but opens task view 7 instead of 0 when
                        // preparing. Its grading is the same as the others.
                        if (command == 7551)
                        {
                            SearchLog.OpenTask(7, true, true);
                        }
                        else
                        {
                            SearchLog.OpenTask(0, true, true);
                        }
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary || StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(0);
                            }
                            else
                            {
                                RunFallbackStep(0);
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7555:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(0, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary || StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                // Task 7555 is asymmetric. Primary and Secondary grade with step
                                // 1, while the fallback suite grades with step 5.
                                RunPatchStep(1);
                            }
                            else
                            {
                                RunFallbackStep(5);
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7561:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(2, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary || StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(2);
                            }
                            else
                            {
                                RunFallbackStep(2);
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7562:
                    MaintenanceRunner.PrepareFolder(StateHolder.DatabasePath + StringTable.Decode(450329));
                    // The file content depends on the version string. Any version that does not
                    // match takes the second text.
                    if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        System.IO.File.WriteAllText(StateHolder.DatabasePath + StringTable.Decode(685845), StringTable.Decode(789479));
                    }
                    else
                    {
                        System.IO.File.WriteAllText(StateHolder.DatabasePath + StringTable.Decode(685845), StringTable.Decode(789621));
                    }
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(0, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary || StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(0);
                            }
                            else
                            {
                                RunFallbackStep(0);
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7563:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(0, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary || StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(0);
                            }
                            else
                            {
                                RunFallbackStep(0);
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7564:
                case 7565:
                case 7566:
                case 7567:
                case 7568:
                case 7569:
                case 7570:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(0, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Secondary || StateHolder.Suite == Difficulty.PrinterStates.Primary)
                            {
                                RunPatchStep(0);
                            }
                            else
                            {
                                RunFallbackStep(0);
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7571:
                case 7572:
                case 7573:
                case 7574:
                case 7575:
                case 7576:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(0, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary || StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(0);
                            }
                            else
                            {
                                RunFallbackStep(0);
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7577:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(0, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary || StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(3);
                            }
                            else
                            {
                                RunFallbackStep(3);
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7578:
                case 7579:
                case 7580:
                case 7581:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(0, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary || StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(0);
                            }
                            else
                            {
                                RunFallbackStep(0);
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7582:
                case 7583:
                case 7584:
                case 7585:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(0, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary || StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(0);
                            }
                            else
                            {
                                RunFallbackStep(0);
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7586:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(0, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary || StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(0);
                            }
                            else
                            {
                                RunFallbackStep(0);
                            }
                            FinishStep();
                        }
                    }
                    // The message window is created after the phase branch, so it is built and
                    // configured in every phase, including ones that did nothing above.
                    ProgressCalculator.MessageWindow = new MainWindow();
                    ProgressCalculator.MessageWindow.Topmost = true;
                    ProgressCalculator.MessageWindow.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                    // The first and third arguments to Configure swap places only for this version
                    // outside Prepare. Every other combination uses the second order.
                    if (StateHolder.AccessVersion == StringTable.Decode(17179) && StateHolder.Phase != Difficulty.ExcelKind.Prepare)
                    {
                        ProgressCalculator.MessageWindow.Configure(StringTable.Decode(37978), StringTable.Decode(16461), StringTable.Decode(70787), StringTable.Decode(192754));
                    }
                    else
                    {
                        ProgressCalculator.MessageWindow.Configure(StringTable.Decode(70787), StringTable.Decode(16461), StringTable.Decode(37978), StringTable.Decode(192754));
                    }
                    break;
                case 7587:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(3, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary || StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(0);
                            }
                            else
                            {
                                RunFallbackStep(0);
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7588:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(0, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary || StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(0);
                            }
                            else
                            {
                                RunFallbackStep(0);
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7589:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(4, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary || StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(4);
                            }
                            else
                            {
                                RunFallbackStep(4);
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7590:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(0, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary || StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(0);
                            }
                            else
                            {
                                RunFallbackStep(0);
                            }
                            FinishStep();
                            // After grading finishes, the old path is removed and a fresh copy is
                            // extracted. The file then processed below is always the packaged one,
                            // not a leftover.
                            MaintenanceRunner.DeleteFile(StateHolder.DatabasePath + StringTable.Decode(789775), false);
                            DynamicBinder.PrepareFile(StringTable.Decode(789788), StateHolder.DatabasePath + StringTable.Decode(789817), false, false, false, false);
                            if (StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                // The process is looked up by the ProcessId set during the step
                                // above. This only works if that step started or found the
                                // process.
                                System.Diagnostics.Process p = System.Diagnostics.Process.GetProcessById(ProcessId);
                                System.Diagnostics.Stopwatch s = System.Diagnostics.Stopwatch.StartNew();
                                long elapsed;
                                // This polls the main window title until it contains one of three
                                // texts, compared without regard to case. It gives up after 20000
                                // ms even if no title matched.
                                do
                                {
                                    // Refresh is needed because Process caches MainWindowTitle.
                                    // Without it the loop would keep comparing the first title it
                                    // read.
                                    p.Refresh();
                                    if (p.MainWindowTitle.ToLower().Contains(StringTable.Decode(765766).ToLower()))
                                    {
                                        break;
                                    }
                                    if (p.MainWindowTitle.ToLower().Contains(StringTable.Decode(765789).ToLower()))
                                    {
                                        break;
                                    }
                                    if (p.MainWindowTitle.ToLower().Contains(StringTable.Decode(765800).ToLower()))
                                    {
                                        break;
                                    }
                                    elapsed = s.ElapsedMilliseconds;
                                }
                                while (elapsed <= 20000L);
                                // The loop stops as soon as the title appears, and this pause then
                                // gives the window a further 5000 ms before the file is processed.
                                System.Threading.Thread.Sleep(5000);
                                s = null;
                            }
                            ProcessFile(StateHolder.DatabasePath + StringTable.Decode(789817));
                        }
                    }
                    break;
                case 7591:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(0, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary || StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(0);
                            }
                            else
                            {
                                RunFallbackStep(0);
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7592:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(0, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary || StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(0);
                            }
                            else
                            {
                                RunFallbackStep(0);
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7593:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(0, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary || StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(0);
                            }
                            else
                            {
                                RunFallbackStep(0);
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7595:
                case 7596:
                case 7598:
                case 7601:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(0, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary || StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(0);
                            }
                            else
                            {
                                RunFallbackStep(0);
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7604:
                case 7606:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(4, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary || StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(4);
                            }
                            else
                            {
                                RunFallbackStep(4);
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7607:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(1, true, true);
                        // Start failures are swallowed so that a missing launcher does not stop
                        // the task from opening. The learner then sees the task without the two
                        // extra windows.
                        try
                        {
                            System.Diagnostics.Process process = System.Diagnostics.Process.Start(StateHolder.LauncherPath, StringTable.Decode(22459) + StateHolder.LocalRootPath + StringTable.Decode(789844));
                            System.Diagnostics.Process process2 = System.Diagnostics.Process.Start(StateHolder.LauncherPath, StringTable.Decode(22459) + StateHolder.LocalRootPath + StringTable.Decode(789885));
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary || StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(0);
                            }
                            else
                            {
                                RunFallbackStep(0);
                            }
                            FinishStep();
                            // Both resources are extracted before either is processed, in the
                            // fixed order of the 7817 file first and then the 7955 file.
                            DynamicBinder.PrepareFile(StringTable.Decode(789926), StateHolder.DatabasePath + StringTable.Decode(789955), false, false, false, false);
                            DynamicBinder.PrepareFile(StringTable.Decode(789788), StateHolder.DatabasePath + StringTable.Decode(789817), false, false, false, false);
                            // In these three modes each file waits 500 ms before processing. In
                            // every other mode each waits 5500 ms, so the two files add about 11
                            // seconds in total.
                            if (StateHolder.CurrentMode == Difficulty.PrinterStates.Express || StateHolder.CurrentMode == Difficulty.PrinterStates.Silent || StateHolder.CurrentMode == Difficulty.PrinterStates.Unattended)
                            {
                                System.Threading.Thread.Sleep(500);
                                ProcessFile(StateHolder.DatabasePath + StringTable.Decode(789817));
                                System.Threading.Thread.Sleep(500);
                                ProcessFile(StateHolder.DatabasePath + StringTable.Decode(789955));
                            }
                            else
                            {
                                System.Threading.Thread.Sleep(5500);
                                ProcessFile(StateHolder.DatabasePath + StringTable.Decode(789817));
                                System.Threading.Thread.Sleep(5500);
                                ProcessFile(StateHolder.DatabasePath + StringTable.Decode(789955));
                            }
                        }
                    }
                    break;
                case 7610:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(6, true, true);
                    }
                    else
                    {
                        // For these tasks the Evaluate phase deliberately does nothing. Grading
                        // happens elsewhere or not at all.
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            break;
                        }
                    }
                    break;
                case 7611:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(6, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            break;
                        }
                    }
                    break;
                case 7612:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(6, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            break;
                        }
                    }
                    break;
                case 7616:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        // The task view is opened in two calls around the setting write, so the
                        // setting is in place before the second call.
                        SearchLog.OpenTask(0, false, true);
                        MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(789982), StringTable.Decode(790065), StringTable.Decode(790090), null);
                        SearchLog.OpenTask(0, true, false);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            // Each suite writes 0 to the same value name but under its own key,
                            // after its own grading step.
                            if (StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(0);
                                RegistryHelper.WriteValue(StringTable.Decode(761855), StringTable.Decode(786752), 0, false);
                            }
                            else
                            {
                                if (StateHolder.Suite == Difficulty.PrinterStates.Primary)
                                {
                                    RunPatchStep(0);
                                    RegistryHelper.WriteValue(StringTable.Decode(760319), StringTable.Decode(786752), 0, false);
                                }
                                else
                                {
                                    RunFallbackStep(0);
                                    RegistryHelper.WriteValue(StringTable.Decode(763428), StringTable.Decode(786752), 0, false);
                                }
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7617:
                case 7632:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(0, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            if (StateHolder.Suite == Difficulty.PrinterStates.Primary || StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(0);
                            }
                            else
                            {
                                RunFallbackStep(0);
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7620:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(0, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            // As in task 7616, each suite sets the same value name to 1 under a
                            // suite-specific key.
                            if (StateHolder.Suite == Difficulty.PrinterStates.Secondary)
                            {
                                RunPatchStep(0);
                                RegistryHelper.WriteValue(StringTable.Decode(787396), StringTable.Decode(787258), 1, false);
                            }
                            else
                            {
                                if (StateHolder.Suite == Difficulty.PrinterStates.Primary)
                                {
                                    RunPatchStep(0);
                                    RegistryHelper.WriteValue(StringTable.Decode(787287), StringTable.Decode(787258), 1, false);
                                }
                                else
                                {
                                    RunFallbackStep(0);
                                    RegistryHelper.WriteValue(StringTable.Decode(787034), StringTable.Decode(787258), 1, false);
                                }
                            }
                            FinishStep();
                        }
                    }
                    break;
                case 7649:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        // The start time is the top of the current hour plus 90 minutes, and the
                        // end time is 50 minutes after that. At 14:37 the start is 15:30 and the
                        // end 16:20. At 23:10 the start rolls into the next day at 00:30, which
                        // DateTime handles.
                        StartTime = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, System.DateTime.Now.Hour, 0, 0);
                        StartTime = StartTime.AddMinutes(90.0);
                        EndTime = StartTime.AddMinutes(50.0);
                        string[] startParts = new string[5];
                        d = StartTime.Hour;
                        // Every part is formatted with the same format string, so hours, minutes
                        // and seconds share one width.
                        startParts[0] = d.ToString(StringTable.Decode(323769));
                        startParts[1] = StringTable.Decode(314427);
                        d = StartTime.Minute;
                        startParts[2] = d.ToString(StringTable.Decode(323769));
                        // The start uses a different separator before the seconds than the end
                        // does. Only the first five characters are kept below, so this difference
                        // is cut off whenever hour, separator and minute already fill five
                        // characters.
                        startParts[3] = StringTable.Decode(686873);
                        d = StartTime.Second;
                        startParts[4] = d.ToString(StringTable.Decode(323769));
                        string startText = string.Concat(startParts);
                        string[] endParts = new string[5];
                        d = EndTime.Hour;
                        endParts[0] = d.ToString(StringTable.Decode(323769));
                        endParts[1] = StringTable.Decode(314427);
                        d = EndTime.Minute;
                        endParts[2] = d.ToString(StringTable.Decode(323769));
                        endParts[3] = StringTable.Decode(314427);
                        d = EndTime.Second;
                        endParts[4] = d.ToString(StringTable.Decode(323769));
                        string endText = string.Concat(endParts);
                        // Left keeps only the first five characters of each time text, and
                        // both values are stored in that shortened form.
                        startText = MaintenanceRunner.Left(startText, 5);
                        endText = MaintenanceRunner.Left(endText, 5);
                        AppWindows.Document2.Store(StringTable.Decode(175424), MaintenanceRunner.CleanText(startText));
                        AppWindows.Document2.Store(StringTable.Decode(175447), MaintenanceRunner.CleanText(endText));
                        SearchLog.OpenTask(3, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            break;
                        }
                    }
                    break;
                case 7650:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        StartTime = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, System.DateTime.Now.Hour, 0, 0);
                        // This start is 190 minutes after the top of the hour. At 14:37 the entry
                        // runs from 17:10 to 18:00.
                        StartTime = StartTime.AddMinutes(190.0);
                        EndTime = StartTime.AddMinutes(50.0);
                        // The task view is opened without its final flag first, so the item can be
                        // fetched and the entry added. The view is then opened again with the
                        // other flags at the end.
                        SearchLog.OpenTask(3, false, true);
                        string folder = SearchLog.GetItem(StringTable.Decode(790113));
                        string[] attendees = new string[2];
                        // Only three version strings add an entry. Any other version adds nothing,
                        // but the task is still opened below.
                        if (StateHolder.AccessVersion == StringTable.Decode(1986))
                        {
                            attendees[0] = StringTable.Decode(790160);
                            attendees[1] = StringTable.Decode(790456);
                            // The -2 and 70 arguments are the same in every entry this method
                            // creates. Only the texts vary by version.
                            SearchLog.AddEntry(folder, StringTable.Decode(671372), StartTime, EndTime, StringTable.Decode(788337), StringTable.Decode(788370), StringTable.Decode(790736), StringTable.Decode(790755), -2, attendees, null, 70);
                        }
                        else
                        {
                            if (StateHolder.AccessVersion == StringTable.Decode(36425))
                            {
                                attendees[0] = StringTable.Decode(790782);
                                attendees[1] = StringTable.Decode(791080);
                                SearchLog.AddEntry(folder, StringTable.Decode(671391), StartTime, EndTime, StringTable.Decode(788451), StringTable.Decode(788474), StringTable.Decode(790736), StringTable.Decode(791360), -2, attendees, null, 70);
                            }
                            else
                            {
                                if (StateHolder.AccessVersion == StringTable.Decode(17179))
                                {
                                    attendees[0] = StringTable.Decode(790782);
                                    attendees[1] = StringTable.Decode(791080);
                                    SearchLog.AddEntry(folder, StringTable.Decode(549294), StartTime, EndTime, StringTable.Decode(788519), StringTable.Decode(788536), StringTable.Decode(791387), StringTable.Decode(791406), -2, attendees, null, 70);
                                }
                            }
                        }
                        SearchLog.OpenTask(3, true, false);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            break;
                        }
                    }
                    break;
                case 7651:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        StartTime = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, System.DateTime.Now.Hour, 0, 0);
                        // At 14:37 this entry runs from 17:00 to 18:00, 180 minutes after the hour
                        // for 60 minutes.
                        StartTime = StartTime.AddMinutes(180.0);
                        EndTime = StartTime.AddMinutes(60.0);
                        SearchLog.OpenTask(3, false, true);
                        string folder = SearchLog.GetItem(StringTable.Decode(790113));
                        string[] attendees = new string[2];
                        if (StateHolder.AccessVersion == StringTable.Decode(1986))
                        {
                            attendees[0] = StringTable.Decode(790160);
                            attendees[1] = StringTable.Decode(790456);
                            SearchLog.AddEntry(folder, StringTable.Decode(671372), StartTime, EndTime, StringTable.Decode(788337), StringTable.Decode(788370), StringTable.Decode(790736), StringTable.Decode(790755), -2, attendees, null, 70);
                        }
                        else
                        {
                            if (StateHolder.AccessVersion == StringTable.Decode(36425))
                            {
                                attendees[0] = StringTable.Decode(790782);
                                attendees[1] = StringTable.Decode(791080);
                                SearchLog.AddEntry(folder, StringTable.Decode(671391), StartTime, EndTime, StringTable.Decode(788451), StringTable.Decode(788474), StringTable.Decode(790736), StringTable.Decode(791360), -2, attendees, null, 70);
                            }
                            else
                            {
                                if (StateHolder.AccessVersion == StringTable.Decode(17179))
                                {
                                    attendees[0] = StringTable.Decode(790782);
                                    attendees[1] = StringTable.Decode(791080);
                                    SearchLog.AddEntry(folder, StringTable.Decode(549294), StartTime, EndTime, StringTable.Decode(788519), StringTable.Decode(788536), StringTable.Decode(791387), StringTable.Decode(791406), -2, attendees, null, 70);
                                }
                            }
                        }
                        SearchLog.OpenTask(3, true, false);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            break;
                        }
                    }
                    break;
                case 7652:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        StartTime = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, System.DateTime.Now.Hour, 0, 0);
                        StartTime = StartTime.AddMinutes(90.0);
                        EndTime = StartTime.AddMinutes(50.0);
                        string[] startParts = new string[5];
                        d = StartTime.Hour;
                        startParts[0] = d.ToString(StringTable.Decode(323769));
                        startParts[1] = StringTable.Decode(314427);
                        d = StartTime.Minute;
                        startParts[2] = d.ToString(StringTable.Decode(323769));
                        startParts[3] = StringTable.Decode(686873);
                        d = StartTime.Second;
                        startParts[4] = d.ToString(StringTable.Decode(323769));
                        string startText = string.Concat(startParts);
                        string[] endParts = new string[5];
                        d = EndTime.Hour;
                        endParts[0] = d.ToString(StringTable.Decode(323769));
                        endParts[1] = StringTable.Decode(314427);
                        d = EndTime.Minute;
                        endParts[2] = d.ToString(StringTable.Decode(323769));
                        endParts[3] = StringTable.Decode(314427);
                        d = EndTime.Second;
                        endParts[4] = d.ToString(StringTable.Decode(323769));
                        string endText = string.Concat(endParts);
                        startText = MaintenanceRunner.Left(startText, 5);
                        endText = MaintenanceRunner.Left(endText, 5);
                        AppWindows.Document2.Store(StringTable.Decode(175424), MaintenanceRunner.CleanText(startText));
                        AppWindows.Document2.Store(StringTable.Decode(175447), MaintenanceRunner.CleanText(endText));
                        SearchLog.OpenTask(3, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            break;
                        }
                    }
                    break;
                case 7653:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        StartTime = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, System.DateTime.Now.Hour, 0, 0);
                        // At 14:37 this entry runs from 17:10 to 18:10.
                        StartTime = StartTime.AddMinutes(190.0);
                        EndTime = StartTime.AddMinutes(60.0);
                        SearchLog.OpenTask(3, false, true);
                        string folder = SearchLog.GetItem(StringTable.Decode(790113));
                        string[] attendees = new string[2];
                        if (StateHolder.AccessVersion == StringTable.Decode(1986))
                        {
                            attendees[0] = StringTable.Decode(790160);
                            attendees[1] = StringTable.Decode(790456);
                            SearchLog.AddEntry(folder, StringTable.Decode(671372), StartTime, EndTime, StringTable.Decode(788337), StringTable.Decode(788370), StringTable.Decode(790736), StringTable.Decode(790755), -2, attendees, null, 70);
                        }
                        else
                        {
                            if (StateHolder.AccessVersion == StringTable.Decode(36425))
                            {
                                attendees[0] = StringTable.Decode(790782);
                                attendees[1] = StringTable.Decode(791080);
                                SearchLog.AddEntry(folder, StringTable.Decode(671391), StartTime, EndTime, StringTable.Decode(788451), StringTable.Decode(788474), StringTable.Decode(790736), StringTable.Decode(791360), -2, attendees, null, 70);
                            }
                            else
                            {
                                if (StateHolder.AccessVersion == StringTable.Decode(17179))
                                {
                                    attendees[0] = StringTable.Decode(790782);
                                    attendees[1] = StringTable.Decode(791080);
                                    SearchLog.AddEntry(folder, StringTable.Decode(549294), StartTime, EndTime, StringTable.Decode(788519), StringTable.Decode(788536), StringTable.Decode(791387), StringTable.Decode(791406), -2, attendees, null, 70);
                                }
                            }
                        }
                        SearchLog.OpenTask(3, true, false);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            break;
                        }
                    }
                    break;
                case 7654:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        StartTime = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, System.DateTime.Now.Hour, 0, 0);
                        StartTime = StartTime.AddMinutes(190.0);
                        EndTime = StartTime.AddMinutes(50.0);
                        SearchLog.OpenTask(3, false, true);
                        string folder = SearchLog.GetItem(StringTable.Decode(790113));
                        string[] attendees = new string[2];
                        if (StateHolder.AccessVersion == StringTable.Decode(1986))
                        {
                            attendees[0] = StringTable.Decode(790160);
                            attendees[1] = StringTable.Decode(790456);
                            SearchLog.AddEntry(folder, StringTable.Decode(791433), StartTime, EndTime, StringTable.Decode(788337), StringTable.Decode(788370), StringTable.Decode(790736), StringTable.Decode(790755), -2, attendees, null, 70);
                        }
                        else
                        {
                            if (StateHolder.AccessVersion == StringTable.Decode(36425))
                            {
                                attendees[0] = StringTable.Decode(790782);
                                attendees[1] = StringTable.Decode(791080);
                                SearchLog.AddEntry(folder, StringTable.Decode(671391), StartTime, EndTime, StringTable.Decode(788451), StringTable.Decode(788474), StringTable.Decode(790736), StringTable.Decode(791360), -2, attendees, null, 70);
                            }
                            else
                            {
                                if (StateHolder.AccessVersion == StringTable.Decode(17179))
                                {
                                    attendees[0] = StringTable.Decode(790782);
                                    attendees[1] = StringTable.Decode(791080);
                                    // For this version the same text is passed both as the subject
                                    // and in the fifth argument position, unlike in the other
                                    // versions.
                                    SearchLog.AddEntry(folder, StringTable.Decode(791490), StartTime, EndTime, StringTable.Decode(788519), StringTable.Decode(791490), StringTable.Decode(791387), StringTable.Decode(791406), -2, attendees, null, 70);
                                }
                            }
                        }
                        SearchLog.OpenTask(3, true, false);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            break;
                        }
                    }
                    break;
                case 7655:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        StartTime = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, System.DateTime.Now.Hour, 0, 0);
                        StartTime = StartTime.AddMinutes(90.0);
                        EndTime = StartTime.AddMinutes(50.0);
                        SearchLog.OpenTask(3, false, true);
                        string folder = SearchLog.GetItem(StringTable.Decode(790113));
                        string[] attendees = new string[2];
                        // This is the only calendar task that passes a second array. The others
                        // pass null in its place.
                        string[] optionalAttendees = new string[2];
                        optionalAttendees[0] = StringTable.Decode(791535);
                        optionalAttendees[1] = StringTable.Decode(791592);
                        if (StateHolder.AccessVersion == StringTable.Decode(1986))
                        {
                            attendees[0] = StringTable.Decode(790160);
                            attendees[1] = StringTable.Decode(790456);
                            SearchLog.AddEntry(folder, StringTable.Decode(671372), StartTime, EndTime, StringTable.Decode(788337), StringTable.Decode(788370), StringTable.Decode(790736), StringTable.Decode(790755), -2, attendees, optionalAttendees, 70);
                        }
                        else
                        {
                            if (StateHolder.AccessVersion == StringTable.Decode(36425))
                            {
                                attendees[0] = StringTable.Decode(790782);
                                attendees[1] = StringTable.Decode(791080);
                                SearchLog.AddEntry(folder, StringTable.Decode(671391), StartTime, EndTime, StringTable.Decode(788451), StringTable.Decode(788474), StringTable.Decode(790736), StringTable.Decode(791360), -2, attendees, optionalAttendees, 70);
                            }
                            else
                            {
                                if (StateHolder.AccessVersion == StringTable.Decode(17179))
                                {
                                    attendees[0] = StringTable.Decode(790782);
                                    attendees[1] = StringTable.Decode(791080);
                                    SearchLog.AddEntry(folder, StringTable.Decode(549294), StartTime, EndTime, StringTable.Decode(788519), StringTable.Decode(788536), StringTable.Decode(791387), StringTable.Decode(791406), -2, attendees, optionalAttendees, 70);
                                }
                            }
                        }
                        SearchLog.OpenTask(3, true, false);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            break;
                        }
                    }
                    break;
                case 7656:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        StartTime = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, System.DateTime.Now.Hour, 0, 0);
                        // The start is ten days from the top of the current hour, and the end 50
                        // minutes later.
                        StartTime = StartTime.AddDays(10.0);
                        EndTime = StartTime.AddMinutes(50.0);
                        SearchLog.OpenTask(5, false, true);
                        // The settings are written in a fixed order. The first value and the two
                        // times are the same for every version, but the later values and the extra
                        // key differ by version.
                        if (StateHolder.AccessVersion == StringTable.Decode(36425))
                        {
                            MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(791655), StringTable.Decode(791748), StringTable.Decode(788671), null);
                            // Both times use the same format string, so start and end are written
                            // in one format.
                            MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(791655), StringTable.Decode(791771), StartTime.ToString(StringTable.Decode(791794)), null);
                            MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(791655), StringTable.Decode(791825), EndTime.ToString(StringTable.Decode(791794)), null);
                            MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(791655), StringTable.Decode(791844), StringTable.Decode(687933), null);
                            MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(791655), StringTable.Decode(791863), StringTable.Decode(788671), null);
                        }
                        else
                        {
                            if (StateHolder.AccessVersion == StringTable.Decode(1986))
                            {
                                MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(791655), StringTable.Decode(791748), StringTable.Decode(791884), null);
                                MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(791655), StringTable.Decode(791957), StringTable.Decode(791982), null);
                                MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(791655), StringTable.Decode(791771), StartTime.ToString(StringTable.Decode(791794)), null);
                                MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(791655), StringTable.Decode(791825), EndTime.ToString(StringTable.Decode(791794)), null);
                                MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(791655), StringTable.Decode(791844), StringTable.Decode(792019), null);
                                MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(791655), StringTable.Decode(791863), StringTable.Decode(792082), null);
                            }
                            else
                            {
                                if (StateHolder.AccessVersion == StringTable.Decode(17179))
                                {
                                    MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(791655), StringTable.Decode(791748), StringTable.Decode(549294), null);
                                    MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(791655), StringTable.Decode(791771), StartTime.ToString(StringTable.Decode(791794)), null);
                                    MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(791655), StringTable.Decode(791825), EndTime.ToString(StringTable.Decode(791794)), null);
                                    MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(791655), StringTable.Decode(791844), StringTable.Decode(788519), null);
                                    MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(791655), StringTable.Decode(791863), StringTable.Decode(788715), null);
                                }
                            }
                        }
                        SearchLog.OpenTask(5, true, false);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            break;
                        }
                    }
                    break;
                case 7657:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        StartTime = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, System.DateTime.Now.Hour, 0, 0);
                        // This is the same as task 7656 but nine days ahead, and this version
                        // writes a different fourth value.
                        StartTime = StartTime.AddDays(9.0);
                        EndTime = StartTime.AddMinutes(50.0);
                        SearchLog.OpenTask(5, false, true);
                        if (StateHolder.AccessVersion == StringTable.Decode(36425))
                        {
                            MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(791655), StringTable.Decode(791748), StringTable.Decode(788671), null);
                            MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(791655), StringTable.Decode(791771), StartTime.ToString(StringTable.Decode(791794)), null);
                            MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(791655), StringTable.Decode(791825), EndTime.ToString(StringTable.Decode(791794)), null);
                            MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(791655), StringTable.Decode(791844), StringTable.Decode(788816), null);
                            MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(791655), StringTable.Decode(791863), StringTable.Decode(788671), null);
                        }
                        else
                        {
                            if (StateHolder.AccessVersion == StringTable.Decode(1986))
                            {
                                MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(791655), StringTable.Decode(791748), StringTable.Decode(791884), null);
                                MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(791655), StringTable.Decode(791957), StringTable.Decode(791982), null);
                                MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(791655), StringTable.Decode(791771), StartTime.ToString(StringTable.Decode(791794)), null);
                                MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(791655), StringTable.Decode(791825), EndTime.ToString(StringTable.Decode(791794)), null);
                                MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(791655), StringTable.Decode(791844), StringTable.Decode(792019), null);
                                MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(791655), StringTable.Decode(791863), StringTable.Decode(792082), null);
                            }
                            else
                            {
                                if (StateHolder.AccessVersion == StringTable.Decode(17179))
                                {
                                    MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(791655), StringTable.Decode(791748), StringTable.Decode(549294), null);
                                    MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(791655), StringTable.Decode(791771), StartTime.ToString(StringTable.Decode(791794)), null);
                                    MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(791655), StringTable.Decode(791825), EndTime.ToString(StringTable.Decode(791794)), null);
                                    MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(791655), StringTable.Decode(791844), StringTable.Decode(788519), null);
                                    MaintenanceRunner.WriteSetting(StateHolder.LocalRootPath + StringTable.Decode(791655), StringTable.Decode(791863), StringTable.Decode(788715), null);
                                }
                            }
                        }
                        SearchLog.OpenTask(5, true, false);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            break;
                        }
                    }
                    break;
                case 7658:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        // This counts from midnight today rather than the current hour. Ninety
                        // days later is stored as a short date, which follows the current
                        // culture's date format.
                        StartTime = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, 0, 0, 0);
                        StartTime = StartTime.AddDays(90.0);
                        AppWindows.Document2.Store(StringTable.Decode(175424), MaintenanceRunner.CleanText(StartTime.ToShortDateString()));
                        SearchLog.OpenTask(3, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            break;
                        }
                    }
                    break;
                case 7659:
                    if (StateHolder.Phase == Difficulty.ExcelKind.Prepare)
                    {
                        SearchLog.OpenTask(3, true, true);
                    }
                    else
                    {
                        if (StateHolder.Phase == Difficulty.ExcelKind.Evaluate)
                        {
                            break;
                        }
                    }
                    break;
                default:
                    // An unknown task number shows entry 220 of the loaded texts with the Hand
                    // icon and changes nothing else.
                    System.Windows.MessageBox.Show(StateHolder.Texts[220], "", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                    break;
            }
            return 0;
        }
    }
}
