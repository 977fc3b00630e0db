/// <summary>
/// <para>MonoBehaviours should implement this interface in order to receive information on in-app purchases.</para>
/// </summary>
public interface IGSSInAppPurchases {

	/// <summary>
	/// Receives the sku of the product whose purchase completed.
	/// </summary>
	void PurchaseSuccessful(string sku);

	void PurchaseCanceled(string sku);
}
