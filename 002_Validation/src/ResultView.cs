using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Validation
{
    /// <summary>
    /// The main window's page showing an exam question's outcome after it was checked: the
    /// question and a mark for its rating (2 all points, 1 some, 0 none).
    /// </summary>
    public class ResultView : Page
    {
        public static ResultView Instance = new ResultView();

        private readonly TextBlock question = new TextBlock { FontSize = 18, Margin = new Thickness(0, 0, 12, 0), VerticalAlignment = VerticalAlignment.Center };
        private readonly Ellipse mark = new Ellipse { Width = 24, Height = 24 };

        public ResultView()
        {
            StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(24) };
            panel.Children.Add(this.question);
            panel.Children.Add(this.mark);
            this.Content = panel;
        }

        public void ShowResult(int questionId, int rating)
        {
            this.question.Text = questionId.ToString();
            this.mark.Fill = rating == 2 ? Brushes.Green : rating == 1 ? Brushes.Orange : Brushes.Red;
            MainWindowAccess.Instance.ContentFrame.Navigate(this);
        }
    }
}
