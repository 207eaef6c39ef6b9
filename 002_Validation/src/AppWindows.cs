using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Validation
{
    /// <summary>
    /// The window that shows a task's material (ChartWindow lays itself over its message area).
    /// Made when it is first needed.
    /// </summary>
    public static class AppWindows
    {
        public static AppWindow Document2 = new AppWindow();
    }

    /// <summary>
    /// The task material window: a menu bar (its panel, menu and menu button), the message area
    /// windows are laid over, and back and next buttons.
    /// </summary>
    public class AppWindow : Window
    {
        public readonly Border mpTranspTVMenu300 = new Border { Padding = new Thickness(4) };
        public readonly StackPanel mpTranspTVMenu = new StackPanel { Orientation = Orientation.Horizontal };
        public readonly Button buMenu = new Button { Content = "\u2261", Padding = new Thickness(8, 2, 8, 2) };
        public readonly ContentControl mpMsgBox = new ContentControl();
        public readonly Button BackButton = new Button { Content = "<", Padding = new Thickness(8, 2, 8, 2) };
        public readonly Button NextButton = new Button { Content = ">", Padding = new Thickness(8, 2, 8, 2) };

        /// <summary>The values a task handed to the window by name (Store).</summary>
        public readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        public AppWindow()
        {
            this.Width = 1024;
            this.Height = 720;
            this.Title = StateHolder.Texts == null ? "" : StateHolder.Texts[1];
            this.mpTranspTVMenu.Children.Add(this.buMenu);
            this.mpTranspTVMenu.Children.Add(this.BackButton);
            this.mpTranspTVMenu.Children.Add(this.NextButton);
            this.mpTranspTVMenu300.Child = this.mpTranspTVMenu;
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(this.mpTranspTVMenu300, Dock.Top);
            panel.Children.Add(this.mpTranspTVMenu300);
            panel.Children.Add(this.mpMsgBox);
            this.Content = panel;
        }

        /// <summary>Keeps a value under its name; a later value replaces the earlier one.</summary>
        public void Store(string name, string value)
        {
            this.Values[name] = value;
        }
    }
}
