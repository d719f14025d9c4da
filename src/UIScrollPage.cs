/*
 * Snaps a horizontal ScrollRect on the same object to whole pages. Each active child of the
 * content is one page, stored as a normalized horizontal position. A swipe or button press moves
 * currentPageIndex by one, reports it through OnPageChanged and sets the target that Update eases
 * toward while no drag is in progress.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 左右滑动UI
/// </summary>
public class UIScrollPage : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    public bool IsOpenDrag = true;
    private ScrollRect rect;
    /// <summary>
    /// Normalized positions are i / (count - 1): three active pages give 0, 0.5 and 1, and a single
    /// page gives 0.
    /// </summary>
    private List<float> pages = new List<float>();
    private int currentPageIndex = 0;
    //距离最终位置
    public float smooting = 4f;
    private float targethorizontal = 0;
    //是否拖拽结束
    private bool isDrag = false;
    public System.Action<int, int> OnPageChanged = null;

    void Start()
    {
        rect = transform.GetComponent<ScrollRect>();
        startime = Time.time;
    }
    private float startime;
    //延时执行
    private float delay = 0.1f;

    void Update()
    {
        // Nothing runs for delay seconds after Start, so the page list is first built only after
        // that.
        if (Time.time < startime + delay)
            return;
        // Checked every frame, so showing or hiding content children changes the page count.
        UpdatePages();

        if (!isDrag && pages.Count > 0)
        {
            rect.horizontalNormalizedPosition = Mathf.Lerp(rect.horizontalNormalizedPosition, targethorizontal, Time.deltaTime * smooting);
        }
    }

    public void ScrollByClickButton(bool bScrollToRight)
    {
        if (bScrollToRight == true)
        {
            if (currentPageIndex < pages.Count - 1)
            {
                currentPageIndex++;
            }
            else
            {
                return;
            }
        }
        else
        {
            if (currentPageIndex > 0)
            {
                currentPageIndex--;
            }
            else
            {
                return;
            }
        }

        OnPageChanged(pages.Count, currentPageIndex);
        targethorizontal = pages[currentPageIndex];
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!IsOpenDrag)
            return;
        isDrag = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!IsOpenDrag)
            return;
        isDrag = false;
        if (eventData != null)
        {
            bool bScrollLeft = false;
            // A finger that ends left of where it pressed means a swipe to the next page; any
            // other end goes back one page.
            if (eventData.position.x < eventData.pressPosition.x)
            {
                bScrollLeft = true;
            }

            // At the last or first page the swipe is ignored: the index, callback and target all
            // stay unchanged.
            if (bScrollLeft == true)
            {
                if (currentPageIndex < pages.Count - 1)
                {
                    currentPageIndex++;
                }
                else
                {
                    return;
                }
            }
            else
            {
                if (currentPageIndex > 0)
                {
                    currentPageIndex--;
                }
                else
                {
                    return;
                }
            }

            OnPageChanged(pages.Count, currentPageIndex);
            targethorizontal = pages[currentPageIndex];
        }
    }

    void UpdatePages()
    {
        int count = rect.content.childCount;
        int actived = 0;
        for (int i = 0; i < count; i++)
        {
            if (rect.content.GetChild(i).gameObject.activeSelf)
            {
                actived++;
            }
        }
        count = actived;

        // Positions are rebuilt only when the number of active children changes; with none active,
        // the old positions stay.
        if (pages.Count == count)
        {
            return;
        }

        if (count != 0)
        {
            pages.Clear();
            for (int i = 0; i < count; i++)
            {
                float page = 0;
                if (count != 1)
                {
                    page = (float)i / (count - 1);
                }
                pages.Add(page);
            }
        }
        // With no event data this only clears isDrag, and only when dragging is enabled, so easing
        // resumes after a rebuild.
        OnEndDrag(null);
    }
}
