/*
 * Exercises picking up items, the inventory screen, crafting, base upgrades and the food and water
 * bars, with resource counts held in PlayerPrefs keys such as Woods, Stones and Rope. Player from
 * EngineTest supplies a wired InventoryHandler, and Save sets the three crafting resources at once
 * before a craft is chosen. Tests check both the saved integers and the texts on screen, which can
 * differ: a negative count is stored as it is but shown as 0.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SurvivalTests : EngineTest
{
    static void Save(int woods, int stones, int rope)
    {
        PlayerPrefs.SetInt("Woods", woods);
        PlayerPrefs.SetInt("Stones", stones);
        PlayerPrefs.SetInt("Rope", rope);
    }

    /// <summary>
    /// Pressing M while far from every item shows no pick button.
    /// </summary>
    [Fact]
    public void WalkingIntoItemsShowsThePickButtonAndPickingCountsThem()
    {
        Make<ConsoliAds>();
        var player = Player();
        PlayerPrefs.SetInt("Woods", 5);
        var wood = Body("wood", 10, true);
        var bottle = Body("waterBottle", 20, true);
        bottle.AddComponent<bl_MiniMapItem>();
        var gift = Body("GiftBox", 30, true);
        EngineHost.Press(KeyCode.M);
        EngineHost.Step();
        Assert.False(player.PickBtn.activeSelf);

        // Touch passes through the wood's trigger and leaves it. The press that follows leaves the
        // wood in place, so a pick needs the player inside the trigger on the frame of the press.
        Touch(player.gameObject, 10);
        EngineHost.Press(KeyCode.M);
        EngineHost.Step();
        Assert.True(wood);
        // Back inside the trigger, the pick button shows. M then adds one to the saved 5 wood,
        // showing x6 and a collected count of 1, destroys the wood and hides the button.
        Put(player.gameObject, 10);
        EngineHost.Step();
        Assert.True(player.PickBtn.activeSelf);
        EngineHost.Press(KeyCode.M);
        EngineHost.Step();
        Assert.Equal(6, PlayerPrefs.GetInt("Woods"));
        Assert.Equal(("x6", "1"), (player.WoodsText.text, player.WoodsCollectText.text));
        Assert.False(wood);
        Assert.False(player.PickBtn.activeSelf);

        // A picked bottle is hidden and its minimap marker removed, but the object is not
        // destroyed.
        Put(player.gameObject, 20);
        EngineHost.Step();
        player.PickObj();
        EngineHost.Step();
        Assert.Equal("x1", player.WaterBottlesText.text);
        Assert.True(bottle);
        Assert.False(bottle.activeSelf);
        Assert.Null(bottle.GetComponent<bl_MiniMapItem>());

        // Picking the gift box requests rewarded video 6, and the box stays in the scene.
        Put(player.gameObject, 30);
        EngineHost.Step();
        player.PickObj();
        EngineHost.Step();
        Assert.Contains("Ads: rewarded video 6", Output.ToString());
        Assert.True(gift);
    }

    /// <summary>
    /// Opening the inventory sets Time.timeScale to 0 and exiting sets it back to 1. With 11 wood,
    /// 1 stone and 1 rope, btn1 is usable while btn2 and btn4 are not.
    /// </summary>
    [Fact]
    public void InventoryPausesTimeEnablesOnlyAffordableCraftsAndTogglesMenus()
    {
        var player = Player();
        EngineHost.Step();
        Save(11, 1, 1);
        player.OpenInventory();
        Assert.Equal(0, Time.timeScale);
        Assert.True(player.InventoryPanel.activeSelf);
        Assert.Equal((true, false, false), (player.btn1.interactable, player.btn2.interactable, player.btn4.interactable));
        player.ExitInventory();
        Assert.Equal(1, Time.timeScale);
        Assert.False(player.InventoryPanel.activeSelf);

        // InventoryClicked toggles the main inventory, so a second call ends opposite to the
        // first.
        player.InventoryClicked();
        var shown = player.MainInventry.activeSelf;
        player.InventoryClicked();
        Assert.NotEqual(shown, player.MainInventry.activeSelf);
        // WeaponBtnClick shows the first two of the five inventory buttons, and BasesClicked shows
        // the last three.
        player.WeaponBtnClick();
        Assert.Equal(new[] { true, true, false, false, false }, player.InvetryButtons.Select(b => b.activeSelf));
        player.BasesClicked();
        Assert.Equal(new[] { false, false, true, true, true }, player.InvetryButtons.Select(b => b.activeSelf));

        PlayerPrefs.SetInt("Food", -3);
        player.TextUpdate();
        Assert.Equal("0", player.FoodText.text);
    }

    /// <summary>
    /// An axe from 6/4/4 costs 3 wood, 2 stone and 2 rope, shows the axe mesh and sets the Sword
    /// state. Afterwards Craft leaves the button disabled, even though the 3/2/2 left would pass
    /// the axe gate.
    /// </summary>
    [Fact]
    public void CraftingTakesTheCostEquipsTheWeaponAndRaisesTheBase()
    {
        var player = Player();
        var craft = player.craftBtn.GetComponent<Button>();
        EngineHost.Step();
        Save(6, 4, 4);
        player.CreateAxe();
        Assert.True(craft.interactable);
        player.Craft();
        Assert.True(player.Axe.GetComponent<MeshRenderer>().enabled);
        Assert.Equal(HeroCtrl.WeaponState.Sword, player.GetComponent<HeroCtrl>().weaponState);
        Assert.Equal(("3", "2", "2"), (player.WoodsText.text, player.StonesText.text, player.RopeText.text));
        Assert.False(craft.interactable);
        player.createBow();
        player.Craft();
        Assert.Equal(HeroCtrl.WeaponState.Bow, player.GetComponent<HeroCtrl>().weaponState);

        // Base 2 from 21 wood and 4 rope leaves 1 of each and Base 1, swapping Base[0] for
        // Base[1].
        Save(21, 0, 4);
        player.UpgradeBase2();
        player.Craft();
        Assert.Equal((1, 1, 1), (PlayerPrefs.GetInt("Base"), PlayerPrefs.GetInt("Woods"), PlayerPrefs.GetInt("Rope")));
        Assert.Equal((false, true), (player.Base[0].activeSelf, player.Base[1].activeSelf));
    }

    [Fact]
    public void CraftButtonsOpenAtTheirExactThresholds()
    {
        var player = Player();
        var craft = player.craftBtn.GetComponent<Button>();
        // Gate saves the counts, picks a craft and reads the craft button, so each pair below
        // tests one unit under a threshold and then exactly at it.
        bool Gate(int woods, int stones, int rope, System.Action choose)
        {
            Save(woods, stones, rope);
            choose();
            return craft.interactable;
        }

        // The bow needs 3 wood and the axe 2 stone. Base 2 needs 21 wood, Base 3 also needs Base
        // already at 1, and Base 4 needs 16 rope with 31 wood.
        Assert.Equal((false, true), (Gate(2, 2, 2, player.createBow), Gate(3, 2, 2, player.createBow)));
        Assert.Equal((false, true), (Gate(3, 1, 2, player.CreateAxe), Gate(3, 2, 2, player.CreateAxe)));
        Assert.Equal((false, true), (Gate(20, 0, 4, player.UpgradeBase2), Gate(21, 0, 4, player.UpgradeBase2)));
        Assert.False(Gate(26, 0, 11, player.UpgradeBase3));
        PlayerPrefs.SetInt("Base", 1);
        Assert.True(Gate(26, 0, 11, player.UpgradeBase3));
        Assert.Equal((false, true), (Gate(31, 0, 15, player.UpgradeBase4), Gate(31, 0, 16, player.UpgradeBase4)));
    }

    [Fact]
    public void RepairTakesWoodAndRopeShownAsZeroAtWorst()
    {
        var player = Player();
        // Repair takes 10 wood and 5 rope. From 12 and 3 that stores 2 and -2, and the rope text
        // shows 0.
        Save(12, 0, 3);
        player.Repair();
        Assert.Equal((2, -2), (PlayerPrefs.GetInt("Woods"), PlayerPrefs.GetInt("Rope")));
        player.TextUpdate();
        Assert.Equal(("2", "0"), (player.WoodsText.text, player.RopeText.text));
    }

    [Fact]
    public void WaterWarnedFirstThenThirstFailsTheLevel()
    {
        var ui = Make<UIController>("UIController");
        var needs = Make<FoodAndWater>();
        // Food falls by 0.004 a second. From the 170 s figures water falls 0.005 a second,
        // reaching 0 at 200 s, inside the last 31 s run, when the level fails with the thirst
        // reason.
        needs.HungerDec = 0.004f;

        EngineHost.Run(100, 0.1f);
        Assert.False(needs.FuelWarning.activeSelf);
        // At 170 s water is at 0.15 and food at 0.32: both are low, and water is named.
        EngineHost.Run(70, 0.1f);
        Assert.True(needs.FuelWarning.activeSelf);
        Assert.Equal("Water Level Low", needs.WarningText.text);
        Assert.False(ui.FailPanel.activeSelf);
        EngineHost.Run(31, 0.1f);
        Assert.Equal("Died From Thurst", needs.TextReason.text);
        Assert.True(ui.FailPanel.activeSelf);
    }

    /// <summary>
    /// FillWater spends a bottle to set water to 1. FillFood with no saved food leaves the bar at
    /// 0.5, and once the bottles are gone FillWater changes nothing.
    /// </summary>
    [Fact]
    public void FillingUsesABottleOrAFoodAndNothingWithoutOne()
    {
        var needs = Make<FoodAndWater>();
        var player = Player();
        needs.Player = player.gameObject;
        needs.water.fillAmount = needs.Food.fillAmount = 0.5f;
        PlayerPrefs.SetInt("WaterBottles", 1);

        needs.FillWater();
        needs.FillFood();
        Assert.Equal((1f, 0.5f), (needs.water.fillAmount, needs.Food.fillAmount));
        Assert.Equal(("0", 0), (player.WaterBottlesText.text, PlayerPrefs.GetInt("WaterBottles")));
        needs.water.fillAmount = 0.5f;
        needs.FillWater();
        Assert.Equal(0.5f, needs.water.fillAmount);
    }
}
