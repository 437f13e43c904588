// Stand-in for the Soomla store's purchase types: paid with a virtual item (coins) or with real money.
namespace Soomla.Store
{
    /// <summary>How an item is paid for.</summary>
    public abstract class PurchaseType
    {
    }

    /// <summary>Paid with <see cref="Amount"/> units of the virtual item <see cref="TargetItemId"/>.</summary>
    public class PurchaseWithVirtualItem : PurchaseType
    {
        public string TargetItemId;
        public int Amount;

        public PurchaseWithVirtualItem(string targetItemId, int amount)
        {
            TargetItemId = targetItemId;
            Amount = amount;
        }
    }

    /// <summary>Sold for real money through the platform's billing, as product <see cref="ProductId"/>.</summary>
    public class PurchaseWithMarket : PurchaseType
    {
        public string ProductId;
        public double Price;

        public PurchaseWithMarket(string productId, double price)
        {
            ProductId = productId;
            Price = price;
        }
    }
}
