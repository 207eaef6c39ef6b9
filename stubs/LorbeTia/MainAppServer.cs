// Stands in for the LorbeTia COM server (the MainApp coclass, MainAppClass in the interop library),
// which cannot run here: there is no COM. A managed object implementing MainApp that keeps what its
// members imply (the files to download, the download steps and bytes, the status, the player, the
// language strings) from what a test or the caller puts in. It raises the __MainApp events through
// its IConnectionPointContainer, so the library's own __MainApp_EventProvider and
// __MainApp_SinkHelper deliver them, as they do for the COM object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;

namespace LorbeTia
{
    public class MainAppServer : MainApp, IConnectionPointContainer, IDisposable
    {
        /// <summary>What GetStatus answers, from the server's state.</summary>
        public enum State { Stopped, Running, Downloading, Paused, Ready }

        private enum Player { None, Avi, Practice, Elbera }

        /// <summary>The files the server offers for download: key and size in bytes, in order.</summary>
        public readonly Dictionary<string, int> Files = new Dictionary<string, int>();

        /// <summary>The keys that have a video, a practice, an ELBERA test (with its questions).</summary>
        public readonly HashSet<string> Videos = new HashSet<string>();
        public readonly HashSet<string> Practices = new HashSet<string>();
        public readonly Dictionary<string, string> ElberaQuestions = new Dictionary<string, string>();

        /// <summary>The ELBERA results the server holds, by key.</summary>
        public readonly Dictionary<string, string> ElberaResults = new Dictionary<string, string>();

        /// <summary>The address and message myEvent_gotourl hands to the gotourl handlers; their edits come back here.</summary>
        public string GotoUrl = "";
        public string GotoMessage = "";

        /// <summary>The keys FileExport was asked for, in order.</summary>
        public readonly List<string> Exported = new List<string>();

        private readonly MainAppConnectionPoint connectionPoint;
        private __MainApp_Event eventProvider;
        private bool running;
        private bool writingStopped;
        private readonly Dictionary<string, int> listed = new Dictionary<string, int>();
        private readonly Dictionary<string, int> downloaded = new Dictionary<string, int>();
        private string stepKey;
        private string key = "";
        private Player player;
        private readonly List<string> langStrings = new List<string>();

        public MainAppServer()
        {
            connectionPoint = new MainAppConnectionPoint(this);
        }

