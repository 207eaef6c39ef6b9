using System;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Validation
{
    partial class Models
    {
        /// <summary>
        /// The clock, question counter, progress and status displays of an exam page. None is made
        /// by the program's files; ExamRunner.Launch restarts the timers of those that exist when a
        /// paused test goes on.
        /// </summary>
        public static DisplayControl ClockControl;
        public static DisplayControl CounterControl;
        public static DisplayControl ProgressControl;
        public static DisplayControl StatusControl;

        /// <summary>
        /// A display whose text comes from a source it asks again on each tick of its refresh and
        /// update timers; the blink timer makes it flash and the animation timer fades it in.
        /// </summary>
        public class DisplayControl : ContentControl
        {
            public DispatcherTimer RefreshTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
            public DispatcherTimer UpdateTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(250) };
            public DispatcherTimer BlinkTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500) };
            public DispatcherTimer AnimationTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(50) };

            private readonly Func<string> source;

            public DisplayControl(Func<string> source)
            {
                this.source = source;
                this.RefreshTimer.Tick += (sender, e) => this.Content = this.source();
                this.UpdateTimer.Tick += (sender, e) => this.Content = this.source();
                this.BlinkTimer.Tick += (sender, e) => this.Opacity = this.Opacity < 1 ? 1 : 0.4;
                this.AnimationTimer.Tick += (sender, e) =>
                {
                    this.Opacity = Math.Min(1, this.Opacity + 0.1);
                    if (this.Opacity >= 1)
                    {
                        this.AnimationTimer.Stop();
                    }
                };
            }
        }
    }
}
