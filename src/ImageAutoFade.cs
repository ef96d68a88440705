/*
 * Fades an Image's alpha between zero and the alpha it had at Awake whenever the object is enabled
 * or turned off. OnEnable either shows the image at once or runs FadeIn; FadeOff or OnDisable runs
 * FadeOut, which ends by deactivating the object. The fadein and fadeout flags stop a second copy
 * of the same coroutine from starting, and auto chains a delayed FadeOut after the image appears.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ImageAutoFade : MonoBehaviour
{
    [Tooltip("出现后等待一段时间自动消失")]
    public bool auto =false;
    [Tooltip("呼叫FadeOff渐消失")]
    public float fadeSpeed = 2f;
    /// <summary>
    /// Seconds the image stays visible before the automatic fade-out.
    /// </summary>
    public float waitForSeconds = 2;
    [Tooltip("出现后等待一段时间自动消失")]
    public bool appearAtOnce=false;

    private Color transColor;

    /// <summary>
    /// Target alpha taken from the Image in Awake; fades run between 0 and this value.
    /// </summary>
    private float originA;

    private Image beFade;

    private bool fadein;
    private bool fadeout;

    void Awake()
    {
        beFade = GetComponent<Image>();

        // transColor keeps the original RGB with alpha 0, so adding Color(0,0,0,a) gives the same
        // tint at alpha a.
        transColor = beFade.color;

        originA = beFade.color.a;

        transColor.a = 0f;

        beFade.color = transColor;
    }

    void OnEnable()
    {
        if (appearAtOnce)
        {
            beFade.color = transColor + new Color(0, 0, 0, originA);
            if (auto)
            {
                Invoke("FadeOff", waitForSeconds);
            }
        }
        else
        {
            // The guard keeps StartCoroutine from being called while the object is inactive.
            if (gameObject.activeInHierarchy)
            {
                if(!fadein)
                StartCoroutine("FadeIn"); 
            }
        }
    }

    void OnDisable()
    {
        // Still active means only this component was disabled, so the image fades out; otherwise
        // the object is inactive, its coroutines have stopped and the flag is reset.
        if (gameObject.activeInHierarchy)
        {
            if(!fadeout)
            StartCoroutine("FadeOut"); 
        }
        else
        {
            //隐藏时协程已停下
            fadeout = false;
        }
        fadein = false;
        // Alpha goes back to the original value here; FadeIn sets it to zero again when it starts.
        beFade.color = transColor + new Color(0, 0, 0, originA);
    }

    public void FadeOff()
    {
        if (gameObject.activeInHierarchy)
        {
            if (!fadeout)
                StartCoroutine("FadeOut"); 
        }
        fadein = false;

    }


    #region//读取
    /// <summary>
    ///     淡入
    /// </summary>
    /// <returns></returns>
    IEnumerator FadeIn()
    {
        beFade.color = transColor;

        yield return new WaitForSeconds(0.1f);

        if (!gameObject.activeInHierarchy)
        {
            StopAllCoroutines();
        }
        fadein = true;

        float t = 0f;

        // Alpha rises by fadeSpeed per second until it reaches originA; with originA 1 and
        // fadeSpeed 2 that takes about half a second.
        while (t < originA)
        {
            t += Time.deltaTime * fadeSpeed;
            beFade.color = transColor + new Color(0, 0, 0, t);
            yield return null;
        }
        fadein = false;
        if (auto)
        {
            if (!fadeout)
            {
                // With auto set, the image holds for waitForSeconds and then fades out, unless a
                // fade-out is already running.
                yield return new WaitForSeconds(waitForSeconds);
                StartCoroutine("FadeOut");
            }
        }
    }


    /// <summary>
    ///     淡出
    /// </summary>
    /// <returns></returns>
    IEnumerator FadeOut()
    {
        // A manual fade-out cancels an unfinished fade-in; with auto set, FadeIn is left running.
        if (!auto)
        {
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
        // Deactivating the object ends the fade; enabled is set back so the next activation runs
        // OnEnable.
        gameObject.SetActive(false);

        enabled = true;
    }
    #endregion

}
