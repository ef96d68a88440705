/*
 * Base dialogue driver. A subclass supplies Say, which returns one cell of the current CSV table
 * by row id and column name, and this class interprets those cells. A turn starts in a subclass's
 * ReadID, passes through AnalysePlus for trigger cells, Choose on a button click and EnterId when
 * the player confirms, then RobotReply one second later and FinishTalk one second after that,
 * which sets the next id. The saying, allowChoice and jumpNext flags gate that sequence. The
 * static counters doubt and like and the static story flags are shared by every subclass instance
 * and are read by Endings and by the subclasses' branching.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BasicAnalyse:MonoBehaviour
{
    /// <summary>
    /// none means no dialogue option is picked; Choose maps me1 to me3 onto the CSV column names
    /// me1..me3, robotcheck1..3 and robot1..3.
    /// </summary>
    public enum MeChoice
    {
        none,
        me1,
        me2,
        me3
    };

    //玩家可能选择的话
    public GameObject choice1;
    public GameObject choice2;
    public GameObject choice3;
    public GameObject robotSend;
    public GameObject ISend;
    public GameObject robotName;
    public GameObject myName;

    

    /// <summary>
    /// Filled in by the subclasses' Start from the choice buttons; AppearChoice writes the option
    /// text through them.
    /// </summary>
    protected InputText choice1Input;//选项1的输入框
    protected InputText choice2Input;
    protected InputText choice3Input;
    /// <summary>
    /// Looked up in Awake from robotSend, robotName, ISend and myName; the name components post a
    /// header line and the send components post the message body.
    /// </summary>
    private SendDialog rsend;//用于发送对话
    private SendDialog rname;
    private SendDialog isend;
    private SendDialog iname;

    /// <summary>
    /// 数值
    /// </summary>
    public static int doubt = 0;//怀疑，代表和玩家的关系，在对话中会有相应的触发内容（在《知道就行，不能做》中数值较大，在这个里面逻辑稍微恶劣）
    /// <summary>
    /// doubt and like are static, so every subclass instance sees the same totals; AnalysePlus
    /// changes them, AnalyseCheck tests them, and they are copied to Endings when an ending starts.
    /// </summary>
    public static int like = 0;

    /// <summary>
    /// 隐藏的结局量
    /// </summary>
    public static int attention = 0;
    public static int wordy = 0;
    /// <summary>
    /// Starts at -5 and goes up by one each time EnterId accepts an answer.
    /// </summary>
    public static int patient = -5;


    //保留用于对话的ID
    public string id;
    /// <summary>
    /// Static queue of ids waiting to be played; AnalysePlus and AddId append to it, the
    /// subclasses' Update removes the id it picks, and each subclass Start replaces it with a new
    /// list.
    /// </summary>
    protected static List<string> nextIds;    //下一句需要剧情的，代表CSV的第一列

    //用于逻辑控制
    protected bool jumpNext=false;//防止了部分插入情景中打断正常行文的情况出现
    /// <summary>
    /// jumpNext is true after AnalysePlus when the trigger cell named no id, so FinishTalk advances
    /// to the numerically next row; false means an id was queued and play waits on nextIds.
    /// allowChoice is only true between AppearChoice and EnterId, so clicks and Enter outside that
    /// window are ignored.
    /// </summary>
    protected bool allowChoice=false;//控制何时可以choose
    /// <summary>
    /// True while a row is being played; the subclasses' Update only calls ReadID when it is false,
    /// and FinishTalk or an automatic row clears it.
    /// </summary>
    protected bool saying=false;//控制读取时候循环

    //星号与部分情景记忆
    protected static bool scared = false;
    /// <summary>
    /// Story flags set by the '*' trigger in AnalysePlus and read by StoryControl to choose side
    /// branches; being static they outlive the instance that set them.
    /// </summary>
    protected static bool code = false;
    protected static bool wrong = false;
    protected static bool real = false;
    protected static bool door = false;
    protected static bool doorswitch = false;

    /// <summary>
    /// Instance flags also set by the '*' trigger: the keywords wrong and real both set getCode.
    /// </summary>
    public bool getCode = false;
    public bool useCode = false;

    //记录我的选择
    protected MeChoice playerChoice=MeChoice.none;
    /// <summary>
    /// Column names for the picked option, filled by Choose and used by EnterId and RobotReply; an
    /// empty choice means nothing valid is selected.
    /// </summary>
    protected string choice;
    protected string rcheck;
    protected string rreply;

    public bool  refresh = false;
    public bool close = false;
    public bool second = false;

    /// <summary>
    /// Subclasses return the cell for row id ids and column name; the base returns an empty string,
    /// which every caller treats as no content.
    /// </summary>
    protected virtual string Say(string ids, string name)
    {
        return "";
    }

    /// <summary>
    /// Counts display width: ASCIIEncoding turns each non-ASCII character into byte 63 ('?'), which
    /// counts as two, so "ab中" gives 4; a literal question mark also counts as two.
    /// </summary>
    protected int StringLength(string sentence)
    {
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

    /// <summary>
    /// 默认的启动
    /// </summary>
    protected virtual void Awake()
    {
        rsend = robotSend.GetComponent<SendDialog>();
        rname = robotName.GetComponent<SendDialog>();
        isend = ISend.GetComponent<SendDialog>();
        iname = myName.GetComponent<SendDialog>();
        //点击选项即选择
        choice1.GetComponent<Button>().onClick.AddListener(() => Choose(MeChoice.me1));
        choice2.GetComponent<Button>().onClick.AddListener(() => Choose(MeChoice.me2));
        choice3.GetComponent<Button>().onClick.AddListener(() => Choose(MeChoice.me3));
    }


    /// <summary>
    /// 开始新句子的解析,\0为解析结束，也就是为空时的逻辑
    /// </summary>
    /// <param name="words"></param>
    protected void AnalysePlus(string words)
    {
        // Set before the empty check, so an empty trigger cell counts as naming no id and
        // FinishTalk advances to the next row.
        jumpNext = true;
        if (words == "")
            return;
        // Cell format is id;kind;arg;arg, e.g. "20300;#;+2;-1" queues 20300, stops automatic
        // advancing, adds 2 to doubt and subtracts 1 from like.
        string[] analyse_words = words.Split(';');
        if (analyse_words[0] != "")//数字解析
        {
            print("stop to " + analyse_words[0]);
           //包含的触发内容需要停下，例如300 
            jumpNext = false;
            // An id beginning with 'o' still stops automatic advancing but is not queued.
            if(analyse_words[0][0]!='o')
                nextIds.Add(analyse_words[0]);
        }

        if (analyse_words.Length > 2)
        {
            // '#' applies signed deltas: a leading '+' adds the number after it and any other
            // first character subtracts it; an empty field leaves that counter unchanged.
            if (analyse_words[1] == "#")
            {
                int getDoubt = 0;
                int getLike = 0;
                if (analyse_words[2] != "")
                {
                    getDoubt = int.Parse(analyse_words[2].Substring(1));
                    if(analyse_words[2][0]=='+')
                        doubt += getDoubt;
                    else
                        doubt -= getDoubt;
                }
                if (analyse_words[3] != "")
                {
                    getLike = int.Parse(analyse_words[3].Substring(1));
                    if (analyse_words[3][0] == '+')
                    like += getLike;
                    else
                        like -= getLike;
                }
            
                Debug.Log("doubt:" + doubt + " like: " + like);
            }
            else if (analyse_words[1] == "*")
            {
                //*;后跟具体的需要记录的内容
                Debug.Log(analyse_words[2]);
                // '*' records a keyword: known keywords set the matching flag, rrl and frrl choose
                // Endings.waitend, and unknown ones set nothing here.
                switch (analyse_words[2])
                {
                    case "scared":
                        scared = true;
                        break;
                    case "code":
                        code = true;
                        break;
                    case "refresh":
                        refresh=true;
                        break;
                    case "close":
                        close = true;
                        break;
                    case "second":
                        second = true;
                        break;
                    case "wrong":
                        wrong=true;
                        getCode = true;
                        break;
                    case "real":
                        real = true;
                        getCode = true;
                        break;
                    case "usecode":
                        useCode = true;
                        break;
                    case "door":
                        door = true;
                        break;
                    case "switch":
                        doorswitch = true;
                        break;
                    case "rrl":
                        Endings.waitend = "rrl";
                        break;
                    case "frrl":
                        Endings.waitend = "frrl";
                        break;
                    
                }
                // Called for every '*' keyword, known or not, so subclasses can react to their own
                // keywords.
                StarSign(analyse_words[2]);
            }
            else if (analyse_words[1] == "!")
            {
                // '!' starts an ending: the ending code and the current like and doubt go to
                // Endings, whose EndBlack only acts on its first call.
                Endings.end = analyse_words[2];
                Endings.like = like;
                Endings.doubt = doubt;
                Endings.instance.EndBlack();
                
            }
        }
    }
    //每个子类需要单独弄一个星号
    protected virtual void StarSign(string content)
    {
    }
    //一次句子结束后选择下一个id
    protected string IdSuivant(string lastId)
    {
        // The next id is the numeric successor, e.g. "10100" becomes "10101"; an empty id stays
        // empty, meaning there is no row to advance to.
        if (lastId == "")
            return "";
        int n = int.Parse(lastId);
        n++;
        return n.ToString();
    }
    /// <summary>
    /// 参数代表选择的我的话，要在选择选项后调用
    /// </summary>
    /// <param name="which"></param>
    public void Choose(MeChoice which)
    {
        // Clicks are ignored until AppearChoice has shown the options.
        if (!allowChoice)
            return;
        playerChoice = which;
        if (playerChoice == MeChoice.me1)
        {
            choice = "me1";
            rcheck = "robotcheck1";
            rreply = "robot1";
            return;
        }
        if (playerChoice == MeChoice.me2)
        {
            choice = "me2";
            rcheck = "robotcheck2";
            rreply = "robot2";
            return;
        }
        if (playerChoice == MeChoice.me3)
        {
          
            choice = "me3";
            rcheck = "robotcheck3";
            rreply = "robot3";
            return;
        }
        // Reached only for MeChoice.none; clearing choice makes EnterId refuse to proceed.
        Debug.Log("非对话选项");
        choice = "";
         
    }
    /// <summary>
    /// 在按下enter时由InputTextBox调用
    /// </summary>
    protected void EnterId(string _id)
    {
        // Needs both a picked option and an open choice window, so a second Enter during the reply
        // is ignored.
        if ((choice == "") || (!allowChoice))
            return;
        patient++;

        // The option's trigger column, e.g. me2plus, is parsed before allowChoice closes, so its
        // queued id and counter changes apply to this turn.
        AnalysePlus(Say(_id, choice + "plus"));
        allowChoice = false;
        Debug.Log(Say(_id, choice));
        iname.SendName();
        isend.Send(Say(_id, choice));
        // Clears the shared typed text so the next answer starts empty.
        InputTextBox.currentInputText = "";
        
        choice1.SetActive(false);
        choice2.SetActive(false);
        choice3.SetActive(false);
        // The id is held in idOnce because Invoke cannot pass arguments to RobotReply.
        idOnce = _id;
        // One second later RobotReply answers, and one second after that FinishTalk closes the
        // turn.
        Invoke("RobotReply", 1f);
    }
    private string idOnce;
    //开始解析机器人的反应了
    //顺序是：
    //参数中代表得到的我的选项 无-me1   me1  me2  me3
    //机器人的blackcheck是否能看到不同选择    底层依据-->机器人reply
    //check是否是-1==" "    底层依据为robot
    protected void RobotReply()
    {
        // FinishTalk is scheduled first, so the turn ends even when the check fails or no reply
        // text exists.
        Invoke("FinishTalk", 1f);
        // If the check passes, the reply column for the picked option is used, with robot0 as the
        // fallback when it is empty; if the check fails, AnalyseCheck has already sent its
        // fallback line.
        if (AnalyseCheck(Say(idOnce, rcheck)))
        {
            print("robot:" + idOnce);
            if (Say(idOnce, rreply) != "")
            { 
                RobotSend(Say(idOnce, rreply));
            }
            else
            {
                if (Say(idOnce, "robot0") != "")
                    RobotSend(Say(idOnce, "robot0"));
            }
        }
    }
    
    //解析完成一次对话
    private void FinishTalk()
    {
        // jumpNext true means no trigger named an id, so the next row is the successor of the
        // answered one; false leaves id empty so the subclass Update picks from nextIds.
        if (jumpNext)
        {
            id = IdSuivant(idOnce);
            jumpNext = false;
        }
        else
        {
            id = "";//如果jump是false，代表发送了需要新建的id，当前id空，等待调用
        }
        idOnce = "";
        // Hook for subclasses; StoryControl uses it to restore an id saved by ReadCsvFile.
        FinishTalkDo();
        
        saying = false;
    }
    /// <summary>
    /// Empty in the base so subclasses can extend the end of a turn.
    /// </summary>
    protected virtual void FinishTalkDo()
    {

    }
    /// <summary>
    /// 解析修改doubt那一块线对话
    /// </summary>
    protected bool AnalyseCheck(string becheck)
    {
        // An empty check cell always passes.
        if (becheck == "")
            return true; 
        // Format is doubtTest;likeTest;fallback, e.g. "<3;>2;..." passes when doubt < 3 or like >
        // 2; the tests are ORed, and a test starting with any other character never passes.
        string[] analyse_check = becheck.Split(';');
        if (analyse_check[0] != "")//doubt比较的要求
        {
            if ((analyse_check[0][0] == '<')&&(doubt < int.Parse(analyse_check[0].Substring(1))))
            {
                return true;
            }
            if (analyse_check[0][0] == '>' && (doubt > int.Parse(analyse_check[0].Substring(1))))
            {
                return true;
            }
        }
        if (analyse_check[1] != "")//like比较的要求
        {
            if ((analyse_check[1][0] == '<') && (like < int.Parse(analyse_check[1].Substring(1))))
            {
                return true;
            }
            if (analyse_check[1][0] == '>' && (like > int.Parse(analyse_check[1].Substring(1))))
            {
                return true;
            }
        }
        //前面比较都不符合，发送机器人默认数值：check;check;话|
        RobotSend(analyse_check[2]);//发送预定的话语
        print("备用台词");
        return false;
    }

    //根据说话生成信息框
    //各种种类单说会比较辛苦
    protected virtual void RobotSend(string say)
    {
        // Empty lines are skipped, so callers can pass missing cells directly.
        if (say == "")
            return;
        Debug.Log(say);
        // The name header is posted before the message so it sits above it in the chat column.
        rname.SendName();
        rsend.Send(say);
    }
   
}
