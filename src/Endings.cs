/*
 * Carries the chosen ending across scene loads. Dialogue code writes end, like and doubt into
 * static fields and calls EndBlack on the first instance, which loads endScene only once. ShowEnd
 * later turns end into a specific ending code and passes it to the Read_Display_dialog on the
 * object named by news.
 */
using UnityEngine;

public class Endings : MonoBehaviour
{
    [Tooltip("负责发送结局新闻的object")]
    public string news;
    /// <summary>
    /// Only the first Endings to wake becomes instance, but every one is marked DontDestroyOnLoad.
    /// </summary>
    public static Endings instance = null;
    /// <summary>
    /// Static, so once any ending has started, later EndBlack calls do nothing for the rest of the
    /// program.
    /// </summary>
    private static bool oneEnd = false;
    public static string waitend = "";

    public string endScene;

    public static string end;
    public static int like;
    public static int doubt;
    void Awake()
    {
        if(instance==null)
            instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// 黑屏结局，加载场景
    /// 供分歧树-rr调用
    /// </summary>
    public void EndBlack()
    {
        if (oneEnd)
            return;
        oneEnd = true;
        LoadNewScene.instance.ShrinkLoad(endScene);
    }

    /// <summary>
    /// 供BeginInstruction调用
    /// </summary>
    public void ShowEnd()
    {
        // An empty end means no ending was recorded.
        if (end == "")
            return;

        string pd = null;
        // Picks the letter R or M with roughly even odds.
        if (Random.Range(0f, 2f) > 1)
        {
            pd = "R";
        }
        else
        {
            pd = "M";
        }
        string BL = null;
        // like band: above 5 gives 3, below -3 gives 1, otherwise 2; e.g. end "O", like 7 and
        // letter R make "OR3".
        if (like > 5)
        {
            BL = "3";
        }
        else if (like < -3)
        {
            BL = "1";
        }
        else
        {
            BL = "2";
        }
        if (end == "O")
        {
            if (waitend == "rrl")
            {
                end = "RRL1";
            }
            else if (waitend == "frrl")
            {
                end = "RRL2";
            }
            else
            {
                end += pd;
                end += BL;
            }
        }else if(end == "I")
        {
            if (waitend == "frrl")
            {
                end = "RRL2";
            }
            else
            {
                end += pd;
                end += BL;
            }
        }
       
        // news is an object name, looked up with GameObject.Find.
        GameObject.Find(news).GetComponent<Read_Display_dialog>().ManualSend(end);

    }
}
