/*
 * A send button: each tap sends Enter to the story object, if one is set, and then SendDialog to
 * its own object, where no receiver is needed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 输入框的发送键
/// </summary>
public class InputTextBox : MonoBehaviour
{
    //输入框中当前的话，由选项点击写入
    public static string currentInputText = "";
    [Tooltip("按下发送时解析对话的物体（StoryControl或SecondRobot），可留空")]
    public GameObject story;

    protected virtual void Start()
    {
        GetComponent<Button>().onClick.AddListener(Tap);
    }

    //在按下enter时
    void Tap()
    {
        if (story != null)
            story.SendMessage("Enter");
        gameObject.SendMessage("SendDialog", SendMessageOptions.DontRequireReceiver);
    }
}
