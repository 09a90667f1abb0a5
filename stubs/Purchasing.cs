// Stand-in for Unity's in-app purchasing store: only what IAP calls. It answers ready at once and
// declines every purchase (unpaid); only a test's own call sets pays.
namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable }

	public record Product(string id, ProductType type);

	public interface IStoreListener
	{
		void OnInitialized(StoreController controller);
		void ProcessPurchase(Product product);
		void OnPurchaseFailed(string productId);
	}

	public static class UnityPurchasing
	{
		public static bool pays { get; internal set; }
		public static void Initialize(IStoreListener listener, params Product[] products) => listener.OnInitialized(new StoreController(listener, products));
	}

	public record StoreController(IStoreListener listener, Product[] products)
	{
		public void InitiatePurchase(string productId)
		{
			var p = this.products.FirstOrDefault(p => p.id == productId);
			if (UnityPurchasing.pays && p != null) this.listener.ProcessPurchase(p);
			else this.listener.OnPurchaseFailed(productId);
		}
	}
}
