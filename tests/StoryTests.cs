using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StoryTests : GameTest
{
    StoryControl Story { get { return Phone.Named("Story").GetComponent<StoryControl>(); } }

    //任务1：从10100开始，点选项写入输入框，发送后出现我的名字行和话，然后是机器人的回复和下一行
    [Fact]
    public void ChoiceTappedAndSentGetsReplyAndNextRow()
    {
        Phone.Start();
        Assert.StartsWith("R-76 2076/3/21", Said()[0]);
        Assert.Equal("你好，我是R-76。现在是2076年3月21日。", Said()[1]);
        Assert.Equal("你是谁？", Shown("Choice2Text"));

        Phone.Do("tap Choice1");
        Assert.Equal("你好", Shown("InputBox"));
        Phone.Do("tap Send");

        Assert.StartsWith("我 2076/3/21", Said()[2]);
        Assert.Equal(new[] { "你好", "很高兴认识你。", "窗外有一只机械鸟，你喜欢它吗？" }, Said().Where((s, i) => i % 2 == 1).Skip(1));
        Assert.Equal("喜欢", Shown("Choice1Text"));
    }

    //任务2：数值、星号、停止id跳进另一章的文件
    [Fact]
    public void ChoicesChangeValuesSetFlagsAndJumpIntoTheNextChapter()
    {
        Phone.Start();
        Answer(1);
        Answer(2);
        Assert.Equal(1, BasicAnalyse.doubt);
        Assert.Equal(6, BasicAnalyse.like);
        Answer(1);
        Assert.True((bool)Static("scared"));
        Answer(1);
        Answer(1);
        Assert.True((bool)Static("door") && (bool)Static("code"));
        Answer(1);
        Phone.Do("wait 2");
        Assert.True(MoveIndicate.continueGo);
        Assert.Equal("这串密码是真的吗？", Said().Last());
        Assert.Equal("20101", Story.id_inUse);
    }

    //任务3：别的脚本加入一次id；读另一个文件的一行，然后回到原处
    [Fact]
    public void OtherScriptsQueueAnIdOnceAndPlayARowOfAnotherFile()
    {
        Phone.Start();
        Story.AddId("30100");
        Story.AddId("30100");
        Assert.Single((List<string>)Static("nextIds"));

        Phone.Do("call Story ReadCsvFile AddressBook 1");
        Assert.Equal("来电：一个陌生号码。", Said().Last());
        Assert.Equal("接听", Shown("Choice1Text"));
        Answer(1);
        Assert.Contains("喂？R-76在吗？", Said());
        Assert.Equal("你好，我是R-76。现在是2076年3月21日。", Said().Last());
        Assert.Equal("你好", Shown("Choice1Text"));
    }

    //机器人回复：robotN，否则robot0；检查不通过时说备用台词
    [Theory]
    [InlineData(1, 2, "谢谢你相信我。")]
    [InlineData(1, 3, "你也很奇怪。")]
    [InlineData(2, 2, "你在骗我吧。")]
    public void ReplyIsRobotNThenRobot0OrTheFallbackLine(int first, int third, string reply)
    {
        Phone.Start();
        Answer(first);
        Answer(2);
        Assert.Equal("它每天都来。", Said()[^3]);
        Answer(third);
        Assert.Equal(reply, Said()[^3]);
    }

    //星号后的标记，数值，停止id和o开头的id
    [Fact]
    public void AnalysePlusMarkers()
    {
        Phone.Start();
        var story = Story;
        Run(story, "AnalysePlus", ";#;+4;-2");
        Assert.Equal((4, -2), (BasicAnalyse.doubt, BasicAnalyse.like));
        Run(story, "AnalysePlus", ";*;wrong");
        Run(story, "AnalysePlus", ";*;frrl");
        Run(story, "AnalysePlus", ";*;close");
        Assert.True((bool)Static("wrong") && story.getCode && story.close);
        Assert.Equal("frrl", Endings.waitend);
        Assert.True((bool)typeof(BasicAnalyse).GetField("jumpNext", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(story));

        Run(story, "AnalysePlus", "30100");
        Run(story, "AnalysePlus", "o2");
        Assert.Equal(new[] { "30100" }, (List<string>)Static("nextIds"));
        Assert.False((bool)typeof(BasicAnalyse).GetField("jumpNext", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(story));
    }

    //like>5 时，故事等待时加入支线
    [Theory]
    [InlineData(6, 6, "door", "门后面是一间空房间。")]
    [InlineData(-1, 7, "", "我想给你看一张照片。")]
    [InlineData(-4, 6, "code scared", "我害怕那串密码。")]
    [InlineData(-4, 5, "code scared", "")]
    public void SideStoriesJoinWhileTheStoryWaits(int doubt, int like, string flags, string line)
    {
        Phone.Start();
        foreach (int choice in new[] { 1, 2, 1, 1, 1 })
            Answer(choice);
        BasicAnalyse.doubt = doubt;
        BasicAnalyse.like = like;
        foreach (var flag in flags.Split(' ', System.StringSplitOptions.RemoveEmptyEntries))
            SetStatic(flag, true);
        Answer(2);
        Phone.Do("wait 3");
        if (line == "")
            Assert.Equal("那我等你。", Said().Last());
        else
            Assert.Contains(line, Said());
    }

    //真假：60700跟着wrong，60600要real和支线60100
    [Theory]
    [InlineData(2, "你骗了我，密码是真的。")]
    [InlineData(1, "我记住了。")]
    public void FarStopIdsFollowRealAndWrong(int choice, string line)
    {
        Phone.Start();
        foreach (int earlier in new[] { 1, 2, 1, 1, 1, 1 })
            Answer(earlier);
        Phone.Do("wait 2");
        Answer(choice);
        Phone.Do("wait 3");
        Assert.Equal(line, Said().Last());
    }
}