        // --- connection point container, as the COM object offers it ---

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            // Not offered (E_NOTIMPL); callers ask for the one interface they know.
            throw new NotImplementedException();
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != typeof(__MainApp).GUID)
            {
                throw new COMException("No connection point for this interface.", MainAppConnectionPoint.CONNECT_E_NOCONNECTION);
            }
            ppCP = connectionPoint;
        }

        /// <summary>
        /// The event provider the runtime makes for a COM object: the one named by
        /// __MainApp_Event's ComEventInterface attribute, made on first use with this object as
        /// its connection point container.
        /// </summary>
        private __MainApp_Event Events
        {
            get
            {
                if (eventProvider == null)
                {
                    ComEventInterfaceAttribute attribute = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(__MainApp_Event), typeof(ComEventInterfaceAttribute));
                    eventProvider = (__MainApp_Event)Activator.CreateInstance(attribute.EventProvider, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { this }, null);
                }
                return eventProvider;
            }
        }

        public event __MainApp_ProgressEventHandler Progress
        {
            add { Events.Progress += value; }
            remove { Events.Progress -= value; }
        }

        public event __MainApp_DownloadAviEventHandler DownloadAvi
        {
            add { Events.DownloadAvi += value; }
            remove { Events.DownloadAvi -= value; }
        }

        public event __MainApp_Ev2EventHandler Ev2
        {
            add { Events.Ev2 += value; }
            remove { Events.Ev2 -= value; }
        }

        public event __MainApp_CloseAviEventHandler CloseAvi
        {
            add { Events.CloseAvi += value; }
            remove { Events.CloseAvi -= value; }
        }

        public event __MainApp_gotourlEventHandler gotourl
        {
            add { Events.gotourl += value; }
            remove { Events.gotourl -= value; }
        }

        /// <summary>
        /// Stands in for releasing the COM object: the runtime then disposes the event providers it
        /// made for it, which unadvises their sinks.
        /// </summary>
        public void Dispose()
        {
            IDisposable provider = eventProvider as IDisposable;
            eventProvider = null;
            if (provider != null)
            {
                provider.Dispose();
            }
        }

        // --- start and stop ---

        public void Run()
        {
            running = true;
            ListFiles_Update();
        }

        public void Closing()
        {
            running = false;
            stepKey = null;
            player = Player.None;
        }

        public string GetStatus()
        {
            if (!running)
            {
                return State.Stopped.ToString();
            }
            if (writingStopped)
            {
                return State.Paused.ToString();
            }
            if (stepKey != null)
            {
                return State.Downloading.ToString();
            }
            if (listed.Count > 0 && NextPending() == null)
            {
                return State.Ready.ToString();
            }
            return State.Running.ToString();
        }

        // --- downloading ---

        /// <summary>Takes the offered files as the list to download; what was already downloaded stays done.</summary>
        public void ListFiles_Update()
        {
            listed.Clear();
            foreach (KeyValuePair<string, int> file in Files)
            {
                listed.Add(file.Key, file.Value);
            }
        }

        private string NextPending()
        {
            foreach (string fileKey in listed.Keys)
            {
                if (!downloaded.ContainsKey(fileKey))
                {
                    return fileKey;
                }
            }
            return null;
        }

        /// <summary>
        /// One download step: hands out the next file not yet downloaded, while the server runs and
        /// writing is not stopped. CanDownload says whether there is one.
        /// </summary>
        public void NextStep(ref bool CanDownload)
        {
            stepKey = (running && !writingStopped) ? NextPending() : null;
            CanDownload = stepKey != null;
            if (CanDownload)
            {
                RaiseProgress();
            }
        }

        public void DownloadOK(string mKey1, int myBytesDownload)
        {
            if (!listed.ContainsKey(mKey1))
            {
                return;
            }
            downloaded[mKey1] = myBytesDownload;
            if (stepKey == mKey1)
            {
                stepKey = null;
            }
            RaiseProgress();
        }

        /// <summary>Total bytes of the listed files and the bytes downloaded of them; false while nothing is listed.</summary>
        public bool GetProgressBar(ref int myTotal, ref int myCurrent)
        {
            int total = 0;
            int current = 0;
            foreach (KeyValuePair<string, int> file in listed)
            {
                total += file.Value;
                int bytes;
                if (downloaded.TryGetValue(file.Key, out bytes))
                {
                    current += bytes;
                }
            }
            myTotal = total;
            myCurrent = current;
            return listed.Count > 0;
        }

        public void WritingFilesStop()
        {
            writingStopped = true;
        }

        public void WritingFilesSContinue()
        {
            writingStopped = false;
        }

        /// <summary>A table of the listed files: key, size, bytes downloaded. The document is left as given.</summary>
        public string htmlShowStatusForAll(ref object myDoc)
        {
            StringBuilder html = new StringBuilder("<table>");
            foreach (KeyValuePair<string, int> file in listed)
            {
                int bytes;
                downloaded.TryGetValue(file.Key, out bytes);
                html.Append("<tr><td>").Append(file.Key).Append("</td><td>").Append(file.Value).Append("</td><td>").Append(bytes).Append("</td></tr>");
            }
            return html.Append("</table>").ToString();
        }

        public void FileExport(ref string aKey)
        {
            Exported.Add(aKey);
        }

        // --- player ---

        public void mySetKey(ref string a)
        {
            key = a;
        }

        public bool myHasVideo()
        {
            return Videos.Contains(key);
        }

        public bool myHasPractice()
        {
            return Practices.Contains(key);
        }

        public bool myHasELBERA()
        {
            return ElberaQuestions.ContainsKey(key);
        }

        public bool myPlayAVI()
        {
            return Play(myHasVideo(), Player.Avi);
        }

        public bool myPlayPractice()
        {
            return Play(myHasPractice(), Player.Practice);
        }

        public bool myPlayELBERA()
        {
            return Play(myHasELBERA(), Player.Elbera);
        }

        private bool Play(bool has, Player what)
        {
            if (has)
            {
                player = what;
            }
            return has;
        }

        /// <summary>
        /// Plays the video of aKey. When the server has none, it raises DownloadAvi so the host can
        /// fetch it; the key the handlers leave is the one played and the one the caller gets back.
        /// </summary>
        public object PlayAvi(ref string aKey)
        {
            key = aKey;
            if (!myHasVideo())
            {
                foreach (__MainApp sink in connectionPoint.Sinks())
                {
                    sink.DownloadAvi(ref aKey);
                }
                key = aKey;
            }
            return myPlayAVI();
        }

        public object PlayPractice(ref string aKey)
        {
            key = aKey;
            return myPlayPractice();
        }

        public object PlayELBERA(ref string aKey)
        {
            key = aKey;
            return myPlayELBERA();
        }

        public void ClosePlayer()
        {
            player = Player.None;
        }

        public void CloseAviPlayer()
        {
            if (player == Player.Avi)
            {
                player = Player.None;
            }
        }

        public void ElberaEnd()
        {
            if (player == Player.Elbera)
            {
                player = Player.None;
            }
        }

        public string ELBERAResults()
        {
            string results;
            return ElberaResults.TryGetValue(key, out results) ? results : "";
        }

        public string myELBERAGetQs()
        {
            string questions;
            return ElberaQuestions.TryGetValue(key, out questions) ? questions : "";
        }

        // --- events the host asks the server to raise ---

        public void myEvent_CloseAvi()
        {
            foreach (__MainApp sink in connectionPoint.Sinks())
            {
                sink.CloseAvi();
            }
        }

        public void myEvent_gotourl()
        {
            foreach (__MainApp sink in connectionPoint.Sinks())
            {
                sink.gotourl(ref GotoUrl, ref GotoMessage);
            }
        }

        private void RaiseProgress()
        {
            foreach (__MainApp sink in connectionPoint.Sinks())
            {
                sink.Progress();
            }
        }

        // --- language strings ---

        /// <summary>Takes the language strings from a collection, in order.</summary>
        public void loadColl(ref object a)
        {
            langStrings.Clear();
            foreach (object text in (IEnumerable)a)
            {
                langStrings.Add(Convert.ToString(text));
            }
        }

        /// <summary>The language string with this number, counted from 1 as the collection is; empty when there is none.</summary>
        public string LANG(ref int id)
        {
            return (id >= 1 && id <= langStrings.Count) ? langStrings[id - 1] : "";
        }
    }
}
