/*
 * Posts chat bubbles: each call instantiates the beSent prefab under parent, sizes it from the
 * text's display width, places it below earlier bubbles and tells dialogPanel to scroll. The
 * vertical cursor totalY is static and indexed by PageIndexLessFive, so all SendDialog components
 * with the same index stack into one column. SendName adds a fixed-height header line with a time
 * stamp.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Text;

public class SendDialog : MonoBehaviour
{
    private GameObject dialog;
    public GameObject dialogPanel;
    /// <summary>
    /// Selects the slot of the six-entry totalY that this component writes, so it must be 0 to 5.
    /// </summary>
    [Tooltip("序号0-5；同一个序号使用同一组高度统计")]
    public int PageIndexLessFive;
    public GameObject beSent;
    public Transform parent;

    [Tooltip("汉字一个字2个位置")]
    public int rowCharactorMax = 30;
    [Tooltip("行长度；每字行高；基础行高")]
    public float rowlength = 850f;
    [Tooltip("行长度；每字行高；基础行高")]
    public float rowHeight = 80f;
    [Tooltip("行长度；每字行高；基础行高")]
    public float minHeight = 20f;

    public float characterWidth = 25;

    public float minWidth = 90f;
    

    void Awake()
    {

    }
    //每次发完都会滚动它，所以每次滚动应该计算得到的后一条消息的位置，即为总高度
    //当前句子应表达区域
    public static float[] totalY = new float[6];
    RectTransform rectTransform;
    public void Send(string content)
    {
        dialog = Instantiate(beSent, parent);
        dialog.GetComponent<Text>().text = content;
        rectTransform = dialog.GetComponent<RectTransform>();
        // Width units come from StringLength: ASCII characters count 1 and other characters count
        // 2.
        int charactorCount = StringLength(content);
        float height = 80;
        // Height uses the smallest line count i with count ≤ rowCharactorMax·i: with 30 per line,
        // 45 units gives i = 2 and height 80·2 + 20 = 180; empty text gives minHeight, and beyond
        // 19 lines the default 80 stays.
        for (int i = 0; i < 20; i++)
        {
            if (charactorCount < (rowCharactorMax * i + 1))
            {
                height = rowHeight * i + minHeight;
                break;

            }
        }
        // Width grows from minWidth by characterWidth per unit and is capped at rowlength, e.g. 10
        // units give 90 + 250 = 340.
        rectTransform.sizeDelta = new Vector2(Mathf.Clamp(minWidth + charactorCount * characterWidth, minWidth, rowlength), height);
        // Placed at the current cursor, which then moves down by the bubble's height.
        rectTransform.anchoredPosition = new Vector2(0f, -totalY[PageIndexLessFive]);

        totalY[PageIndexLessFive] += height;

        // DontRequireReceiver means a panel without LittleUp raises no error.
        dialogPanel.SendMessage("LittleUp", SendMessageOptions.DontRequireReceiver);

    }

    public void SendName()
    {
        dialog = Instantiate(beSent, parent);
        // Minutes are zero-padded but hours are not, e.g. 9 and 5 give "9:05".
        int minute = System.DateTime.Now.Minute;
        string clock = minute.ToString();
        if (minute < 10)
        {
            clock = "0" + minute.ToString();
        }
        dialog.GetComponent<Text>().text = myname + " 2076/3/21 " + System.DateTime.Now.Hour + ":" + clock;
        rectTransform = dialog.GetComponent<RectTransform>();
        float height = 50;
        // Header bubbles have a fixed 700 by 50 size.
        rectTransform.sizeDelta = new Vector2(700f, height);
        rectTransform.anchoredPosition = new Vector2(0f, -totalY[PageIndexLessFive]);
        totalY[PageIndexLessFive] += height;

        dialogPanel.SendMessage("LittleUp", SendMessageOptions.DontRequireReceiver);

    }

    /// <summary>
    /// 处理bug：英文和中文不应该同等对待
    /// </summary>
    int StringLength(string sentence)
    {
        // Same width rule as BasicAnalyse.StringLength.
        if (sentence.Length == 0)
            return 0;
        System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
        int tempLen = 0;
        byte[] s = ascii.GetBytes(sentence);
        foreach (byte b in s)
        {
            if (b == 63)
            {
                tempLen += 2;
            }
            else
            {
                tempLen += 1;
            }
        }
        return tempLen;
    }

    public string myname;

}
