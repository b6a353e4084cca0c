using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shop popup: lists the billing service's products, or says there are none. Its back button
/// hides the popup and gives the menu its buttons back.
/// </summary>
public class Store : MonoBehaviour {

	public GameObject popupStoreMessage;
	public TextMesh tmStoreMsg;
	public ObserverCollider btnBackstore;
	public Menu menu;

	void Start () {
		btnBackstore.TouchUp += new ObserverColliderTouchEventHandler (processButtonsUp);
	}

	public void processButtonsUp (ObserverTouch hitinfo) {
		popupStoreMessage.SetActive (false);
		menu.closePopup ();
	}

	public void FetchProducts () {
		Billing.queryProducts (showProducts);
	}

	void showProducts (List<BillingProduct> products) {
		string msg = products.Count == 0 ? "No products\n available" : "";
		foreach (BillingProduct product in products) {
			msg += product.title + "  " + product.price + "\n";
		}
		tmStoreMsg.text = msg;
		popupStoreMessage.SetActive (true);
	}
}
