/*
 * Keeps a boat in place until the player has gained more than 15 wood since it started, then
 * switches on the end point and a new boat and removes itself. While the player stands in its
 * trigger without enough wood, a warning object is shown.
 */
using UnityEngine;

public class Level8Boat : MonoBehaviour
{
    public int Wood;
    public GameObject EndPoint,
             Warn,
             Boatnew;

    // Use this for initialization
    void Start()
    {
        // The goal is stored relative to the wood count at start. For example, a stored count of 3
        // makes Wood 18.
        Wood = PlayerPrefs.GetInt("Woods") + 15;
    }

    // Update is called once per frame
    void Update()
    {
        // This fires once the stored count passes the goal, so 19 in the example above. The order
        // matters: the replacements are enabled before Destroy removes this object.
        if (Wood < PlayerPrefs.GetInt("Woods"))
        {
            EndPoint.SetActive(true);
            Boatnew.SetActive(true);
            if (GetComponent<bl_MiniMapItem>())
            {
                transform.GetChild(0).gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
                print("Destroyed minimap item civillian");
            }
            Destroy(gameObject);
        }
    }
    void OnTriggerEnter(Collider obj)
    {
        print(obj.tag);
        // The warning shows only while the goal is still unmet, so entering the trigger after the
        // boat is gone has no effect.
        if (obj.tag == "Player" && Wood >= PlayerPrefs.GetInt("Woods"))
        {
            Warn.SetActive(true);
        }
    }
    void OnTriggerExit(Collider obj)
    {
        if (obj.tag == "Player")
        {
            Warn.SetActive(false);
        }
    }
}
