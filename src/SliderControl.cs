/*
 * Keeps a level-select scroll snapped to whole items numbered from 1 to itemCount. ScrollToItem
 * maps an item to a scrollbar value and Update eases the bar there with SmoothDamp. The next and
 * previous buttons hide at the ends. Drags that arrive through OnValueChanged move exactly one
 * item in the drag's direction. While isScrolling is set, changes caused by the animation itself
 * are ignored. isStart stays true until the first pointer down or SetScrollStart; while it is set,
 * drags are ignored and ScaleWhenScroll does no scaling. Every step also starts ClassicSleceUI's
 * lock check for the target stage.
 */
using UnityEngine;	
using UnityEngine.UI;

public class SliderControl : MonoBehaviour {

	public Scrollbar m_Scrollbar;

	public ScrollRect m_ScrollRect;

	public ClassicSleceUI classicSleceUI;

	public Button btnNext;

	public Button btnPrev;

	private float mTargetValue;

	bool mNeedMove;

    const float MOVE_SPEED = 1f;
	
	const float SMOOTH_TIME = 0.2f;

	float mMoveSpeed;

	public int lastIndex;

	public int index;

	public float lastValue;

	bool isScrolling;
	
	int itemCount;

	float widthPerItem;

	public bool isStart;

	public void InitData(int itemCount, float scrollRectWidth = 0f)
	{
        // Two of the passed items are left out of the scroll range: with 7 passed, the valid
        // indices are 1 to 5.
        this.itemCount = itemCount - 2;
		index = 0;
		lastIndex = 0;
		isStart = true;
		// Starts mid-track, which matches no item's mapped value until the first ScrollToItem.
		m_Scrollbar.value = 0.5f;
		lastValue = m_Scrollbar.value;
		isScrolling = false;
		widthPerItem = widthPerItem/itemCount;
	}

	public void SetScrollStart(){
		if(isStart){
			isStart = false;
		}
	}

	public void OnPointerDown(){
		if(isStart){
			isStart = false;
		}
	}

	void Start () 
	{
	}

	public void ClickBtnNextLev(){
		int lastIdx = index;
		int insIdx = index + 1;
		ItemScrollAndScale(insIdx,lastIdx);
        StartCoroutine(classicSleceUI.CheckStageLock(0f, insIdx));
	}

	/// <summary>
	/// Scrolls first, which updates index, then grows the target item and shrinks the previous one.
	/// </summary>
	public void ItemScrollAndScale(int to,int from,bool isForce = false){
		ScrollToItem(to,isForce);
		ScaleWhenScroll(to,from);
	}

	public void ItemScrollAndScaleUp(int to,bool isForce = false){
		ScrollToItem(to,isForce);
		ScaleWhenScrollWhenStart(to);
	}

	public void ClickBtnPrevLev(){
		int lastIdx = index;
		int insIdx = index - 1;
		ItemScrollAndScale(insIdx,lastIdx);
        StartCoroutine(classicSleceUI.CheckStageLock(0f, insIdx));
	}

	/// <summary>
	/// Out-of-range indices are logged and ignored. Without isForce, selecting the current item
	/// again does nothing, and a real change plays the slider sound.
	/// </summary>
	public void ScrollToItem(int index,bool isForce = false)
	{
		if(index > itemCount || index < 1)
		{
			Debug.LogError("You can't scroll so item"+index);
			return;
		}

		if(!isForce){
			if(index == this.index){
                return;
			}else{
                MusicManager.PlaySoundWithEvent(SoundEvent.sliderItem);
			}
		}

		isScrolling = true;

		this.index = index;
		mNeedMove  = true;
		mMoveSpeed = 0;
        // Spreads items evenly over 0 to 1: with itemCount 5, item 1 maps to 0, item 3 to 2/4 =
        // 0.5 and item 5 to 1.
        mTargetValue = Mathf.Floor(index - 1) / Mathf.Floor( itemCount - 1 );

		// Becomes the baseline that OnValueChanged compares later drags against.
		lastValue = mTargetValue;

		if(this.index >= itemCount){
			btnNext.gameObject.SetActive(false);
		}else{
			btnNext.gameObject.SetActive(true);
		}

		if(this.index <= 1)
		{
			btnPrev.gameObject.SetActive(false);
		}else{
			btnPrev.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// A from of -1 shrinks the item at lastIndex, which Update records only after a scroll
	/// settles.
	/// </summary>
	public void ScaleWhenScroll(int to,int from = -1){
		if(!isStart){
            classicSleceUI.ChangeItemScale(to, 0.8f, 1f, SMOOTH_TIME);
			if(from == -1){
                classicSleceUI.ChangeItemScale(lastIndex, 1f, 0.8f, SMOOTH_TIME);
			}else{
                classicSleceUI.ChangeItemScale(from, 1f, 0.8f, SMOOTH_TIME);
			}
		}
	}

	public void ScaleWhenScrollWhenStart(int to){
        classicSleceUI.ChangeItemScale(to, 0.8f, 1f, SMOOTH_TIME);
	}

	/// <summary>
	/// Sets one of five fixed targets without touching index or the button visibility.
	/// </summary>
	public void OnButtonClick(int value)
	{
		switch (value)
		{
		case 1:
			mTargetValue = 0;
			break;
		case 2:
			mTargetValue = 0.25f;
			break;
		case 3:
			mTargetValue = 0.5f;
			break;
		case 4:
			mTargetValue = 0.75f;
			break;
		case 5:
			mTargetValue = 1;
			break;
		default:
			Debug.LogError("!!!!!");
			break;
		}

		mNeedMove = true;
	}

	public void OnPointerUp()
	{
	}

	void Update()
	{
		if (mNeedMove)
		{
			// Within 0.002 the bar snaps to the target and the scroll counts as finished, which
			// re-enables drag handling and records lastIndex.
			if ( Mathf.Abs( m_Scrollbar.value - mTargetValue ) < 0.002f )
			{
				m_Scrollbar.value = mTargetValue;
				mNeedMove = false;
				isScrolling = false;
				lastIndex = index;
			}
			else
			{
                // mMoveSpeed is reset to 0 in ScrollToItem, so each glide starts from rest.
                m_Scrollbar.value = Mathf.SmoothDamp(m_Scrollbar.value, mTargetValue, ref mMoveSpeed, SMOOTH_TIME);
			}
		}
	}

	public void OnValueChanged(){
		if(isStart){
			return;
		}

        if (isScrolling)
        {
            return;
        }
        // Movement under 0.001 is pinned back to lastValue instead of stepping.
        if (Mathf.Abs(m_Scrollbar.value - lastValue) < 0.001f)
        {
            m_Scrollbar.value = lastValue;
        }
        else
        {
            // A larger move steps exactly one item, however far the drag went; at either end
            // neither branch runs.
            int insIndex = 1;
            if (lastValue < m_Scrollbar.value && index < itemCount)
            {
                insIndex = index + 1;
                ItemScrollAndScale(insIndex, -1);
                StartCoroutine(classicSleceUI.CheckStageLock(0f, insIndex));
            }
            else if (lastValue > m_Scrollbar.value && index > 1)
            {
                insIndex = index - 1;
                ItemScrollAndScale(insIndex, -1);
                StartCoroutine(classicSleceUI.CheckStageLock(0f, insIndex));
            }
        }
	}
}
