/*
 * Pages through itemCount logical pages by reusing three child pages of content and maps the
 * scrollbar's 0–1 value to page index times divisionPerItem. InitData places the children around
 * the starting page and raises PageChangeArgs for each one so listeners can fill them. Update
 * polls presses and releases: a release picks the target page, and ScrollSmooth eases the value
 * there over smoothTime. When a page change completes, the child left two pages behind moves three
 * page widths to the far side, and PageChangeArgs reports the page it now shows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

/// <summary>
/// page is 1-based; orderInContent is the content child index, 0 to 2, that should show it.
/// </summary>
public class PageChangeEventArgs : EventArgs
{
	public int orderInContent { get; set; }
    public int page { get; set; }
}

public class ScrollSlider : MonoBehaviour
{
	public Scrollbar m_Scrollbar;
	public Transform content;
    public Button btnNext;
    public Button btnPrev;

	/// <summary>
	/// 0-based index of the current page; child curIndex % 3 shows it.
	/// </summary>
	private int curIndex;
	/// <summary>
	/// Child index last moved by a page change; -1 after InitData.
	/// </summary>
	private int orderIndex;

	private ScrollStatus status;

	private float startValue;
	private float targetValue;
	private float curScrollTime;

    private int itemCount = 3;
	private bool isScrolling;
	/// <summary>
	/// Scrollbar distance between adjacent pages, e.g. 0.25 for 5 pages; InitData needs at least
	/// two pages, since one page gives 1/0, which is infinity in float.
	/// </summary>
	private float divisionPerItem;
    private float pageWidth = 640.0f;

    private float smoothTime = 0.3f; 


    public delegate void ScrollLevEventHandler(object sender, EventArgs e);
    public event ScrollLevEventHandler scrollLevs;

    private void OnScroll(){
        if(scrollLevs != null){
            scrollLevs(this, new EventArgs());
        }
    }

    public void InitData(int pageTotal, int curPage){
        itemCount = pageTotal;
        divisionPerItem = 1.0f / (itemCount - 1);       //pos interval between two points
        // The value is applied one frame later; e.g. 5 pages starting at page 3 gives 2 * 0.25 =
        // 0.5.
        StartCoroutine(ChageValueDelay((curPage - 1) * divisionPerItem));

        Transform firstPage = content.GetChild(0);
        pageWidth = firstPage.GetComponent<Image>().rectTransform.rect.width;
        
        InitPages(curPage);

		startValue = 0;
		targetValue = 0;
		curScrollTime = 0;
		orderIndex = -1;
		status = ScrollStatus.idle;

        isScrolling = false;
    }

    IEnumerator ChageValueDelay(float value){
        yield return null;
        m_Scrollbar.value = value;
    }

    IEnumerator InitPageLater(int curPage){
        yield return null;
        InitPages(curPage);
    }

    public void Test(){

    }

	void Update()
	{
	    // Input is polled for the whole screen, so a press or release anywhere starts or stops
	    // snapping.
	    if(Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)){
            PointDownCallback();
        }

        if(Input.GetMouseButtonUp(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)){
            PointUpCallback();
        }

        ScrollSmooth();
	}

    public void PointDownCallback(){
        // Stops any snap in progress so the drag takes over; no reorder happens here.
        isScrolling = false;
    }

    public void PointUpCallback(){
		float value = m_Scrollbar.value;
		// Clamping only the compared value keeps the ends from moving past the first or last page:
		// at the last page the value clamps to 1, distance is 0 and the choice is stay.
		if (m_Scrollbar.value < 0)
		{
			value = 0;
		}
		else if (m_Scrollbar.value > 1)
		{
			value = 1;
		}
		float curValue = curIndex * divisionPerItem;
		float distance = (value - curValue);
		startValue = m_Scrollbar.value;
		targetValue = 0;
		// Going back needs more than 20% of a page and going forward more than 15%; e.g. with 0.25
		// per page and curIndex 1, a release at 0.30 gives 0.05 > 0.0375, so next to 0.5, while a
		// release at 0.21 gives -0.04, not below -0.05, so stay at 0.25.
		if (distance < -0.2f * divisionPerItem)
		{
			targetValue = curValue - divisionPerItem;
			status = ScrollStatus.prev;
		}
		else if (distance > 0.15f * divisionPerItem)
		{
			targetValue = curValue + divisionPerItem;
			status = ScrollStatus.next;
		}
		else
		{
			targetValue = curValue;
			status = ScrollStatus.stay;		
		}
		isScrolling = true;
		curScrollTime = 0;
    }

	private void ScrollSmooth()
	{		
		if (!isScrolling)
		{
			return;
		}
		curScrollTime += Time.deltaTime;
		// Clamping makes the last step land exactly on targetValue before ScrollComplete.
		if (curScrollTime > smoothTime)
		{
			curScrollTime = smoothTime;
		}
		m_Scrollbar.value = Mathf.SmoothStep(startValue, targetValue, curScrollTime / smoothTime);
		if (curScrollTime >= smoothTime)
		{
            ScrollComplete();
		}
	}

    private void ScrollComplete(){
		ChangeOrderAfterScroll();
		isScrolling = false;
    }

	private IEnumerator SmoothToTargetValue(float startValue, float targetValue)
	{
		float curTime = 0;
		while (curTime < smoothTime)
		{
			curTime += Time.deltaTime;
			if (curTime > smoothTime)
			{
				curTime = smoothTime;
			}
			m_Scrollbar.value = Mathf.SmoothStep(startValue, targetValue, curTime / smoothTime);
			yield return null;
		}
		ScrollComplete();
	}

	// 当ScrollView的值发生变化时
	public void OnValueChange()
	{
		// While isScrolling is true the eased values set by ScrollSmooth are ignored here, so
		// easing can't trigger a second page change.
		if (isScrolling)
		{
			return;
		}
		// While dragging, a full page of movement commits the change before release; e.g. at 0.25
		// per page with curIndex 1, reaching 0.5 moves to index 2, and later checks measure from
		// 0.5.
		float curValue = curIndex * divisionPerItem;
		float value = m_Scrollbar.value - curValue;
		if (value >= divisionPerItem)
		{
			status = ScrollStatus.next;
			ScrollComplete();
		}
		else if(value <= -divisionPerItem)
		{
			status = ScrollStatus.prev;
			ScrollComplete();
		}
	}

	// 在滑动完成之后调整元素的位置
	private void ChangeOrderAfterScroll()
	{
		if (status == ScrollStatus.next)
		{
            ChangeOrderAfterGoNext();
		}
		else if(status == ScrollStatus.prev)
		{
			ChangeOrderAfterGoPrev();
		}
		status = ScrollStatus.idle;
	}

    void ChangeOrderAfterGoNext(){
        // Page curIndex+2 exists and isn't placed yet only in this range; e.g. with 5 pages at
        // curIndex 1, child (1+2) % 3 = 0 moves from index 0 to index 3 and is reported as page 4.
        // At curIndex 0 the first-page layout already covers index 2.
        if(curIndex > 0 && curIndex < itemCount - 2){      //curindex == itemcount - 2  current is the last one page 
            orderIndex = (curIndex + 1 + 1) % 3;            //above next page is the next of the next page.
            Transform t = content.GetChild(orderIndex);
            t.localPosition = t.localPosition + new Vector3(3 * pageWidth, 0, 0);

            CallPageChangeProc(curIndex + 3, orderIndex);
        }
        curIndex ++;

    }

	void ChangeOrderAfterGoPrev()
	{
        // Mirror of going next: e.g. with 5 pages at curIndex 3, child 1 moves from index 4 to
        // index 1 and is reported as page 2; at the last page the last-page layout already covers
        // the page two back.
        if(curIndex > 1 && curIndex < itemCount - 1){           //curindex == 1 current is the first one page
            orderIndex = (curIndex - 1 - 1)%3;             //above prev page is the prev of the prev page.
            Transform t = content.GetChild(orderIndex);
            t.localPosition = t.localPosition - new Vector3(3 * pageWidth, 0, 0);

            CallPageChangeProc(curIndex - 1, orderIndex);
        }
        curIndex --;

	}

    void InitPages(int curPage){
        // Child i shows the pages whose index % 3 equals i, placed at x = pageWidth * index +
        // xOffset; e.g. a content 3200 wide and pages 640 wide give xOffset -1280, so index 2 sits
        // at 0.
        curIndex = curPage - 1;
        int pageOrder = curIndex;
        int itemOrder = curIndex % 3;
        Transform curPageTrans = content.GetChild(itemOrder);   //cur position index

        float contentX = content.GetComponent<Image>().rectTransform.rect.width / (-2);
        float xOffset =  pageWidth * 0.5f + contentX;                //because anchor is top lt

        Vector3 posCurTrans = new Vector3(pageWidth * curIndex + xOffset, 0);      //set target one pos in order
        curPageTrans.localPosition = posCurTrans;
        // The current page is reported now and its neighbours one frame later through
        // CallPageChangeLater.
        CallPageChangeProc(curPage, itemOrder);

        if (curPage == 1)
        {
            int nextIndex = (curIndex + 1) % 3;                      //remain2 pos index
            Transform nextTrans = content.GetChild(nextIndex);

            nextTrans.localPosition = new Vector3(posCurTrans.x + pageWidth, 0);   //pos

            StartCoroutine(CallPageChangeLater(curPage + 1, nextIndex));

            int nextIndex2 = (curIndex + 2) % 3;
            Transform next2Trans = content.GetChild(nextIndex2);

            next2Trans.localPosition = new Vector3(posCurTrans.x + pageWidth * 2, 0);
            StartCoroutine(CallPageChangeLater(curPage + 2, nextIndex2));
        }
        else if(curPage == itemCount)    //last page
        {
            // For the last page of a 2-page slider, (curIndex - 2) % 3 is -1 and GetChild would
            // fail, so the second previous page is set only when there are at least three pages.
            int preIndex = (curIndex - 1) % 3;               
            Transform preTrans = content.GetChild(preIndex);

            preTrans.localPosition = new Vector3(posCurTrans.x - pageWidth, 0);   //pos

            StartCoroutine(CallPageChangeLater(curPage - 1, preIndex));

            if (curPage > 2)
            {
                int preIndex2 = (curIndex - 2) % 3;
                Transform prev2Trans = content.GetChild(preIndex2);

                prev2Trans.localPosition = new Vector3(posCurTrans.x - pageWidth * 2, 0);
                StartCoroutine(CallPageChangeLater(curPage -2, preIndex2));
            }
        }
        else{
            int preIndex = (curIndex - 1) % 3;               
            Transform preTrans = content.GetChild(preIndex);

            preTrans.localPosition = new Vector3(posCurTrans.x - pageWidth, 0);   //pos

            StartCoroutine(CallPageChangeLater(curPage - 1, preIndex));

            int nextIndex = (curIndex + 1) % 3;
            Transform nextTrans = content.GetChild(nextIndex);

            nextTrans.localPosition = new Vector3(posCurTrans.x + pageWidth, 0);
            StartCoroutine(CallPageChangeLater(curPage + 1, nextIndex));
        }
    }

    public int GetPageIndex(){
        return curIndex;
    }

    public int GetChangePageOrderIndex(){
        return orderIndex;
    }

    IEnumerator CallPageChangeLater(int page, int orderInContent){
        yield return null;
        CallPageChangeProc(page, orderInContent);
    }

    protected void CallPageChangeProc(int page, int orderInContent){
        PageChangeEventArgs e = new PageChangeEventArgs();
        e.page = page;
        e.orderInContent = orderInContent;
        OnPageChanged(e);
    }

    protected virtual void OnPageChanged(PageChangeEventArgs e)
    {
        // Copying to a local keeps an unsubscribe between the null check and the call from turning
        // into a null call.
        EventHandler<PageChangeEventArgs> handler = PageChangeArgs;
        if(handler != null)
        {
            handler(this, e);
        }
    }

    public event EventHandler<PageChangeEventArgs> PageChangeArgs;
    
}
