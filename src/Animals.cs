using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Wanders between random walk points. An arrow hit drops Food, adds one to the saved TargetReached
/// count, and destroys the animal three seconds later.
/// </summary>
public class Animals : MonoBehaviour
{
    public float distance;
    public NavMeshAgent nav;
    Animation anim;
    public GameObject[] walkPoints;
    public GameObject Food;
    int walkPointIndex = 0;
    bool death = false;

    // Start is called before the first frame update
    void Start()
    {
        // The integer Random.Range excludes its upper bound, so walkPointIndex is always a valid
        // index. An empty walkPoints array throws here.
        walkPointIndex = Random.Range(0, walkPoints.Length);
        nav = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animation>();
        if (gameObject.tag == "Rabbit")
            anim.Play("hop");
        else
            anim.Play("walk");
        nav.SetDestination(walkPoints[walkPointIndex].transform.position);
    }

    // Update is called once per frame
    void Update()
    {
        distance = Vector3.Distance(gameObject.transform.position, walkPoints[walkPointIndex].transform.position);
        if (distance < nav.stoppingDistance)
        {
            // After death no new walk point is chosen, so the walk or hop animation never replaces
            // the death animation.
            if (!death)
            {
                walkPointIndex = Random.Range(0, walkPoints.Length);

                if (gameObject.tag == "Rabbit")
                    anim.Play("hop");
                else
                    anim.Play("walk");

                nav.SetDestination(walkPoints[walkPointIndex].transform.position);
            }
        }
    }



    private void OnTriggerEnter(Collider obj)
    {
        print(obj.tag + " -: is this an arrow");
        // death stops a second arrow from counting the same animal twice.
        if (obj.tag=="Arrow" && !death)
        {

            if (GetComponent<bl_MiniMapItem>())
            {
                GetComponent<bl_MiniMapItem>().DestroyItem(true);
                print("Destroyed minimap item civillian");
            }
                
            death = true;
            // CloseDoorCastle reads this persisted count and acts only on 0 or 2.
            PlayerPrefs.SetInt("TargetReached", 1 + PlayerPrefs.GetInt("TargetReached"));
            Instantiate(Food, gameObject.transform.position, Quaternion.identity);
            anim.Play("death");
            nav.Stop();
            // The delay gives the death animation time to play before the object is removed.
            StartCoroutine("Wait_for_seconds");
        }
    }

    IEnumerator Wait_for_seconds()
    {
        yield return new WaitForSeconds(3);
        Destroy(gameObject);
    }
}
