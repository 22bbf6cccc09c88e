/*
 * Start registers the product whose id is in proizvod and starts Unity IAP with this object as
 * listener. OnInitialized stores the store controller, which BuyNonConsumable then uses. Purchase
 * results reach the _gameControl object by name through SendMessage.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The in-app purchase of the full game (one non-consumable product). A completed purchase calls
/// _gameControl.Kupljena, a failed one _gameControl.Ponistena.
/// </summary>
public class _Univerzalni_IAP : MonoBehaviour, IStoreListener {
	public string proizvod;
	IStoreController kontroler;

	void Start () {
		ConfigurationBuilder builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());
		builder.AddProduct (proizvod, ProductType.NonConsumable);
		UnityPurchasing.Initialize (this, builder);
	}

	public void BuyNonConsumable () {
		// kontroler is set only in OnInitialized, so this call needs initialization to have
		// finished first.
		kontroler.InitiatePurchase (proizvod);
	}

	public void OnInitialized (IStoreController controller, IExtensionProvider extensions) {
		kontroler = controller;
	}

	public void OnInitializeFailed (InitializationFailureReason error) {
		Debug.Log ("OnInitializeFailed: " + error);
	}

	/// <summary>
	/// The product is not checked here; the one product registered in Start is the only one this
	/// listener expects.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args) {
		GameObject.Find ("_gameControl").SendMessage ("Kupljena");
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason) {
		Debug.Log ("OnPurchaseFailed: " + failureReason);
		GameObject.Find ("_gameControl").SendMessage ("Ponistena");
	}
}
