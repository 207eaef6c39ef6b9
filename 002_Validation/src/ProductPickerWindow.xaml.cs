/*
 * Shows one radio button per product and records which one the user picked. The constructor builds
 * the buttons from the given list, and clicking OK finds the checked button, copies its name into
 * SelectedName and closes the window. SelectedName stays empty if nothing was checked when OK was
 * clicked.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Validation
{
	public partial class ProductPickerWindow : Window
	{
		public string SelectedName;
		private List<StateHolder.PRODUCT> products;
		public ProductPickerWindow(List<StateHolder.PRODUCT> productList)
		{
			this.InitializeComponent();
			this.SelectedName = "";
			this.TitleText.Text = StateHolder.Texts[1086];
			this.products = productList;
			this.OptionsPanel.Children.Clear();
			using (List<StateHolder.PRODUCT>.Enumerator enumerator = this.products.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					StateHolder.PRODUCT product = enumerator.Current;
					RadioButton radioButton = new RadioButton();
					// All buttons share one group name, so checking one unchecks the others.
					radioButton.GroupName = StringTable.Decode(1649079);
					// The name joins ProductID and SubscriptionID with decoded separators, and it
					// is the value SelectedName receives.
					radioButton.Name = string.Concat(new string[]
					{
						StringTable.Decode(323903),
						product.ProductID.ToString(),
						StringTable.Decode(133017),
						product.SubscriptionID.ToString()
					});
					radioButton.Margin = new Thickness(10.0);
					StackPanel stackPanel = new StackPanel();
					stackPanel.Orientation = Orientation.Horizontal;
					TextBlock productTitle = new TextBlock(new Run(product.ProductTitle));
					stackPanel.Children.Add(productTitle);
					Image image = new Image();
					// The image URI is a decoded prefix, then the product's Language, then a
					// decoded suffix.
					image.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(StringTable.Decode(1613622) + product.Language + StringTable.Decode(756483)));
					image.Height = 20.0;
					image.Margin = new Thickness(10.0, 0.0, 0.0, 0.0);
					stackPanel.Children.Add(image);
					radioButton.Content = stackPanel;
					this.OptionsPanel.Children.Add(radioButton);
				}
			}
		}
		private void BtnOK_Click(object sender, RoutedEventArgs e)
		{
			foreach (object obj in this.OptionsPanel.Children)
			{
				RadioButton radioButton = obj as RadioButton;
				if (radioButton != null)
				{
					if (radioButton.IsChecked.Value)
					{
						this.SelectedName = radioButton.Name;
						// The group allows only one checked button, so stopping at the first match
						// loses nothing.
						break;
					}
				}
			}
			this.Close();
		}
	}
}
