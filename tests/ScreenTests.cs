using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : GameTest
{
    static RectTransform Rect(string name)
    {
        return (RectTransform)Phone.Named(name).transform;
    }

    static float Alpha(string name)
    {
        return Phone.Named(name).GetComponent<Graphic>().color.a;
    }

    //任务7：左右滑动翻一页桌面，上下滑动在边界内滚动聊天，新的话超出面板时向上滚一点
    [Fact]
    public void SwipesMoveTheDesktopAndScrollTheChat()
    {
        Phone.Start();
        Phone.Do("swipe left");
        Assert.Equal(-1080, Rect("Desktop").offsetMin.x);
        Phone.Do("swipe left");
        Assert.Equal(-1080, Rect("Desktop").offsetMin.x);
        Phone.Do("swipe right");
        Assert.Equal(0, Rect("Desktop").offsetMin.x);

        Phone.Do("swipe down");
        Phone.Do("swipe down");
        float bottom = Rect("ChatPanel").anchoredPosition.y;
        Assert.InRange(bottom, -200, -100);
        Phone.Do("swipe up");
        Assert.True(Rect("ChatPanel").anchoredPosition.y > bottom);

        foreach (int choice in new[] { 1, 2, 1, 1 })
            Answer(choice);
        Assert.True(Rect("ChatPanel").anchoredPosition.y > 0);
        Assert.True(Rect("ChatPanel").anchoredPosition.y < SendDialog.totalY[0]);
    }

    //短于SlidingDistance的移动不算；一次滑动只有一个事件
    [Fact]
    public void OneSwipeRaisesOneEventAndAShortMoveNone()
    {
        Phone.Start();
        int lefts = 0;
        Slide.Left += () => lefts++;
        Engine.Swipe(new Vector2(540, 960), new Vector2(530, 960));
        Assert.Equal(0, lefts);
        Engine.Swipe(new Vector2(540, 960), new Vector2(140, 960));
        Assert.Equal(1, lefts);
    }

    //滑动中面板被隐藏几次，之后的滑动照样滚动
    [Fact]
    public void SlidesCutOffByHidingThePanelDoNotBlockLaterOnes()
    {
        Phone.Start();
        foreach (int choice in new[] { 1, 2, 1, 1 })
            Answer(choice);
        var panel = Phone.Named("ChatPanel");
        var down = new Vector2(0, -800);
        for (int i = 0; i < 3; i++)
        {
            Engine.Swipe(new Vector2(540, 1000), new Vector2(540, 1000) + down * (i == 1 ? -1 : 1));
            panel.SetActive(false);
            panel.SetActive(true);
        }
        float bottom = Rect("ChatPanel").anchoredPosition.y;
        Phone.Do("swipe up");
        Assert.True(Rect("ChatPanel").anchoredPosition.y > bottom);
    }

    //任务8：显示的物体淡入；auto的等待后淡出并隐藏；FadeOff在调用时淡出
    [Fact]
    public void ShownObjectsFadeInAutoOnesFadeOutFadeOffOnCall()
    {
        Phone.Start();
        Phone.Do("wait 1");
        Assert.False(Phone.Named("Tip").activeSelf);

        Engine.Tap(Phone.Named("Revert"));
        Engine.Run(0.3f);
        Assert.InRange(Alpha("Arrow"), 0.01f, 0.99f);
        Phone.Do("wait 5");
        Assert.Equal(1, Alpha("Arrow"), 2);
        Assert.True(Phone.Named("Arrow").activeSelf);
        Phone.Do("call Arrow FadeOff");
        Assert.False(Phone.Named("Arrow").activeSelf);
    }

    //每秒帧数高于60时，淡入淡出照样走到底
    [Fact]
    public void FadesRunToTheEndAtAHigherFrameRate()
    {
        Engine.step = 1f / 120;
        Phone.Start();
        Engine.Run(1);
        Phone.Named("Tip").SetActive(true);
        Engine.Run(1);
        Assert.InRange(Alpha("Tip"), 0.99f, 1.05f);

        Engine.Tap(Phone.Named("Revert"));
        Engine.Run(1);
        Assert.InRange(Alpha("Arrow"), 0.99f, 1.05f);
        Phone.Named("Arrow").SendMessage("FadeOff");
        Engine.Run(0.4f);
        Assert.InRange(Alpha("Arrow"), 0.01f, 0.5f);
    }

    //淡入淡出中途被隐藏，再显示时重新淡入，之后照样淡出
    [Fact]
    public void FadesCutOffByHidingStartOverWhenShown()
    {
        Phone.Start();
        Engine.Run(1);
        var tip = Phone.Named("Tip");
        tip.SetActive(true);
        Engine.Run(0.3f);
        tip.SetActive(false);
        tip.SetActive(true);
        Engine.Run(0.3f);
        Assert.InRange(Alpha("Tip"), 0.01f, 0.99f);
        Engine.Run(3.5f);
        Assert.False(tip.activeSelf);

        Phone.Do("tap Revert");
        Phone.Named("Arrow").SendMessage("FadeOff");
        Engine.Run(0.2f);
        Phone.Do("tap Revert");
        Phone.Do("tap Revert");
        Phone.Do("call Arrow FadeOff");
        Assert.False(Phone.Named("Arrow").activeSelf);
    }

    //任务9：黑屏、黑屏淡出淡入、心电线
    [Fact]
    public void BlackScreenAndHeartLine()
    {
        Phone.Start();
        var black = Phone.Named("Black").GetComponent<Image>();
        Phone.Do("call Black BlackScreen");
        Assert.True(black.enabled);
        Assert.Equal(1, black.color.a);
        Phone.Do("call Black BlackScreenOFF");
        Assert.False(black.enabled);
        Phone.Do("call Black BlackScreenFadeOut");
        Assert.True(black.enabled);
        Assert.True(black.color.a >= 1);
        Phone.Do("call Black CacheHeartLine");
        Assert.False(Phone.Named("HeartLine").activeSelf);
        Phone.Do("call Black AppearHeartLine");
        Assert.True(Phone.Named("HeartLine").activeSelf);
    }

    //任务10：按钮交换选项面板和箭头
    [Fact]
    public void RevertSwapsChoicesAndArrow()
    {
        Phone.Start();
        Phone.Do("tap Revert");
        Assert.False(Phone.Named("Choices").activeSelf);
        Assert.True(Phone.Named("Arrow").activeSelf);
        Phone.Do("tap Revert");
        Assert.True(Phone.Named("Choices").activeSelf);
        Assert.False(Phone.Named("Arrow").activeSelf);
    }

    //任务11：continue的行使提示出现
    [Fact]
    public void ContinueRowShowsTheIndicator()
    {
        Phone.Start();
        Phone.Do("call Story ReadCsvFile Chapter1 10105");
        Assert.False(Phone.Named("ContinueArrow").activeSelf);
        Answer(1);
        Assert.True(Phone.Named("ContinueArrow").activeSelf);
    }
}
