using System;
using System.Drawing;
using System.Linq;
using Stubs;
using Xunit;

namespace Validation.Tests
{
    /// <summary>
    /// The ticket window (WPF, followed through the code) reads the user's points account: its
    /// history rows and the store links' referral code and FirstDS. These run what it reads.
    /// </summary>
    public class TicketsTests : IDisposable
    {
        private readonly ExamServer server = new ExamServer();

        public TicketsTests()
        {
            StateHolder.ServerUrl = this.server.BaseUrl;
        }

        public void Dispose()
        {
            this.server.Dispose();
        }

        [Fact]
        public void HistoryRowsAreReadNewestFirstEachWithTheColourItsBackgroundIsPaintedIn()
        {
            this.server.Answer("get_earned", "<root><result>[{\"points_earned\":300,\"reason\":\"r1\",\"product\":\"\",\"ref_username\":\"bob\",\"date_earned\":\"\\/Date(1700000000000)\\/\"},{\"points_earned\":50,\"reason\":\"r3\",\"product\":\"\",\"ref_username\":\"\",\"date_earned\":\"\\/Date(1700200000000)\\/\"}]</result></root>");
            this.server.Answer("get_spent", "<root><result>[{\"points_spent\":120,\"reason\":\"r2\",\"product\":\"p\",\"coupon\":\"\",\"date_spent\":\"\\/Date(1700100000000)\\/\"}]</result></root>");
            RewardsAccount account = new RewardsAccount("ann");
            account.LoadEarned();
            account.LoadSpent();
            account.BuildHistory();

            // As History_Click reads them: newest first, [0..2] the columns, [3] a colour by name.
            string[][] rows = account.HistoryByDate.AsEnumerable().Reverse().Select(item => item.Value).ToArray();
            Assert.Equal(new[] { "50", "120", "300" }, rows.Select(row => row[1]));
            Assert.Equal(new[] { "r3", "r2 - p", "r1 - bob" }, rows.Select(row => row[2]));
            Assert.Equal(new[] { "LightGreen", "LightPink", "LightGreen" }, rows.Select(row => row[3]));
            Assert.All(rows, row => Assert.True(Color.FromName(row[3]).IsKnownColor));
        }

        [Fact]
        public void StoreLinksTakeTheReferralCodeAndFirstDsFromTheAccountReplyOrEmpty()
        {
            this.server.Answer("get_earned", "<root><result>[]</result><store_referral_code>R/7</store_referral_code><first_ds>D1</first_ds></root>");
            new RewardsAccount("ann").LoadEarned();
            Assert.Equal("R/7", RequestOptions.StoreReferralCode);
            Assert.Equal("D1", RequestOptions.FirstDS);
            Assert.Equal("R%2F7", Uri.EscapeDataString(RequestOptions.StoreReferralCode));

            // A reply without them leaves the links' segments empty, never null.
            this.server.Answer("get_earned", "<root><result>[]</result></root>");
            new RewardsAccount("ann").LoadEarned();
            Assert.Equal("", RequestOptions.StoreReferralCode);
            Assert.Equal("", RequestOptions.FirstDS);
        }
    }
}
