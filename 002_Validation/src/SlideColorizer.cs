/*
 * Starts PowerPoint through COM interop and keeps the application and up to four presentations in
 * static fields shared across the partial class. The two launch methods differ only in how the
 * instance is created; both then show the window maximized and make four command bars visible,
 * looked up by names from StringTable.Decode.
 */
using System;
using Microsoft.Office.Interop.PowerPoint;

namespace Validation
{
    internal partial class SlideColorizer
    {
        /// <summary>
        /// Set by either launch method; every later call on PowerPointApp relies on one of them
        /// having run first.
        /// </summary>
        public static Microsoft.Office.Interop.PowerPoint.Application PowerPointApp;
        public static Microsoft.Office.Interop.PowerPoint.Presentation FirstPresentation;
        public static Microsoft.Office.Interop.PowerPoint.Presentation SecondPresentation;
        public static Microsoft.Office.Interop.PowerPoint.Presentation ThirdPresentation;
        public static Microsoft.Office.Interop.PowerPoint.Presentation FourthPresentation;
        public static string Label = "";
        public static double OffsetX = 0;
        public static double OffsetY = 0;
        public static void LaunchPowerPoint()
        {
            // Any creation error is swallowed, so the lines below run against whatever
            // PowerPointApp already held.
            try
            {
                SlideColorizer.PowerPointApp = new Microsoft.Office.Interop.PowerPoint.ApplicationClass();
            }
            catch { }
            PowerPointApp.Visible = Microsoft.Office.Core.MsoTriState.msoTrue;
            PowerPointApp.WindowState = Microsoft.Office.Interop.PowerPoint.PpWindowState.ppWindowMaximized;
            PowerPointApp.CommandBars[StringTable.Decode(322020)].Visible = true;
            PowerPointApp.CommandBars[StringTable.Decode(184910)].Visible = true;
            PowerPointApp.CommandBars[StringTable.Decode(350210)].Visible = true;
            PowerPointApp.CommandBars[StringTable.Decode(505117)].Visible = true;
        }

        public static void LaunchPowerPointByProgId()
        {
            // Passing true to GetTypeFromProgID makes an unregistered ProgID throw instead of
            // returning null.
            SlideColorizer.PowerPointApp = (Microsoft.Office.Interop.PowerPoint.Application)System.Activator.CreateInstance(Type.GetTypeFromProgID(StringTable.Decode(276180), true));
            SlideColorizer.PowerPointApp.Visible = Microsoft.Office.Core.MsoTriState.msoTrue;
            SlideColorizer.PowerPointApp.WindowState = Microsoft.Office.Interop.PowerPoint.PpWindowState.ppWindowMaximized;
            PowerPointApp.CommandBars[StringTable.Decode(322020)].Visible = true;
            PowerPointApp.CommandBars[StringTable.Decode(184910)].Visible = true;
            PowerPointApp.CommandBars[StringTable.Decode(350210)].Visible = true;
            PowerPointApp.CommandBars[StringTable.Decode(505117)].Visible = true;
        }
    }
}
