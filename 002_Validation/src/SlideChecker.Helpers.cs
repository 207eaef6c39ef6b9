using System;
using Microsoft.Office.Interop.PowerPoint;

namespace Validation
{
    internal partial class SlideChecker
    {
        // Modes that change what the checks read (the live object model or the saved file) and
        // which file variant they open. Nothing in the program sets them, so they stay false
        // unless a caller does.
        internal static bool SlideCheckEnabled;
        internal static bool ShapeCheckEnabled;
        internal static bool ExportCheckEnabled;
        internal static bool isModeA;

        /// <summary>
        /// Opens fileName in the running PowerPoint into presentation. Returns false, leaving
        /// presentation as it was, when there is no PowerPoint, no such file or the open fails.
        /// </summary>
        public static bool OpenPresentation(ref Presentation presentation, string fileName)
        {
            try
            {
                if (SlideColorizer.PowerPointApp == null || !System.IO.File.Exists(fileName))
                {
                    return false;
                }
                presentation = SlideColorizer.PowerPointApp.Presentations.Open(fileName, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue);
                return presentation != null;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Looks through every slide of presentation for the first shape called name and puts it
        /// in shape. Returns false, leaving shape as it was, when none has that name.
        /// </summary>
        public static bool FindShape(ref Presentation presentation, ref Shape shape, string name)
        {
            if (presentation == null)
            {
                return false;
            }
            foreach (Slide slide in presentation.Slides)
            {
                foreach (Shape candidate in slide.Shapes)
                {
                    if (candidate.Name == name)
                    {
                        shape = candidate;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Orders shapes[1..] (slot 0 stays unused) by the numeric property called key, smallest
        /// first, or largest first when descending is set. Equal values keep their order.
        /// </summary>
        public static void SortShapes(ref Shape[] shapes, string key, bool descending = false)
        {
            for (int i = 2; i <= shapes.GetUpperBound(0); i++)
            {
                Shape current = shapes[i];
                double value = Convert.ToDouble(MaintenanceRunner.GetProperty(current, key));
                int j = i - 1;
                while (j >= 1)
                {
                    double other = Convert.ToDouble(MaintenanceRunner.GetProperty(shapes[j], key));
                    if (descending ? other >= value : other <= value)
                    {
                        break;
                    }
                    shapes[j + 1] = shapes[j];
                    j--;
                }
                shapes[j + 1] = current;
            }
        }

        /// <summary>The name of an entry effect (of a shape's animation or a slide's transition).</summary>
        public static string AnimationEffectName(int effect)
        {
            return ((PpEntryEffect)effect).ToString();
        }
    }
}
