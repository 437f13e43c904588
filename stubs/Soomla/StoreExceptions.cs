// Stand-in for the Soomla store's errors: an unknown item id, and a purchase the balance cannot cover.
using System;

namespace Soomla.Store {
	public class VirtualItemNotFoundException : Exception {
		public VirtualItemNotFoundException(string itemId)
			: base("No virtual item with id '" + itemId + "' in the store catalogue.") {
		}
	}

	public class InsufficientFundsException : Exception {
		public InsufficientFundsException(string itemId, string currencyId, int price, int balance)
			: base("Cannot buy '" + itemId + "': it costs " + price + " of '" + currencyId + "' and the balance is " + balance + ".") {
		}
	}
}
