/*
 * Drives a chest model's Animator and relays its stages as events. Open and Pop set the "Open"
 * bool and fire the "Pop" trigger; ChestOpen, ChestPop and ChestDrop play child effects and then
 * raise chestOpen, chestPop and chestDrop, which ChestAwardShow subscribes to.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class ChestAnimator : MonoBehaviour {
	public Animator animator;
	protected int chestId;

	public delegate void ChestOpenEventHandler(object sender,EventArgs e);
	public delegate void ChestPopEventHandler(object sender,EventArgs e);
	public delegate void ChestDropEventHandler(object sender,EventArgs e);

	public event ChestOpenEventHandler chestOpen;
	public event ChestPopEventHandler chestPop;
	public event ChestDropEventHandler chestDrop;

	public void Open()
	{
		if (animator != null) {
			animator.SetBool ("Open", true);
		}
	}

	public void Pop()
	{
		if (animator != null) {
			animator.SetTrigger("Pop");
		}
	}

	public void ChestPop()
	{
		GameObject tx = animator.transform.Find ("tx_xiangz").gameObject;

		// Turning the object off and back on makes it go through disable and enable again, so its
		// effect restarts even if it was already active.
		tx.SetActive(false);
		tx.SetActive (true);
		chestPop (this, new EventArgs ());
	}

	public void ChestOpen()
	{
		GameObject tx = animator.transform.Find ("tx_xiangz").gameObject;
		tx.SetActive(false);
		tx.SetActive (true);
		chestOpen (this, new EventArgs ());
	}

	public void ChestDrop()
	{
		GameObject txYanchen = transform.Find ("tx_yanchen").gameObject;
		txYanchen.SetActive (true);
		// The tx_yanchen object is hidden after 1.5 s and "showEffect" is shown after 0.5 s if
		// present, while chestDrop is raised at once, before either delay ends.
		StartCoroutine (HideGameObjDelay (txYanchen, 1.5f));
		StartCoroutine (ShowEffect(0.5f));
		chestDrop (this, new EventArgs ());
	}

	IEnumerator ShowEffect(float delay)
	{
		yield return new WaitForSeconds (delay);
		if (transform.Find ("showEffect") != null) {
			transform.Find ("showEffect").gameObject.SetActive (true);
		}
	}

	IEnumerator HideGameObjDelay(GameObject obj,float delay)
	{
		yield return new WaitForSeconds (delay);
		obj.SetActive (false);
	}
}
