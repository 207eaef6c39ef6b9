/*
 * Starts a one-item test session for a subscription by resetting shared StateHolder test state and
 * finding the user's product that matches both ids. The settings of that product's item with the
 * default foreas are copied into StateHolder and into locals, which are then passed on. Saved
 * items are loaded next, and on success control passes through ActivateLicense to
 * PrepareTestSession; on failure a message box is shown and false is returned.
 */
using System.Collections.Generic;
using System.Windows;

namespace Validation
{
	public static partial class MaintenanceRunner
	{
		public static bool ActivateSubscription(int testId, int productId, int subscriptionId)
		{
			StateHolder.IsSubscriptionMode = true;
			// The session holds exactly one item, and the question and result indexes start at
			// zero for it.
			StateHolder.TestItems = new BusyScope.AnswerItem[1];
			StateHolder.TestItems[0].Id = testId;
			StateHolder.TestItems[0].IsDone = false;
			StateHolder.QuestionIndex = 0;
			StateHolder.ResultIndex = 0;
			StateHolder.TestType = Difficulty.TEST_TYPES.NORMAL;
			// These stay -1 when no product matches productId and subscriptionId or none of its
			// items has the default foreas, and are passed on unchanged.
			int level = -1;
			int software = -1;
			int unit = -1;
			int foreas = -1;
			using (List<StateHolder.PRODUCT>.Enumerator enumerator = StateHolder.CurrentUser.UserProducts.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					StateHolder.PRODUCT product = enumerator.Current;
					if (product.ProductID == productId && product.SubscriptionID == subscriptionId)
					{
						using (List<StateHolder.PRODUCT_ITEMS>.Enumerator enumerator2 = product.SubscriptionItems.GetEnumerator())
						{
							while (enumerator2.MoveNext())
							{
								StateHolder.PRODUCT_ITEMS item = enumerator2.Current;
								// Only the first item with the default foreas is used, because the
								// break below stops the scan there.
								if (item.Foreas == product.DefaultForeas)
								{
									level = item.Level;
									software = item.Software;
									unit = item.Enotita;
									foreas = item.Foreas;
									StateHolder.TestItems[0].Language = product.Language;
									StateHolder.SubscriptionId = product.SubscriptionID;
									StateHolder.Level = item.Level;
									StateHolder.Software = item.Software;
									StateHolder.Unit = item.Enotita;
									StateHolder.Foreas = item.Foreas;
									StateHolder.AccessVersion = product.Language;
									StateHolder.CurrentProduct = product;
									break;
								}
							}
							// This break leaves the product loop, so only the first product
							// matching both ids is examined, even when none of its items matched.
							break;
						}
					}
				}
			}
			bool settings_read = ReadSettings(level, software, unit, foreas, false, false);
			BusyScope.SavedItem[] savedItems = new BusyScope.SavedItem[0];
			// The saved-items array starts empty and is passed by reference so the loader can
			// replace it.
			if (!LoadSavedItems(StateHolder.TestItems, ref savedItems, false))
			{
				MessageBoxResult messageBoxResult = System.Windows.MessageBox.Show(StateHolder.Texts[96], StateHolder.Texts[97], MessageBoxButton.OK, MessageBoxImage.Exclamation);
			}
			else
			{
				StateHolder.IsReviewing = false;
				StateHolder.IsPaused = false;
				StateHolder.IsFinished = false;
				Cleanup.Run();
				return ActivateLicense(StateHolder.TestItems, ref savedItems, level, software, unit, foreas, StateHolder.AccessVersion);
			}
			return false;
		}

		public static bool ActivateLicense(BusyScope.AnswerItem[] items, ref BusyScope.SavedItem[] savedItems, int level, int software, int unit, int foreas, string language)
		{
			// The answers array starts empty and is passed by reference, but it is not kept after
			// the call; only the boolean result is returned.
			DynamicBinder.Answer[] answers = new DynamicBinder.Answer[0];
			return PrepareTestSession(items, ref savedItems, ref answers, level, software, unit, foreas, language);
		}
	}
}
