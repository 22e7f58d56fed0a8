/*
 * Reacts to the player entering this trigger according to TargetReached, which Animals raises once
 * per animal hit by an arrow. At zero it plays the trap door animation, activates Bears and
 * removes the minimap marker. At two it hides the door and activates RedIndians. Other counts do
 * nothing.
 */
using UnityEngine;

public class CloseDoorCastle : MonoBehaviour
{
    public GameObject TrapDoor;
    public GameObject Bears;
    public GameObject RedIndians;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider obj)
    {
        if (obj.tag == "Player" && PlayerPrefs.GetInt("TargetReached")==0)
        {
            TrapDoor.GetComponent<Animation>().Play();
            Bears.SetActive(true);
            if (GetComponent<bl_MiniMapItem>())
            {
                GetComponent<bl_MiniMapItem>().DestroyItem(true);
                print("Destroyed minimap item civillian");
            }
        }
        else if (obj.tag == "Player" && PlayerPrefs.GetInt("TargetReached")==2)
        {
            TrapDoor.SetActive(false);
            RedIndians.SetActive(true);
        }
    }
}
