/*
 * Hosts a rating web page in a browser control and lets the page's script send a rating back. The
 * constructor sets a ScriptBridge as the scripting object and turns off drop and the context menu.
 * It then sets the process's urlmon user agent to a colour-scheme code and navigates to the rating
 * URL with extra headers. The code comes from an accent-colour preference in the current user's
 * registry, mapped through CommonLib constants and a lookup table. When script calls the bridge,
 * the page submits the rating, blanks the browser and moves the main frame back, with a flag
 * guarding re-entry.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Controls;

namespace Validation
{
    public partial class RatingPage : Page
    {
        /// <summary>
        /// Option identifier that makes UrlMkSetSessionOption replace the user agent string for
        /// this process's urlmon session.
        /// </summary>
        private const int URLMON_OPTION_USERAGENT = 0x10000001;
        /// <summary>
        /// Set while SaveRating runs, so a second call from script during the same save returns at
        /// once.
        /// </summary>
        private bool savingRating;

        [DllImport("urlmon.dll", EntryPoint = "UrlMkSetSessionOption", CharSet = CharSet.Ansi)]
        private static extern int UrlMkSetSessionOption(int dwOption, string pBuffer, int dwBufferLength, int dwReserved);

        public RatingPage()
        {
            InitializeComponent();

            // The bridge holds this page, so script calls on window.external reach SaveRating
            // here.
            Browser.ObjectForScripting = new ScriptBridge(this);
            Browser.AllowDrop = false;
            if (Browser.ContextMenu != null)
            {
                Browser.ContextMenu.IsEnabled = false;
            }
            // Runs before Navigate so the first request already carries the chosen user agent; the
            // returned code is not used here.
            ApplyColorSchemeUserAgent();
            // Joined with CRLF and passed unchanged as the additional-headers argument of
            // Navigate.
            var extraHeaders = new List<string>
            {
                "6537176f98c6d74b7d108692d02c35c15",
                "5ca8b882013681b1730d96aaf68551fc3",
            };
            // An empty target frame and null post data make this a plain GET of the base URL plus
            // the rating path.
            Browser.Navigate(StateHolder.WebBaseUrl + StateHolder.RatingPath, string.Empty, null, string.Join("\r\n", extraHeaders));
        }

        /// <summary>
        /// Returns the user agent code that was set, or an empty string; any exception is swallowed
        /// and whatever was assigned so far is returned.
        /// </summary>
        private string ApplyColorSchemeUserAgent()
        {
            var currentColorScheme = "";

            var colorSchemeCodes = new Dictionary<string, string>();
            colorSchemeCodes.Add("e26020", "av");
            colorSchemeCodes.Add("6d4cb4", "ae");
            colorSchemeCodes.Add("01b0f0", "aa");
            colorSchemeCodes.Add("088c08", "ba");
            colorSchemeCodes.Add("742669", "at");
            colorSchemeCodes.Add("bb337b", "ab");
            colorSchemeCodes.Add("ff0000", "au");
            colorSchemeCodes.Add("ff9800", "as");
            colorSchemeCodes.Add("808080", "af");
            colorSchemeCodes.Add("2172bb", "af");

            try
            {
                // Empty when the registry key or value is missing or the preference number is not
                // one of the mapped ones.
                string outlookColor = GetOfficeAccentColor();
                if (string.IsNullOrEmpty(outlookColor))
                {
                    // With no accent preference, the Exhausted and Cancelled modes fall back to
                    // 742669, which the table maps to "at".
                    if ((StateHolder.CurrentMode == Difficulty.PrinterStates.Exhausted) ||
                        (StateHolder.CurrentMode == Difficulty.PrinterStates.Cancelled))
                    {
                        outlookColor = "742669";
                    }
                }

                if (outlookColor == CommonLib.cColorNotSet)
                {
                    // Key is the numeric mode, an underscore and the language part before the
                    // first hyphen, e.g. mode 3 with "en-US" gives "3_en"; a code with no hyphen
                    // makes Substring throw, the outer catch absorbs it and no user agent is set.
                    if (colorSchemeCodes.ContainsKey(((int)StateHolder.CurrentMode).ToString() + "_" + StateHolder.LanguageCode.Substring(0, StateHolder.LanguageCode.IndexOf("-"))))
                    {
                        currentColorScheme = colorSchemeCodes[((int)StateHolder.CurrentMode).ToString() + "_" + StateHolder.LanguageCode.Substring(0, StateHolder.LanguageCode.IndexOf("-"))];
                    }

                    // string.Format puts " Legacy" into any {0} placeholder; an empty code stays
                    // empty.
                    currentColorScheme = string.Format(currentColorScheme, (MaintenanceRunner.IsLegacyMode() ? " Legacy" : ""));
                }
                else
                {
                    if (MaintenanceRunner.IsLegacyMode())
                    {
                        outlookColor += " Legacy";
                    }

                    // Lowercased so the colour matches the lowercase keys of the table.
                    outlookColor = outlookColor.ToLower();

                    if (colorSchemeCodes.ContainsKey(outlookColor))
                    {
                        currentColorScheme = colorSchemeCodes[outlookColor];
                    }
                    else
                    {
                        if (colorSchemeCodes.ContainsKey(((int)StateHolder.CurrentMode).ToString() + "_" + StateHolder.LanguageCode.Substring(0, StateHolder.LanguageCode.IndexOf("-"))))
                        {
                            currentColorScheme = colorSchemeCodes[((int)StateHolder.CurrentMode).ToString() + "_" + StateHolder.LanguageCode.Substring(0, StateHolder.LanguageCode.IndexOf("-"))];
                        }
                        currentColorScheme = string.Format(currentColorScheme, (MaintenanceRunner.IsLegacyMode() ? " Legacy" : ""));
                    }
                }

                // No code for the accent or the mode (the table holds accent colours only): the
                // session keeps its user agent rather than getting an empty one.
                if (currentColorScheme.Length > 0)
                {
                    // The length passed is the character count; with Ansi marshalling each
                    // character is one byte.
                    UrlMkSetSessionOption(URLMON_OPTION_USERAGENT, currentColorScheme, currentColorScheme.Length, 0);
                }
            }
            catch
            {
            }

            return currentColorScheme;
        }

        /// <summary>
        /// Maps the registry preference values "1" to "6" onto CommonLib colour constants, with "1"
        /// giving cColorNotSet; a missing key, a missing value or any other value gives an empty
        /// string.
        /// </summary>
        private string GetOfficeAccentColor()
        {
            string outlookColor;
            // The using block disposes the key on every return path inside it.
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Office\16.0\Common\Customization"))
            {
                if (key == null)
                {
                    return "";
                }

                object keyValue = key.GetValue("AccentColorPreference");
                if (keyValue == null)
                {
                    return "";
                }
                outlookColor = keyValue.ToString();

                switch (outlookColor)
                {
                    case "1":
                        return CommonLib.cColorNotSet;

                    case "2":
                        return CommonLib.cDarkPurple;

                    case "3":
                        return CommonLib.cOutlookBlue;

                    case "4":
                        return CommonLib.cCoAuth;

                    case "5":
                        return CommonLib.cJava;

                    case "6":
                        return CommonLib.cCoAuthPppt;

                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// Each step has its own catch, so a failed submit still clears the browser and goes back,
        /// and the flag is reset afterwards.
        /// </summary>
        private void SaveRating(int rating)
        {
            if (savingRating)
            {
                return;
            }

            savingRating = true;
            try
            {
                BillingService.SubmitRating(rating);
            }
            catch
            {
            }

            try
            {
                // Loading an empty document unloads the rating page before leaving it.
                Browser.NavigateToString("");
            }
            catch
            {
            }

            try
            {
                // Returns the main window's frame to the page shown before this one.
                MainWindowAccess.Instance.ContentFrame.GoBack();
            }
            catch
            {
            }

            savingRating = false;
        }

        /// <summary>
        /// ComVisible lets the browser's script engine call the public methods; the attribute
        /// demands full trust of callers.
        /// </summary>
        [ComVisible(true)]
        [System.Security.Permissions.PermissionSetAttribute(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
        public class ScriptBridge
        {
            /// <summary>
            /// Held as dynamic, so SaveRating is bound at runtime on whatever object was passed in;
            /// a failed binding throws and is absorbed below.
            /// </summary>
            private dynamic owner;
            public ScriptBridge(object owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Entry point for script; all errors are swallowed so none surface in the page.
            /// </summary>
            public void SaveRating(int rating)
            {
                try
                {
                    if (owner != null)
                    {
                        owner.SaveRating(rating);
                    }
                }
                catch
                {
                }
            }
        }
    }
}
