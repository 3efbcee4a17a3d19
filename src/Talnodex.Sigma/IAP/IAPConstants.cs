/*
 * Holds the store product identifier for the pro-version in-app purchase.
 */
namespace Talnodex.Sigma.IAP
{
    public class IAPConstants
    {
        public static string ProVersion = "proversion";
    }
}
