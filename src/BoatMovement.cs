/*
 * Moves a boat with a NavMeshAgent. While the fire object is inactive, it shuttles between the
 * first two Target entries. While fire is active, it chases Player instead. Each frame measures
 * the distance once and acts on it, and touching the player ends the game through UIController.
 */
using UnityEngine;
using UnityEngine.AI;

public class BoatMovement : MonoBehaviour
{
    public GameObject[] Target;
    NavMeshAgent nma;
    float distance;
    public GameObject fire, Player;
    int targetIndex;
    public bool Found;
    // Start is called before the first frame update
    void Start()
    {
        nma = GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {
        // Measured to the current patrol target, or to the player while chasing.
        distance = Vector3.Distance(gameObject.transform.position, (fire.activeSelf ? Player : Target[targetIndex]).transform.position);
        if (fire.activeSelf==false)
        {
            if (distance > nma.stoppingDistance)
            {
                nma.SetDestination(Target[targetIndex].transform.position);
                gameObject.transform.LookAt(Target[targetIndex].transform.position);
            }
            else if (distance < nma.stoppingDistance)
            {
                // Reaching a target flips the index between 0 and 1, so Target needs at least two
                // entries and later entries are never visited. The new destination is only set on
                // the next frame, once the distance to the new target exceeds the stopping
                // distance.
                if (targetIndex == 0)
                {
                    targetIndex = 1;
                }
                else
                {
                    targetIndex = 0;
                }
                
                gameObject.transform.LookAt(Target[targetIndex].transform.position);
            }
        }
        else if (fire.activeSelf == true)
        {
            if (distance > nma.stoppingDistance)
            {
                nma.SetDestination(Player.transform.position);
                gameObject.transform.LookAt(Player.transform.position);
            }
            else if (distance < nma.stoppingDistance)
            {
                
                gameObject.transform.LookAt(Player.transform.position);
            }

        }       
    }

    private void OnTriggerEnter(Collider obj)
    {
        if (obj.tag=="Player")
        {
            GameObject.Find("UIController").GetComponent<UIController>().GameComplete();
        }
    }
}
