/*
 * Tests for the remove-ads purchase flow and for the on-screen event log, run against recording
 * test doubles. Each purchase test starts analytics and initializes an InAppManager. It may queue
 * an approved payment, then buys and checks the reported code and text, what the Adjust doubles
 * recorded, and the paying-user flag. The log test adds two entries, runs frames and checks the
 * recorded GUI calls.
 */
using System;
using System.Linq;
using com.adjust.sdk;
using com.adjust.sdk.purchase;
using LionStudios.Mediation;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityInApp;
using Xunit;

namespace Tests
{
    public class PurchaseTests : SdkTest
    {
        /// <summary>
        /// Last code and text given to the purchase callback; it stays null until a callback runs,
        /// and xUnit makes a fresh test instance for each test.
        /// </summary>
        private (int code, string text)? result;

        /// <summary>
        /// Analytics is started before the store is built and initialized, so every purchase test
        /// begins in the same state.
        /// </summary>
        private InAppManager Store()
        {
            StartAnalytics();
            InAppManager store = Build<InAppManager>();
            store.Init();
            return store;
        }

        private void BuyRemoveAds(InAppManager store) => store.BuyRemoveAds((code, text) => result = (code, text));

        [Fact]
        public void PaidRemoveAdsIsVerifiedAndTrackedWithRevenue()
        {
            InAppManager store = Store();
            // Only the next payment is approved; a buy with nothing queued is declined, as the
            // next test shows.
            UnityPurchasing.ApproveNextPayment();
            BuyRemoveAds(store);

            // On success the code is 0 and the text is the name of the passed verification state.
            Assert.Equal((0, "ADJPVerificationStatePassed"), result);
            Product bought = Assert.Single(AdjustPurchase.Tracked);
            AdjustEvent revenue = Assert.Single(Adjust.TrackedEvents);
            // The revenue event carries the same transaction id as the product recorded by the
            // purchase verifier.
            Assert.Equal(("revenueevent", 2.99, "USD", bought.transactionID), (revenue.eventToken, revenue.revenue, revenue.currency, revenue.transactionId));
            Assert.True(AdPlayPrefs.HasPayingUser);
            Assert.Equal("True", MaxSdk.Variables["hasPayingUser"]);
        }

        [Fact]
        public void UnpaidPurchaseIsDeclined()
        {
            BuyRemoveAds(Store());
            Assert.Equal(((int)PurchaseFailureReason.PaymentDeclined, "PaymentDeclined"), result);
            Assert.Empty(AdjustPurchase.Tracked);
            Assert.Empty(Adjust.TrackedEvents);
            Assert.False(AdPlayPrefs.HasPayingUser);
        }

        [Fact]
        public void PaymentWithGarbledReceiptFailsVerification()
        {
            InAppManager store = Store();
            // The receipt JSON ends after a key with no value, so verification fails and neither
            // the verifier nor the paying-user flag records anything.
            UnityPurchasing.ApproveNextPayment("{\"Store\":\"GooglePlay\",\"TransactionID\":");
            BuyRemoveAds(store);
            Assert.Equal(((int)ADJPVerificationState.ADJPVerificationStateFailed, "ADJPVerificationStateFailed"), result);
            Assert.Empty(AdjustPurchase.Tracked);
            Assert.False(AdPlayPrefs.HasPayingUser);
        }

        [Fact]
        public void RestoreAnswersOnApplePlatformsOnly()
        {
            var answers = new System.Collections.Generic.List<int>();
            InAppManager store = Build<InAppManager>();
            // Before Init a restore gives no answer at all; after Init on the default platform it
            // answers 0.
            store.RestorePurchases(answers.Add);
            store.Init();
            store.RestorePurchases(answers.Add);
            Assert.Equal(new[] { 0 }, answers);

            Application.platform = RuntimePlatform.IPhonePlayer;
            UnityPurchasing.ApproveNextPayment();
            BuyRemoveAds(store);
            store.RestorePurchases(answers.Add);
            Assert.Equal(new[] { 0, 1 }, answers);
            // On IPhonePlayer the restore answers 1, and the product bought once is tracked a
            // second time, making two entries.
            Assert.Equal(2, AdjustPurchase.Tracked.Count);
        }

        [Fact]
        public void PriceInfoOnlyAfterInit()
        {
            InAppManager store = Build<InAppManager>();
            // The price text is empty before Init and for an id the store does not know.
            Assert.Equal("", store.GetPriceInfo(InAppManager.kProductID_RemoveAds));
            store.Init();
            Assert.Equal("$2.99", store.GetPriceInfo(InAppManager.kProductID_RemoveAds));
            Assert.Equal("", store.GetPriceInfo("gem.unknown"));
        }
    }

    public class LogViewTests : SdkTest
    {
        [Fact]
        public void LogViewDrawsCountAndLastEvents_ClearEmptiesIt()
        {
            // The log view type is found by name in the store's assembly; AddLog is called as a
            // static method, hence the null target.
            Type logView = typeof(UnityInApp.InAppManager).Assembly.GetType("Facebook.Unity.Example.LogView");
            new GameObject("LogView").AddComponent(logView);
            foreach (string log in new[] { "FB.Init", "LogAppEvent" })
                logView.GetMethod("AddLog").Invoke(null, new object[] { log });

            Engine.Frame();
            // TextArea text varies per entry, so only its kind is compared; the fifth drawn item
            // is the newest entry.
            Assert.Equal(new[] { "Label:Event log count: 2", "Button:Clear", "Label:Last events: ", "TextArea", "TextArea" },
                GUI.Drawn.Select(d => d.kind == "TextArea" ? d.kind : d.kind + ":" + d.text));
            Assert.EndsWith("] LogAppEvent", GUI.Drawn[4].text);

            GUI.Press("Clear");
            // With an empty log only the two labels are drawn: no Clear button and no text areas.
            Engine.Frames(2);
            Assert.Equal(new[] { "Event log count: 0", "Last events: " }, GUI.Drawn.Select(d => d.text));
        }
    }
}
