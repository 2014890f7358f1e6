/*
 * Passes a tap on to the popup's last opener object as OnBuy.
 */
using UnityEngine;

public class PopupButton : MonoBehaviour {
	private void OnTouch () {
		PopupInit.Instance.obj.SendMessage ("OnBuy");
	}
}
