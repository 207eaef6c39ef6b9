/*
 * Scores a workbook taken from the shared StateHolder input. It earns one point only if the
 * workbook has three charts, series 2 has the decoded name, its x and y values match fixed numbers
 * within 0.02, and label 1 contains a decoded string. The score and a code string built from it
 * then go to ResultReporter.Report, whose result decides the return value.
 */
using System;

namespace Validation
{
    static partial class SequenceChecker
    {
        public static int ValidateReading3(int questionId)
        {
            int score = 0;
            string marker = "";

            dynamic app = StateHolder.Keys.Input;
            if (app != null)
            {
                StateHolder.Keys.ItemValue = app.app;
                dynamic itemValue = StateHolder.Keys.ItemValue;
                if (itemValue.Charts.Count == 3)
                {
                    dynamic series = itemValue.Charts.SeriesCollection(2);
                    if (series.name.ToLower() == StringTable.Decode(280914).ToLower())
                    {
                        object xvalues = null;
                        object yvalues = null;
                        series.GetData(out xvalues, out yvalues);
                        // The casts and indexing assume GetData returns double arrays with at
                        // least three items.
                        double[] x = (double[])xvalues;
                        double[] y = (double[])yvalues;
                        if (Math.Abs(x[0] - (double)-1015.56690051317) < 2e-02 && Math.Abs(x[1] - (double)3100) < 2e-02 && Math.Abs(x[2] - (double)-9.86076131526265e-32) < 2e-02)
                        {
                            // marker is x[1] truncated to an int, so 3100 gives "3100"; it stays
                            // empty when the x check fails.
                            marker = ((int)x[1]).ToString();
                            if (Math.Abs(y[0] - (double)3209.81438602785) < 2e-02 && Math.Abs(y[1] - (double)4048.10843009265) < 2e-02 && Math.Abs(y[2] - (double)225.603114188301) < 2e-02)
                            {
                                if (MaintenanceRunner.InStr(1, GetLabel(1), StringTable.Decode(280951), 1) > 0)
                                {
                                    score++;
                                }
                            }
                        }
                    }
                }
                // With score 0 and an empty marker, the code string is fifteen zeros.
                if (ResultReporter.Report(questionId, score, ((2 * score).ToString() + marker + score.ToString() + score.ToString() + marker + score.ToString() + score.ToString() + score.ToString() + marker.ToString() + score.ToString() + score.ToString() + score.ToString() + score.ToString() + score.ToString() + marker + score.ToString() + score.ToString() + marker + score.ToString() + score.ToString())) == true)
                {
                    // Returns 1 only when Report returns true; a null input or a failed report
                    // falls through to 0.
                    return 1;
                }
            }
            return 0;
        }
    }
}
