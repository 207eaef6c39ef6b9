/*
 * Shows a message window that closes itself after a countdown. The constructor fills the texts and
 * starts a one-second timer. Each tick lowers the remaining seconds and rewrites the countdown
 * line. The window closes when the count reaches zero or when the button is clicked.
 */
using System;

namespace Validation
{
    public partial class CountdownWindow : System.Windows.Window
    {
        System.Windows.Threading.DispatcherTimer countdownTimer = new System.Windows.Threading.DispatcherTimer();
        /// <summary>
        /// The first tick decrements before displaying, so 31 first shows as 30 after one second.
        /// </summary>
        int secondsLeft = 31;
        public CountdownWindow()
        {
            InitializeComponent();

            MessageText.TextWrapping = System.Windows.TextWrapping.Wrap;
            MessageText.Text
                = StateHolder.Texts[1106];

            CountdownText.Text
                = StringTable.Decode(175247);

            MemoryCleaner.Refresh();

            countdownTimer.Interval = new TimeSpan(0, 0, 1);
            countdownTimer.Tick += new EventHandler(CountdownTimer_Tick);
            countdownTimer.Start();
        }

        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Close();
        }
        private void CountdownTimer_Tick(object sender, EventArgs e)
        {
            secondsLeft--;
            CountdownText.Text
                = StringTable.Decode(1630585)
                + secondsLeft.ToString()
                + StringTable.Decode(16030);

            // Reached on the 31st tick, about 31 seconds after opening.
            if (secondsLeft <= 0)
            {
                Close();
            }
        }
    }
}
