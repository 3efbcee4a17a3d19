/*
 * Caches the pro-version product and purchase from the platform store through Plugin.InAppBilling.
 * EnsureDataLoaded runs both loaders only while no product id is cached. Each loader connects,
 * queries, disconnects in a finally block and then disposes the billing singleton, so it opens its
 * own connection. Errors show a toast and leave the cached values as they were. A matching
 * purchase turns Settings.IsProVersion on.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;
using Talnodex.Sigma.Helpers;
using Talnodex.Sigma.Interfaces;

namespace Talnodex.Sigma.IAP
{
    public static class IAPServices
    {
        /// <summary>
        /// Starts as an empty product so callers can read ProductId without a null check. An empty
        /// ProductId means the product has not been loaded.
        /// </summary>
        public static InAppBillingProduct ProVersionProduct { get; set; } = new InAppBillingProduct();

        public static InAppBillingPurchase ProVersionPurchase { get; set; } = new InAppBillingPurchase();

        public static async Task EnsureDataLoaded()
        {
            // A failed or unconnected product load leaves ProductId empty, so the next call
            // retries both loads.
            if (string.IsNullOrEmpty(ProVersionProduct?.ProductId))
            {
                // The product load runs first and the purchase load second, one after the other,
                // each with its own connection.
                await LoadProduct();
                await LoadPurchased();

            }
        }

		public static async Task LoadProduct()
		{
            var billing = CrossInAppBilling.Current;

            try
            {
                var connected = await billing.ConnectAsync(ItemType.InAppPurchase);
                // Returning here still runs the finally disconnect, but it skips the Dispose call
                // after the try block.
                if (!connected)
                    return;

                var item = await billing.GetProductInfoAsync(ItemType.InAppPurchase, IAPConstants.ProVersion);
                // Only the first returned product is kept; if none is returned, a fresh empty
                // product is stored.
                ProVersionProduct = item?.FirstOrDefault() ?? new InAppBillingProduct();
            }
            catch (Exception)
            {
                "Error occurred while retrieving purchased items. Check you connection and try again.".ToToast();
            }
            finally
            {
                // A failing disconnect is swallowed, so it cannot replace the earlier result or
                // error.
                try
                {
                    await billing.DisconnectAsync();
                }
                catch (Exception)
                {

                }
            }

            // Disposes the shared billing implementation once the query and disconnect are
            // finished.
            CrossInAppBilling.Dispose();
		}

        public static async Task LoadPurchased()
        {
            var billing = CrossInAppBilling.Current;

            try
            {
                var connected = await billing.ConnectAsync(ItemType.InAppPurchase);
                if (!connected)
                    return;

                // Purchases are retrieved with an IAPVerify instance handed to the plugin for
                // verification.
                var items = await billing.GetPurchasesAsync(ItemType.InAppPurchase,new IAPVerify());
                ProVersionPurchase = items?.FirstOrDefault() ?? new InAppBillingPurchase();

                // Only the first purchase is compared, and a match only ever sets the flag to
                // true; nothing here sets it back to false.
                if (ProVersionPurchase.ProductId == IAPConstants.ProVersion)
                    Settings.IsProVersion = true;
            }
            catch (Exception)
            {
                "Error occurred while retrieving purchased items. Check you connection and try again.".ToToast();
            }
            finally
            {
                try
                {
                    await billing.DisconnectAsync();
                }
                catch (Exception)
                {
                    
                }
            }

            CrossInAppBilling.Dispose();
        }
    }

    public class IAPVerify : IInAppBillingVerifyPurchase
    {
        private const string key1 =
            "YOUR_LICENSE_KEY_PART_1";
        private const string key2 =
            "YOUR_LICENSE_KEY_PART_2";
        private const string key3 =
            "YOUR_LICENSE_KEY_PART_3";

        public Task<bool> VerifyPurchase(string signedData, string signature, string productId = null, string transactionId = null)
        {
            return Task.FromResult(true);
        }
    }
}
