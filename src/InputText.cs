/*
 * An option button: tapping it copies its child label's words into the shared input label and into
 * InputTextBox.currentInputText, and its width follows those words. Start must run before Content,
 * which uses the fields Start fills.
 */
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;

public class InputText : MonoBehaviour
{
    public GameObject box;
    Button me;
    Text mytext;
    Text inputBox;
    RectTransform rectTransform;

    void Start()
    {
        me = GetComponent<Button>();
        mytext = GetComponentInChildren<Text>();

        inputBox = box.GetComponent<Text>();

        rectTransform = GetComponent<RectTransform>();
        me.onClick.AddListener(TapText);

        rectTransform.sizeDelta = new Vector2(150+StringLength(mytext.text)*30,135);
    }

    
    void TapText()
    {
        // An empty option copies nothing.
        if (mytext.text == "")
        {
            return ;
        }
        inputBox.text = mytext.text;
        InputTextBox.currentInputText = mytext.text;
    }

    public void Content(string say)
    {
        mytext.text = say;
        rectTransform.sizeDelta = new Vector2(150+StringLength(say) * 30,135);

    }

    int StringLength(string sentence)
    {
        if (sentence.Length == 0)
        {
            return 0;
        }
        System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
        int byteLen = 0;
        byte[] byteArray = asciiEncoding.GetBytes(sentence);
        foreach (byte b in byteArray)
        {
            // ASCII encoding turns each non-ASCII character into ? (63), which counts as two. So
            // 我记得。 gives 8, and a width of 150 + 8 × 30 = 390.
            if (b == 63)
            {
                byteLen += 2;
            }
            else
            {
                byteLen += 1;
            }
        }
        return byteLen;
    }

}
