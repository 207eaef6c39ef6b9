using System.Threading;

namespace Validation
{
    /// <summary>
    /// Reports the running session's progress (answered and correct counts, elapsed time) to the
    /// exam server once a minute while the session runs.
    /// </summary>
    public static class ProgressReporter
    {
        private static Timer timer;

        public static void Start()
        {
            if (timer != null)
            {
                timer.Dispose();
            }
            timer = new Timer(state => Send(), null, 0, 60000);
        }

        private static void Send()
        {
            ELBERA.JSON_REQUEST request = new ELBERA.JSON_REQUEST(StringTable.Decode(313353), "progress");
            request.AddParameter("function", "progress");
            request.AddParameter("session_id", StateHolder.SessionId);
            request.AddParameter("answered", StateHolder.AnsweredCount);
            request.AddParameter("correct", StateHolder.CorrectCount);
            request.AddParameter("total", StateHolder.TotalCount);
            request.AddParameter("elapsed", StateHolder.ElapsedTime);
            try
            {
                new ExamWebClient().SendRequest(StringTable.Decode(1153123), request, false, "");
            }
            catch (System.Net.WebException)
            {
            }
        }
    }
}
