// Stand-in for the Soomla store's catalogue items: currencies, goods, currency packs and categories.
using System.Collections.Generic;

namespace Soomla.Store
{
    /// <summary>Anything the store knows by an item id.</summary>
    public abstract class VirtualItem
    {
        public string Name;
        public string Description;
        public string ItemId;

        protected VirtualItem(string name, string description, string itemId)
        {
            Name = name;
            Description = description;
            ItemId = itemId;
        }

        /// <summary>The item id (the same value as <see cref="ItemId"/>).</summary>
        public string ID
        {
            get { return ItemId; }
        }
    }

    /// <summary>An item that can be bought: it carries how it is paid for.</summary>
    public abstract class PurchasableVirtualItem : VirtualItem
    {
        public PurchaseType PurchaseType;

        protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId)
        {
            PurchaseType = purchaseType;
        }
    }

    /// <summary>A virtual currency such as coins; it is given or earned, not bought itself.</summary>
    public class VirtualCurrency : VirtualItem
    {
        public VirtualCurrency(string name, string description, string itemId)
            : base(name, description, itemId)
        {
        }
    }

    /// <summary>A good: each purchase adds one to its balance.</summary>
    public class VirtualGood : PurchasableVirtualItem
    {
        public VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType)
        {
        }
    }

    /// <summary>A good owned for good once bought: its balance is 0 or 1.</summary>
    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType)
        {
        }
    }

    /// <summary>A pack that adds <see cref="CurrencyAmount"/> of the currency <see cref="CurrencyItemId"/>.</summary>
    public class VirtualCurrencyPack : PurchasableVirtualItem
    {
        public int CurrencyAmount;
        public string CurrencyItemId;

        public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType)
        {
            CurrencyAmount = currencyAmount;
            CurrencyItemId = currencyItemId;
        }
    }

    /// <summary>A named group of goods, by item id.</summary>
    public class VirtualCategory
    {
        public string Name;
        public List<string> GoodItemIds;

        public VirtualCategory(string name, IEnumerable<string> goodItemIds)
        {
            Name = name;
            GoodItemIds = goodItemIds == null ? new List<string>() : new List<string>(goodItemIds);
        }
    }
}
