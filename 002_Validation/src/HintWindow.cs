using System.Windows;
using System.Windows.Controls;

namespace Validation
{
    /// <summary>The window that shows the hint of the current question.</summary>
    public partial class HintWindow : Window
    {
        public static HintWindow Instance;
        /// <summary>Whether the hint was shown when the page was left, so it comes back with it.</summary>
        public bool WasVisible;
        private readonly TextBlock hint = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(8) };

        public HintWindow()
        {
            Content = hint;
            SizeToContent = SizeToContent.Height;
            Width = 360;
            IsVisibleChanged += (sender, e) => WasVisible = IsVisible;
        }

        /// <summary>Shows the hint of the question being worked on.</summary>
        public void UpdateHint()
        {
            DynamicBinder.Answer[] entries = DynamicBinder.Entries;
            int index = StateHolder.ResultIndex;
            hint.Text = entries != null && index >= 0 && index < entries.Length && entries[index] != null ? entries[index].Hint ?? "" : "";
        }

        /// <summary>Keeps the window inside the work area.</summary>
        public void FitToWindow()
        {
            Rect area = SystemParameters.WorkArea;
            if (Left + Width > area.Right) Left = area.Right - Width;
            if (Top + ActualHeight > area.Bottom) Top = area.Bottom - ActualHeight;
            if (Left < area.Left) Left = area.Left;
            if (Top < area.Top) Top = area.Top;
        }
    }
}
