using System.Xml;

namespace Validation
{
    /// <summary>
    /// The licence check a session runs when one of its questions needs it: the exam server is
    /// asked whether this user and machine hold a licence, and its answer is kept in LicenseState.
    /// Only the answer Granted lets Validate return true; any other answer ends the session's run,
    /// since its callers go on without looking at the result.
    /// </summary>
    public static class LicenseChecker
    {
        public const string Granted = "granted";

        /// <summary>Set by session preparation when a question needs the check.</summary>
        public static bool IsRequired;
        /// <summary>True once the server has answered in this session.</summary>
        public static bool IsChecked;
        /// <summary>The server's last answer ("" before any).</summary>
        public static string LicenseState = "";

        /// <summary>
        /// Returns true when no check is required or the server granted the licence. An answer
        /// already received is reused unless force is set; a missing answer counts as refused.
        /// </summary>
        public static bool Validate(bool force)
        {
            if (!IsRequired)
            {
                return true;
            }
            if (IsChecked && !force)
            {
                return LicenseState == Granted;
            }
            ELBERA.JSON_REQUEST request = new ELBERA.JSON_REQUEST(StringTable.Decode(1153085), "license");
            request.AddParameter("function", "license");
            request.AddParameter("user_id", StateHolder.UserId);
            request.AddParameter("machine", StateHolder.MachineName);
            request.AddParameter("version", StateHolder.AccessVersion);
            string state = "";
            try
            {
                XmlDocument response = new ExamWebClient().SendRequest(StringTable.Decode(1153123), request, false, "");
                XmlNode node = response == null ? null : response.SelectSingleNode("root/license");
                if (node != null)
                {
                    state = node.InnerText;
                }
            }
            catch (System.Net.WebException)
            {
            }
            LicenseState = state;
            IsChecked = true;
            if (state != Granted)
            {
                // The run is finished as ExamRunner.FinishSession leaves it, without results to
                // send: no task of the session is prepared any more (ExamRunner.CopyFiles).
                StateHolder.IsFinished = true;
                StateHolder.CurrentState = Difficulty.RunState.Finished;
            }
            return state == Granted;
        }
    }
}
