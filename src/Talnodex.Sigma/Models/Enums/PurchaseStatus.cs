/*
 * Whether a purchasable item is locked or unlocked.
 */
namespace Talnodex.Sigma.Models
{
    public enum PurchaseStatus
    { 
        Locked,
        Unlocked
    }
}
