// Stand-in for Plugin.CurrentActivity, Plugin.InAppBilling and Plugin.LatestVersion: the current activity is android-core's,
// billing answers unpaid (only a test may add a purchase through CrossInAppBilling.TestPurchases), the installed version is the latest.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Plugin.InAppBilling.Abstractions;
using Plugin.LatestVersion.Abstractions;

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Activity Activity { get; set; }
    }

    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivityImplementation();
    }

    public class CurrentActivityImplementation : ICurrentActivity
    {
        Activity assigned;

        public Activity Activity
        {
            get => Device.CurrentActivity ?? assigned;
            set => assigned = value;
        }
    }
}

namespace Plugin.InAppBilling.Abstractions
{
    public enum ItemType
    {
        InAppPurchase,
        Subscription
    }

    public class InAppBillingPurchase
    {
        public string Id { get; set; }
        public string ProductId { get; set; }
    }

    public class InAppBillingPurchaseException : Exception
    {
        public InAppBillingPurchaseException(string message) : base(message) { }
    }

    public interface IInAppBilling
    {
        Task<bool> ConnectAsync(ItemType itemType = ItemType.InAppPurchase);
        Task DisconnectAsync();
        Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType);
    }
}

namespace Plugin.InAppBilling
{
    public static class CrossInAppBilling
    {
        public static IInAppBilling Current { get; } = new InAppBillingImplementation();

        // For tests only: product ids the stand-in store reports as bought. Empty unless a test adds one.
        public static List<string> TestPurchases { get; } = new List<string>();
    }

    public class InAppBillingImplementation : IInAppBilling
    {
        public static void HandleActivityResult(int requestCode, Result resultCode, Intent data) { }

        /// <summary>
        /// Always reports a connection; no billing service is reached.
        /// </summary>
        public Task<bool> ConnectAsync(ItemType itemType = ItemType.InAppPurchase) => Task.FromResult(true);

        public Task DisconnectAsync() => Task.CompletedTask;

        public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType)
        {
            // Instead of asking a store, this reports only the product ids in TestPurchases, and
            // never any subscription.
            var bought = itemType == ItemType.InAppPurchase
                ? CrossInAppBilling.TestPurchases.Select(id => new InAppBillingPurchase { Id = "test." + id, ProductId = id }).ToList()
                : new List<InAppBillingPurchase>();
            return Task.FromResult<IEnumerable<InAppBillingPurchase>>(bought);
        }
    }
}

namespace Plugin.LatestVersion.Abstractions
{
    public interface ILatestVersion
    {
        string InstalledVersionNumber { get; }
        Task<string> GetLatestVersionNumber();
        Task OpenAppInStore();
    }
}

namespace Plugin.LatestVersion
{
    public static class CrossLatestVersion
    {
        public static ILatestVersion Current { get; } = new LatestVersionImplementation();
    }

    public class LatestVersionImplementation : ILatestVersion
    {
        public string InstalledVersionNumber => Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0).VersionName;

        /// <summary>
        /// Because the installed version is returned as the latest, no update is ever reported as
        /// available.
        /// </summary>
        public Task<string> GetLatestVersionNumber() => Task.FromResult(InstalledVersionNumber);

        public Task OpenAppInStore()
        {
            // Records the store link in Device.Opened instead of launching the store.
            Device.Opened.Add("market://details?id=" + Application.Context.PackageName);
            return Task.CompletedTask;
        }
    }
}
