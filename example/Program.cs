// Plays Unity's part for the game's opening scene: builds the scene in code with placeholder
// objects, runs the splash, then presses Start game and picks level 1, printing what a player sees.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Game seconds per EngineHost.Step, scaled by Time.timeScale; half-second steps keep the waiting
/// loops below short.
/// </summary>
static class Program
{
    const float Frame = 0.5f;

    /// <summary>
    /// Each new GameObject joins EngineHost.Objects, so the panel takes part in frames and in
    /// GameObject.Find, and its name is what Show prints.
    /// </summary>
    static GameObject Panel(string name, bool active)
    {
        var panel = new GameObject(name);
        panel.SetActive(active);
        return panel;
    }

    static void Main()
    {
        // Made first so that, on the first Step, its Awake sets ConsoliAds.Instance before the
        // other scripts' Awake and Start run, since both go in object order.
        new GameObject("ConsoliAds").AddComponent<ConsoliAds>();

        var splash = new GameObject("Splash").AddComponent<PiranhaScript>();
        splash.ParentObject = Panel("Splash", true);
        splash.Logo = new GameObject("Logo").AddComponent<Image>();
        splash.BG = new GameObject("BG");
        splash.BG.AddComponent<Image>();
        // The chained assignment puts both images under the splash panel, so hiding that panel
        // also takes them out of Update and coroutines.
        splash.Logo.transform.parent = splash.BG.transform.parent = splash.ParentObject.transform;
        splash.BGMainMenuSound = Panel("BGMainMenuSound", false);

        var menu = new GameObject("Menu").AddComponent<Menu_UIController>();
        menu.MenuPanel = Panel("MenuPanel", false);
        menu.LevelPanel = Panel("LevelPanel", false);
        menu.ShopPanel = Panel("ShopPanel", false);
        menu.Loading = Panel("Loading", false);
        menu.Loading2 = Panel("Loading2", false);
        menu.appExitPopUp = Panel("ExitPopUp", false);
        menu.Coins = new GameObject("Coins").AddComponent<Text>();
        // Lock n sits at index n - 1, and Show reads an inactive lock as an open level.
        menu.Locks = Enumerable.Range(1, 12).Select(level => Panel("Lock" + level, true)).ToArray();
        var panels = new[] { splash.ParentObject, menu.MenuPanel, menu.LevelPanel, menu.ShopPanel, menu.Loading, menu.Loading2, menu.appExitPopUp };

        void Show(string step)
        {
            var shown = panels.Where(p => p.activeSelf).Select(p => p.name);
            var open = Enumerable.Range(1, menu.Locks.Length).Where(level => !menu.Locks[level - 1].activeSelf);
            Console.WriteLine($"== {step}: showing {string.Join(", ", shown)}; coins {menu.Coins.text}; open levels {string.Join(" ", open)}; scene asked for: {EngineHost.RequestedScene ?? "none"}");
        }

        EngineHost.Step(Frame);
        Show("Splash");
        // Steps until the splash panel is deactivated; every script's Awake and Start already ran
        // in the Step above.
        while (splash.ParentObject.activeSelf)
            EngineHost.Step(Frame);
        Show("Splash ended");
        menu.StartGame();
        Show("Start game pressed");
        menu.LevelSelected(1);
        Show("Level 1 picked");
        while (menu.Loading2.activeSelf)
            EngineHost.Step(Frame);
        Show("Loading overlay hidden");
    }
}
