/*
 * Tutorial screen that slides a hand sprite 200 units to the right over 1.5 s and then repeats the
 * motion.
 */
using UnityEngine;
using DG.Tweening;

public class HowToPlayView : View<HowToPlayView> {

	public Transform hand;

	// Use this for initialization
	void Start () {
		base.Start ();

		hand.DOLocalMoveX (hand.transform.localPosition.x+200, 1.5f).SetLoops (-1);
	}

}
