namespace Validation
{
    public static partial class SessionProbe
    {
        /// <summary>The ProgID the CAD program is registered under (the setting CadProgId).</summary>
        public static string ProgId;

        /// <summary>
        /// Runs the CAD drawing check for an entry of AppType 17 or 19: ids 9000 to 9066, one a check
        /// (ItemCountCheck, then the SequenceChecker checks), each called with the entry id. The checks read the
        /// running CAD program from StateHolder.Keys.Input (its drawing is the member they read into
        /// ItemValue): the one held, or else the running one (Marshal.GetActiveObject of ProgId); an id with
        /// no check gives 0.
        /// </summary>
        public static int Run(int entryId)
        {
            if (StateHolder.Keys.Input == null)
            {
                try
                {
                    StateHolder.Keys.Input = System.Runtime.InteropServices.Marshal.GetActiveObject(ProgId);
                }
                catch
                {
                }
            }
            switch (checked(entryId - 9000))
            {
                case 0:
                    return ItemCountCheck.VerifyItemCounts(entryId);
                case 1:
                    return SequenceChecker.ValidateRecord3(entryId);
                case 2:
                    return SequenceChecker.EvaluateCondition(entryId);
                case 3:
                    return SequenceChecker.Evaluate8(entryId);
                case 4:
                    return SequenceChecker.ValidateSequence2(entryId);
                case 5:
                    return SequenceChecker.ValidateInput2(entryId);
                case 6:
                    return SequenceChecker.ValidateCode2(entryId);
                case 7:
                    return SequenceChecker.Verify7(entryId);
                case 8:
                    return SequenceChecker.Verify(entryId);
                case 9:
                    return SequenceChecker.CheckValueMatches(entryId);
                case 10:
                    return SequenceChecker.Verify3(entryId);
                case 11:
                    return SequenceChecker.ValidateKey(entryId);
                case 12:
                    return SequenceChecker.Verify17(entryId);
                case 13:
                    return SequenceChecker.Verify9(entryId);
                case 14:
                    return SequenceChecker.RunDynamicCheck(entryId);
                case 15:
                    return SequenceChecker.CheckReading(entryId);
                case 16:
                    return SequenceChecker.ValidateSequence4(entryId);
                case 17:
                    return SequenceChecker.RunScenarios(entryId);
                case 18:
                    return SequenceChecker.ComputeCode(entryId);
                case 19:
                    return SequenceChecker.ValidateReading3(entryId);
                case 20:
                    return SequenceChecker.ValidateInput(entryId);
                case 21:
                    return SequenceChecker.CheckShape(entryId);
                case 22:
                    return SequenceChecker.ValidateSequence(entryId);
                case 23:
                    return SequenceChecker.MatchPattern2(entryId);
                case 24:
                    return SequenceChecker.Verify15(entryId);
                case 25:
                    return SequenceChecker.Verify2(entryId);
                case 26:
                    return SequenceChecker.Verify14(entryId);
                case 27:
                    return SequenceChecker.MatchPattern(entryId);
                case 28:
                    return SequenceChecker.ValidateInput3(entryId);
                case 29:
                    return SequenceChecker.Validate12(entryId);
                case 30:
                    return SequenceChecker.ValidateRecord4(entryId);
                case 31:
                    return SequenceChecker.CheckPage(entryId);
                case 32:
                    return SequenceChecker.ValidateSheetSize(entryId);
                case 33:
                    return SequenceChecker.CountMatchingRecords(entryId);
                case 34:
                    return SequenceChecker.Validate11(entryId);
                case 35:
                    return SequenceChecker.CheckInput(entryId);
                case 36:
                    return SequenceChecker.ValidateRecords(entryId);
                case 37:
                    return SequenceChecker.Validate13(entryId);
                case 38:
                    return SequenceChecker.MatchScreen(entryId);
                case 39:
                    return SequenceChecker.EvaluateSheetLayout(entryId);
                case 40:
                    return SequenceChecker.ValidateLayout2(entryId);
                case 41:
                    return SequenceChecker.ValidateGrid(entryId);
                case 42:
                    return SequenceChecker.Verify13(entryId);
                case 43:
                    return SequenceChecker.Verify16(entryId);
                case 44:
                    return SequenceChecker.CheckSupplyVoltage(entryId);
                case 45:
                    return SequenceChecker.Validate9(entryId);
                case 46:
                    return SequenceChecker.Verify6(entryId);
                case 47:
                    return SequenceChecker.Verify10(entryId);
                case 48:
                    return SequenceChecker.RunScreenCheck(entryId);
                case 49:
                    return SequenceChecker.Validate5(entryId);
                case 50:
                    return SequenceChecker.Verify12(entryId);
                case 51:
                    return SequenceChecker.VerifyChecksum(entryId);
                case 52:
                    return SequenceChecker.ValidateReadings(entryId);
                case 53:
                    return SequenceChecker.Validate6(entryId);
                case 54:
                    return SequenceChecker.Evaluate4(entryId);
                case 55:
                    return SequenceChecker.Validate10(entryId);
                case 56:
                    return SequenceChecker.IsValidPattern(entryId);
                case 57:
                    return SequenceChecker.VerifyPattern(entryId);
                case 58:
                    return SequenceChecker.Validate4(entryId);
                case 59:
                    return SequenceChecker.CheckAnswer(entryId);
                case 60:
                    return SequenceChecker.Evaluate(entryId);
                case 61:
                    return SequenceChecker.Evaluate2(entryId);
                case 62:
                    return SequenceChecker.Validate3(entryId);
                case 63:
                    return SequenceChecker.CountMatches(entryId);
                case 64:
                    return SequenceChecker.EvaluateSample2(entryId);
                case 65:
                    return SequenceChecker.VerifyDynamicPattern(entryId);
                case 66:
                    return SequenceChecker.ScoreText(entryId);
            }
            return 0;
        }
    }
}
