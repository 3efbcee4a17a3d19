/*
 * Observable purchase-list entry whose status selects its icon and color. A locked item shows a
 * lock icon in a fixed red hex color, and any other status shows a check icon in ColorEx.Primary.
 */
namespace Talnodex.Sigma.Models
{
    public class CartItem : BaseDataObject
    {
        public string ProductId { get; set; }

        public string Name { get; set; }

        public string Icon { get; set; }

        public PurchaseStatus Status { get; set; }

        public string StatusIcon => Status == PurchaseStatus.Locked ? "ic_lock_outline_black_24dp" : "ic_check_black_24dp";

        public Xamarin.Forms.Color StatusColor => Status == PurchaseStatus.Locked ? Xamarin.Forms.Color.FromHex("D32F2F") : ColorEx.Primary;
    }
}
