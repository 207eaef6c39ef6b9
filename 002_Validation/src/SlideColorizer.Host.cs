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
    }
}
