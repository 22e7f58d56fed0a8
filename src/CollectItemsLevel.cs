/*
 * Activates EndPoint once the saved wood, stone and rope counts each rise more than three above
 * their values at level start.
 */
using UnityEngine;

public class CollectItemsLevel : MonoBehaviour
{
    public int Wood;
    public int Stones;
    public int Food;
    public int Rope;
    public int Water;
    public GameObject EndPoint;
    // Start is called before the first frame update
    void Start()
    {


        Wood= (PlayerPrefs.GetInt("Woods") + 3);
        Stones= (PlayerPrefs.GetInt("Stones") + 3);
        Food= PlayerPrefs.GetInt("Food");
        Rope=(PlayerPrefs.GetInt("Rope")+3);
        Water= PlayerPrefs.GetInt("WaterBottles");
    }

    // Update is called once per frame
    void Update()
    {
        // The comparison is strict, so if Woods is saved as 2, Wood becomes 5 and EndPoint appears
        // only when Woods reaches 6. Food and Water are not checked.
        if(Wood < PlayerPrefs.GetInt("Woods") && Stones < PlayerPrefs.GetInt("Stones" ) && Rope < PlayerPrefs.GetInt("Rope"))
        {
            EndPoint.SetActive(true);
        }
    }
}
