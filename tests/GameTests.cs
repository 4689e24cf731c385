using System;
using TapTap;
using UnityEngine;
using Xunit;

// 测试共用静态状态（场景、存档），不能并行
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    ButtonManager buttons;
    DataManager dataManager;
    GameManager gameManager;
    GameCanvas gameCanvas;

    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every test.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        TapTapAccount.SignOut();
        Load();
    }

    /// <summary>
    /// Also called mid-test to imitate restarting the game; the fields are fetched again so they
    /// point at the just-loaded scene.
    /// </summary>
    void Load()
    {
        Scene.Load();
        buttons = Scene.gamemanager.GetComponent<ButtonManager>();
        dataManager = Scene.gamemanager.GetComponent<DataManager>();
        gameManager = Scene.gamemanager.GetComponent<GameManager>();
        gameCanvas = Scene.gamemanager.GetComponent<GameCanvas>();
    }

    void ToLevel()
    {
        buttons.Login();
        buttons.HomeToLevel();
        // One frame lets newly activated components get Start before the test goes on.
        Host.Frame();
    }

    // 从关卡列表开始第 lv 关，等待开局冷却
    void Play(int lv)
    {
        ToLevel();
        Scene.LevelButton(lv).OnClick();
        Host.Run(1);
    }

    float Turn() => GameObject.FindGameObjectWithTag("Circle").transform.localEulerAngles.z;

    // 靶盘每帧转过的角度
    float Step()
    {
        // DeltaAngle gives the signed shortest difference, so a wrap from 359 to 1 counts as +2,
        // not -358.
        float a = Turn();
        Host.Frame();
        return Mathf.DeltaAngle(a, Turn());
    }

    // 点一下，再等 frames 帧
    void Tap(int frames)
    {
        Host.Frame(true);
        for (int i = 1; i < frames; i++) Host.Frame();
    }

    [Fact]
    public void MenusGoAndComeBack()
    {
        Assert.Equal("screen: Login | ", Scene.Screen());
        buttons.Login();
        Assert.Equal("screen: home | ", Scene.Screen());
        buttons.HomeToSetUp();
        buttons.SetupToPrivacy();
        Assert.Equal("screen: privacy | ", Scene.Screen());
        buttons.PrivacyToSetup();
        buttons.SetupToUseragreement();
        Assert.Equal("screen: useragreement | ", Scene.Screen());
        buttons.UseragreementToSetup();
        Assert.Equal("screen: setup | ", Scene.Screen());
        buttons.SetupToHome();
        buttons.HomeToLevel();
        Assert.Equal("screen: level | 1", Scene.Screen());
        buttons.LevelToHome();
        Assert.Equal("screen: home | ", Scene.Screen());
    }

    [Fact]
    public void TapTapLoginLastsUntilQuit()
    {
        buttons.TapTapLogin();
        Assert.Equal("screen: home | ", Scene.Screen());
        Load();
        Assert.Equal("screen: home | ", Scene.Screen());
        buttons.Quit();
        Assert.True(Host.quit);
        Load();
        Assert.Equal("screen: Login | ", Scene.Screen());
    }

    [Fact]
    public void LevelListOpensLevelsUpToTheBest()
    {
        PlayerPrefs.SetInt("bestlv", 3);
        Load();
        ToLevel();
        // With bestlv 3 only buttons 1 to 3 open, and clicking button 4 starts nothing.
        Assert.Equal("screen: level | 1 2 3", Scene.Screen());
        Scene.LevelButton(4).OnClick();
        Assert.False(gameManager.isgame);
        Assert.Equal("screen: level | 1 2 3", Scene.Screen());
        Scene.LevelButton(3).OnClick();
        Assert.True(gameManager.isgame);
        Assert.Equal(3, dataManager.nowlv);
        Assert.StartsWith("screen: game | 1 2 3 4 5 | turn ", Scene.Screen());
    }

    [Fact]
    public void PinsSpacedByTheTurnWinTheLevel()
    {
        Play(1);
        int pins = dataManager.pinnub;
        // 360 / pins is integer division before dividing by the float step: 10 pins at 2 degrees
        // per frame gives 36 / 2 = 18 frames between taps, and Ceiling rounds up so pins are never
        // closer than that.
        int spacing = (int)Math.Ceiling(360 / pins / Step());
        for (int i = 1; i < pins; i++) Tap(spacing);
        // The last tap waits 20 frames so that pin can reach the circle.
        Tap(20);
        // Stuck pins are counted as children of the first child of circlepoint.
        Assert.Equal(pins, gameCanvas.circlepoint.transform.GetChild(0).childCount);
        Assert.DoesNotContain("gamesuccess", Scene.Screen());
        // The success screen appears only after a further second.
        Host.Run(1);
        Assert.StartsWith("screen: game gamesuccess | 1 2 3", Scene.Screen());
        Assert.Equal(2, PlayerPrefs.GetInt("bestlv", 1));

        buttons.NextLevel();
        Assert.Equal(2, dataManager.nowlv);
        Assert.StartsWith("screen: game | 1 2 3 4 5 | turn ", Scene.Screen());

        // A reload shows the progress kept in PlayerPrefs, with level 2 now open.
        Load();
        ToLevel();
        Assert.Equal("screen: level | 1 2", Scene.Screen());
    }

    [Fact]
    public void PinOnPinLosesTheLevel()
    {
        Play(1);
        // Waiting one full turn, e.g. 180 frames at 2 degrees per frame, brings the same spot
        // back, so the second pin hits the first.
        Tap((int)Math.Round(360 / Step()));
        Tap(50);
        Assert.StartsWith("screen: game gamelose | 1 2 ", Scene.Screen());
        Assert.False(gameManager.isgame);

        buttons.GameAgain();
        Assert.True(gameManager.isgame);
        Assert.StartsWith("screen: game | 1 2 3 4 5 | turn ", Scene.Screen());

        buttons.GameToLevel();
        Assert.Equal("screen: level | 1", Scene.Screen());
        // Returning to the level list leaves circlepoint and startpoint with no children.
        Assert.Equal(0, gameCanvas.circlepoint.transform.childCount);
        Assert.Equal(0, gameCanvas.startpoint.transform.childCount);
    }

    [Fact]
    public void PropsTurnTheCircleFasterAndSlower()
    {
        Play(1);
        float step = Step();
        buttons.Prop_Quick();
        // Compared to three decimals; from the doubled speed two Prop_Slow calls reach half, so
        // each call is expected to halve it.
        Assert.Equal(step * 2, Step(), 3);
        buttons.Prop_Slow();
        buttons.Prop_Slow();
        Assert.Equal(step / 2, Step(), 3);
    }

    [Fact]
    public void EventCenterCallsItsListeners()
    {
        // Any value works as the key; the listener types are what matter.
        var type = (EventType)1;
        string got = null;
        CallBack<int, string> listener = (n, s) => got = s + n;
        EventCenter.AddListener(type, listener);
        // A second listener with another signature under the same key throws.
        Assert.Throws<Exception>(() => EventCenter.AddListener(type, () => { }));
        EventCenter.Broadcast(type, 2, "pin");
        Assert.Equal("pin2", got);
        // Broadcasting with arguments that do not match the listener throws.
        Assert.Throws<Exception>(() => EventCenter.Broadcast(type, "pin"));
        EventCenter.RemoveListener(type, listener);
        EventCenter.Broadcast(type, 3, "pin");
        Assert.Equal("pin2", got);
        // Removing a listener that is no longer there throws.
        Assert.Throws<Exception>(() => EventCenter.RemoveListener(type, listener));
    }

    /// <summary>
    /// Columns: level, circletype min and max, rotatespeed min and max, pinnub min and max; level
    /// 11 gives types 2 to 3.
    /// </summary>
    [Theory]
    [InlineData(10, 1, 1, 1, 3, 10, 13)]
    [InlineData(11, 2, 3, 2, 4, 12, 15)]
    [InlineData(30, 4, 6, 3, 5, 14, 15)]
    public void LevelDataFollowsTheLevelRange(int lv, int type1, int type2, int speed1, int speed2, int pins1, int pins2)
    {
        // Repeated 50 times since the values may differ between calls, and each must stay in range
        // every time.
        for (int i = 0; i < 50; i++)
        {
            dataManager.ReadLevelData(lv);
            Assert.InRange(dataManager.circletype, type1, type2);
            Assert.InRange(dataManager.rotatespeed, speed1, speed2);
            Assert.InRange(dataManager.pinnub, pins1, pins2);
            Assert.Equal(1, dataManager.rotatetype);
        }
    }

    [Fact]
    public void PinBoxShowsAtMostFiveNextNumbers()
    {
        buttons.Login();
        buttons.HomeToLevel();
        buttons.LevelToGame();
        // 3 pins used with 7 left shows the next five, 4 to 8; 10 used with 2 left shows only 11
        // and 12.
        gameCanvas.UpdateReadyPinBox(7, 3);
        Assert.Equal("screen: game | 4 5 6 7 8", Scene.Screen());
        gameCanvas.UpdateReadyPinBox(2, 10);
        Assert.Equal("screen: game | 11 12", Scene.Screen());
    }
}
