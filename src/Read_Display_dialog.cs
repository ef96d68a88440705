/*
 * Plays a scripted chat from CSV rows read through the inherited GetStringByIdAndName, which is
 * keyed by a numeric id and a column name. For each id, the "check" column is parsed for control
 * commands first. The "robot" and "me" columns then go to their DisplayDialoge boxes one frame
 * apart. AutoDisplay walks ids upward from beginID, and ManualSend plays a single id on demand.
 */
using System.Collections;
using UnityEngine;

public class Read_Display_dialog : ReadCsv
{
    public bool ABCidReadOnce = false;
    public int beginID = 1;
    public GameObject robotSay;
    public GameObject iSay;
    public GameObject time;
    private DisplayDialoge robotBox;
    private DisplayDialoge myBox;
    private DisplayDialoge timeBox;

    void Start()
    {
        robotBox = robotSay.GetComponent<DisplayDialoge>();
        myBox = iSay.GetComponent<DisplayDialoge>();
        timeBox = time.GetComponent<DisplayDialoge>();
        if (!ABCidReadOnce)
        {
            StartCoroutine("AutoDisplay");
        }
    }
    string Say(string id, string who)
    {
        return GetStringByIdAndName(id, who);
    }

    /// <summary>
    /// Returns false only when the first ';'-separated field is "over", and an empty value just
    /// continues. A value such as "a;*;time;12:00" calls timeBox.SendDateTime("12:00").
    /// </summary>
    protected bool Analyse(string words)
    {
        if (words == "")
        {
            return true;
        }
        string[] actionWords = words.Split(';');
        if (actionWords[0] == "over")
        {
            return false;
        }
        else if (actionWords.Length > 2 && actionWords[1] == "*")
        {
            Debug.Log(actionWords[2]);
            switch (actionWords[2])
            {
                case "date":
                    timeBox.SendDate(actionWords[3]);
                    break;
                case "time":
                    timeBox.SendDateTime(actionWords[3]);
                    break;
            }

        }
        return true;
    }

    IEnumerator AutoDisplay()
    {
        bool keep = true;
        int round = 0;

        while (keep)
        {
            // The check column is evaluated before anything is spoken, so an "over" row ends
            // playback without sending its own robot or me text.
            keep = Analyse(Say(beginID.ToString(), "check"));
            if (!keep)
            {
                break;
            }
            yield return null;
            robotBox.Send(Say(beginID.ToString(), "robot"));
            yield return null;
            myBox.Send(Say(beginID.ToString(), "me"));
            yield return null;
            beginID += 1;
            round++;
            // Playback stops after 1001 rows even when no "over" row appears.
            if (round > 1000)
            {
                break;
            }
        }
    }

    public void ManualSend(string id)
    {
        // ManualSend ignores Analyse's result, so it sends the row's text even when the row is
        // marked "over".
        this.Analyse(Say(id, "check"));
        robotBox.Send(Say(id, "robot"));
        myBox.Send(Say(id, "me"));
    }

}
