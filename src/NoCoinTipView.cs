/*
 * Dialog shown when the player lacks coins. Yes closes it and opens the shop behind a fade; No
 * only closes it.
 */
using UnityEngine;

using DG.Tweening;

public class NoCoinTipView : View<NoCoinTipView> {

	public void Yes(){
		ViewTransition.Fade (() => {
			MyCanvas.Main.RemoveCurrentView ();
			ShopView.GetInstance ();
		});
	}

	public void No(){
		MyCanvas.Main.RemoveCurrentView ();
	}
}
