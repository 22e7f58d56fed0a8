/*
 * Drains water and food bars over time and warns once either falls below 0.4. Water's warning
 * takes precedence. A bar reaching zero sets the death reason and fails the game. The fill methods
 * each spend one stored item to refill a bar and refresh the inventory text.
 */
using UnityEngine;
using UnityEngine.UI;

public class FoodAndWater : MonoBehaviour
{
    public Image water, Food;
    public GameObject FuelWarning;
    public Text WarningText, TextReason;
    public float waterDec = 0.005f, HungerDec = 0.007f;
    public GameObject Player;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // At 0.005 per second a full water bar empties in 200 s and warns after 120 s. Food at
        // 0.007 empties in about 143 s.
        water.fillAmount = water.fillAmount - (Time.deltaTime * waterDec);
        Food.fillAmount = Food.fillAmount - (Time.deltaTime * HungerDec);

        if (water.fillAmount < 0.4)
        {
            FuelWarning.SetActive(true);
            WarningText.text = "Water Level Low";
        }
        else if (Food.fillAmount < 0.4)
        {
            FuelWarning.SetActive(true);
            WarningText.text = "Food Level Low";
        }
        else
        {
            FuelWarning.SetActive(false);
        }

        // These exact-zero checks rely on the Image clamping fillAmount to 0, and GameFail is
        // called again on every frame while a bar stays empty.
        if (water.fillAmount == 0 || Food.fillAmount == 0)
        {
            if(water.fillAmount == 0)
            {
                TextReason.text = "Died From Thurst";
            }
            else if(Food.fillAmount == 0)
            {
                TextReason.text = "Died From Hunger";
            }
            GameObject.Find("UIController").GetComponent<UIController>().GameFail();
        }
    }

    public void FillWater()
    {
        // Nothing happens without a stored bottle, so the count never goes below zero here.
        if (PlayerPrefs.GetInt("WaterBottles") > 0)
        {
            PlayerPrefs.SetInt("WaterBottles", PlayerPrefs.GetInt("WaterBottles") - 1);
            water.fillAmount = 1;
            Player.GetComponent<InventoryHandler>().TextUpdate();
        }
    }

    public void FillFood()
    {
        if (PlayerPrefs.GetInt("Food") > 0)
        {
            PlayerPrefs.SetInt("Food", PlayerPrefs.GetInt("Food") - 1);
            Food.fillAmount = 1;
            Player.GetComponent<InventoryHandler>().TextUpdate();
        }
    }
}
