/*
 * Dialogue driver for a single CSV chapter, starting at startId and reading cells from the ReadCsv
 * on chapter. Update polls on frame counts: when idle it calls ReadID, which sends the robot line
 * and either shows the player's options or parses the automatic trigger and advances. When the id
 * is empty it takes the next id from the shared nextIds queue. Ids up to 10000 are handled here,
 * and the 300, 600, 700 and 800 inserts are only taken after row 103 has been reached. AddId lets
 * other code queue ids and, while the object is active, jumps straight to 200.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SecondRobot : BasicAnalyse
{
    //对应解析功能的csv文件
    public string startId = "100";
    

    public GameObject chapter;
    private ReadCsv file;

    /// <summary>
    /// Row being played; kept separate from id, which may already hold the next row.
    /// </summary>
    private string id_inUse;

    void Start()
    {
        file = chapter.GetComponent<ReadCsv>();
       
        // Replaces the shared static queue, dropping any ids queued before this Start.
        nextIds = new List<string>();
        choice1Input = choice1.GetComponent<InputText>();
        choice2Input = choice2.GetComponent<InputText>();
        choice3Input = choice3.GetComponent<InputText>();

        id = startId;
        timeOn = Time.time;
    }
    protected override string Say(string ids, string name)
    {
        return file.GetStringByIdAndName(ids, name);
    }
    private void Update()
    {
        //从对话界面决定：如果选择结束不处于输入界面，并且计算得到ID不为空，则读取
        if (!saying)
        {
            // Runs only on every 30th frame, limiting how often reading is attempted.
            if (Time.frameCount % 30 == 0)//防止帧速极快时重复读取
            ReadID();
        }

        // Row 103 unlocks the extra insert ids below.
        if(id== "103" && !basicTalk)
        {
            basicTalk = true;
        }
        if (id == "" && nextIds.Count > 0)
        {
            if (Time.frameCount % 40 == 0)//在下一id等于0时，进行弹出
            {
                foreach (var nextId in nextIds)
                {
                    // First choice is a queued id in the range of the row just played: integer
                    // division gives 1 when nextId is at least id_inUse and below twice it, e.g.
                    // 250 / 200 = 1 but 300 / 100 = 3.
                    if (int.Parse(nextId) <= 10000 && int.Parse(nextId) / int.Parse(id_inUse) == 1)
                    //如果主触发器需要跳转，则下一id就是触发id
                    {
                        id = nextId;
                        // The loop returns right after Remove, so the enumeration does not
                        // continue.
                        nextIds.Remove(nextId);
                        return;
                    }
                }
                foreach (var nextId in nextIds)
                {
                    if (int.Parse(nextId) <= 10000)
                    {
                        int nid = int.Parse(nextId);
                        // Ids under 300 are taken in queue order.
                        if (nid < 300)
                        {
                            id = nextId;
                            nextIds.Remove(nextId);
                            return;
                        }
                        //额外插入情景
                        else if(nid > 299 && basicTalk)
                        {
                            // Of the ids from 300 up, only 300, 600, 700 and 800 are taken; the
                            // others are skipped by continue and stay queued.
                            switch (nid)
                            {
                                case 300:
                                    break;
                                case 600:
                                    break;
                                case 700:
                                    break;
                                case 800:
                                    break;
                                default:
                                    continue;
                            }
                            id = nextId;
                            nextIds.Remove(nextId);
                            return;

                        }
                    }
                }
                
               
                
            }
        }

        if (timeOn - Time.time > 100f)
        {
            if (int.Parse(id)<200 && skip)
            {
                id = "";
            }
        }
       
    }

    protected override void StarSign(string content)
    {
        base.StarSign(content);
        // The keyword 30100 from a '*' trigger is also queued as an id on the shared list.
        if (content == "30100")
        {
            nextIds.Add("30100");
        }
    }

    bool basicTalk = false;


    //在从record中得到有效的ID后的处理的过程
    public static bool skip = false;
    public void ReadID()
    {
        choice1.SetActive(false);
        choice2.SetActive(false);
        choice3.SetActive(false);

        // Leaves the options hidden when a row is already playing or no id is set.
        if (saying||id=="")
            return;
        // saying stays true until FinishTalk or the automatic branch below clears it.
        id_inUse = id;
        saying = true;

        //当前的话
        //机器人发话，机械呆板，例如：请再确认一下
        //第一句也可以包含触发词，包含触发词那么jump是false
        if (Say(id_inUse, "robot") != "")
            RobotSend(Say(id_inUse, "robot"));
        //没有玩家选择就解析robot相关的触发词
        if (Say(id_inUse, "me1") == "")
        {
            // No me1 text means an automatic row: its me1plus trigger is applied at once, and with
            // no queued id, id moves to the successor and saying is cleared so the next poll reads
            // it.
            AnalysePlus(Say(id_inUse, "me1plus"));
            if (jumpNext)
            {
                id = IdSuivant(id_inUse);
                saying = false;
            }
        }
        else
        {
            // Options appear half a second after the robot line.
            Invoke("AppearChoice", 0.5f);

        }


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
        // Clears any pick left over from the previous row.
        choice = "";
        allowChoice = true;
    }
    void Enter()
    {
        EnterId(id_inUse);

    }

    protected override void RobotSend(string say)
    {
        base.RobotSend(say);
        // Every robot line also turns the RedMark indicator red when it is visible.
        RedMark.instance.Red();
    }

    float timeOn = 0;


    /// <summary>
    /// 以SecondRobot为脚本的物体关闭了，无法读取其他csv文件中的ID
    /// 所以需要add进下一章的csv
    /// </summary>
    /// <param name="ids"></param>
    public void AddId(string ids)
    {
        // Ids already queued are ignored.
        foreach (var item in nextIds)
        {
            if (item == ids)
                return;
        }

        // Id 200 interrupts: the current id, if any, is pushed back onto the queue and row 200 is
        // read at once, even mid-turn, since saying is forced false.
        if (ids == "200" && this.gameObject.activeInHierarchy)
        {
            if(id!= "")
                nextIds.Add(id);
            id = "200";
            saying = false;
            ReadID();
            print("200 add");
            return;
        }

        nextIds.Add(ids);
    }


}
