/*
 * Keeps a user's rewards-point ledger as two lists, one of earned entries and one of spent
 * entries. The lists are fetched from and posted to a remote service through ExamWebClient, and
 * each reply carries the ledger as JSON text in its root/result node. LoadEarned and LoadSpent
 * fill the lists, while RecordEarned and RedeemPoints post a change, replace one list with the
 * list the reply returns, and then recompute Balance. Balance and HistoryByDate are derived state,
 * rebuilt only by RecalculateBalance and BuildHistory from whichever lists are current.
 * BuildHistory needs both lists loaded first, because it iterates them without a null check.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Web.Script.Serialization;


namespace Validation
{



    public class RewardsAccount
	{

		/// <summary>
		/// Derived from the entry lists by RecalculateBalance and never stored below zero; the load
		/// methods do not update it.
		/// </summary>
		public int Balance;
		public string Username;

		public List<RewardsAccount.EARNED> EarnedEntries;
		public List<RewardsAccount.SPENT> SpentEntries;
		/// <summary>
		/// Keyed by each entry's timestamp, so rows come out in chronological order with earned and
		/// spent entries interleaved.
		/// </summary>
		public SortedList<DateTime, string[]> HistoryByDate;



		/// <summary>
		/// Only the username is set here; the entry lists stay null until a load or post method
		/// fills them.
		/// </summary>
		public RewardsAccount(string username)
		{

			this.Username = username;

		}
		/// <summary>
		/// The integer value of the chosen member is sent as the reason parameter of a spend_points
		/// request.
		/// </summary>
		public enum RedeemMethod
		{

			Direct = 1,
			Coupon = 2,
			Subscription = 3,
			Bundle = 4,
			Gift = 5,
			Donation = 6,
			Credit = 7

		}
		public enum EarnSource
		{

			Purchase = 1,
			Referral = 2,
			Review = 3,
			Signup = 4,
			Renewal = 5,
			Bonus = 6

		}
		/// <summary>
		/// Entry and Basic share the value 200, so they compare equal, and converting 200 back to
		/// the enum yields only one of the two names.
		/// </summary>
		public enum RewardTier
		{

			Entry = 200,
			Basic = 200,
			Silver = 500,
			Gold = 700,
			Platinum = 1500,
			Diamond = 2500,
			Elite = 5000

		}
		public class EARNED
		{

			public int points_earned;
			public int product_id;
			public int subscription_id;
			public int ref_user_id;
			public string reason;
			public string product;
			public string ref_username;
			public string ref_review_link;
			public DateTime date_earned;

		}
		public class SPENT
		{

			public int points_spent;
			public int product_id;
			public int subscription_id;
			public string reason;
			public string product;
			public string coupon;
			public DateTime date_spent;

		}
		/// <summary>
		/// Sums the points over both lists, treating a null list as empty, and clamps the
		/// difference at zero. For example, earned 300 and 200 against spent 600 gives -100, which
		/// is stored as 0.
		/// </summary>
		public void RecalculateBalance()
		{

			int earnedTotal = 0;
			int spentTotal = 0;
			if ((this.EarnedEntries != null))
			{
				foreach (RewardsAccount.EARNED earned in this.EarnedEntries)
				{
					earnedTotal = (earnedTotal + earned.points_earned);
				}
			}
			if ((this.SpentEntries != null))
			{
				foreach (RewardsAccount.SPENT spent in this.SpentEntries)
				{
					spentTotal = (spentTotal + spent.points_spent);
				}
			}
			this.Balance = (earnedTotal - spentTotal);
			if ((this.Balance < 0))
			{
				this.Balance = 0;
			}
		}
		/// <summary>
		/// Throws if either list is still null, because both loops sit outside their try blocks.
		/// </summary>
		public void BuildHistory()
		{

			this.HistoryByDate = new SortedList<DateTime, string[]>();
			foreach (RewardsAccount.EARNED earned in this.EarnedEntries)
			{
				try
				{
					// Row layout is date, points, description, then the row's background colour as
					// the history list reads it: light green for earned rows, light pink for spent.
					string[] row = new string[]{"", "", "", ""};
					// The display date is converted to local time, but the sort key stays the
					// stored DateTime.
					row[0] = earned.date_earned.ToLocalTime().ToShortDateString();
					row[1] = earned.points_earned.ToString();
					row[2] = earned.reason;
					if ((earned.product != ""))
					{
						row[2] = (row[2] + " - " + earned.product);
					}

					if ((earned.ref_username != ""))
					{
						row[2] = (row[2] + " - " + earned.ref_username);
					}
					row[3] = "LightGreen";
					// SortedList.Add throws on a key that is already present, so a later entry
					// with exactly the same timestamp, earned or spent, is swallowed by the empty
					// catch and never appears in the history.
					this.HistoryByDate.Add(earned.date_earned, row);
				}
				catch
				{
				}
			}
			foreach (RewardsAccount.SPENT spent in this.SpentEntries)
			{
				try
				{
					string[] row = new string[]{"", "", "", ""};
					row[0] = spent.date_spent.ToLocalTime().ToShortDateString();
					row[1] = spent.points_spent.ToString();
					row[2] = spent.reason;
					if ((spent.product != ""))
					{
						row[2] = (row[2] + " - " + spent.product);
					}
					if ((spent.coupon != ""))
					{
						row[2] = (row[2] + (" - " + spent.coupon));
					}
					row[3] = "LightPink";
					this.HistoryByDate.Add(spent.date_spent, row);
				}
				catch
				{
				}
			}
		}
		/// <summary>
		/// This only replaces EarnedEntries (and the store links' referral code and FirstDS). Balance
		/// and HistoryByDate stay unchanged until RecalculateBalance or BuildHistory is called.
		/// </summary>
		public void LoadEarned()
		{

			ELBERA.JSON_REQUEST request = new ELBERA.JSON_REQUEST(StringTable.Decode(1153085), "marker");
			request.AddParameter("function", "get_earned");
			ExamWebClient client = new ExamWebClient();
			XmlDocument reply = client.SendRequest(StringTable.Decode(1153123), request, false, "");
			string result = reply.SelectSingleNode("root").SelectSingleNode("result").InnerText;
			// The reply gives the user's store referral code and FirstDS for the store links where
			// it has them; "" otherwise.
			RequestOptions.StoreReferralCode = BillingService.ReadNode(reply, "store_referral_code") ?? "";
			RequestOptions.FirstDS = BillingService.ReadNode(reply, "first_ds") ?? "";
			// Deserialize turns the JSON array in the result node into a new list, replacing any
			// earlier list wholesale.
			this.EarnedEntries = new JavaScriptSerializer().Deserialize<List<RewardsAccount.EARNED>>(result);

		}
		public void LoadSpent()
		{

			ELBERA.JSON_REQUEST request = new ELBERA.JSON_REQUEST(StringTable.Decode(1153085), "marker");
			request.AddParameter("function", "get_spent");
			ExamWebClient client = new ExamWebClient();
			string result = client.SendRequest(StringTable.Decode(1153123), request, false, "").SelectSingleNode("root").SelectSingleNode("result").InnerText;
			// Replaces SpentEntries outright; Balance stays unchanged until RecalculateBalance
			// runs.
			this.SpentEntries = new JavaScriptSerializer().Deserialize<List<RewardsAccount.SPENT>>(result);

		}

		/// <summary>
		/// The reply's result holds the full earned list after the award. That list replaces
		/// EarnedEntries before the balance is recomputed against the current SpentEntries, and
		/// HistoryByDate is not rebuilt.
		/// </summary>
		public void RecordEarned(RewardsAccount.EarnSource source, string code, int userId, int subscriptionId)
		{

			ELBERA.JSON_REQUEST request = new ELBERA.JSON_REQUEST(StringTable.Decode(1153085), "marker");
			request.AddParameter("subscription_id", subscriptionId);
			request.AddParameter("user_id", userId);
			request.AddParameter("code", code);
			request.AddParameter("reason", (int)source);
			request.AddParameter("urlparams", this.Username);
			request.AddParameter("function", "earn_points");
			ExamWebClient client = new ExamWebClient();
			string result = client.SendRequest(StringTable.Decode(1153123), request, false, "").SelectSingleNode("root").SelectSingleNode("result").InnerText;
			this.EarnedEntries = new JavaScriptSerializer().Deserialize<List<RewardsAccount.EARNED>>(result);
			this.RecalculateBalance();


		}
		/// <summary>
		/// Returns the coupon code from the reply's coupon node for every method except Direct,
		/// which returns "". SpentEntries is replaced by the returned list and Balance is
		/// recomputed.
		/// </summary>
		public string RedeemPoints(RewardsAccount.RedeemMethod method, int userId, int subscriptionId)
		{

			string coupon = "";
			ELBERA.JSON_REQUEST request = new ELBERA.JSON_REQUEST(StringTable.Decode(1153085), "marker");
			request.AddParameter("subscription_id", subscriptionId);
			request.AddParameter("user_id", userId);
			request.AddParameter("reason", (int)method);
			request.AddParameter("function", "spend_points");
			ExamWebClient client = new ExamWebClient();
			XmlNode root = client.SendRequest(StringTable.Decode(1153123), request, false, "").SelectSingleNode("root");
			string result = root.SelectSingleNode("result").InnerText;
			if ((method != RewardsAccount.RedeemMethod.Direct))
			{
				coupon = root.SelectSingleNode("coupon").InnerText;
			}
			this.SpentEntries = new JavaScriptSerializer().Deserialize<List<RewardsAccount.SPENT>>(result);
			this.RecalculateBalance();
			return coupon;

		}
		/// <summary>
		/// Sends an update_coupons request and does not read the reply.
		/// </summary>
		public void CheckConnection()
		{

			ELBERA.JSON_REQUEST request = new ELBERA.JSON_REQUEST(StringTable.Decode(1153085), "marker");
			request.AddParameter("function", "update_coupons");
			ExamWebClient client = new ExamWebClient();
			XmlDocument response = client.SendRequest(StringTable.Decode(1153123), request, false, "");

		}
		/// <summary>
		/// Both the name of the parameter carrying the flag and the function name come from
		/// StringTable; the reply is not read.
		/// </summary>
		public void SetOptIn(bool optIn)
		{

			ELBERA.JSON_REQUEST request = new ELBERA.JSON_REQUEST(StringTable.Decode(1153085), "marker");
			request.AddParameter(StringTable.Decode(558689), (object)optIn);
			request.AddParameter("function", StringTable.Decode(1153356));
			ExamWebClient client = new ExamWebClient();
			XmlDocument response = client.SendRequest(StringTable.Decode(1153123), request, false, "");

		}
	}



}
