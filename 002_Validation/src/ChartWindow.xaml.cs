/*
 * Shows a chart file in a browser control that fills the window, sized to fit a grid. A main
 * instance saves the main window's menu background and paints it orange on creation, then restores
 * it on closing. Window_Loaded places the window over the main window's message box before
 * rendering, so the grid size is known. Closing disposes the browser, and then either re-enables
 * the main menu or closes the shell window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace Validation;
/// <summary>
/// Logika interakce pro ChartWindow.xaml
/// </summary>
public partial class ChartWindow
{
    /// <summary>
    /// Holds the menu background replaced in the constructor; Window_Closing puts it back, but only
    /// when bMain is true.
    /// </summary>
    private SolidColorBrush savedMenuBrush;
    private string chartPath = string.Empty;
    private bool bMain = true;
    private bool bButtonClick;
    // Models.Navigate sets these from the chart's item record; its title is shown as the window's.
    public int Code;
    public int WidthSetting;
    public int HeightSetting;
    public int TimeLimit;
    public string TitleText
    {
        get { return Title; }
        set { Title = value; }
    }
    // Models.Navigate opens a chart this way once it has copied the chart's file to this path.
    public ChartWindow() : this(StateHolder.LocalRootPath + StringTable.Decode(1342077))
    {
    }
    /// <summary>
    /// The menu is recolored only for main instances, so this stays paired with the matching
    /// restore in Window_Closing.
    /// </summary>
    public ChartWindow(string chartPath, bool bMain = true)
    {
        InitializeComponent();
        if (bMain)
        {
            savedMenuBrush = AppWindows.Document2.mpTranspTVMenu300.Background as SolidColorBrush;
            AppWindows.Document2.mpTranspTVMenu300.Background = new SolidColorBrush(Color.FromArgb(255, 229, 105, 9));
        }
        this.chartPath = chartPath;
        this.bMain = bMain;
        Title = StateHolder.Texts[575];
        BillingService.CheckForUpdates(true, false);
    }
    public async void RenderChartAsync(string chartPath)
    {
        string text = "";
        string imgSource = StringTable.Decode(1721260) + chartPath + StringTable.Decode(1722806);
        // The width is capped at 1850 and keeps 20 pixels of margin. For example, an ActualWidth
        // of 1000 gives a width of 980 and a height of 637.
        int chartWidth = Math.Min((int)ChartGrid.ActualWidth - 20, 1850);
        int chartHeight = (int)((double)chartWidth * 0.65);
        // If the 0.65 ratio would overflow the grid height minus 100, height becomes the limit and
        // width is derived back from it. For example, an ActualHeight of 600 gives a height of 500
        // and a width of 769.
        if (chartHeight > (int)ChartGrid.ActualHeight - 100)
        {
            chartHeight = (int)ChartGrid.ActualHeight - 100;
            chartWidth = (int)((double)chartHeight / 0.65);
        }
        MaintenanceRunner.IsSystemDarkMode();
        text = StringTable.Decode(1722839) + imgSource + StringTable.Decode(1722570) + chartWidth + StringTable.Decode(1722589) + chartHeight + StringTable.Decode(1722610);
        ChartBrowser.Margin = new Thickness(0.0, 40.0, 0.0, 0.0);
        ChartBrowser.NavigateToString(text);
    }
    private void BtnClose_Click(object sender, RoutedEventArgs e)
    {
        Close();
    }
    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
        Left = AppWindows.Document2.Left;
        Top = AppWindows.Document2.Top;
        Width = AppWindows.Document2.mpMsgBox.ActualWidth;
        Height = AppWindows.Document2.mpMsgBox.ActualHeight;
        MemoryCleaner.Refresh();
        // This runs after positioning, because the sizing reads ChartGrid's actual size, which WPF
        // leaves at zero until layout has run.
        RenderChartAsync(chartPath);
        base.Visibility = Visibility.Visible;
        UpdateLayout();
        MemoryCleaner.Refresh();
    }
    private async void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
        MaintenanceRunner.IsSystemDarkMode(MaintenanceRunner.ServiceCode.None);
        if (bMain)
        {
            AppWindows.Document2.mpMsgBox.Content = null;
            if (DynamicBinder.Entries[StateHolder.ResultIndex].board)
            {
                if (OpenWindowRef.Document2 == null)
                {
                    AppWindows.Document2.mpTranspTVMenu.IsEnabled = true;
                    AppWindows.Document2.buMenu.IsEnabled = true;
                    AppWindows.Document2.UpdateLayout();
                }
            }
        }
        else
        {
            // A non-main instance closes the shell window instead of touching the main window's
            // menu.
            ShellWindowRef.Document2.Close();
        }
        MemoryCleaner.Refresh();
        try
        {
            try
            {
                ChartBrowser.Dispose();
            }
            catch
            {
            }
        }
        finally
        {
            // The field is cleared even if Dispose throws, which the empty catch swallows.
            ChartBrowser = null;
        }
        GC.Collect();
        if (bMain)
        {
            AppWindows.Document2.mpTranspTVMenu300.Background = savedMenuBrush;
            AppWindows.Document2.Focus();
        }
        // This pairs with the constructor's call, with the two flags swapped.
        BillingService.CheckForUpdates(false, true);
    }
    private void WB_Navigating(object sender, System.Windows.Navigation.NavigatingCancelEventArgs e)
    {
        if (!bButtonClick && !(e.Uri == null))
        {
            bool isOther = e.Uri.ToString() != StringTable.Decode(255421);
        }
    }
}
