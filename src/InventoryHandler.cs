/*
 * Tracks the player's gathered resources as PlayerPrefs counts (Woods, Stones, WaterBottles, Food,
 * Rope) and lets the player pick up tagged items their trigger touches. Trigger callbacks store
 * the touching item in InRage and show PickBtn. PickObj, called by the M key or the button, adds
 * one to the matching saved count and copies it into the public int and its label. Crafting takes
 * two steps: UpgradeBase2/3/4, createBow or CreateAxe fill the cost labels, enable craftBtn by
 * current stock and set whatToCraft. Craft then subtracts the cost and switches the active Base
 * object or the HeroCtrl weapon. TextUpdate resets negative counts to zero and refreshes the
 * labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryHandler : MonoBehaviour
{
    public int Woods;
    public int Stones, WaterBottles, Food, Rope;
    /// <summary>
    /// Pickup counters for this session, shown in the *CollectText labels; unlike the totals they
    /// are never read from or written to PlayerPrefs.
    /// </summary>
    public int WoodsCollect, StonesCollect, RopeCollect;

    public Text WoodsCollectText, StonesCollectText, RopeCollectText;
    public Text WoodsText, StonesText, WaterBottlesText, FoodText, RopeText;
    /// <summary>
    /// The pickable item now inside the trigger; PickObj acts on it and clears it.
    /// </summary>
    public GameObject InRage;
    public GameObject PickBtn;

    public Button btn1, btn2, btn3, btn4, btn5;
    public GameObject InventoryPanel, MainInventry, SubInventry;
    public Text WoodInvenText, StonesInvenText, FoodInvenText;
    public GameObject[] InvetryButtons;
    public GameObject craftInventry, craftBtn, Axe, AxeBtn;
    /// <summary>
    /// Base stages indexed by the saved Base value 0 to 3; Craft switches which one is active.
    /// </summary>
    public GameObject[] Base;
    /// <summary>
    /// Set by the craft-selection methods and read by Craft: base1, base2, base3, Axe or Bow.
    /// </summary>
    public string whatToCraft;
    //Start is called before the first frame update
    void Start()
    {
        // Negative saved counts are reset to zero before the labels are filled; a missing key
        // reads as 0.
        if (PlayerPrefs.GetInt("Food") < 0)
            PlayerPrefs.SetInt("Food", 0);
        if (PlayerPrefs.GetInt("Stones") < 0)
            PlayerPrefs.SetInt("Stones", 0);
        if (PlayerPrefs.GetInt("WaterBottles") < 0)
            PlayerPrefs.SetInt("WaterBottles", 0);
        if (PlayerPrefs.GetInt("Rope") < 0)
            PlayerPrefs.SetInt("Rope", 0);
        if (PlayerPrefs.GetInt("Woods") < 0)
            PlayerPrefs.SetInt("Woods", 0);


        // Labels get the bare number here, while PickObj writes an x prefix, e.g. "5" and then
        // "x6".
        WoodsText.text = PlayerPrefs.GetInt("Woods") + "";
        StonesText.text = PlayerPrefs.GetInt("Stones") + "";
        WaterBottlesText.text = PlayerPrefs.GetInt("WaterBottles") + "";
        FoodText.text = PlayerPrefs.GetInt("Food") + "";
        RopeText.text = PlayerPrefs.GetInt("Rope") + "";

        // Each session starts unarmed: the axe mesh is hidden and weaponState is None, because
        // Craft does not store weapons in PlayerPrefs.
        Axe.GetComponent<MeshRenderer>().enabled = false;
        GetComponent<HeroCtrl>().weaponState = HeroCtrl.WeaponState.None;
        // Restores the saved base stage; with no Base key this activates Base[0].
        Base[PlayerPrefs.GetInt("Base", 0)].SetActive(true);
    }
    // Update is called once per frame
    void Update()
    {
        // The M key does the same as the pick button.
        if (Input.GetKeyDown(KeyCode.M))
            PickObj();
    }

    void OnTriggerEnter(Collider obj)
    {
        // Only these six tags make an object pickable; other triggers are ignored.
        if (obj.tag == "wood" || obj.tag == "stone" || obj.tag == "rope" || obj.tag == "waterBottle" || obj.tag == "food" || obj.tag == "GiftBox")
        {
            InRage = obj.gameObject;
            PickBtn.SetActive(true);
        }

    }
    /// <summary>
    /// When several items overlap, the one reported last this physics step becomes InRage.
    /// </summary>
    void OnTriggerStay(Collider obj)
    {
        if (obj.tag == "wood" || obj.tag == "stone" || obj.tag == "rope" || obj.tag == "waterBottle" || obj.tag == "food" || obj.tag == "GiftBox")
        {
            InRage = obj.gameObject;
            PickBtn.SetActive(true);
        }


    }
    void OnTriggerExit(Collider obj)
    {
        // Fires for any collider, tagged or not, and clears InRage; OnTriggerStay sets it again
        // while an item is still in range.
        PickBtn.SetActive(false);
        InRage = null;

    }
    public void PickObj()
    {
        // Nothing is in range, or the item is already gone.
        if (!InRage)
            return;

        // Wood, stone, food and rope are destroyed, while a water bottle is only deactivated; each
        // counted type adds one to its saved total and reads it back into the field.
        if (InRage.tag == "wood")
        {
            WoodsCollect++;
            WoodsCollectText.text = WoodsCollect + "";
            PlayerPrefs.SetInt("Woods", PlayerPrefs.GetInt("Woods") + 1);
            Woods = PlayerPrefs.GetInt("Woods");
            WoodsText.text = "x" + Woods;
            Destroy(InRage);
        }
        else if (InRage.tag == "stone")
        {
            StonesCollect++;
            StonesCollectText.text = StonesCollect + "";
            PlayerPrefs.SetInt("Stones", PlayerPrefs.GetInt("Stones") + 1);
            Stones = PlayerPrefs.GetInt("Stones");
            StonesText.text = "x" + Stones;
            Destroy(InRage);
        }
        else if (InRage.tag == "waterBottle")
        {
            // Water bottles and food have no session counter; only the saved total grows.
            PlayerPrefs.SetInt("WaterBottles", PlayerPrefs.GetInt("WaterBottles") + 1);
            WaterBottles = PlayerPrefs.GetInt("WaterBottles");
            WaterBottlesText.text = "x" + WaterBottles;
            InRage.SetActive(false);
        }
        else if (InRage.tag == "food")
        {
            PlayerPrefs.SetInt("Food", PlayerPrefs.GetInt("Food") + 1);
            Food = PlayerPrefs.GetInt("Food");
            FoodText.text = "x" + Food;
            Destroy(InRage);
        }
        else if (InRage.tag == "rope")
        {
            RopeCollect++;
            RopeCollectText.text = RopeCollect + "";
            PlayerPrefs.SetInt("Rope", PlayerPrefs.GetInt("Rope") + 1);
            Rope = PlayerPrefs.GetInt("Rope");
            RopeText.text = "x" + Rope;
            Destroy(InRage);
        }
        else if (InRage.tag == "GiftBox")
        {
            // A GiftBox is neither counted nor removed here; it only calls ShowRewardedVideo with
            // 6.
            ConsoliAds.Instance.ShowRewardedVideo(6);
        }
        // This runs after the type branch. Destroy takes effect at the end of the frame, so the
        // component can still be found in this call.
        if (InRage.GetComponent<bl_MiniMapItem>())
        {

            InRage.GetComponent<bl_MiniMapItem>().DestroyItem(true);
            print("Destroyed minimap item civillian");
        }



        // With InRage cleared, a second press does nothing until a trigger callback sets a new
        // item.
        PickBtn.SetActive(false);
        InRage = null;
    }



    public void OpenInventory()
    {
        // Pauses time-scaled gameplay while the panel is open; ExitInventory sets the scale back
        // to 1.
        Time.timeScale = 0;
        // The fields are reloaded from PlayerPrefs so the button checks below use the saved
        // totals.
        Woods = PlayerPrefs.GetInt("Woods");
        Stones = PlayerPrefs.GetInt("Stones");
        WaterBottles = PlayerPrefs.GetInt("WaterBottles");
        Food = PlayerPrefs.GetInt("Food");
        Rope = PlayerPrefs.GetInt("Rope");

        InventoryPanel.SetActive(true);
        // The comparisons are strict. btn1 needs at least 11 wood and 1 rope, btn2 needs 26 wood
        // and 11 rope, and btn4 needs 2 each of wood, rope and stones; btn3 and btn5 are left
        // unchanged.
        if (Woods > 10 && Rope > 0)
            btn1.interactable = true;
        else
            btn1.interactable = false;
        if (Woods > 25 && Rope > 10)
            btn2.interactable = true;
        else
            btn2.interactable = false;
        if (Woods > 1 && Rope > 1 && Stones > 1)
            btn4.interactable = true;
        else
            btn4.interactable = false;
    }
    public void ExitInventory()
    {
        Time.timeScale = 1;
        InventoryPanel.SetActive(false);
    }
    /// <summary>
    /// Same clamp and refresh as Start. Craft calls it after spending, so a total pushed below zero
    /// is stored as 0.
    /// </summary>
    public void TextUpdate()
    {
        if (PlayerPrefs.GetInt("Food") < 0)
            PlayerPrefs.SetInt("Food", 0);
        if (PlayerPrefs.GetInt("Stones") < 0)
            PlayerPrefs.SetInt("Stones", 0);
        if (PlayerPrefs.GetInt("WaterBottles") < 0)
            PlayerPrefs.SetInt("WaterBottles", 0);
        if (PlayerPrefs.GetInt("Rope") < 0)
            PlayerPrefs.SetInt("Rope", 0);
        if (PlayerPrefs.GetInt("Woods") < 0)
            PlayerPrefs.SetInt("Woods", 0);


        WoodsText.text = PlayerPrefs.GetInt("Woods") + "";
        StonesText.text = PlayerPrefs.GetInt("Stones") + "";
        WaterBottlesText.text = PlayerPrefs.GetInt("WaterBottles") + "";
        FoodText.text = PlayerPrefs.GetInt("Food") + "";
        RopeText.text = PlayerPrefs.GetInt("Rope") + "";
    }
    /// <summary>
    /// Fixed cost text is shown, and craftBtn is enabled only for more than 20 wood and more than 3
    /// rope. The Stones &gt; -1 test passes for any count already clamped. Craft is then armed with
    /// base1.
    /// </summary>
    public void UpgradeBase2()
    {
        WoodInvenText.text = "x20";
        StonesInvenText.text = "0";
        FoodInvenText.text = "x3";
        if (PlayerPrefs.GetInt("Woods") > 20 && PlayerPrefs.GetInt("Stones") > -1 && PlayerPrefs.GetInt("Rope") > 3)
            craftBtn.GetComponent<Button>().interactable = true;

        else
            craftBtn.GetComponent<Button>().interactable = false;
        craftInventry.SetActive(true);
        whatToCraft = "base1";
    }
    public void UpgradeBase3()
    {
        WoodInvenText.text = "x25";
        StonesInvenText.text = "0";
        FoodInvenText.text = "x10";

        // Unlike the other upgrades, this one also needs the saved Base stage to be exactly 1.
        if (PlayerPrefs.GetInt("Woods") > 25 && PlayerPrefs.GetInt("Stones") > -1 && PlayerPrefs.GetInt("Rope") > 10 && PlayerPrefs.GetInt("Base") == 1)
            craftBtn.GetComponent<Button>().interactable = true;
        else
            craftBtn.GetComponent<Button>().interactable = false;

        craftInventry.SetActive(true);
        whatToCraft = "base2";
    }
    public void UpgradeBase4()
    {
        WoodInvenText.text = "x30";
        StonesInvenText.text = "0";
        FoodInvenText.text = "x15";
        // Needs more than 30 wood and more than 15 rope; the saved stage is not checked.
        if (PlayerPrefs.GetInt("Woods") > 30 && PlayerPrefs.GetInt("Stones") > -1 && PlayerPrefs.GetInt("Rope") > 15)
            craftBtn.GetComponent<Button>().interactable = true;
        else
            craftBtn.GetComponent<Button>().interactable = false;

        craftInventry.SetActive(true);
        whatToCraft = "base3";
    }
    /// <summary>
    /// Hides the first five InvetryButtons, then shows indices 0 and 1, while BasesClicked shows 2
    /// to 4. The array needs at least five entries.
    /// </summary>
    public void WeaponBtnClick()
    {
        for (int i = 0; i < 5; i++)
            InvetryButtons[i].SetActive(false);
        for (int i = 0; i < 2; i++)
            InvetryButtons[i].SetActive(true);
    }

    /// <summary>
    /// Static, so every InventoryHandler shares this toggle, and it keeps its value when a scene is
    /// reloaded during the run.
    /// </summary>
    static bool inventoryOpen = false;
    public void InventoryClicked()
    {
        if (!inventoryOpen)
        {
            MainInventry.SetActive(true);
            inventoryOpen = true;
        }
        else
        {
            MainInventry.SetActive(false);
            inventoryOpen = false;
        }
    }
    public void BasesClicked()
    {

        for (int i = 0; i < 5; i++)
            InvetryButtons[i].SetActive(false);
        for (int i = 2; i < 5; i++)
            InvetryButtons[i].SetActive(true);
    }
    public void createBow()
    {
        WoodInvenText.text = "x3";
        StonesInvenText.text = "x2";
        FoodInvenText.text = "x2";


        // Needs at least 3 wood, 2 stones and 2 rope; these checks use >=, unlike the strict base
        // checks.
        if (PlayerPrefs.GetInt("Woods") >= 3 && PlayerPrefs.GetInt("Stones") >= 2 && PlayerPrefs.GetInt("Rope") >= 2)
            craftBtn.GetComponent<Button>().interactable = true;
        else
            craftBtn.GetComponent<Button>().interactable = false;

        craftInventry.SetActive(true);
        whatToCraft = "Bow";
    }
    public void CreateAxe()
    {
        WoodInvenText.text = "x3";
        StonesInvenText.text = "x1";
        FoodInvenText.text = "x2";

        // Same stock threshold as createBow.
        if (PlayerPrefs.GetInt("Woods") >= 3 && PlayerPrefs.GetInt("Stones") >= 2 && PlayerPrefs.GetInt("Rope") >= 2)
            craftBtn.GetComponent<Button>().interactable = true;
        else
            craftBtn.GetComponent<Button>().interactable = false;

        craftInventry.SetActive(true);
        whatToCraft = "Axe";
    }
    public void Craft()
    {

        // Acts on whatever the last selection method stored; if whatToCraft is null or unmatched,
        // nothing happens.
        if (whatToCraft == "base1")
        {
            btn1.interactable = false;
            // Example: 24 wood and 5 rope become 4 and 2, Base is saved as 1, and Base[1] replaces
            // Base[0].
            PlayerPrefs.SetInt("Woods", PlayerPrefs.GetInt("Woods") - 20);
            PlayerPrefs.SetInt("Rope", PlayerPrefs.GetInt("Rope") - 3);
            PlayerPrefs.SetInt("Base", 1);
            Base[0].SetActive(false);
            Base[1].SetActive(true);
            TextUpdate();
        }
        else if (whatToCraft == "base2")
        {
            btn2.interactable = false;
            PlayerPrefs.SetInt("Woods", PlayerPrefs.GetInt("Woods") - 25);
            PlayerPrefs.SetInt("Rope", PlayerPrefs.GetInt("Rope") - 10);
            PlayerPrefs.SetInt("Base", 2);
            Base[2].SetActive(true);
            Base[1].SetActive(false);
            Base[0].SetActive(false);
            TextUpdate();
        }
        else if (whatToCraft == "base3")
        {
            // Each base branch disables that stage's button in the open panel.
            btn3.interactable = false;
            PlayerPrefs.SetInt("Woods", PlayerPrefs.GetInt("Woods") - 30);
            PlayerPrefs.SetInt("Rope", PlayerPrefs.GetInt("Rope") - 15);
            PlayerPrefs.SetInt("Base", 3);
            Base[2].SetActive(false);
            Base[1].SetActive(false);
            Base[0].SetActive(false);
            Base[3].SetActive(true);
            TextUpdate();
        }
        else if (whatToCraft == "Axe")
        {
            // Showing the axe mesh and setting weaponState to Sword equips it for HeroCtrl.
            // Disabling craftBtn blocks a repeat purchase until a selection method runs again.
            Axe.GetComponent<MeshRenderer>().enabled = true;
            GetComponent<HeroCtrl>().weaponState = HeroCtrl.WeaponState.Sword;
            craftBtn.GetComponent<Button>().interactable = false;

            PlayerPrefs.SetInt("Woods", PlayerPrefs.GetInt("Woods") - 3);
            PlayerPrefs.SetInt("Rope", PlayerPrefs.GetInt("Rope") - 2);
            PlayerPrefs.SetInt("Stones", PlayerPrefs.GetInt("Stones") - 2);
            TextUpdate();
        }
        else if (whatToCraft == "Bow")
        {

            // Bow sets only the weapon state; the axe mesh keeps its current visibility.
            GetComponent<HeroCtrl>().weaponState = HeroCtrl.WeaponState.Bow;
            craftBtn.GetComponent<Button>().interactable = false;

            PlayerPrefs.SetInt("Woods", PlayerPrefs.GetInt("Woods") - 3);
            PlayerPrefs.SetInt("Rope", PlayerPrefs.GetInt("Rope") - 2);
            PlayerPrefs.SetInt("Stones", PlayerPrefs.GetInt("Stones") - 2);
            TextUpdate();
        }
    }
    /// <summary>
    /// Takes 10 wood and 5 rope from the saved totals. The labels change only on the next
    /// TextUpdate, which also clamps negative totals to 0.
    /// </summary>
    public void Repair()
    {
        PlayerPrefs.SetInt("Woods", PlayerPrefs.GetInt("Woods") - 10);
        PlayerPrefs.SetInt("Rope", PlayerPrefs.GetInt("Rope") - 5);

    }
}
