/*
 * Fades a UI Text in whenever its object is enabled. In auto mode, it fades the text back out
 * after waitForSeconds and then deactivates the object. Awake records the authored alpha as
 * originA and starts the text fully transparent. The fadein and fadeout flags stop duplicate fades
 * from starting. They are cleared on disable, because Unity stops the coroutines at that point.
 * With auto off, FadeOff starts the fade-out on demand.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TextAutoFade : MonoBehaviour
{
    public float fadeSpeed = 2;
    [Tooltip("留空则为自身")]
    public Text beFade;
    [Tooltip("出现后等待一段时间自动消失")]
    public bool auto = true;
    public float waitForSeconds = 2f;
    [Tooltip("出现后等待一段时间自动消失")]
    public bool dontDisactive = false;
    Color transColor;
    float originA;
    bool fadein;
    bool fadeout;

    void Awake()
    {
        if (beFade == null)
        {
            beFade = GetComponent<Text>();
        }
        // transColor keeps the authored RGB with alpha 0, and every fade adds its current alpha on
        // top of it.
        transColor = beFade.color;
        originA = beFade.color.a;
        transColor.a = 0;
        beFade.color = transColor;
    }

    private void OnEnable()
    {
        if (gameObject.activeInHierarchy&&!fadein)
        {
            StartCoroutine("FadeIn");
        }
    }

    private void OnDisable()
    {
        //隐藏时协程已停下，淡入淡出要重新开始
        fadein = false;
        if (!gameObject.activeInHierarchy)
        {
            fadeout = false;
        }
        if (gameObject.activeInHierarchy && !auto&&!fadeout)
        {
            StartCoroutine("FadeOut");
        }
        // Leaves the text at its authored alpha while inactive. The next FadeIn sets it back to
        // transparent before fading.
        beFade.color = transColor + new Color(0, 0, 0, originA);
    }

    public void FadeOff()
    {
        if (gameObject.activeInHierarchy && !auto && !fadeout)
        {
            StartCoroutine("FadeOut");
        }
        fadein = false;
    }

    IEnumerator FadeIn()
    {
        beFade.color = transColor;
        yield return new WaitForSeconds(0.1f);
        if (!this.gameObject.activeInHierarchy)
        {
            this.StopAllCoroutines();
        }
        fadein = true;
        float t = 0;
        while (t < originA)
        {
            // Alpha rises by fadeSpeed per second until it reaches originA. With originA 1 and
            // fadeSpeed 2 this takes about 0.5 s, and the last frame can overshoot slightly.
            t += Time.deltaTime * fadeSpeed;
            beFade.color = transColor + new Color(0, 0, 0, t);
            yield return null;
        }
        fadein = false;
        if (auto && !fadeout)
        {
            yield return new WaitForSeconds(waitForSeconds);
            StartCoroutine("FadeOut");
        }

    }

    IEnumerator FadeOut()
    {
        if (!auto)
        {
            // With auto off, FadeOff can arrive during a fade-in, so that fade-in is stopped
            // before fading out from the full alpha.
            StopCoroutine("FadeIn");
        }
        fadeout = true;
        float t = originA;
        while (t > 0)
        {
            t -= Time.deltaTime * fadeSpeed;
            beFade.color = transColor + new Color(0, 0, 0, t);
            yield return null;
        }
        fadeout = false;
        // With dontDisactive set, the object stays active but invisible after the fade-out.
        if (!dontDisactive)
        {
            this.gameObject.SetActive(false);
        }
        this.enabled = true;
    }
}
