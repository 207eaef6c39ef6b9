/*
 * Runs a WPF rewards window where the user redeems a points balance for coupons or an hour on one
 * of their products, views a points history, and opens share or store links in the browser. All
 * data comes from shared static state: StateHolder holds the texts, the user and the ApiClient
 * with its Balance, and RequestOptions.Settings holds flags that persist between windows. The
 * constructor picks a full layout with up to three step panels, or a small layout with none, and
 * StepThrough shows one panel at a time. Each redemption button first calls DisclaimerPrompt,
 * whose confirm button runs the matching RedeemPoints call, then UpdateProgressBars and
 * LoadInfoMessage, all inside the shared PopupGrid and PopupContent. Closing runs CloseMethod,
 * then MoveToCornerAndShrink, then CloseAfterAnimation, each stage started from the Completed
 * event of the one before.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using System.Diagnostics;
using Microsoft.Win32;
using System.Linq;

namespace Validation
{
    /// <summary>
    /// Interaction logic for TicketWindow.xaml
    /// </summary>
    public partial class TicketWindow : Window
    {
        /// <summary>
        /// Holds the storyboard that is running. MoveToCornerAndShrink replaces it with a new
        /// instance for stage two, so each stage's Completed handler belongs to its own storyboard.
        /// </summary>
        Storyboard closeStoryboard;
        /// <summary>
        /// The corner point passed to the constructor. The second closing stage animates Left to
        /// its X and Top to its Y plus 50.
        /// </summary>
        Point _origin;

        /// <summary>
        /// The step that is shown. 0 means no step panel is visible, as in the small layout;
        /// otherwise it runs from 1 to totalSteps. StepClick adds or subtracts one from it.
        /// </summary>
        public int CurrentStep = 1;
        /// <summary>
        /// The number of SlotGridN and StepNBorder pairs that StepThrough looks up by name.
        /// Reaching this step counts as finishing the setup.
        /// </summary>
        int totalSteps = 3;

        /// <summary>
        /// InitializeComponent must run first, so every named element used below already exists.
        /// </summary>
        public TicketWindow(Point WindowCornerPos)
        {
            InitializeComponent();

            // The title is text 1085, a space, the user id, then a period.
            TitleText.Text = StateHolder.Texts[1085] + " " + StateHolder.UserId + ".";

            // The check box holds the inverse of ContinuedCrash. ChkStop_Click keeps the same
            // inverse mapping when the box is clicked.
            if (!RequestOptions.Settings.ContinuedCrash)
            {
                StopCheckBox.IsChecked = true;
            }
            else
            {
                StopCheckBox.IsChecked = false;
            }
            // The label is set separately from the checked state, so both branches above share it.
            StopCheckBox.Content = StateHolder.Texts[1093];

            // Only these two tenant values replace the default images. The resource path is built
            // from the tenant string, so each listed tenant needs a .png named after it in every
            // one of these eight folders.
            if (StateHolder.currentTenant == "10.2.1.32" || StateHolder.currentTenant == "tssfmg")
            {
                ((Image)SlotGrid1.Children[0]).Source = new BitmapImage(new Uri("pack://application:,,,/Images/Slot1/" + StateHolder.currentTenant + ".png"));
                ((Image)SlotGrid2.Children[0]).Source = new BitmapImage(new Uri("pack://application:,,,/Images/Slot2/" + StateHolder.currentTenant + ".png"));
                TicketIcon.Source = new BitmapImage(new Uri("pack://application:,,,/Images/Ticket/" + StateHolder.currentTenant + ".png"));
                CouponsIcon.Source = new BitmapImage(new Uri("pack://application:,,,/Images/Coupons/" + StateHolder.currentTenant + ".png"));
                ReviewIcon.Source = new BitmapImage(new Uri("pack://application:,,,/Images/Review/" + StateHolder.currentTenant + ".png"));
                SlotImage1.Source = new BitmapImage(new Uri("pack://application:,,,/Images/SlotImage/" + StateHolder.currentTenant + ".png"));
                HistoryIcon.Source = new BitmapImage(new Uri("pack://application:,,,/Images/History/" + StateHolder.currentTenant + ".png"));
                HourIcon.Source = new BitmapImage(new Uri("pack://application:,,,/Images/Hour/" + StateHolder.currentTenant + ".png"));
            }

            // The amounts on these labels match the thresholds in UpdateProgressBars: 200, 500,
            // 700, 1500, 2500 and 5000. The unit text is lowercased unless AccessVersion (not
            // currentTenant) is "tssfmg".
            if (StateHolder.AccessVersion != "tssfmg")
            {
                Coupon1Code.Text = "200 " + StateHolder.Texts[1097].ToLower();
                Coupon3Code.Text = "500 " + StateHolder.Texts[1097].ToLower();
                Coupon5Code.Text = "700 " + StateHolder.Texts[1097].ToLower();
                Coupon12Code.Text = "1500 " + StateHolder.Texts[1097].ToLower();
                Coupon25Code.Text = "2500 " + StateHolder.Texts[1097].ToLower();
                Coupon60Code.Text = "5000 " + StateHolder.Texts[1097].ToLower();
            }
            else
            {
                Coupon1Code.Text = "200 " + StateHolder.Texts[1097];
                Coupon3Code.Text = "500 " + StateHolder.Texts[1097];
                Coupon5Code.Text = "700 " + StateHolder.Texts[1097];
                Coupon12Code.Text = "1500 " + StateHolder.Texts[1097];
                Coupon25Code.Text = "2500 " + StateHolder.Texts[1097];
                Coupon60Code.Text = "5000 " + StateHolder.Texts[1097];
            }

            // ShareText is set in both layouts, before the layout is chosen.
            ShareText.Text = StateHolder.Texts[1098];
            // Stored here and read only by the closing animation.
            _origin = WindowCornerPos;

            // When access is allowed, the window gets the full 1020x620 layout with the step
            // panels; otherwise it gets the small 300x300 layout below. In both, the window is 20
            // units larger than MainGrid on each axis.
            if (MaintenanceRunner.IsAccessAllowed())
            {
                // The notifications area is hidden only when ContactNotifications is exactly 0.
                if (StateHolder.CurrentUser.ContactNotifications == 0)
                    NotificationsGrid.Visibility = System.Windows.Visibility.Collapsed;

                // The balance is shown and the coupon buttons are enabled or disabled before any
                // step becomes visible.
                PointsText.Text = StateHolder.ApiClient.Balance.ToString();
                UpdateProgressBars();

                this.Width = 1020;
                this.Height = 620;
                MainGrid.Width = 1000;
                MainGrid.Height = 600;

                // With IsSetUp set, the steps start at 1. Reaching the last step clears IsSetUp
                // inside StepThrough, so every later window opens straight at the last step, with
                // navigation hidden.
                if (RequestOptions.Settings.IsSetUp)
                {
                    StepThrough(1);
                }
                else
                {
                    StepThrough(totalSteps);
                    // This has to come after StepThrough(totalSteps), because StepThrough makes
                    // PrevStepGrid visible for any step other than 1.
                    PrevStepGrid.Visibility = System.Windows.Visibility.Collapsed;
                    StepGrid.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
            else
            {
                // The small layout hides every navigation control and leaves only the close
                // button.
                PrevStepGrid.Visibility = System.Windows.Visibility.Collapsed;
                NextStepGrid.Visibility = System.Windows.Visibility.Collapsed;
                StepGrid.Visibility = System.Windows.Visibility.Collapsed;
                CloseButton.Visibility = System.Windows.Visibility.Visible;
                this.Width = 300;
                this.Height = 300;
                MainGrid.Width = 280;
                MainGrid.Height = 280;
                // Step 0 skips the arrow logic in StepThrough and collapses every slot panel, so
                // only the fixed content and CloseButton remain.
                StepThrough(0);
            }
        }

        /// <summary>
        /// In prompt mode, the popup opens as soon as the window loads. Its heading links to the
        /// store (storeLink is true) and its button shows text 1099 instead of the default.
        /// </summary>
        private void EntireWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (StateHolder.IsPromptMode)
            {
                LoadInfoMessage(StateHolder.Texts[486], "", true, StateHolder.Texts[1099]);
            }
        }

        /// <summary>
        /// Sets CurrentStep, shows the arrows that apply, then walks steps 1 to totalSteps so that
        /// only the chosen panel is visible and its step button is orange. For example, with
        /// newStepSet 2 and totalSteps 3: both arrows are visible, SlotGrid2 and Step2Border are
        /// shown in orange, and panels 1 and 3 are collapsed and grey.
        /// </summary>
        private void StepThrough(int newStepSet)
        {
            CurrentStep = newStepSet;
            if (newStepSet == totalSteps)
            {
                // Every arrival at the final step, including the constructor's direct jump, calls
                // CheckConnection and clears IsSetUp.
                StateHolder.ApiClient.CheckConnection();
                RequestOptions.Settings.IsSetUp = false;
            }

            // For step 0, arrow visibility is left as the caller set it.
            if (newStepSet > 0)
            {
                if (newStepSet == totalSteps)
                {
                    // No Next arrow on the last step, and no Prev arrow on step 1. Together these
                    // keep StepClick within 1 to totalSteps, because collapsed elements take no
                    // mouse input.
                    NextStepGrid.Visibility = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    NextStepGrid.Visibility = System.Windows.Visibility.Visible;
                }

                if (newStepSet == 1)
                {
                    PrevStepGrid.Visibility = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    PrevStepGrid.Visibility = System.Windows.Visibility.Visible;
                }
            }

            // Every SlotGridN and StepNBorder from 1 to totalSteps must exist by name, and each
            // border's Child must be a TextBlock. The as-casts yield null otherwise, and the
            // property sets that follow would throw.
            for (int i = 1; i <= totalSteps; i++)
            {
                Grid stepGrid = (this.MainGrid.FindName("SlotGrid" + i.ToString()) as Grid);
                Border stepButton = (this.StepGrid.FindName("Step" + i.ToString() + "Border") as Border);

                // For step 0, this condition is true for every index, so all panels collapse and
                // all buttons turn grey.
                if (newStepSet == 0 || i != newStepSet)
                {
                    stepGrid.Visibility = System.Windows.Visibility.Collapsed;
                    // The border and its inner TextBlock get the same colour, so the button looks
                    // uniform.
                    stepButton.Background = new SolidColorBrush(Colors.LightGray);
                    (stepButton.Child as TextBlock).Background = new SolidColorBrush(Colors.LightGray);
                }
                else
                {
                    stepGrid.Visibility = System.Windows.Visibility.Visible;
                    stepButton.Background = new SolidColorBrush(Colors.Orange);
                    (stepButton.Child as TextBlock).Background = new SolidColorBrush(Colors.Orange);
                }
            }
        }

        /// <summary>
        /// This window closes before the main window switches to its ticket view.
        /// </summary>
        private void SeeTicket_Click(object sender, MouseButtonEventArgs e)
        {
            this.Close();
            MainWindowAccess.Instance.shortcutToMyTicket();
        }

        /// <summary>
        /// Runs after the user confirms. Products whose DefaultForeas is 100 are left out. With
        /// more than one candidate the user picks one; with exactly one it is redeemed directly;
        /// with none nothing is redeemed.
        /// </summary>
        private void GetHourClick(object sender, RoutedEventArgs e)
        {
            // Clears the disclaimer that led here, so the picker opens with an empty popup behind
            // it.
            PopupContent.Children.Clear();
            List<StateHolder.PRODUCT> eligibleProducts = new List<StateHolder.PRODUCT>();
            // A topmost window would stay above the picker dialog opened below. Topmost is not set
            // back to true in this method.
            Topmost = false;
            foreach (var product in StateHolder.CurrentUser.UserProducts)
            {
                // Products with any other DefaultForeas value, including 0, count as eligible.
                if (product.DefaultForeas != 100)
                {
                    eligibleProducts.Add(product);
                }
            }

            if (eligibleProducts.Count > 1)
            {
                ProductPickerWindow productPicker = new ProductPickerWindow(eligibleProducts);
                productPicker.ShowDialog();
                // An empty SelectedName means the picker closed without a choice. The popup is
                // hidden, nothing is redeemed and the balance is not refreshed.
                if (productPicker.SelectedName == "")
                {
                    PopupGrid.Visibility = System.Windows.Visibility.Collapsed;
                    return;
                }
                else
                {
                    string productAndSubscription = productPicker.SelectedName.Replace(StringTable.Decode(323903), "");
                    // SelectedName is the name the picker gives the chosen option: Decode(323903),
                    // the product id, Decode(133017), the subscription id. Without the prefix it
                    // splits on Decode(133017) into the product id and the subscription id.
                    StateHolder.ApiClient.RedeemPoints(RewardsAccount.RedeemMethod.Direct, int.Parse(productAndSubscription.Split(new string[] { StringTable.Decode(133017) }, StringSplitOptions.RemoveEmptyEntries)[0]), int.Parse(productAndSubscription.Split(new string[] { StringTable.Decode(133017) }, StringSplitOptions.RemoveEmptyEntries)[1]));
                }
            }
            else if (eligibleProducts.Count == 1)
            {
                // With exactly one eligible product, no picker is shown and its ids are passed
                // straight to RedeemPoints.
                StateHolder.ApiClient.RedeemPoints(RewardsAccount.RedeemMethod.Direct, eligibleProducts[0].ProductID, eligibleProducts[0].SubscriptionID);
            }
            else
            {
                // With no eligible product, the popup just closes. The balance display is not
                // touched and no message appears.
                PopupGrid.Visibility = System.Windows.Visibility.Collapsed;
                return;
            }

            // LoadInfoMessage below makes PopupGrid visible again, so in the end the popup shows
            // the confirmation (text 1089) with no code block and no clipboard copy.
            PopupGrid.Visibility = System.Windows.Visibility.Collapsed;
            PointsText.Text = StateHolder.ApiClient.Balance.ToString();
            UpdateProgressBars();
            LoadInfoMessage(StateHolder.Texts[1089], "", false, "");
        }

        /// <summary>
        /// This is the click on the icon. Passing GetHourClick as a RoutedEventHandler picks the
        /// RoutedEventArgs overload, so the confirm button runs the redemption above. Each coupon
        /// pair below is wired the same way.
        /// </summary>
        private void GetHourClick(object sender, MouseButtonEventArgs e)
        {
            DisclaimerPrompt(StateHolder.Texts[1083], GetHourClick);
        }

        /// <summary>
        /// Coupon1 through Coupon60 map to the RedeemMethod values Coupon, Subscription, Bundle,
        /// Gift, Donation and Credit. UpdateProgressBars enables them from balances of 200, 500,
        /// 700, 1500, 2500 and 5000.
        /// </summary>
        private void GetCoupon1Click(object sender, MouseButtonEventArgs e)
        {
            DisclaimerPrompt(StateHolder.Texts[1095], GetCoupon1Click);
        }

        private void GetCoupon1Click(object sender, RoutedEventArgs e)
        {
            // The coupon methods pass 0 for both the product id and the subscription id; only the
            // Direct method in GetHourClick passes real ids. The returned string is shown as the
            // code.
            string result = StateHolder.ApiClient.RedeemPoints(RewardsAccount.RedeemMethod.Coupon, 0, 0);
            PointsText.Text = StateHolder.ApiClient.Balance.ToString();
            UpdateProgressBars();
            // If result is empty, LoadInfoMessage shows only text 1084 and the dismiss button,
            // with no code block and no clipboard copy.
            LoadInfoMessage(StateHolder.Texts[1084], result);
        }

        private void GetCoupon3Click(object sender, MouseButtonEventArgs e)
        {
            DisclaimerPrompt(StateHolder.Texts[1095], GetCoupon3Click);
        }

        private void GetCoupon3Click(object sender, RoutedEventArgs e)
        {
            // Same sequence as GetCoupon1Click, but redeems with the Subscription method.
            string result = StateHolder.ApiClient.RedeemPoints(RewardsAccount.RedeemMethod.Subscription, 0, 0);
            PointsText.Text = StateHolder.ApiClient.Balance.ToString();
            UpdateProgressBars();
            LoadInfoMessage(StateHolder.Texts[1084], result);
        }

        private void GetCoupon5Click(object sender, MouseButtonEventArgs e)
        {
            DisclaimerPrompt(StateHolder.Texts[1095], GetCoupon5Click);
        }

        private void GetCoupon5Click(object sender, RoutedEventArgs e)
        {
            // Same sequence, but redeems with the Bundle method.
            string result = StateHolder.ApiClient.RedeemPoints(RewardsAccount.RedeemMethod.Bundle, 0, 0);
            PointsText.Text = StateHolder.ApiClient.Balance.ToString();
            UpdateProgressBars();
            LoadInfoMessage(StateHolder.Texts[1084], result);
        }

        private void GetCoupon12Click(object sender, MouseButtonEventArgs e)
        {
            DisclaimerPrompt(StateHolder.Texts[1095], GetCoupon12Click);
        }

        private void GetCoupon12Click(object sender, RoutedEventArgs e)
        {
            // Same sequence, but redeems with the Gift method.
            string result = StateHolder.ApiClient.RedeemPoints(RewardsAccount.RedeemMethod.Gift, 0, 0);
            PointsText.Text = StateHolder.ApiClient.Balance.ToString();
            UpdateProgressBars();
            LoadInfoMessage(StateHolder.Texts[1084], result);
        }

        private void GetCoupon25Click(object sender, MouseButtonEventArgs e)
        {
            DisclaimerPrompt(StateHolder.Texts[1095], GetCoupon25Click);
        }

        private void GetCoupon25Click(object sender, RoutedEventArgs e)
        {
            // Same sequence, but redeems with the Donation method.
            string result = StateHolder.ApiClient.RedeemPoints(RewardsAccount.RedeemMethod.Donation, 0, 0);
            PointsText.Text = StateHolder.ApiClient.Balance.ToString();
            UpdateProgressBars();
            LoadInfoMessage(StateHolder.Texts[1084], result);
        }

        private void GetCoupon60Click(object sender, MouseButtonEventArgs e)
        {
            DisclaimerPrompt(StateHolder.Texts[1095], GetCoupon60Click);
        }

        private void GetCoupon60Click(object sender, RoutedEventArgs e)
        {
            // Same sequence, but redeems with the Credit method, the 5000 tier.
            string result = StateHolder.ApiClient.RedeemPoints(RewardsAccount.RedeemMethod.Credit, 0, 0);
            PointsText.Text = StateHolder.ApiClient.Balance.ToString();
            UpdateProgressBars();
            LoadInfoMessage(StateHolder.Texts[1084], result);
        }

        /// <summary>
        /// Runs when the close button is pressed.
        /// </summary>
        private void CloseMethod(object sender, RoutedEventArgs e)
        {
            // In prompt mode there is no animation: this window and the main window both close at
            // once.
            if (StateHolder.IsPromptMode)
            {
                Close();
                MainWindowAccess.Instance.Close();
                return;
            }

            // Closing is animated in two stages. The height shrinks to 30 over half a second; then
            // MoveToCornerAndShrink moves the window and shrinks its width; then CloseAfterAnimation closes it.
            closeStoryboard = new Storyboard();

            // No From value is given, so the height animates from its current value down to 30.
            // With the default HoldEnd fill, it stays at 30 while stage two runs.
            DoubleAnimation heightAnimation1 = new DoubleAnimation(30, TimeSpan.FromSeconds(.5));
            closeStoryboard.Children.Add(heightAnimation1);
            // The target is found by this.Name within the window's namescope via Begin(this), so
            // the window must have a Name in its XAML.
            Storyboard.SetTargetName(heightAnimation1, this.Name);
            Storyboard.SetTargetProperty(heightAnimation1, new PropertyPath(Window.HeightProperty));

            closeStoryboard.Completed += new EventHandler(MoveToCornerAndShrink);
            closeStoryboard.Begin(this);
        }

        /// <summary>
        /// Rebuilds the popup from scratch: a heading, an optional block for a coupon code, then a
        /// dismiss button. The history panel is hidden first because it shares the popup area.
        /// </summary>
        private void LoadInfoMessage(string firstMessage, string secondMessage = "", bool storeLink = false, string buttonText = "")
        {
            HistoryPanel.Visibility = System.Windows.Visibility.Collapsed;

            TextBlock messageOne = new TextBlock();
            messageOne.Text = firstMessage;
            messageOne.TextAlignment = TextAlignment.Center;
            messageOne.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            messageOne.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            messageOne.TextWrapping = TextWrapping.Wrap;
            messageOne.FontFamily = new FontFamily(new Uri("pack://application:,,,/Fonts/Metropolis-ExtraBold.otf"), "./#Metropolis ExtraBold"); ;
            messageOne.FontWeight = FontWeights.Bold;
            messageOne.FontSize = 30;
            messageOne.Margin = new Thickness(30);
            // With storeLink set, the heading itself becomes an underlined blue link that opens
            // the store page.
            if (storeLink)
            {
                messageOne.MouseDown += visit_store;
                messageOne.Cursor = Cursors.Hand;
                messageOne.TextDecorations = TextDecorations.Underline;
                messageOne.Foreground = new SolidColorBrush(Colors.DeepSkyBlue);
            }
            // Clearing here, rather than at the top, still drops whatever popup was shown before,
            // such as a disclaimer or the history table.
            PopupContent.Children.Clear();
            PopupContent.Children.Add(messageOne);

            // Any non-empty secondMessage is treated as a code. It is shown, followed by an expiry
            // note, a coupons link and a store link, and it is copied to the clipboard.
            if (secondMessage != "")
            {
                // A read-only TextBox, not a TextBlock, so the user can select and copy the code
                // by hand.
                TextBox couponCode = new TextBox();
                couponCode.Text = secondMessage;
                couponCode.IsReadOnly = true;
                couponCode.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                couponCode.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                couponCode.TextWrapping = TextWrapping.Wrap;
                couponCode.Padding = new Thickness(10);
                couponCode.FontFamily = new FontFamily(new Uri("pack://application:,,,/Fonts/Metropolis-ExtraBold.otf"), "./#Metropolis ExtraBold"); ;
                couponCode.FontWeight = FontWeights.Bold;
                couponCode.FontSize = 40;
                couponCode.Margin = new Thickness(20);

                PopupContent.Children.Add(couponCode);
                TextBlock preserveCouponMessage = new TextBlock();
                // "{0}" in text 1096 is replaced by today plus 31 days, in the current culture's
                // short date format.
                preserveCouponMessage.Text = StateHolder.Texts[1096].Replace("{0}", DateTime.Now.AddDays(31).ToShortDateString());
                preserveCouponMessage.TextAlignment = TextAlignment.Center;
                preserveCouponMessage.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                preserveCouponMessage.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                preserveCouponMessage.TextWrapping = TextWrapping.Wrap;
                preserveCouponMessage.FontFamily = new FontFamily(new Uri("pack://application:,,,/Fonts/Metropolis-ExtraBold.otf"), "./#Metropolis ExtraBold");
                preserveCouponMessage.FontWeight = FontWeights.Bold;
                preserveCouponMessage.FontSize = 20;
                preserveCouponMessage.Margin = new Thickness(20, 20, 20, 10);
                PopupContent.Children.Add(preserveCouponMessage);

                TextBlock couponsLink = new TextBlock();
                couponsLink.Text = StateHolder.Texts[1088];
                couponsLink.TextDecorations = TextDecorations.Underline;
                couponsLink.Cursor = Cursors.Hand;
                couponsLink.TextAlignment = TextAlignment.Center;
                couponsLink.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                couponsLink.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                couponsLink.TextWrapping = TextWrapping.Wrap;
                couponsLink.FontFamily = new FontFamily(new Uri("pack://application:,,,/Fonts/Metropolis-ExtraBold.otf"), "./#Metropolis ExtraBold"); ;
                couponsLink.FontWeight = FontWeights.Bold;
                couponsLink.FontSize = 20;
                couponsLink.Margin = new Thickness(20, 10, 20, 20);
                // Unlike the store link, this link keeps the default foreground colour, and it
                // opens the coupons page.
                couponsLink.MouseDown += visit_coupons;

                PopupContent.Children.Add(couponsLink);

                TextBlock storeLinkText = new TextBlock();
                storeLinkText.Text = StateHolder.Texts[1090];
                storeLinkText.TextAlignment = TextAlignment.Center;
                storeLinkText.TextDecorations = TextDecorations.Underline;
                storeLinkText.Foreground = new SolidColorBrush(Colors.DeepSkyBlue);
                storeLinkText.Cursor = Cursors.Hand;
                storeLinkText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                storeLinkText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                storeLinkText.TextWrapping = TextWrapping.Wrap;
                storeLinkText.FontFamily = new FontFamily(new Uri("pack://application:,,,/Fonts/Metropolis-ExtraBold.otf"), "./#Metropolis ExtraBold");
                storeLinkText.FontWeight = FontWeights.Bold;
                storeLinkText.FontSize = 30;
                storeLinkText.Margin = new Thickness(20);
                storeLinkText.MouseDown += visit_store;

                PopupContent.Children.Add(storeLinkText);

                // The code is also copied to the clipboard when the popup is shown.
                Clipboard.SetText(secondMessage);
            }

            Button dismissButton = new Button();
            // An empty buttonText falls back to text 954. The same text labels the history close
            // button.
            if (buttonText != "")
                dismissButton.Content = buttonText;
            else
                dismissButton.Content = StateHolder.Texts[954];
            dismissButton.FontSize = 30;
            dismissButton.FontFamily = new FontFamily(new Uri("pack://application:,,,/Fonts/Metropolis-ExtraBold.otf"), "./#Metropolis ExtraBold");
            dismissButton.FontWeight = FontWeights.Bold;
            dismissButton.Width = 200;
            dismissButton.Padding = new Thickness(15);
            // Dismissing goes through promptClose, which clears the popup and hides it.
            dismissButton.Click += promptClose;
            dismissButton.Margin = new Thickness(40);
            dismissButton.BorderThickness = new Thickness(0);
            PopupContent.Children.Add(dismissButton);

            PopupGrid.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Builds the coupons URL from the livePayment base, the tenant, fixed path segments, and
        /// the escaped user id, referral code and FirstDS. Escaping keeps characters such as
        /// slashes in those values from splitting the path.
        /// </summary>
        private void visit_coupons(object sender, MouseButtonEventArgs e)
        {
            string shareableString = StateHolder.livePayment + StateHolder.currentTenant + "/tc/GwMq/gCBv/" +
                Uri.EscapeDataString(StateHolder.UserId) + "/" +
                Uri.EscapeDataString(RequestOptions.StoreReferralCode) + "/IW7s/09yv/" +
                Uri.EscapeDataString(RequestOptions.FirstDS);

            // Any exception from Process.Start is caught and reported in a message box titled with
            // text 1. The other link handlers do the same.
            try
            {
                Process.Start(shareableString);
            }
            catch
            {
                MessageBox.Show("The web page could not be opened.", StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Same as visit_coupons except for the two path segments after "/tc/". Both the heading
        /// link and the store link text in LoadInfoMessage use it.
        /// </summary>
        private void visit_store(object sender, MouseButtonEventArgs e)
        {
            string shareableString = StateHolder.livePayment + StateHolder.currentTenant + "/tc/sh57/1dB5/" +
                Uri.EscapeDataString(StateHolder.UserId) + "/" +
                Uri.EscapeDataString(RequestOptions.StoreReferralCode) + "/IW7s/09yv/" +
                Uri.EscapeDataString(RequestOptions.FirstDS);

            try
            {
                Process.Start(shareableString);
            }
            catch
            {
                MessageBox.Show("The web page could not be opened.", StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Builds a confirm/cancel popup from fresh buttons each time, so onConfirm is attached once
        /// per prompt and never piles up across prompts. Cancel only clears and hides the popup.
        /// </summary>
        private void DisclaimerPrompt(string firstMessage, RoutedEventHandler onConfirm)
        {
            HistoryPanel.Visibility = System.Windows.Visibility.Collapsed;

            TextBlock messageOne = new TextBlock();
            messageOne.Text = firstMessage;
            messageOne.FontWeight = FontWeights.Bold;
            messageOne.TextAlignment = TextAlignment.Center;
            messageOne.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            messageOne.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            messageOne.TextWrapping = TextWrapping.Wrap;
            messageOne.FontFamily = new FontFamily(new Uri("pack://application:,,,/Fonts/Metropolis-ExtraBold.otf"), "./#Metropolis ExtraBold"); ;
            messageOne.FontSize = 30;
            messageOne.Margin = new Thickness(30);
            // The heading is added after the clear, so the new prompt starts with only this text.
            PopupContent.Children.Clear();
            PopupContent.Children.Add(messageOne);
            StackPanel buttonPanel = new StackPanel();
            buttonPanel.Margin = new Thickness(40);
            buttonPanel.Orientation = Orientation.Horizontal;
            buttonPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            buttonPanel.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            Button confirmButton = new Button();
            confirmButton.MinWidth = 200;
            confirmButton.FontSize = 30;
            confirmButton.FontFamily = new FontFamily(new Uri("pack://application:,,,/Fonts/Metropolis-ExtraBold.otf"), "./#Metropolis ExtraBold");
            confirmButton.FontWeight = FontWeights.Bold;
            confirmButton.Padding = new Thickness(15);
            confirmButton.Content = StateHolder.Texts[1081];
            // The confirm button does not close the popup itself. Each onConfirm handler replaces
            // or hides the popup content on its own.
            confirmButton.Click += onConfirm;
            confirmButton.Margin = new Thickness(40);
            confirmButton.BorderThickness = new Thickness(0);
            buttonPanel.Children.Add(confirmButton);

            Button cancelButton = new Button();
            cancelButton.Content = StateHolder.Texts[1082];
            cancelButton.FontSize = 30;
            cancelButton.FontFamily = new FontFamily(new Uri("pack://application:,,,/Fonts/Metropolis-ExtraBold.otf"), "./#Metropolis ExtraBold");
            cancelButton.FontWeight = FontWeights.Bold;
            cancelButton.MinWidth = 200;
            cancelButton.Padding = new Thickness(15);
            // Cancel runs only promptClose, so no redemption takes place.
            cancelButton.Click += promptClose;
            cancelButton.Margin = new Thickness(40);
            cancelButton.BorderThickness = new Thickness(0);
            buttonPanel.Children.Add(cancelButton);
            PopupContent.Children.Add(buttonPanel);
            PopupGrid.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Shared by the cancel, dismiss and history close buttons: it removes all generated
        /// content and hides the popup.
        /// </summary>
        private void promptClose(object sender, RoutedEventArgs e)
        {
            PopupContent.Children.Clear();
            PopupGrid.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Stage two of closing. A new storyboard replaces the field and animates Left, Top and
        /// Width together over half a second. For example, with _origin at (100, 200), the window
        /// ends at left 100, top 250 and width 0, while stage one holds the height at 30.
        /// </summary>
        private void MoveToCornerAndShrink(object sender, EventArgs e)
        {
            DoubleAnimation leftAnimation = new DoubleAnimation(_origin.X, TimeSpan.FromSeconds(.5));
            closeStoryboard = new Storyboard();
            closeStoryboard.Children.Add(leftAnimation);
            Storyboard.SetTargetName(leftAnimation, this.Name);
            Storyboard.SetTargetProperty(leftAnimation, new PropertyPath(Window.LeftProperty));

            DoubleAnimation topAnimation = new DoubleAnimation(_origin.Y + 50, TimeSpan.FromSeconds(.5));
            closeStoryboard.Children.Add(topAnimation);
            Storyboard.SetTargetName(topAnimation, this.Name);
            Storyboard.SetTargetProperty(topAnimation, new PropertyPath(Window.TopProperty));

            DoubleAnimation widthAnimation = new DoubleAnimation(0, TimeSpan.FromSeconds(.5));
            closeStoryboard.Children.Add(widthAnimation);
            Storyboard.SetTargetName(widthAnimation, this.Name);
            Storyboard.SetTargetProperty(widthAnimation, new PropertyPath(Window.WidthProperty));

            // When the window has fully shrunk, it is closed.
            closeStoryboard.Completed += new EventHandler(CloseAfterAnimation);
            closeStoryboard.Begin(this);
        }

        private void CloseAfterAnimation(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Both arrows change together, whichever one the mouse is over: shadow depth 5 and opacity
        /// 0.8 on hover.
        /// </summary>
        private void HoverEnter(object sender, MouseEventArgs e)
        {
            PrevStepShadow.ShadowDepth = 5;
            NextStepShadow.ShadowDepth = 5;

            PrevStepGrid.Opacity = 0.8;
            NextStepGrid.Opacity = 0.8;
        }

        /// <summary>
        /// Returns both arrows to shadow depth 0 and opacity 0.2.
        /// </summary>
        private void HoverLeave(object sender, MouseEventArgs e)
        {
            PrevStepShadow.ShadowDepth = 0;
            NextStepShadow.ShadowDepth = 0;

            PrevStepGrid.Opacity = 0.2;
            NextStepGrid.Opacity = 0.2;
        }

        /// <summary>
        /// Only the element named PrevStepGrid steps back; any other sender steps forward. The
        /// sender must be a Grid, or the as-cast yields null.
        /// </summary>
        private void StepClick(object sender, MouseButtonEventArgs e)
        {
            if ((sender as Grid).Name == "PrevStepGrid")
            {
                StepThrough(CurrentStep - 1);
            }
            else
            {
                StepThrough(CurrentStep + 1);
            }
        }

        private void Sbutton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Takes the step number from the border's name. For example, "Step2Border" becomes
            // "2", which calls StepThrough(2). A name outside this pattern makes int.Parse throw.
            string stepNumber = (sender as Border).Name.Replace("Border", "").Replace("Step", "");
            StepThrough(int.Parse(stepNumber));
        }

        private void SbuttonEnter(object sender, MouseEventArgs e)
        {
            (sender as Border).BorderThickness = new Thickness(1);
            // "Step2Border" becomes "Step2", so the matching effect must be named "Step2Shadow".
            // Hovering shows a 1-unit border and hides that shadow.
            string stepName = (sender as Border).Name.Replace("Border", "");
            (StepGrid.FindName(stepName + "Shadow") as DropShadowEffect).Opacity = 0;
        }

        private void SbuttonLeave(object sender, MouseEventArgs e)
        {
            (sender as Border).BorderThickness = new Thickness(0);
            // Undoes SbuttonEnter: no border, and the shadow goes back to opacity 0.8.
            string stepName = (sender as Border).Name.Replace("Border", "");
            (StepGrid.FindName(stepName + "Shadow") as DropShadowEffect).Opacity = .8;
        }

        /// <summary>
        /// Shows the points history as a table in the popup. HistoryPanel stays visible with its
        /// own headers (texts 1091 and 1092) while the popup holds the rows.
        /// </summary>
        private void History_Click(object sender, MouseButtonEventArgs e)
        {
            HistoryPanel.Visibility = System.Windows.Visibility.Visible;
            HistoryDateHeader.Text = StateHolder.Texts[1091];
            HistoryNameHeader.Text = StateHolder.Texts[1092];
            // BuildHistory fills HistoryByDate, so it has to run before the rows are read below.
            StateHolder.ApiClient.BuildHistory();
            PopupContent.Children.Clear();
            MemoryCleaner.Refresh();
            // UpdateLayout forces a layout pass right away, after clearing the old popup content.
            this.UpdateLayout();

            // The header row is fixed above the scroller, so it stays in place while the rows
            // scroll.
            StackPanel headerRow = new StackPanel();
            headerRow.Orientation = Orientation.Horizontal;
            headerRow.Margin = new Thickness(15, 5, 15, 5);
            headerRow.Height = 30;

            TextBlock dateHeader = new TextBlock();
            dateHeader.Text = StateHolder.Texts[1087];
            dateHeader.Width = 150;
            dateHeader.Padding = new Thickness(5);
            dateHeader.FontSize = 20;
            dateHeader.FontFamily = new FontFamily(new Uri("pack://application:,,,/Fonts/Metropolis-ExtraBold.otf"), "./#Metropolis ExtraBold"); ;
            dateHeader.FontWeight = FontWeights.Bold;
            headerRow.Children.Add(dateHeader);

            TextBlock pointsHeader = new TextBlock();
            pointsHeader.Text = StateHolder.Texts[1097];
            pointsHeader.Width = 100;
            pointsHeader.TextAlignment = TextAlignment.Right;
            pointsHeader.Padding = new Thickness(5, 5, 10, 5);
            pointsHeader.FontSize = 20;
            pointsHeader.FontFamily = new FontFamily(new Uri("pack://application:,,,/Fonts/Metropolis-ExtraBold.otf"), "./#Metropolis ExtraBold"); ;
            pointsHeader.FontWeight = FontWeights.Bold;
            headerRow.Children.Add(pointsHeader);

            TextBlock descriptionHeader = new TextBlock();
            descriptionHeader.Text = StateHolder.Texts[727];
            descriptionHeader.Width = 700;
            descriptionHeader.Padding = new Thickness(5);
            descriptionHeader.FontSize = 20;
            descriptionHeader.FontFamily = new FontFamily(new Uri("pack://application:,,,/Fonts/Metropolis-ExtraBold.otf"), "./#Metropolis ExtraBold"); ;
            descriptionHeader.FontWeight = FontWeights.Bold;
            headerRow.Children.Add(descriptionHeader);

            PopupContent.Children.Add(headerRow);

            // The scroller is 400 units tall and shows a vertical bar only when the rows overflow.
            ScrollViewer historyScroller = new ScrollViewer();
            historyScroller.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            historyScroller.Height = 400;
            historyScroller.Margin = new Thickness(15, 5, 15, 5);

            StackPanel historyRows = new StackPanel();
            historyRows.Orientation = Orientation.Vertical;

            // AsEnumerable makes Reverse the LINQ method, which yields the entries in the opposite
            // of HistoryByDate's enumeration order and leaves the collection unchanged.
            foreach (var item in StateHolder.ApiClient.HistoryByDate.AsEnumerable().Reverse())
            {
                StackPanel row = new StackPanel();
                row.Orientation = Orientation.Horizontal;
                // Each entry's Value needs at least four items: date, points, description, and a
                // colour string at index 3. ColorConverter throws if that string is not a valid
                // colour, such as "#FF00FF" or a named colour.
                row.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(item.Value[3]));

                TextBlock dateCell = new TextBlock();
                dateCell.Text = item.Value[0];
                dateCell.Width = 150;
                dateCell.Padding = new Thickness(5);

                TextBlock pointsCell = new TextBlock();
                pointsCell.Text = item.Value[1];
                pointsCell.Width = 100;
                pointsCell.TextAlignment = TextAlignment.Right;
                pointsCell.Padding = new Thickness(5, 5, 10, 5);

                TextBlock descriptionCell = new TextBlock();
                descriptionCell.Text = item.Value[2];
                descriptionCell.Width = 750;
                descriptionCell.Padding = new Thickness(5);

                row.Children.Add(dateCell);
                row.Children.Add(pointsCell);
                row.Children.Add(descriptionCell);
                historyRows.Children.Add(row);
            }

            historyScroller.Content = historyRows;
            PopupContent.Children.Add(historyScroller);

            // Runs again after the rows are added, so the new table is laid out before the close
            // button is added and the popup is shown.
            MemoryCleaner.Refresh();
            this.UpdateLayout();

            Button closeHistoryWindow = new Button();
            closeHistoryWindow.Content = StateHolder.Texts[954];
            closeHistoryWindow.FontSize = 30;
            closeHistoryWindow.FontFamily = new FontFamily(new Uri("pack://application:,,,/Fonts/Metropolis-ExtraBold.otf"), "./#Metropolis ExtraBold");
            closeHistoryWindow.FontWeight = FontWeights.Bold;
            closeHistoryWindow.Width = 200;
            closeHistoryWindow.Padding = new Thickness(15);
            // Closing the history also clears the popup. HistoryPanel stays visible until
            // LoadInfoMessage or DisclaimerPrompt collapses it.
            closeHistoryWindow.Click += promptClose;
            closeHistoryWindow.Margin = new Thickness(15);
            closeHistoryWindow.BorderThickness = new Thickness(0);
            PopupContent.Children.Add(closeHistoryWindow);

            PopupGrid.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Opens a fixed review page in the browser, with the same failure handling as the other
        /// link handlers.
        /// </summary>
        private void Google_review_click(object sender, MouseButtonEventArgs e)
        {
            string shareableString = "https://reviews.example/write-review";

            try
            {
                Process.Start(shareableString);
            }
            catch
            {
                MessageBox.Show("The web page could not be opened.", StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Compares the current Balance with each tier's threshold. A tier the user can afford gets
        /// Images/7.png, is enabled and shows a hand cursor; any other tier gets Images/6.png and
        /// is disabled. Disabled elements take no mouse input, so this gates the click handlers.
        /// For example, with a balance of 1600, tiers 200, 500, 700 and 1500 are enabled, and 2500
        /// and 5000 are not.
        /// </summary>
        private void UpdateProgressBars()
        {
            // Each threshold is inclusive: a balance of exactly 5000 enables the top tier.
            if (StateHolder.ApiClient.Balance >= 5000)
            {
                ((Image)Coupon60Grid.Children[0]).Source = new BitmapImage(new Uri("pack://application:,,,/Images/7.png"));
                Coupon60Grid.IsEnabled = true;
                Coupon60Grid.Cursor = Cursors.Hand;
            }
            else
            {
                ((Image)Coupon60Grid.Children[0]).Source = new BitmapImage(new Uri("pack://application:,,,/Images/6.png"));
                Coupon60Grid.IsEnabled = false;
                Coupon60Grid.Cursor = Cursors.Arrow;
            }

            if (StateHolder.ApiClient.Balance >= 2500)
            {
                ((Image)Coupon25Grid.Children[0]).Source = new BitmapImage(new Uri("pack://application:,,,/Images/7.png"));
                Coupon25Grid.IsEnabled = true;
                Coupon25Grid.Cursor = Cursors.Hand;
            }
            else
            {
                ((Image)Coupon25Grid.Children[0]).Source = new BitmapImage(new Uri("pack://application:,,,/Images/6.png"));
                Coupon25Grid.IsEnabled = false;
                Coupon25Grid.Cursor = Cursors.Arrow;
            }
            if (StateHolder.ApiClient.Balance >= 1500)
            {
                ((Image)Coupon12Grid.Children[0]).Source = new BitmapImage(new Uri("pack://application:,,,/Images/7.png"));
                Coupon12Grid.IsEnabled = true;
                Coupon12Grid.Cursor = Cursors.Hand;
            }
            else
            {
                ((Image)Coupon12Grid.Children[0]).Source = new BitmapImage(new Uri("pack://application:,,,/Images/6.png"));
                Coupon12Grid.IsEnabled = false;
                Coupon12Grid.Cursor = Cursors.Arrow;
            }
            if (StateHolder.ApiClient.Balance >= 700)
            {
                ((Image)Coupon5Grid.Children[0]).Source = new BitmapImage(new Uri("pack://application:,,,/Images/7.png"));
                Coupon5Grid.IsEnabled = true;
                Coupon5Grid.Cursor = Cursors.Hand;
            }
            else
            {
                ((Image)Coupon5Grid.Children[0]).Source = new BitmapImage(new Uri("pack://application:,,,/Images/6.png"));
                Coupon5Grid.IsEnabled = false;
                Coupon5Grid.Cursor = Cursors.Arrow;
            }
            if (StateHolder.ApiClient.Balance >= 500)
            {
                ((Image)Coupon3Grid.Children[0]).Source = new BitmapImage(new Uri("pack://application:,,,/Images/7.png"));
                Coupon3Grid.IsEnabled = true;
                Coupon3Grid.Cursor = Cursors.Hand;
            }
            else
            {
                ((Image)Coupon3Grid.Children[0]).Source = new BitmapImage(new Uri("pack://application:,,,/Images/6.png"));
                Coupon3Grid.IsEnabled = false;
                Coupon3Grid.Cursor = Cursors.Arrow;
            }
            if (StateHolder.ApiClient.Balance >= 200)
            {
                ((Image)Coupon1Grid.Children[0]).Source = new BitmapImage(new Uri("pack://application:,,,/Images/7.png"));
                Coupon1Grid.IsEnabled = true;
                Coupon1Grid.Cursor = Cursors.Hand;

                // The hour icon shares the lowest threshold of 200 with Coupon1.
                HourIcon.IsEnabled = true;
                HourIcon.Cursor = Cursors.Hand;
            }
            else
            {
                ((Image)Coupon1Grid.Children[0]).Source = new BitmapImage(new Uri("pack://application:,,,/Images/6.png"));
                Coupon1Grid.IsEnabled = false;
                Coupon1Grid.Cursor = Cursors.Arrow;

                HourIcon.IsEnabled = false;
                HourIcon.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// IsChecked has already toggled when this runs. Unchecked opts in and sets ContinuedCrash;
        /// any other state, including an indeterminate null, opts out. This keeps the inverse
        /// mapping the constructor uses.
        /// </summary>
        private void ChkStop_Click(object sender, RoutedEventArgs e)
        {
            if (StopCheckBox.IsChecked == false)
            {
                StateHolder.ApiClient.SetOptIn(true);
                RequestOptions.Settings.ContinuedCrash = true;
            }
            else
            {
                StateHolder.ApiClient.SetOptIn(false);
                RequestOptions.Settings.ContinuedCrash = false;
            }
        }

        /// <summary>
        /// Builds a referral link with "/ri/" in place of the "/tc/" segments used by the other
        /// link handlers, then opens it in the same way.
        /// </summary>
        private void shareReferral(object sender, MouseButtonEventArgs e)
        {
            string shareableString = StateHolder.livePayment + StateHolder.currentTenant + "/ri/"
                + Uri.EscapeDataString(StateHolder.UserId) + "/"
                + Uri.EscapeDataString(RequestOptions.StoreReferralCode) + "/IW7s/09yv/"
                + Uri.EscapeDataString(RequestOptions.FirstDS);

            try
            {
                Process.Start(shareableString);
            }
            catch
            {
                MessageBox.Show("The web page could not be opened.", StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
