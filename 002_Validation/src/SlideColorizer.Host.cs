using System;
using Microsoft.Office.Interop.PowerPoint;

namespace Validation
{
    internal partial class SlideColorizer
    {
        // The presentations the checks grade. Each check opens its file into one of these, or
        // reads the one Run took from the running PowerPoint; PowerPointPresentationCheck is the
        // reference presentation the candidate's is compared with.
        public static Presentation ActivePresentation;
        public static Presentation Presentation;
        public static Presentation PowerPointPresentation;
        public static Presentation PowerPointPresentationCheck;
        /// <summary>The exam session the results are written under in the registry.</summary>
        public static string SessionId = "";

        /// <summary>
        /// Runs the PowerPoint check of entry entryId (4000 onwards, each id fixed to its check below) and
        /// returns what it returns. PowerPoint is the instance already held, or else the running
        /// one; its active presentation fills the presentation holders that are still empty, and its
        /// other open presentation the reference one. An id with no check, or a check that throws,
        /// gives 0.
        /// </summary>
        public static int Run(int entryId)
        {
            try
            {
                if (PowerPointApp == null)
                {
                    try
                    {
                        PowerPointApp = (Microsoft.Office.Interop.PowerPoint.Application)System.Runtime.InteropServices.Marshal.GetActiveObject(StringTable.Decode(276180));
                    }
                    catch
                    {
                    }
                }
                if (PowerPointApp != null && PowerPointApp.Presentations.Count > 0)
                {
                    Presentation active = PowerPointApp.ActivePresentation;
                    if (ActivePresentation == null) ActivePresentation = active;
                    if (FirstPresentation == null) FirstPresentation = active;
                    if (Presentation == null) Presentation = active;
                    if (PowerPointPresentation == null) PowerPointPresentation = active;
                    foreach (Presentation open in PowerPointApp.Presentations) if (PowerPointPresentationCheck == null && open != PowerPointPresentation) PowerPointPresentationCheck = open;
                }
                switch (checked(entryId - 4000))
                {
                    case 0:
                        return SlideChecker.CountMatchingSlides(4000);
                    case 1:
                        return SlideChecker.CheckPresentationChart(4001);
                    case 2:
                        return SlideChecker.CheckLayoutSignature(4002);
                    case 3:
                        return SlideChecker.ValidateSlideLayout(4003);
                    case 4:
                        return SlideChecker.RunValidation(4004);
                    case 5:
                        return SlideChecker.ValidateOrgChartFourChildren(4005);
                    case 6:
                        return SlideChecker.ValidateOrgChartThreeChildren(4006);
                    case 7:
                        return SlideChecker.EvaluatePresentation(4007);
                    case 8:
                        return SlideChecker.EvaluateAnimations(4008);
                    case 9:
                        return SlideChecker.ValidatePresentation(4009);
                    case 10:
                        return SlideChecker.VerifySmartArtFourNodes(4010);
                    case 11:
                        return SlideChecker.VerifySmartArtThreeNodes(4011);
                    case 12:
                        return SlideChecker.VerifyPresentation(4012);
                    case 13:
                        return SlideChecker.CheckSmartArt(4013);
                    case 14:
                        return SlideChecker.ValidateThreeSlideDeck(4014);
                    case 15:
                        return SlideChecker.Score(4015);
                    case 16:
                        return SlideChecker.ScorePresentation4(4016);
                    case 17:
                        return SlideChecker.ValidatePresentation2(4017);
                    case 18:
                        return SlideChecker.ValidateDeck(4018);
                    case 19:
                        return SlideChecker.VerifyChartsAndSave(4019);
                    case 20:
                        return SlideChecker.VerifyChartsAndSaveLegacy(4020);
                    case 21:
                        return SlideChecker.AuditPresentation(4021);
                    case 22:
                        return SlideChecker.ScorePresentation(4022);
                    case 23:
                        return SlideChecker.ScorePresentation3(4023);
                    case 24:
                        return SlideChecker.ScorePresentation2(4024);
                }
            }
            catch
            {
            }
            return 0;
        }
    }
}
