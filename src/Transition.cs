/*
 * Drives a full-screen Image as a black overlay. BlackScreen shows it opaque at once,
 * BlackScreenFadeOut fades it from clear to black, and BlackScreenOFF fades it back and disables
 * the Image. The first instance with other set to false becomes the static instance. The class
 * also keeps a reference to the object named HeartLine and shows or hides it on request.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Transition : MonoBehaviour
{
    public static Transition instance = null;
    GameObject heartLine;
    Image black;
    Color originTranspColor;
    [Tooltip("默认的黑屏唯一为false，其余true")]
    public bool other = false;

    [Tooltip("淡出速度，淡入速度，1为正常")]
    public float fadeOutSpeed = 1;
    [Tooltip("淡出速度，淡入速度，1为正常")]
    public float fadeInSpeed = 1;

    int timer1;
    int timer2;

    void Awake()
    {
        if (instance == null && !other)
        {
            instance = this;
        }
        black = GetComponent<Image>();
        black.enabled = false;
        originTranspColor = black.color;
        // originTranspColor is the Image's own RGB at alpha 0. Adding opaque black only restores
        // full alpha, so a tinted Image keeps its tint.
        originTranspColor.a = 0;

        heartLine = GameObject.Find("HeartLine");
    }

    //以下为黑屏转换
    public void BlackScreen()
    {
        black.color = new Color(0, 0, 0, 1) + originTranspColor;
        black.enabled = true;
    }
    public void BlackScreenFadeOut()
    {
        black.color = originTranspColor;
        black.enabled = true;
        StartCoroutine("FadeOutBlack");

    }
    public void BlackScreenOFF()
    {
        // The fade back only runs while the Image is visible, so calling this when it is already
        // off does nothing.
        if (black.isActiveAndEnabled)
        {
            StartCoroutine("BlackFadeIn");
        }
    }
    IEnumerator FadeOutBlack()
    {
        float t = 0;
        while (t < 1)
        {
            // Fading to black advances at 2 × fadeOutSpeed per second, about 0.5 s at speed 1.
            // BlackFadeIn takes about 1 s plus its 0.1 s delay at fadeInSpeed 1.
            t += Time.deltaTime * 2 * fadeOutSpeed;
            black.color = new Color(0, 0, 0, t) + originTranspColor;
            timer1++;
            // Caps the loop at about 1000 frames, so a speed of zero or close to it cannot keep it
            // running forever.
            if (timer1 > 1000)
            {
                break;
            }
            yield return null;
        }
        timer1 = 0;
    }
    IEnumerator BlackFadeIn()
    {
        float t = 1;
        yield return new WaitForSeconds(0.1f);
        while (t > 0)
        {
            t -= Time.deltaTime * fadeInSpeed;
            black.color = new Color(0, 0, 0, t) + originTranspColor;
            timer2++;
            if (timer2 > 1000)
            {
                break;
            }
            yield return null;
        }
        timer2 = 0;
        // The Image is disabled only after the fade finishes, which also makes a later
        // BlackScreenOFF do nothing until a black screen is shown again.
        black.enabled = false;
    }
    public void CacheHeartLine()
    {
        // GameObject.Find only returns active objects, so the reference cached while HeartLine was
        // visible is what lets AppearHeartLine turn it back on.
        if (heartLine == null)
        {
            heartLine = GameObject.Find("HeartLine");
        }
        heartLine.SetActive(false);
    }
    public void AppearHeartLine()
    {
        if (heartLine == null)
        {
            heartLine = GameObject.Find("HeartLine");
        }
        heartLine.SetActive(true);
    }
}
