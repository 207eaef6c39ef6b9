namespace Validation
{
    /// <summary>
    /// The Office accent colours RatingPage reads from Office's AccentColorPreference (values 1 to 6),
    /// as hex colours in the form RatingPage's colour-scheme table is keyed by (it lowers them first).
    /// The first, "not set", is empty, the same as a missing preference.
    /// </summary>
    public static class CommonLib
    {
        public const string cColorNotSet = "";
        public const string cDarkPurple = "742669";
        public const string cOutlookBlue = "2172BB";
        public const string cCoAuth = "6D4CB4";
        public const string cJava = "E26020";
        public const string cCoAuthPppt = "BB337B";
    }
}
