using System;
using LorbeTia;
using Xunit;

namespace Validation.Tests
{
    // The interop library driven through its MainApp interface, with the managed server stand-in
    // (stubs/LorbeTia) behind it; events go through the library's event provider and sink helper.
    public class LorbeTiaTests
    {
        [Fact]
        public void RunAndClosingStartAndStopTheServer_ReleasingItUnadvisesTheSinks()
        {
            MainApp app = new MainAppServer();
            int closed = 0;
            app.CloseAvi += () => closed++;

            app.Run();
            Assert.Equal(MainAppServer.State.Running.ToString(), app.GetStatus());
            app.Closing();
            Assert.Equal(MainAppServer.State.Stopped.ToString(), app.GetStatus());
            bool canDownload = true;
            app.NextStep(ref canDownload);
            Assert.False(canDownload);

            app.myEvent_CloseAvi();
            Assert.Equal(1, closed);
            // The provider's cleanup unadvises every sink, so the server reaches nobody after it.
            ((IDisposable)app).Dispose();
            app.myEvent_CloseAvi();
            Assert.Equal(1, closed);
        }

        // The README example.
        [Fact]
        public void DownloadStepReportsProgress()
        {
            var server = new MainAppServer();
            server.Files.Add("lesson1", 2048);
            server.Files.Add("lesson2", 1024);
            MainApp app = server;
            int steps = 0;
            app.Progress += () => steps++;
            app.Run();
            bool canDownload = false;
            app.NextStep(ref canDownload);
            string status = app.GetStatus();
            app.DownloadOK("lesson1", 2048);
            int total = 0, current = 0;
            bool usable = app.GetProgressBar(ref total, ref current);

            Assert.True(canDownload);
            Assert.Equal(MainAppServer.State.Downloading.ToString(), status);
            Assert.True(usable);
            Assert.Equal(3072, total);
            Assert.Equal(2048, current);
            Assert.Equal(2, steps);

            app.NextStep(ref canDownload);
            app.DownloadOK("lesson2", 1024);
            app.NextStep(ref canDownload);
            Assert.False(canDownload);
            Assert.Equal(MainAppServer.State.Ready.ToString(), app.GetStatus());
        }

        [Fact]
        public void EventsReachTheirHandlersThroughProviderAndSinkHelper_ByRefEditsComeBack()
        {
            var server = new MainAppServer();
            server.Videos.Add("intro");
            MainApp app = server;
            string asked = null;
            __MainApp_DownloadAviEventHandler fetch = (ref string a) => { asked = a; a = "intro"; };
            int closed = 0;
            __MainApp_CloseAviEventHandler onClose = () => closed++;
            app.DownloadAvi += fetch;
            app.CloseAvi += onClose;

            string key = "missing";
            object played = app.PlayAvi(ref key);
            Assert.Equal("missing", asked);
            Assert.Equal("intro", key);
            Assert.Equal(true, played);

            // Removing one of two handlers unadvises only its sink.
            app.DownloadAvi -= fetch;
            asked = null;
            key = "other";
            Assert.Equal(false, app.PlayAvi(ref key));
            Assert.Null(asked);
            Assert.Equal("other", key);
            app.myEvent_CloseAvi();
            Assert.Equal(1, closed);
        }
    }
}
