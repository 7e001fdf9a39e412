/*
 * Animates a Scrollbar in whole-item jumps while rolling is on, so the view walks from the first
 * item to the last and then wraps to the start; StartRolling resets the clock and sets the item
 * count, and StopRolling resets the position and halts the per-frame updates.
 */
using UnityEngine;
using UnityEngine.UI;

public class CircularRolling : MonoBehaviour
{
	public Scrollbar scrollbar;

	private float lerfTime;
	private bool isRolling;
	public ClassicSleceUI classicSleceUI;
	private float lastTime;
	private int itemCount;

	void Start()
	{
		scrollbar.value = 0;
		lastTime = 0;
	}

	public void StartRolling(int count=12)
	{
		isRolling = true;
		lastTime = 0;
		scrollbar.value = 0;
		lerfTime = 1.2f;
		itemCount = count;
	}

	public void StopRolling()
	{
		isRolling = false;
		lastTime = 0;
		scrollbar.value = 0;
		lerfTime = 1.2f;
	}

	void Update()
	{
		if (isRolling) {
			ScrollNotContinue();
		}
	}

	private void ScrollContinue()
	{
		if (Mathf.Abs (1 - scrollbar.value) < 0.01f) {
			scrollbar.value = 0f;
		}
		scrollbar.value += 1/lerfTime*Time.deltaTime;
	}

	private void ScrollNotContinue()
	{
		lastTime += Time.deltaTime;
		// Elapsed time is turned into an item index, with one full pass taking lerfTime seconds;
		// with 12 items and lastTime 0.6, 11 × (1/1.2) × 0.6 = 5.5, so step is 5 and value is
		// 5/11, and at 1.32 s step reaches 12, which wraps to 0.
		int step = (int)((itemCount-1) * (1/lerfTime) * lastTime);
		step = step % itemCount;
		scrollbar.value = step / (float)(itemCount-1);
	}
}
