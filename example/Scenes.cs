/*
 * Builds the objects of the Main and End scenes in code and wires the game scripts' fields to one
 * another, as a saved scene would. Obj creates and parents a GameObject, and the other helpers
 * stack components on it. Label adds a Text, Box a dialog script with its bubble, and Choice a
 * tappable option that writes into an input label. Chat and History wire a robot or a record
 * reader to these. Names matter, because Phone's commands and GameObject.Find locate objects by
 * name.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 在代码里建场景的物体，如同 Unity 场景里保存的那样（美术留空）
/// </summary>
public static class Scenes
{
    static GameObject Obj(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        if (parent != null)
            go.transform.parent = parent.transform;
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    //对话框：气泡预制体、父物体、聊天面板
    static GameObject Box<T>(string name, GameObject panel, int page, string myname = "") where T : SendDialog, new()
    {
        var box = Obj(name);
        var send = box.AddComponent<T>();
        // Each box gets its own bubble object, passed through Engine.Prefab and given a Text, and
        // is tied to the panel and page index.
        send.beSent = Engine.Prefab(new GameObject(name + "Bubble"));
        send.beSent.AddComponent<Text>();
        send.parent = panel.transform;
        send.dialogPanel = panel;
        send.PageIndexLessFive = page;
        // Boxes without a name keep "", the same value AddComponent gives null public strings.
        send.myname = myname;
        return box;
    }

    //选项：按钮和它子物体上的文字，点击写入输入框
    static GameObject Choice(string name, GameObject parent, GameObject inputBox, string text = "")
    {
        var choice = Obj(name, parent);
        choice.AddComponent<Image>();
        choice.AddComponent<Button>();
        choice.AddComponent<InputText>().box = inputBox;
        // The words go on a child label, which InputText finds with GetComponentInChildren and
        // uses to size the button.
        Label(name + "Text", choice, text);
        return choice;
    }

    static T SendButton<T>(string name, GameObject parent) where T : InputTextBox, new()
    {
        var send = Obj(name, parent);
        // Button is added before the script, so it is already there when the script's Start
        // subscribes to it.
        send.AddComponent<Button>();
        return send.AddComponent<T>();
    }

    //机器人的选项、输入框、发送键和四个对话框
    static GameObject Chat(BasicAnalyse robot, string prefix, GameObject page, GameObject panel, int index, string robotName)
    {
        var choices = Obj(prefix + "Choices", page);
        // All three choices share this one label: tapping one copies its words there, and the Send
        // button passes Enter to the robot.
        var input = Label(prefix + "InputBox", page).gameObject;
        robot.choice1 = Choice(prefix + "Choice1", choices, input);
        robot.choice2 = Choice(prefix + "Choice2", choices, input);
        robot.choice3 = Choice(prefix + "Choice3", choices, input);
        SendButton<InputTextBox>(prefix + "Send", page).story = robot.gameObject;
        robot.robotSend = Box<SendDialog>(prefix + "RobotSend", panel, index);
        robot.ISend = Box<SendDialog>(prefix + "ISend", panel, index);
        // Name boxes carry the robot's name or 我. Prefix "" gives names like Choice1 and
        // RobotSend, and "Second" gives SecondChoice1.
        robot.robotName = Box<SendDialog>(prefix + "RobotName", panel, index, robotName);
        robot.myName = Box<SendDialog>(prefix + "MyName", panel, index, "我");
        return choices;
    }

    static GameObject File(string name, string fileName)
    {
        var file = Obj(name);
        file.AddComponent<ReadCsv>().fileName = fileName;
        return file;
    }

    //读对话记录的文件和它的三个对话框
    static void History(Read_Display_dialog history, string fileName, GameObject panel, int page)
    {
        history.fileName = fileName;
        // Box names come from the reader's name, so History gives HistoryRobot, HistoryMe and
        // HistoryTime.
        history.robotSay = Box<DisplayDialoge>(history.gameObject.name + "Robot", panel, page);
        history.iSay = Box<DisplayDialoge>(history.gameObject.name + "Me", panel, page);
        history.time = Box<DisplayDialoge>(history.gameObject.name + "Time", panel, page);
    }

    //结局场景：新闻，然后显示结局
    public static void EndScene()
    {
        // EndScene creates no Endings, so Begin's call needs Endings.instance to be set
        // beforehand.
        var news = Obj("News").AddComponent<Read_Display_dialog>();
        news.ABCidReadOnce = true;
        History(news, "news", Obj("NewsPanel"), 3);
        Obj("Begin").AddComponent<BeginInstruction>();
    }

    public static void MainScene()
    {
        Obj("Touch").AddComponent<Slide>();
        var desktop = Obj("Desktop");
        desktop.AddComponent<SlideDesktop>();
        var chatPage = Obj("ChatPage", desktop);
        var chatPanel = Obj("ChatPanel", chatPage);
        chatPanel.AddComponent<PanelSlidePhone>();
        var tip = Label("Tip", chatPage, "左右滑动翻页，上下滑动看聊天");
        tip.gameObject.AddComponent<TextAutoFade>();

        var story = Obj("Story").AddComponent<StoryControl>();
        // Slots 1 to 6 hold file objects Chapter1 to Chapter6, which read chapter1 to chapter6.
        // Slot 0 holds the same object as slot 1.
        story.chapters = new GameObject[7];
        for (int i = 1; i <= 6; i++)
            story.chapters[i] = File("Chapter" + i, "chapter" + i);
        story.chapters[0] = story.chapters[1];
        // Page index 0 is the main robot; the second robot uses 1, history 2 and news 3.
        var choices = Chat(story, "", chatPage, chatPanel, 0, "R-76");
        File("AddressBook", "addressbook");

        //收起选项的按钮和箭头；continue的提示
        var arrow = Obj("Arrow", chatPage);
        arrow.AddComponent<Image>();
        arrow.AddComponent<ImageAutoFade>();
        // Starts hidden, like ContinueArrow below, which MoveIndicate shows once continueGo is
        // true.
        arrow.SetActive(false);
        var revert = Obj("Revert", chatPage);
        revert.AddComponent<Button>();
        var revertChoice = revert.AddComponent<RevertChoice>();
        revertChoice.wordsChoice = choices;
        revertChoice.arrow = arrow;
        var indicate = Obj("ContinueArrow", chatPage);
        indicate.SetActive(false);
        Obj("Indicate").AddComponent<MoveIndicate>().indicate = indicate;

        //第二个机器人，和它的红点
        var secondPage = Obj("SecondPage", desktop);
        var secondPanel = Obj("SecondPanel", secondPage);
        var second = Obj("SecondRobot").AddComponent<SecondRobot>();
        second.chapter = File("SecondChapter", "second");
        Chat(second, "Second", secondPage, secondPanel, 1, "R-77");
        var mark = Obj("RedMark", secondPage);
        mark.AddComponent<Image>();
        mark.AddComponent<RedMark>();

        //对话记录和简单回复
        var historyPage = Obj("HistoryPage", desktop);
        var historyPanel = Obj("HistoryPanel", historyPage);
        var history = Obj("History").AddComponent<Read_Display_dialog>();
        History(history, "history", historyPanel, 2);
        var choosePanel = Obj("ChoosePanel", historyPage);
        var historyInput = Label("HistoryInputBox", historyPage).gameObject;
        Choice("HistoryChoice1", choosePanel, historyInput, "我记得。");
        Choice("HistoryChoice2", choosePanel, historyInput, "忘了吧。");
        var simple = SendButton<SendDialogSimple>("HistorySend", historyPage);
        simple.Isend = history.iSay;
        simple.choosePanel = choosePanel;

        var endings = Obj("Endings").AddComponent<Endings>();
        // "End" matches the key Phone.Start registers for EndScene, and "News" matches the object
        // EndScene creates.
        endings.endScene = "End";
        endings.news = "News";
        Obj("Loader").AddComponent<LoadNewScene>();
        Obj("HeartLine").AddComponent<Image>();
        var black = Obj("Black");
        // Black starts fully transparent, and Phone reports its alpha on the color line.
        black.AddComponent<Image>().color = new Color(0, 0, 0, 0);
        black.AddComponent<Transition>();
    }
}
