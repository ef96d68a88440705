/*
 * Main dialogue driver spanning several chapter CSVs, starting from 10100: ids are grouped in
 * blocks of 10000, and FileIndex maps each block to an entry of chapters. Update polls on frame
 * counts to end the game after 360 seconds, queue side branches once like is above 5, read the
 * next row, or take the next queued id of 10000 or more. ReadCsvFile plays one row from another
 * file out of turn, saving id and pausing Update until FinishTalkDo restores it. Counters and
 * flags come from the static state in BasicAnalyse.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoryControl : BasicAnalyse
{
    //每个人每个场景都有自己的csv
    public GameObject[] chapters;

    /// <summary>
    /// Static, so Say reads from whichever file ReadID or ReadCsvFile set last, across all
    /// instances.
    /// </summary>
    private static ReadCsv currentFile;

    public string id_inUse;


    void Start()
    {
        // Start time for the 360-second limit in Update.
        time = Time.time;
        nextIds = new List<string>();
        choice1Input = choice1.GetComponent<InputText>();
        choice2Input = choice2.GetComponent<InputText>();
        choice3Input = choice3.GetComponent<InputText>();

        id = "10100";
    }
    private void Update()
    {
        // Checked every 200th frame; ToEnd can run repeatedly, but Endings.EndBlack only acts
        // once.
        if(Time.frameCount % 200 == 0)
        {
            if(Time.time - time > 360)
            {
                ToEnd("I");
            }
        }
        // While a row from ReadCsvFile is in progress, update is false and nothing below runs.
        if (!update)
            return;
        if (like > 5)
        {
            if (Time.frameCount % 80 == 0)
            {
                // At most one branch is queued per check, and each only once: 40100 when doubt > 5
                // and door is set, 50100 when doubt < 0 and like > 6, 60100 when doubt < -3 with
                // code and scared set.
                if (!add4 && doubt > 5 && door)
                {
                    AddId("40100");
                    add4 = true;
                }
                else if (!add5 && doubt < 0 && like > 6)
                {
                    AddId("50100");
                    add5 = true;
                }
                else if (!add6 && doubt < -3 && code && scared)
                {
                    AddId("60100");
                    add6 = true;
                }
            }
        }
        if (!saying)
        {
            if (Time.frameCount % 30 == 0)
            {
                ReadID();
            }
        }
        if (id == "" && nextIds.Count > 0)
        {
            if (Time.frameCount % 40 == 0)
            {
                foreach (var nextId in nextIds)
                {
                    // Prefers a queued id from 10000 up lying between the row just played and
                    // twice it, e.g. 20300 after 20105, since 20300 / 20105 = 1.
                    if (int.Parse(nextId) >= 10000 && int.Parse(nextId) / int.Parse(id_inUse) == 1)
                    {
                        id = nextId;
                        nextIds.Remove(nextId);
                        return;
                    }
                }
                foreach (var nextId in nextIds)
                {
                    if (int.Parse(nextId) >= 10000)
                    {
                        // Otherwise only this fixed set of ids is taken from the queue; the others
                        // wait.
                        if (nextId == "60602" || nextId == "20300" || nextId == "20100" || nextId == "30100" || nextId == "40100" || nextId == "60100" || nextId == "50100")
                        {
                            id = nextId;
                            nextIds.Remove(nextId);
                            return;
                        }
                        else if (add6 && nextId == "60600" && real || nextId == "60700" && wrong)
                        {
                            // The condition above groups as (add6 and 60600 and real) or (60700
                            // and wrong), since && binds tighter than ||.
                            id = nextId;
                            nextIds.Remove(nextId);
                            return;
                        }
                    }
                }
            }
        }
    }
    protected override string Say(string ids, string name)
    {
        return currentFile.GetStringByIdAndName(ids, name);
    }

    /// <summary>
    /// 在从record中得到有效的ID后的处理的过程
    /// </summary>
    protected void ReadID()//protected需要被recordboard调用，所以不能是private(
    {
        choice1.SetActive(false);
        choice2.SetActive(false);
        choice3.SetActive(false);

        if (saying || id == "")
            return;
        id_inUse = id;
        saying = true;
        // The chapter is chosen by the id's 10000 block, e.g. 30105 uses chapters[3].
        currentFile = chapters[FileIndex(id_inUse)].GetComponent<ReadCsv>();

        //当前的话
        //机器人发话，机械呆板，例如：请再确认一下
        //第一句也可以包含触发词，包含触发词那么jump是false
        if (Say(id_inUse, "robot") != "")
            RobotSend(Say(id_inUse, "robot"));

        //没有玩家选择就解析robot相关的触发词
        if (Say(id_inUse, "me1") == "")
        {
            // Automatic row: the trigger is applied now and, when no id is named, the next row
            // follows on a later poll.
            AnalysePlus(Say(id_inUse, "me1plus"));
            if (jumpNext)
            {
                id = IdSuivant(id_inUse);
                saying = false;
            }
        }
        else
        {
            Invoke("AppearChoice", 0.5f);

        }
    }

    /// <summary>
    /// 以StoryControl为脚本的物体关闭了，无法读取其他csv文件中的ID
    /// 所以需要最后跳转不是由同csv文件的触发而是adressbook
    /// 
    /// 看上去这个函数是为了跳转而写
    /// </summary>
    public void ReadCsvFile(ReadCsv file,string idOnce)
    {
        // moveInfo tells FinishTalkDo to restore saveId after this out-of-turn row.
        moveInfo = true;
        choice1.SetActive(false);
        choice2.SetActive(false);
        choice3.SetActive(false);

        // An empty id does nothing beyond hiding the options.
        if (idOnce == "")
            return;
        
        // The main line's pending id is kept so play resumes there.
        saveId = id;
        

        id_inUse = idOnce;
        saying = true;
        // Switching currentFile makes Say read from the given file until ReadID sets another.
        currentFile = file;

        //当前的话
        //机器人发话，机械呆板，例如：请再确认一下
        //第一句也可以包含触发词，包含触发词那么jump是false
        if (Say(id_inUse, "robot") != "")
            RobotSend(Say(id_inUse, "robot"));
        //没有玩家选择就解析robot相关的触发词
        if (Say(id_inUse, "me1") == "")
        {
            AnalysePlus(Say(id_inUse, "me1plus"));
            if (jumpNext)
            {
                id = IdSuivant(id_inUse);
                saying = false;
            }
            else
            {
                return;
            }
        }
        else
        {
            Invoke("AppearChoice", 0.5f);

        }
        // update is only cleared on these paths, pausing side branches and queue picking until
        // FinishTalkDo runs.
        update = false;
        
    }
    void AppearChoice()
    {
        //先发一遍机器人的话，稍候玩家的选项出现
        //玩家选项
        choice1Input.Content(Say(id_inUse, "me1"));
        choice1.SetActive(true);
        if (Say(id_inUse, "me2") != "")
        {
            choice2Input.Content(Say(id_inUse, "me2"));
            choice2.SetActive(true);
        }
        if (Say(id_inUse, "me3") != "")
        {
            choice3Input.Content(Say(id_inUse, "me3"));
            choice3.SetActive(true);
        }
        choice = "";
        allowChoice = true;
    }

    protected override void StarSign(string content)
    {
        base.StarSign(content);
        if (content == "continue")
        {
            // The keyword continue sets a static flag on MoveIndicate.
            MoveIndicate.continueGo = true;
        }
    }
    /// <summary>
    /// 每10000ID对应一个文件
    /// </summary>
    /// <param name="_sid"></param>
    int FileIndex(string _sid)
    {
        // Blocks of 10000: 10000–19999 give 1 up to 60000–69999 giving 6; ids below 10000 and from
        // 70000 up also give 1, so index 0 is never returned.
        int iid = int.Parse(_sid);
        if (iid < 20000)
        {
            return 1;
        }
        else if (iid < 30000)
        {
            return 2;
        }
        else if (iid < 40000)
        {
            return 3;
        }
        else if (iid < 50000)
        {
            return 4;
        }
        else if (iid < 60000)
        {
            return 5;
        }
        else if (iid < 70000)
        {
            return 6;
        }
        return 1;
    }


    void Enter()
    {
        EnterId(id_inUse);

    }

    //重写了完成回复的逻辑，本次对话结束
    //rr1相关的这次对话结束扣除以下
    protected override void FinishTalkDo()
    {
        base.FinishTalkDo();
        // After an out-of-turn row, the saved main id replaces whatever FinishTalk set, and update
        // lets Update resume its work.
        if (moveInfo)
        {
            if (saveId != "")
                id = saveId;
        }
        saveId = "";
        update = true;
        saying = false;
        moveInfo = false;
    }

    void SecondMessage()
    {
        // Sets the instance flag second, which the '*' keyword second also sets.
        second = true;

    }

    /// <summary>
    /// 副线
    /// </summary>
    private bool update = true;

    bool add4 = false;
    bool add5 = false;
    bool add6 = false;

    private string saveId="";

    float time;
    private bool moveInfo;

    /// <summary>
    /// 继续加入新的通话ID
    /// </summary>
    /// <param name="ids"></param>
    public void AddId(string ids )
    {
        // Duplicates are ignored; unlike SecondRobot.AddId, no id causes an immediate jump.
        foreach (var item in nextIds)
        {
            if (item == ids)
                return;
        }
        nextIds.Add(ids);
    }

    public void ToEnd(string OorI)
    {

        // OorI is the ending code that ShowEnd expands, "O" or "I"; the counters are copied before
        // EndBlack loads the ending scene.
        Endings.end = OorI;
        Endings.like = like;
        Endings.doubt = doubt;
        Endings.instance.EndBlack();
    }
    
}
