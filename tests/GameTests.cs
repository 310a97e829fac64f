using System;
using System.Globalization;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

// Engine state is static, so all tests sit in this one class, which xunit runs one test at a time.
public class GameTests
{
    readonly StringWriter output = new();
    readonly ADS ads;

    public GameTests()
    {
        // Reset also clears the registered scene builders, so a scene that a test loads without
        // registering one comes up empty.
        Engine.Reset();
        (Advertisement.isInitialized, Advertisement.result, InterstitialAd.failLoads) = (false, ShowResult.Failed, false);
        Console.SetOut(output);
        // The ad controller exists in every test, and a test's first Engine.Frame sends it Start.
        ads = new GameObject("ads").AddComponent<ADS>();
    }

    string Printed(Action action)
    {
        output.GetStringBuilder().Clear();
        action();
        return output.ToString();
    }

    static void Frames(int count, string button = null)
    {
        // The button counts as pressed only in the first of the count frames, because Frame clears
        // Input.pressed at its end.
        if (button != null) Input.pressed.Add(button);
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    static void Opens(string scene)
    {
        // One frame is enough, because LoadScene only stores the name and the next Frame builds
        // that scene before it runs any behaviour.
        Engine.Frame();
        Assert.Equal(scene, Engine.scene);
    }

    static T Menu<T>() where T : Component, new()
    {
        var menu = new GameObject("menu");
        menu.AddComponent<AudioSource>();
        return menu.AddComponent<T>();
    }

    static GameObject Box(string name, float y)
    {
        var box = new GameObject(name);
        box.transform.position = new Vector3(0, y, 0);
        box.AddComponent<SpriteRenderer>();
        return box;
    }

    [Fact]
    public void AdControllerStartsTheNetworksAndShowsEverySecondAd()
    {
        Assert.Contains("AdMob: banner YOUR_ADMOB_BANNER_AD_UNIT_ID", Printed(Engine.Frame));
        Assert.True(Advertisement.isInitialized);
        // The expected order is an AdMob interstitial on every second call, counted across Show
        // and ShowAlternating together, with AppAche on the fourth ShowAlternating call. An empty
        // entry means that call printed neither network's line.
        var shown = new Action[] { ads.Show, ads.Show, ads.Show, ads.ShowAlternating, ads.ShowAlternating, ads.ShowAlternating, ads.ShowAlternating }
            .Select(Printed).Select(p => p.Contains("AppAche: ad") ? "AppAche" : p.Contains("AdMob: interstitial") ? "AdMob" : "");
        Assert.Equal(new[] { "AdMob", "", "AdMob", "", "AdMob", "", "AppAche" }, shown);
        // The 16 frames give half a second of frame time (16 × 1/32 s) after the four calls.
        string ShowFourTimes() => Printed(() => { for (int i = 0; i < 4; i++) ads.Show(); Frames(16); });
        InterstitialAd.failLoads = true; // the network drops after the next ad is shown
        ShowFourTimes();
        InterstitialAd.failLoads = false;
        // The failed ad is requested again and shown once: no call stays polling from the drop.
        Assert.Single(ShowFourTimes().Split('\n'), line => line.StartsWith("AdMob: interstitial"));
    }

    [Fact]
    public void MainMenuFollowsTheSystemLanguageAndOpensSelect()
    {
        var culture = CultureInfo.CurrentUICulture;
        // The stub maps any culture other than Russian to SystemLanguage.English, so de-DE is
        // expected to give English.
        CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
        Menu<Buttons>();
        Assert.Equal(Language.En, Localizator.activeLanguage);
        CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
        var buttons = Menu<Buttons>();
        CultureInfo.CurrentUICulture = culture;
        Assert.Equal(Language.Ru, Localizator.activeLanguage);
        // This frame sends Start to the ADS and to both menus before any button is clicked.
        Engine.Frame();
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Dorsano", Printed(buttons.onClickMoreGames));
        var printed = Printed(buttons.onClickStart);
        Assert.Contains("AudioSource.Play menu", printed);
        Assert.Contains("AdMob: interstitial", printed);
        Opens("Select");
        // Select has no registered builder here, so it loads empty, and a Buttons is added by hand
        // to check that Cancel quits.
        Menu<Buttons>();
        Frames(1, "Cancel");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void LocalizatorGivesTheActiveLanguagesTextAndSprite()
    {
        Localizator.activeLanguage = Language.Ru;
        Assert.Equal("СТАРТ", Localizator.GetTextValue("start"));
        Assert.Equal("btn_more_games_ru", Localizator.GetSpriteValue("more_games_btn").name);
        Localizator.activeLanguage = Language.En;
        Assert.Equal("btn_more_games", Localizator.GetSpriteValue("more_games_btn").name);
        Assert.Equal("", Localizator.GetTextValue("unknown"));
        Assert.Null(Localizator.GetSpriteValue("unknown"));
    }

    [Fact]
    public void LevelTwoStaysLockedUntilTheVideoIsFinished()
    {
        GameObject dialog = null;
        // The builder assigns dialog each time Select loads, so the test always holds the dialog
        // of the current scene.
        Engine.scenes["Select"] = () =>
        {
            new GameObject("lock");
            (dialog = new GameObject("dial_ads")).SetActive(false);
            Menu<MenuSelect>().dial_ads = dialog;
        };
        // Open queues the load and runs one frame, which rebuilds Select and starts its
        // behaviours.
        MenuSelect Open()
        {
            SceneManager.LoadScene("Select");
            Engine.Frame();
            return UnityEngine.Object.FindObjectOfType<MenuSelect>();
        }
        var select = Open();
        select.onClickSelect2();
        Assert.True(dialog.activeSelf);
        select.onClickAdsNo();
        Assert.False(dialog.activeSelf);
        select.onClickSelect2();
        // Cancel while the dialog is open only closes it, and Select stays open. A second Cancel
        // returns to Main.
        Frames(1, "Cancel");
        Assert.False(dialog.activeSelf);
        Opens("Select");
        Frames(1, "Cancel");
        Opens("Main");
        foreach (var result in new[] { ShowResult.Failed, ShowResult.Skipped, ShowResult.Finished })
        {
            select = Open();
            // The Advertisement stub passes this result straight to the callback, so each pass
            // fixes the outcome. Only Finished is expected to remove the lock.
            Advertisement.result = result;
            select.onClickSelect2();
            select.onClickAdsYes();
            Assert.False(dialog.activeSelf);
            Assert.Equal(result != ShowResult.Finished, GameObject.Find("lock") != null);
        }
        // With level two unlocked, onClickSelect2 is expected to load Game2_1 rather than show the
        // dialog.
        select.onClickSelect2();
        Opens("Game2_1");
        Open().onClickSelect1();
        Assert.Null(GameObject.Find("lock")); // still open on the next visit
        Opens("Game1_1");
        Open().onClickBack();
        Opens("Main");
    }

    [Fact]
    public void BallFollowsTheDragAndFinishesTheLevel()
    {
        Ball ball = null;
        // Unlike the example's layout, the level box sits 2 units straight below the ball and the
        // finish 4 units above it, so moving the ball up or down reaches either one.
        void Level(string finish)
        {
            ball = Box("ball", 0).AddComponent<Ball>();
            (ball.tutorial = new GameObject("tutorial")).SetActive(false);
            (ball._screame = new GameObject("scream")).SetActive(false);
            Box("level", -2);
            Box(finish, 4);
            Engine.Frame();
        }
        void MoveTo(float y)
        {
            ball.transform.position = new Vector3(0, y, 0);
            Engine.Frame();
        }
        Level("finish");
        Assert.True(ball.tutorial.activeSelf);
        // Moving the mouse while Fire1 is not held is expected to leave the ball where it is.
        Input.mousePosition = new Vector3(0.3f, 0.2f, 0);
        Engine.Frame();
        Assert.Equal(0, ball.transform.position.x);
        Input.held.Add("Fire1");
        Engine.Frame();
        Assert.Equal(Input.mousePosition, ball.transform.position);
        Assert.Null(GameObject.Find("tutorial"));
        // A jump from (0.3, 0.2) to (1, 1), about 1.06 units, is expected to leave the ball's x at
        // 0.3.
        Input.mousePosition = new Vector3(1, 1, 0);
        Engine.Frame();
        Assert.Equal(0.3f, ball.transform.position.x);
        Input.held.Clear();
        // At y = -1.5 the ball's 1×1 box overlaps the level box at -2 (0.5 apart), and the ball is
        // expected back at y = 0.
        MoveTo(-1.5f);
        Assert.Equal(0, ball.transform.position.y);
        // At y = 3.5 the ball overlaps the finish at 4. Each loaded scene is empty, so Level
        // rebuilds it by hand.
        MoveTo(3.5f);
        Opens("Game1_2");
        Level("finish_2");
        // The tutorial is expected to stay hidden on this later level.
        Assert.False(ball.tutorial.activeSelf);
        MoveTo(3.5f);
        Opens("Game2_2");
        Level("finish3");
        MoveTo(3.5f);
        Assert.True(ball._screame.activeSelf);
        // That is 159 frames, plus the one in Opens to make 160, which is five seconds at 1/32 s a
        // frame. The scene is expected to still be Game2_2 then, and to be Main one frame later.
        Frames((int)(5 / Time.deltaTime) - 1);
        Opens("Game2_2");
        Opens("Main");
    }

    [Fact]
    public void FloatingObstacleTurnsBackAtEachEnd()
    {
        var obstacle = new GameObject("level").AddComponent<BallFloat>();
        (obstacle.begin, obstacle.end, obstacle.speed, obstacle.tilt) = (new Vector3(0, 0, 0), new Vector3(0, 2, 0), 1 / Time.deltaTime, 10);
        var heights = Enumerable.Range(0, 5).Select(_ => { Engine.Frame(); return obstacle.transform.position.y; }).ToArray();
        Assert.Equal(new[] { 1f, 2, 1, 0, 1 }, heights);
        Assert.Equal(50f, obstacle.transform.eulerAngles.y);
    }

    [Fact]
    public void LevelMenuShowsTheAdCheckAndReturnsToMain()
    {
        var menu = Menu<MenuGame>();
        Engine.Frame();
        Assert.Contains("AdMob: interstitial", Printed(menu.onClickBack));
        Opens("Main");
        Menu<MenuGame>();
        // Cancel is pressed only in the first of the two frames, and the second frame lets the
        // load of Main take effect.
        Frames(2, "Cancel");
        Assert.Equal(2, ads.countADS); // counted by ShowAlternating, which shows an ad every second time
        Assert.Null(GameObject.Find("menu")); // Main is loaded again
    }
}
