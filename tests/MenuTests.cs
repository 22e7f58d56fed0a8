/*
 * Drives the splash, main-menu, link, cross-promotion and level-end components through the test
 * engine, then checks panel visibility, saved PlayerPrefs values, requested scenes and opened
 * URLs. Each test builds its objects with Make from EngineTest, whose constructor resets the
 * shared engine and points the console at Output, so text assertions see only what the current
 * test printed. Time moves with EngineHost.Step for one frame and EngineHost.Run for a span of
 * seconds. Several assertions bracket a deadline by running just short of it and then just past
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
    /// <summary>
    /// The menu is built with its ad component beside it and twelve locks, all active, so any lock
    /// that ends up hidden was hidden by the menu itself.
    /// </summary>
    static Menu_UIController Menu()
    {
        Make<ConsoliAds>();
        var menu = Make<Menu_UIController>();
        menu.Locks = Row(12, true);
        return menu;
    }

    /// <summary>
    /// Four locks are enough to show both sides of the boundary. With LevelsUnlocked 2, locks 0 to
    /// 2 are hidden and lock 3 still shows.
    /// </summary>
    static bool[] LocksShown(Menu_UIController menu) => menu.Locks.Take(4).Select(l => l.activeSelf).ToArray();

    /// <summary>
    /// On a first start the logo alpha is 0 on the first frame, 1 at 1.5 s and back to 0 by 7 s.
    /// The splash parent closes between 7 and 8.5 s and turns on the menu music.
    /// </summary>
    [Fact]
    public void SplashPlaysOnFirstStartOnlyThenAChartboostAdShowsOnce()
    {
        Make<ConsoliAds>();
        var splash = Make<PiranhaScript>();
        splash.BG.AddComponent<Image>();
        splash.ParentObject.SetActive(true);

        EngineHost.Step();
        Assert.Equal(0, splash.Logo.canvasRenderer.GetAlpha());
        EngineHost.Run(1.5f);
        Assert.Equal(1, splash.Logo.canvasRenderer.GetAlpha());
        EngineHost.Run(5.5f);
        Assert.Equal(0, splash.Logo.canvasRenderer.GetAlpha());
        Assert.True(splash.ParentObject.activeSelf);
        EngineHost.Run(1.5f);
        Assert.False(splash.ParentObject.activeSelf);
        Assert.True(splash.BGMainMenuSound.activeSelf);

        // The second splash closes on its very first frame, so the first-start state outlives
        // EngineHost.Reset.
        EngineHost.Reset();
        Make<ConsoliAds>();
        var later = Make<PiranhaScript>();
        later.ParentObject.SetActive(true);
        EngineHost.Step();
        Assert.False(later.ParentObject.activeSelf);
        Assert.True(later.BGMainMenuSound.activeSelf);
        // A later start asks for interstitial 0 at once. Three seconds on, exactly one output line
        // begins with the second network's interstitial prefix.
        Assert.Contains("Ads: interstitial 0", Output.ToString());
        EngineHost.Run(3);
        Assert.Single(Output.ToString().Split('\n'), line => line.StartsWith("Chartboost: interstitial"));
    }

    /// <summary>
    /// Coins and LevelsUnlocked are read every frame, not only at start. A value set after
    /// construction shows after one Step, and raising LevelsUnlocked changes the locks on the next
    /// Step.
    /// </summary>
    [Fact]
    public void MainMenuFollowsSavedValuesAndSwitchesPanels()
    {
        var menu = Menu();
        PlayerPrefs.SetInt("Coins", 40);
        EngineHost.Step();
        Assert.True(menu.MenuPanel.activeSelf);
        Assert.False(menu.LevelPanel.activeSelf);
        Assert.Equal("40", menu.Coins.text);
        Assert.Equal(new[] { false, true, true, true }, LocksShown(menu));
        PlayerPrefs.SetInt("LevelsUnlocked", 2);
        EngineHost.Step();
        Assert.Equal(new[] { false, false, false, true }, LocksShown(menu));

        // The loading overlay opened by StartGame hides between 6.9 and 7.1 s later.
        menu.StartGame();
        Assert.True(menu.LevelPanel.activeSelf);
        Assert.True(menu.Loading2.activeSelf);
        EngineHost.Run(6.9f);
        Assert.True(menu.Loading2.activeSelf);
        EngineHost.Run(0.2f);
        Assert.False(menu.Loading2.activeSelf);

        // Done leaves the shop for the level panel, not the main menu. BackMenu then returns to
        // the main menu.
        menu.Shop();
        Assert.True(menu.ShopPanel.activeSelf);
        Assert.False(menu.MenuPanel.activeSelf);
        menu.Done();
        Assert.Equal((false, true), (menu.ShopPanel.activeSelf, menu.LevelPanel.activeSelf));
        menu.BackMenu();
        Assert.Equal((true, false), (menu.MenuPanel.activeSelf, menu.LevelPanel.activeSelf));

        // AppExitClicked takes a word: "popup" opens the confirm box, "No" closes it, and "Yes"
        // makes the engine quit and log its ending.
        menu.AppExitClicked("popup");
        Assert.True(menu.appExitPopUp.activeSelf);
        menu.AppExitClicked("No");
        Assert.False(menu.appExitPopUp.activeSelf);
        menu.AppExitClicked("Yes");
        Assert.True(EngineHost.Quitting);
        Assert.Contains("Application ending after", Output.ToString());
    }

    /// <summary>
    /// Level 1 loads even while every lock is shown. A level n above 1 waits until Locks[n-1] is
    /// hidden, so level 2 first does nothing.
    /// </summary>
    [Fact]
    public void LevelSelectionSavesTheLevelAndAsksForItsScene()
    {
        var menu = Menu();
        menu.LevelSelected(2);
        Assert.Null(EngineHost.RequestedScene);
        Assert.False(menu.Loading.activeSelf);

        menu.LevelSelected(1);
        Assert.True(menu.Loading.activeSelf);
        // The saved level and the scene do not follow the button number. Without Tutorial, button
        // 1 saves 1 and asks for scene "3". With Tutorial set, button 2 saves 2 and asks for scene
        // "1", while button 12 saves 3 and asks for scene "2".
        Assert.Equal((1, "3"), (PlayerPrefs.GetInt("LevelSelect"), EngineHost.RequestedScene));
        PlayerPrefs.SetInt("Tutorial", 1);
        menu.Locks[1].SetActive(false);
        menu.LevelSelected(2);
        Assert.Equal((2, "1"), (PlayerPrefs.GetInt("LevelSelect"), EngineHost.RequestedScene));
        menu.Locks[11].SetActive(false);
        menu.LevelSelected(12);
        Assert.Equal((3, "2"), (PlayerPrefs.GetInt("LevelSelect"), EngineHost.RequestedScene));
    }

    /// <summary>
    /// More builds a store search from Application.companyName, RateUs builds a store details link
    /// from Application.identifier, and the policy button opens its PolicyURL as given.
    /// </summary>
    [Fact]
    public void MenuLinksOpenTheirPages()
    {
        Application.companyName = "Castaway Games";
        Application.identifier = "com.castaway.island";
        var menu = Make<Menu_UIController>();
        var policy = Make<PolicyBtnScript>();
        policy.PolicyURL = "https://castaway.example/privacy";

        menu.More();
        Assert.Equal("market://search?q=pub:Castaway Games", EngineHost.OpenedURL);
        menu.RateUs();
        Assert.Equal("market://details?id=com.castaway.island", EngineHost.OpenedURL);
        policy.BtnClicked();
        Assert.Equal("https://castaway.example/privacy", EngineHost.OpenedURL);
    }

    [Fact]
    public void CrossPromoIconDownloadsOnlyAComPackageAndOpensItsStorePage()
    {
        // A listener on port 0 gets a free port from the system and is stopped again, so the
        // HttpListener below can bind that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        // The listener serves as the proxy, for any host the request names.
        using var listener = new HttpListener();
        listener.Prefixes.Add("http://+:" + port + "/");
        listener.Start();
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port + "/");
        // The background task serves a single request with a PNG body and records the requested
        // path, so any later request goes unanswered.
        var asked = new List<string>();
        Task.Run(() =>
        {
            var context = listener.GetContext();
            asked.Add(context.Request.Url.AbsolutePath);
            context.Response.ContentType = "image/png";
            context.Response.Close(Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg=="), false);
        });
        // Each icon gets its own server component naming a package. The image starts disabled, so
        // seeing it enabled shows that a download finished.
        CrossPromoIcon Promo(string package)
        {
            var promo = Make<CrossPromoIcon>();
            promo.gameObject.AddComponent<GSSAdsServer>().iconPackage = package;
            promo.crossPromoIconImage.enabled = false;
            return promo;
        }
        var promoted = Promo("com.castaway.raft");
        var unnamed = Promo("raft");

        // Nothing is requested before 6.9 s. By 7.9 s exactly one icon has been fetched, for the
        // com. package, and the bare name never triggers a request.
        EngineHost.Run(6.9f, 0.1f);
        Assert.Empty(asked);
        EngineHost.Run(1, 0.1f);
        Assert.Equal(new[] { "/sdk/icon/com.castaway.raft.png" }, asked);
        // The promoted icon's enabled state follows HasConnection, so this assertion holds whether
        // or not the machine is online.
        Assert.Equal(CrossPromoIcon.HasConnection(), promoted.crossPromoIconImage.enabled);
        Assert.False(unnamed.crossPromoIconImage.enabled);
        promoted.CrossPromoClick();
        Assert.Equal("market://details?id=com.castaway.raft", EngineHost.OpenedURL);
    }

    /// <summary>
    /// With LevelSelect 2, GameComplete writes LevelsUnlocked 2 and Home asks for scene "0". The
    /// menu built afterwards opens straight on the level panel, with Menu read back as 0 and locks
    /// 0 to 2 hidden.
    /// </summary>
    [Fact]
    public void LevelEndUnlocksTheNextLevelAndHomeOpensLevelSelection()
    {
        var ui = Make<UIController>("UIController");
        PlayerPrefs.SetInt("LevelSelect", 2);
        ui.GameComplete();
        Assert.True(ui.CompletePanel.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelsUnlocked"));
        ui.GameFail();
        Assert.True(ui.FailPanel.activeSelf);
        ui.Home();
        Assert.Equal("0", EngineHost.RequestedScene);

        var menu = Menu();
        EngineHost.Step();
        Assert.True(menu.LevelPanel.activeSelf);
        Assert.False(menu.MenuPanel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Menu"));
        Assert.Equal(new[] { false, false, false, true }, LocksShown(menu));
    }
}
