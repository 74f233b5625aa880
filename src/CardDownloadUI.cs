/*
 * Closes its own object on OK and opens the card download link.
 */
using UnityEngine;

public class CardDownloadUI : MonoBehaviour {
	public void OKButtonPressed() {
		Destroy(gameObject);
	}
	
	public void DownloadLinkPressed() {
		Application.OpenURL(ZalveNix.CardStore.cardDownloadLink);
	}
}
