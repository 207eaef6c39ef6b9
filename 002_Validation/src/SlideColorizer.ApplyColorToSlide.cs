/*
 * Picks a random colour number for a task id and records the result in the shared static State.
 * For task 3636 it also writes that number as the font colour of the first matching text shape on
 * the third slide. The number is returned to the caller, and State keeps the last outcome between
 * calls.
 */
using System;
using Microsoft.Office.Core;

namespace Validation
{
    internal partial class SlideColorizer
    {
        public static ColorState State;

        public static int ApplyColorToSlide(int taskId, ref Microsoft.Office.Interop.PowerPoint.Presentation PPT4UFile)
        {

            int colour = 0;
            Random random = new Random();

            // The default range is 1 to 10. Task 3636 uses it, and any task id not listed returns
            // it without touching State.
            colour = random.Next(10) + 1;


            switch (taskId)
            {


                case 3635:
                    State.IsApplied = true;
                    State.IsPending = false;

                    // A narrower range of 1 to 3 replaces the default, and Position is reset to 0.
                    colour = random.Next(3) + 1;

                    State.Color = colour;
                    State.Position = 0;
                    break;


                case 3636: //'-------- หาตัวสี


                    // PowerPoint collections are indexed from 1, so the loop runs from 1 to Count
                    // inclusive.
                    for (int SlideShapesLoop = 1; SlideShapesLoop <= PPT4UFile.Slides[3].Shapes.Count; SlideShapesLoop++)
                    {
                        if (PPT4UFile.Slides[3].Shapes[SlideShapesLoop].HasTextFrame == MsoTriState.msoTrue)
                        {

                            // The whole text must match one of the two labels, ignoring case, so
                            // text such as "red " is skipped.
                            if (Convert.ToString(PPT4UFile.Slides[3].Shapes[SlideShapesLoop].TextFrame.TextRange.Text).ToLower() == "red".ToLower() ||
                                Convert.ToString(PPT4UFile.Slides[3].Shapes[SlideShapesLoop].TextFrame.TextRange.Text).ToLower() == "สีแดง".ToLower()
                                ) {
                                PPT4UFile.Slides[3].Shapes[SlideShapesLoop].TextFrame.TextRange.Font.Color.RGB = colour;

                                State.Color = colour;
                                State.IsPending = false;
                                State.IsApplied = true;

                                // Only the first match is coloured. If none matches, State is left
                                // unchanged, but the random colour is still returned.
                                break;
                            }

                        }

                    }

                    break;



                case 3637:
                    State.IsApplied = true;
                    State.IsPending = false;

                    colour = random.Next(3) + 1;
                    State.Color = colour;
                    State.Position = 0;
                    break;

            }

            return colour;
        }

        /// <summary>
        /// Holds the last colouring. Because it is a struct in a static field, assignments through
        /// State change that shared copy in place.
        /// </summary>
        public struct ColorState
        {
            public int Position;
            public int Color;
            public bool IsApplied;
            public bool IsPending;
            public bool IsCancelled;
        }
    }
}
