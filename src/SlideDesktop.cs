/*
 * Slides a full-width RectTransform one page, 1080 units, left or right on Slide's horizontal
 * swipe events. Move shifts offsetMin and offsetMax together toward a single target, then snaps
 * both to it. The moveCorou flag blocks new swipes until the move finishes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SlideDesktop : MonoBehaviour
{
    Vector2 left;
    Vector2 right;
    float screenWidth;
    float screenHeight;
    RectTransform rectTrans;
    Vector2 target;
    float speed;
    bool moveCorou;

    private void Awake()
    {
        rectTrans = GetComponent<RectTransform>();
        screenWidth = Screen.width;
        screenHeight = Screen.height;
        left = new Vector2(-1080, 0);
        right = new Vector2(1080, 0);
    }

    private void OnEnable()
    {
        // Disabling stops a running Move before it can clear moveCorou, so the flag is cleared
        // here to keep swipes from being locked out.
        moveCorou = false;
        Slide.Right += Right;
        Slide.Left += Left;
    }

    private void OnDisable()
    {
        Slide.Right -= Right;
        Slide.Left -= Left;
    }

    void Left()
    {
        if (!moveCorou)
        {
            StartCoroutine("Move", true);
        }
    }

    void Right()
    {
        if (!moveCorou)
        {
            StartCoroutine("Move", false);
        }
    }

    IEnumerator Move(bool toleft)
    {
        moveCorou = true;
        float t = 0;
        if (toleft)
        {
            // The target's y is also carried from the current offset. For example, an offsetMin of
            // (0,0) on a left swipe gives a target of (-1080,0).
            target = left + rectTrans.offsetMin;
        }
        else
        {
            target = right + rectTrans.offsetMax;
        }
        print(target);
        while (Mathf.Abs(rectTrans.offsetMin.x - target.x) > 1)
        {
            // Pages are limited to x between -1080 and 1080. From -1080, another left swipe
            // targets -2160, so the loop exits at once, the snap is skipped and the panel stays
            // where it is.
            if (target.x < left.x - 1 || target.x > right.x + 1)
            {
                break;
            }
            t += Time.deltaTime;
            // t is seconds elapsed, so speed drops from 4000 to 1000 over the first second and
            // then stays at 1000.
            speed = Mathf.Lerp(4000, 1000, t);
            rectTrans.offsetMin = Vector2.MoveTowards(rectTrans.offsetMin, target, speed * Time.deltaTime);
            rectTrans.offsetMax = Vector2.MoveTowards(rectTrans.offsetMax, target, speed * Time.deltaTime);
            yield return null;
        }
        if (target.x > left.x - 1 && target.x < right.x + 1)
        {
            rectTrans.offsetMax = target;
            rectTrans.offsetMin = target;
        }
        moveCorou = false;
    }
}
