/*
 * Scrolls this RectTransform up and down in response to the static Up and Down swipe events from
 * Slide, and only listens while it is enabled. Each swipe starts a Move coroutine that eases the
 * panel for half a second and stops at bounds taken from DisplayDialoge.totalY. The corou counter
 * is shared by all of these moves.
 */
using System.Collections;
using UnityEngine;

public class PanelSlidePhone : MonoBehaviour
{
    [Tooltip("使用的高度测量序号")]
    public int PageIndexLess20 = 0;
    private RectTransform rectTransform;

    int corou = 0;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }
    void OnEnable()
    {
        Slide.Up += Up;
        Slide.Down += Down;
    }

    void OnDisable()
    {
        Slide.Up -= Up;
        Slide.Down -= Down;
        //隐藏时协程已停下
        corou = 0;
    }

    void Up()
    {
        // At most three Move coroutines run at once, so a swipe that arrives while three are still
        // running is dropped.
        if (corou < 3)
        {
            StartCoroutine("Move", new Vector2(0, 3000));
        }
    }
    void LittleUp()
    {
        if (rectTransform.anchoredPosition.y - DisplayDialoge.totalY[PageIndexLess20] > -900)
        {
            return;
        }
        if (corou < 3)
        {
            StartCoroutine("Move", new Vector2(0, 500));
        }

    }

    void Down()
    {
        if (corou < 3)
        {
            StartCoroutine("Move", new Vector2(0, -3000));
        }
    }

    IEnumerator Move(Vector2 dire)
    {
        corou++;
        float t = 0;
        while (t < 0.5f)
        {
            // An upward move stops once y passes totalY at this index minus 300, and a downward
            // move stops once y is below -100.
            if ((dire.y > 0 && rectTransform.anchoredPosition.y > DisplayDialoge.totalY[PageIndexLess20] - 300) || ((rectTransform.anchoredPosition.y < -100 && dire.y < 0)))
            {
                break;
            }
            // Speed falls linearly with t, so an unblocked 3000 swipe travels about 3000 × 0.375 ≈
            // 1125 units over the half second.
            rectTransform.anchoredPosition += dire * Time.deltaTime * (1 - t);
            yield return null;
            t += Time.deltaTime;
        }
        corou--;
    }
}
