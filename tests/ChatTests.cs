using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChatTests : GameTest
{
    static string Said(string box)
    {
        return string.Join("|", Engine.Objects.Where(go => go.name == box + "Bubble(Clone)").Select(go => go.GetComponent<Text>().text));
    }

    static Color Mark()
    {
        return Phone.Named("RedMark").GetComponent<Image>().color;
    }

    //任务4：第二个机器人说话时红点变红，White清除；200插入后回到被打断的id；30100交给主线
    [Fact]
    public void SecondRobotTalksMarksRedBreaksInAndHandsOn()
    {
        Phone.Start();
        Assert.Equal("嘿，我是R-77，另一台机器人。|你也在和R-76聊天吗？", Said("SecondRobotSend"));
        Phone.Do("call RedMark SetActive true");
        Answer(1, "Second");
        Assert.Equal(Color.red, Mark());
        Phone.Do("call RedMark White");
        Assert.Equal(Color.white, Mark());

        Phone.Do("call SecondRobot AddId 200");
        Assert.EndsWith("要我替你给它带句话吗？|紧急消息！R-76在找你。", Said("SecondRobotSend"));
        Answer(1, "Second");
        Assert.EndsWith("我们接着刚才说。|要我替你给它带句话吗？", Said("SecondRobotSend"));

        foreach (int choice in new[] { 2, 1, 1, 1, 1 })
            Answer(choice);
        Answer(2);
        Answer(1, "Second");
        Phone.Do("wait 2");
        Assert.EndsWith("走廊尽头有一扇窗。", Said("RobotSend"));
    }

    //300/600/700/800 只在基本对话（103）之后
    [Fact]
    public void ExtraScenesWaitForTheBasicTalk()
    {
        Phone.Start();
        Phone.Do("call SecondRobot AddId 600");
        Phone.Do("call SecondRobot AddId 200");
        Answer(1, "Second");
        Assert.EndsWith("你也在和R-76聊天吗？", Said("SecondRobotSend"));
        Answer(1, "Second");
        Answer(2, "Second");
        Assert.DoesNotContain("我找到了另一串密码。", Said("SecondRobotSend"));
        Answer(1, "Second");
        Assert.EndsWith("再见。|我找到了另一串密码。", Said("SecondRobotSend"));
    }

    //任务5：结局行使屏幕变黑，只加载一次结局场景，显示那个结局的新闻
    [Fact]
    public void EndingRowDarkensAndLoadsTheEndSceneOnce()
    {
        Phone.Start();
        int loads = 0;
        Engine.scenes["End"] = () => { loads++; Scenes.EndScene(); };
        Phone.Do("call Story ReadCsvFile Chapter3 30102");
        Phone.Do("tap Choice1");
        Engine.Tap(Phone.Named("Send"));
        Engine.Run(0.5f);
        Assert.True(Phone.Named("Black").GetComponent<Image>().enabled);
        Assert.Equal("Main", Engine.scene);
        Phone.Do("call Endings EndBlack");
        Assert.Equal(1, loads);
        Assert.Contains(Said("NewsRobot"), new[] { "2076年3月22日：一台机器人在走廊里被找到。", "2076年3月22日：有人在雨里捡到一部手机。" });
    }

    //O和I按like分1/2/3，rrl和frrl给RRL1/RRL2；360秒没有结局则是I
    [Theory]
    [InlineData("O", 6, "", "OR3 OM3")]
    [InlineData("O", -4, "", "OR1 OM1")]
    [InlineData("O", 0, "rrl", "RRL1")]
    [InlineData("I", 0, "rrl", "IR2 IM2")]
    [InlineData("I", 0, "frrl", "RRL2")]
    [InlineData("", 0, "", "IR2 IM2")]
    public void EndingCodeComesFromLikeAndWaitend(string end, int like, string waitend, string codes)
    {
        Phone.Start();
        BasicAnalyse.like = like;
        Endings.waitend = waitend;
        if (end == "")
            Phone.Do("wait 361");
        else
            Phone.Named("Story").GetComponent<StoryControl>().ToEnd(end);
        Engine.Run(2);
        Assert.Contains(Endings.end, codes.Split(' '));
        Assert.Equal("End", Engine.scene);
        Assert.NotEqual("", Said("NewsRobot"));
    }

    //任务6：对话记录一行行显示到over；点选的话用简单发送键发出，选项面板隐藏；空的不发
    [Fact]
    public void HistoryPlaysToOverAndASimpleReplyIsSent()
    {
        Phone.Start();
        Assert.Equal("2076/3/20|21:03", Said("HistoryTime"));
        Assert.Equal("在吗？|今天下雨了。|晚安。", Said("HistoryRobot"));
        Assert.Equal("在。|我看到了。|晚安。", Said("HistoryMe"));

        Phone.Do("tap HistorySend");
        Assert.Equal("在。|我看到了。|晚安。", Said("HistoryMe"));
        Phone.Do("tap HistoryChoice2");
        Phone.Do("tap HistorySend");
        Assert.EndsWith("晚安。|忘了吧。", Said("HistoryMe"));
        Assert.False(Phone.Named("ChoosePanel").activeSelf);
    }
}
