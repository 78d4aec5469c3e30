// Stand-in for the Adjust SDK and its purchase verification SDK. Adjust records the session it
// started, its session parameters and the events it tracked (events before start or after
// gdprForgetMe are dropped, as the SDK drops them). AdjustPurchase stands for Adjust's
// verification server: it checks the store receipt it is handed (present, for this transaction
// and product) and records the purchases it tracked. The SDK's enums (AdjustEnvironment,
// AdjustLogLevel, ADJPLogLevel, ADJPVerificationState) ship with the game's scripts
// (Assets/com/adjust), which this assembly cannot name: they come in as Enum, and the
// verification state goes out as the game's own enum value, typed dynamic.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;
using UnityEngine.Purchasing;

namespace com.adjust.sdk
{
    public static class Adjust
    {
        public static AdjustConfig Started;
        public static bool Forgotten;
        public static List<AdjustEvent> TrackedEvents = new List<AdjustEvent>();
        public static Dictionary<string, string> SessionCallbackParameters = new Dictionary<string, string>();

        public static void start(AdjustConfig config) => Started = config;

        public static void trackEvent(AdjustEvent adjustEvent)
        {
            if (Started == null)
                Debug.LogWarning("Adjust not initialized, event dropped: " + adjustEvent.eventToken);
            else
                TrackedEvents.Add(adjustEvent);
        }

        public static void addSessionCallbackParameter(string key, string value) => SessionCallbackParameters[key] = value;

        /// <summary>The user asks to be forgotten: the SDK stops and tracks nothing more.</summary>
        public static void gdprForgetMe()
        {
            Forgotten = true;
            Started = null;
        }

        public static bool getIsEnabled() => Started != null;

        public static string getAdid() => Started == null ? null : "adid-" + Started.appToken;

        public static AdjustAttribution getAttribution() => Started == null ? null : new AdjustAttribution { network = "Organic", adid = getAdid() };
    }

    public class AdjustConfig
    {
        public string appToken;
        public Enum environment;
        public Enum logLevel;
        public double delayStart;
        public bool needsCost, eventBufferingEnabled, launchDeferredDeeplink, appSecretSet;

        public AdjustConfig(string appToken, Enum environment)
        {
            this.appToken = appToken;
            this.environment = environment;
        }

        public void setLogLevel(Enum logLevel) => this.logLevel = logLevel;
        public void setAppSecret(long secretId, long info1, long info2, long info3, long info4) => appSecretSet = true;
        public void setDelayStart(double delayStart) => this.delayStart = delayStart;
        public void setNeedsCost(bool needsCost) => this.needsCost = needsCost;
        public void setEventBufferingEnabled(bool enabled) => eventBufferingEnabled = enabled;
        public void setLaunchDeferredDeeplink(bool launch) => launchDeferredDeeplink = launch;
    }

    public class AdjustEvent
    {
        public string eventToken, currency, transactionId;
        public double? revenue;

        public AdjustEvent(string eventToken) => this.eventToken = eventToken;

        public void setRevenue(double amount, string currency)
        {
            revenue = amount;
            this.currency = currency;
        }

        public void setTransactionId(string transactionId) => this.transactionId = transactionId;
    }

    public class AdjustAttribution
    {
        public string network;
        public string adid;
    }

    /// <summary>The app's event tokens from the Adjust dashboard (stand-in values).</summary>
    public static class AdjustEventToken
    {
        public const string Load_Game_Result = "ld6gr1";
        public const string Lose_Game_Result = "ls6gr2";
        public const string Win_Game_Result = "wn6gr3";
        public const string Ask_Revival_Accepted = "rv6ac4";
        public const string Ask_Revival_Denied = "rv6dn5";
    }
}

namespace com.adjust.sdk.purchase
{
    public class ADJPConfig
    {
    }

    public class ADJPVerificationInfo
    {
        /// <summary>The game's ADJPVerificationState.</summary>
        public dynamic verificationState;
        public string message;

        public override string ToString() => verificationState + ": " + message;
    }

    public static class AdjustPurchase
    {
        private static readonly Type State = Type.GetType("com.adjust.sdk.purchase.ADJPVerificationState, Assembly-CSharp", true);

        public static bool? ProductionMode;
        public static Enum LogLevel;
        /// <summary>The purchases tracked, by transaction.</summary>
        public static List<Product> Tracked = new List<Product>();

        public static void SetProductionMode(bool productionMode) => ProductionMode = productionMode;

        public static void SetLogLevel(Enum logLevel) => LogLevel = logLevel;

        public static void VerifyPurchase(PurchaseEventArgs args, Action<dynamic> verificationStateCallback) =>
            verificationStateCallback(Verify(args.purchasedProduct).verificationState);

        public static void TrackPurchase(PurchaseEventArgs args, Action<ADJPVerificationInfo> verificationInfoCallback)
        {
            ADJPVerificationInfo info = Verify(args.purchasedProduct);
            if (info.message == "passed")
                Tracked.Add(args.purchasedProduct);
            verificationInfoCallback(info);
        }

        /// <summary>Passed (0) for a receipt of this transaction and product, Failed (1) for a
        /// missing, empty or garbled one, or one of another purchase.</summary>
        private static ADJPVerificationInfo Verify(Product product)
        {
            bool passed;
            try
            {
                JsonElement receipt = JsonDocument.Parse(product.receipt).RootElement;
                JsonElement payload = JsonDocument.Parse(receipt.GetProperty("Payload").GetString()).RootElement;
                passed = receipt.GetProperty("TransactionID").GetString() == product.transactionID
                    && payload.GetProperty("productId").GetString() == product.definition.storeSpecificId;
            }
            catch (Exception e) when (e is ArgumentException || e is JsonException || e is KeyNotFoundException || e is InvalidOperationException)
            {
                passed = false;
            }
            return new ADJPVerificationInfo { verificationState = Enum.ToObject(State, passed ? 0 : 1), message = passed ? "passed" : "failed" };
        }
    }
}
