// Stand-in for the in-app purchase service's INAPP: only the members the game calls.
// Every purchase is answered unpaid: no coins are credited; the store opens its info box with
// processingRequest, then runs its own failure path (IAP_NoInternet_TryLater), which shows the
// failure view and hides the box 3 s later.
using UnityEngine;

public class INAPP : MonoBehaviour
{
	public void BuyConsumableSmallCoins() { AnswerUnpaid(); }
	public void BuyConsumableMediumCoins() { AnswerUnpaid(); }
	public void BuyConsumableLargeCoins() { AnswerUnpaid(); }

	void AnswerUnpaid()
	{
		StoreController store = StoreController.STatic;
		store.IAP_InfoBox.SetActive(true);
		store.processingRequest.SetActive(true);
		store.Invoke("IAP_NoInternet_TryLater", 0f);	// by name: it is the store's private method
	}
}
