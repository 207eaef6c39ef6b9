using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Threading;

namespace Validation
{
    /// <summary>
    /// Lets the program's windows handle what waits for them (input, drawing) while a task waits or
    /// before it opens a document. Without the windows (WPF not loaded) there is nothing to handle.
    /// </summary>
    public static class ProcessHelper
    {
        public static void Initialize()
        {
            if (AppDomain.CurrentDomain.GetAssemblies().Any(assembly => assembly.GetName().Name == "PresentationFramework"))
            {
                DoEvents();
            }
        }

        /// <summary>Runs the dispatcher until everything queued before this call is done.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DoEvents()
        {
            DispatcherFrame frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(state =>
            {
                ((DispatcherFrame)state).Continue = false;
                return null;
            }), frame);
            Dispatcher.PushFrame(frame);
        }
    }
}
