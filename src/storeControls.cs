/*
 * coinsPurchased turns on coinsPurchasedPanel; that is all this behaviour does.
 */
using UnityEngine;

public class storeControls : MonoBehaviour {

	public GameObject coinsPurchasedPanel;

	public void coinsPurchased()
	{
		coinsPurchasedPanel.SetActive(true);
	}
}
