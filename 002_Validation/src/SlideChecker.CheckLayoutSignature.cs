/*
 * Inspects the open PowerPoint presentation's slide master, title master and custom layouts, turns
 * what it finds into a score for one task, and passes that score to ResultReporter.Report.
 * StateHolder.TaskType and StateHolder.AccessVersion choose which checks run, and
 * StringTable.Decode supplies every text value they compare with. All branches share one local,
 * result. It is set to -1 once a presentation is present, becomes 0 or more when an expected shape
 * is found, and in some cases becomes 2 after a further shape-count test. The method returns 1
 * only when Report accepts the result.
 */
using System;



using System.Linq;

using System.Media;



using ADODB;


using Microsoft.CSharp;

using Microsoft.Office.Core;

using Microsoft.Office.Interop.PowerPoint;

namespace Validation
{
    internal partial class SlideChecker
    {
/// <summary>
/// Returns 0 without calling Report when no presentation is open or SlideColorizer.Presentation is
/// null.
/// </summary>
public static int CheckLayoutSignature(int taskNumber)
{
    int result = 0;
    int i = 0, j = 0;
    if (SlideColorizer.PowerPointApp.Presentations.Count > 0)
    {
        if (SlideColorizer.Presentation != null)
        {
            // -1 marks "nothing matched yet". Each later test either raises it, resets it to 0, or
            // maps a leftover -1 to 2.
            result = -1;
            if (StateHolder.TaskType == 10001)
            {
                if (StateHolder.AccessVersion == StringTable.Decode(01986))
                {
                    if (SlideColorizer.Presentation.TitleMaster.Shapes.Count == 4)
                    {

                        // PowerPoint collections are 1-based, so starting at 2 skips the first
                        // custom layout.
                        i = 2;
                        while (i <= SlideColorizer.Presentation.SlideMaster.CustomLayouts.Count)
                        {
                            j = 1;
                            while (j <= SlideColorizer.Presentation.SlideMaster.CustomLayouts[i].Shapes.Count)
                            {
                                // Only shapes without a text frame whose line colour equals the
                                // fixed RGB value are counted.
                                if (SlideColorizer.Presentation.SlideMaster.CustomLayouts[i].Shapes[j].HasTextFrame != MsoTriState.msoTrue)
                                {
                                    if (SlideColorizer.Presentation.SlideMaster.CustomLayouts[i].Shapes[j].Line.ForeColor.RGB == 131788)
                                    {
                                        // The break only leaves the shape loop for this layout, so
                                        // each layout adds at most 1. With two matching layouts,
                                        // result goes from -1 to 1.
                                        result = result + 1;
                                        break;
                                    }
                                }
                                j = j + 1;
                            }
                            i = i + 1;
                        }
                    }
                }
                else
                {
                    // With exactly two master shapes, only the second is tested. Any other count
                    // is treated as a match.
                    if (SlideColorizer.Presentation.SlideMaster.Shapes.Count == 2)
                    {
                        i = 2;
                        while (i <= SlideColorizer.Presentation.SlideMaster.Shapes.Count)
                        {
                            if (SlideColorizer.Presentation.SlideMaster.Shapes[i].HasTextFrame != MsoTriState.msoTrue)
                            {
                                result = result + 1;
                                break;
                            }
                            i = i + 1;
                        }
                    }
                    else
                    {
                        result = result + 1;
                    }
                }
                // When nothing was found, the -1 becomes 2. For example, with four title-master
                // shapes and no matching layout, 2 is reported.
                if (result == -1)
                {
                    result = 2;
                }
                // The third argument is always "18", whatever the result.
                if (ResultReporter.Report(taskNumber, result, (5 * 2 + 8).ToString().Trim()))
                {
                    return 1;
                }
            }
            else
            {
                if (StateHolder.AccessVersion == StringTable.Decode(17179))
                {
                    {
                        // With fewer than five master shapes, result stays -1 and is reported as
                        // -1.
                        if (SlideColorizer.Presentation.SlideMaster.Shapes.Count >= 5)
                        {
                            i = 1;
                            while (i <= SlideColorizer.Presentation.SlideMaster.Shapes.Count)
                            {
                                // There is no break, so the loop visits every shape. Any name
                                // containing either decoded text resets result to 0.
                                if (SlideColorizer.Presentation.SlideMaster.Shapes[i].Name.Contains(StringTable.Decode(725591)))
                                {
                                    result = 0;
                                }
                                if (SlideColorizer.Presentation.SlideMaster.Shapes[i].Name.Contains(StringTable.Decode(1161988)))
                                {
                                    result = 0;
                                }
                                i = i + 1;
                            }
                            if (result == -1)
                            {
                                // Only when no name matched, the title master's shape count
                                // decides between 2 and -1.
                                if (SlideColorizer.Presentation.TitleMaster.Shapes.Count == 8)
                                {
                                    result = 2;
                                }
                            }
                        }
                    }
                }
                else
                {
                    {
                        if (SlideColorizer.Presentation.SlideMaster.Shapes.Count >= 5)
                        {
                            i = 1;
                            while (i <= SlideColorizer.Presentation.SlideMaster.Shapes.Count)
                            {
                                // The access version is checked again for every shape. It chooses
                                // between five exact names and two exact names; an equal name
                                // resets result to 0.
                                if (StateHolder.AccessVersion == StringTable.Decode(01986))
                                {
                                    if (SlideColorizer.Presentation.SlideMaster.Shapes[i].Name.ToString() == StringTable.Decode(1161999))
                                    {
                                        result = 0;
                                    }
                                    if (SlideColorizer.Presentation.SlideMaster.Shapes[i].Name.ToString() == StringTable.Decode(1162026))
                                    {
                                        result = 0;
                                    }
                                    if (SlideColorizer.Presentation.SlideMaster.Shapes[i].Name.ToString() == StringTable.Decode(1162055))
                                    {
                                        result = 0;
                                    }
                                    if (SlideColorizer.Presentation.SlideMaster.Shapes[i].Name.ToString() == StringTable.Decode(1162078))
                                    {
                                        result = 0;
                                    }
                                    if (SlideColorizer.Presentation.SlideMaster.Shapes[i].Name.ToString() == StringTable.Decode(1162103))
                                    {
                                        result = 0;
                                    }
                                }
                                else
                                {

                                    if (SlideColorizer.Presentation.SlideMaster.Shapes[i].Name.ToString() == StringTable.Decode(1162124))
                                    {
                                        result = 0;
                                    }
                                    if (SlideColorizer.Presentation.SlideMaster.Shapes[i].Name.ToString() == StringTable.Decode(1162147))
                                    {
                                        result = 0;
                                    }
                                }
                                i = i + 1;
                            }
                            if (result == -1)
                            {
                                // With no name match, a title master of 10, 6 or 11 shapes turns
                                // result into 2. Any other count leaves -1.
                                if ((SlideColorizer.Presentation.TitleMaster.Shapes.Count == 10) || (SlideColorizer.Presentation.TitleMaster.Shapes.Count == 6) || (SlideColorizer.Presentation.TitleMaster.Shapes.Count == 11))
                                {
                                    result = 2;
                                }
                            }
                        }
                    }
                }
                // i is reused here as the base of the third Report argument. Its earlier role as a
                // loop counter is over.
                if (StateHolder.AccessVersion == StringTable.Decode(17179))
                {
                    i = 5;
                }
                else
                {
                    i = 7;
                }
                // The third argument is i*2 + 2*result. For example, with i = 7 it is "18" for
                // result 2, "14" for 0 and "12" for -1. With i = 5 the same results give "14",
                // "10" and "8".
                if (ResultReporter.Report(taskNumber, result, (i * 2 + result + result).ToString().Trim()))
                {
                    return 1;
                }
            }
        }
    }
    // Reached when there is no presentation, or when Report returns false.
    return 0;
}
    }
}
