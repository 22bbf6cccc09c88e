// Stand-in for Unity IAP (UnityEngine.Purchasing). The store answers unpaid: every purchase fails
// with PaymentDeclined. Only a test's own call, TestStore.PayNext(), makes the next one pay.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { NonConsumable }
	public enum PurchaseProcessingResult { Complete }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum InitializationFailureReason { }

	public interface IExtensionProvider { }

	public interface IStoreController
	{
		void InitiatePurchase(string productId);
	}

	public interface IStoreListener
	{
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
	}

	public class Product { }

	public class PurchaseEventArgs { }

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
	}

	public class ConfigurationBuilder
	{
		internal readonly List<string> products = new List<string>();
		public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();
		public ConfigurationBuilder AddProduct(string id, ProductType type) { products.Add(id); return this; }
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Host.Print("store initialized: " + string.Join(", ", builder.products));
			// OnInitialized is called at once, inside Initialize, with null extensions, unlike
			// Unity IAP, which reports initialization later and passes an extension provider.
			listener.OnInitialized(new Store { listener = listener, products = builder.products }, null);
		}
	}

	/// <summary>For tests only: the next purchase is paid.</summary>
	public static class TestStore
	{
		internal static bool paysNext;
		public static void PayNext() => paysNext = true;
	}

	class Store : IStoreController
	{
		internal IStoreListener listener;
		internal List<string> products;

		public void InitiatePurchase(string productId)
		{
			if (products.Contains(productId) && TestStore.paysNext)
			{
				TestStore.paysNext = false;
				Host.Print("store purchase " + productId + ": paid");
				listener.ProcessPurchase(new PurchaseEventArgs());
			}
			else
			{
				Host.Print("store purchase " + productId + ": declined");
				listener.OnPurchaseFailed(new Product(), PurchaseFailureReason.PaymentDeclined);
			}
		}
	}
}
