/*
 * Moves a fish toward randomly chosen targets, and lets the player catch it by touching it during
 * the "Stab" animation. A caught fish stops moving. After 1.5 s it appears on the rod and adds 2
 * to the stored "Food" count; after another 1.5 s it is hidden and destroyed.
 */
using UnityEngine;
using System.Collections;

public class Fishing : MonoBehaviour
{
    public GameObject FishOnRod;
    public GameObject Player;
    public bool fishCaught, CanHunt;
    public float distance;
    public Transform[] target;
    public float Speed = 0.04f;
    public int temp;
    // Use this for initialization
    void Start()
    {
        // target must be non-empty, or Random.Range(0, 0) gives 0 and the index fails.
        temp = Random.Range(0, target.Length);
        distance = Vector3.Distance(transform.position, target[temp].position);
    }

    // Update is called once per frame
    void Update()
    {
        distance = Vector3.Distance(transform.position, target[temp].position);
        // Within 3 units counts as arrived, so a new target and speed are picked unless the fish is
        // caught.
        if (distance > 3)//if distance greater than 3
        {
            // Speed is a fixed step per frame, not scaled by frame time, so a fish at 0.02 covers
            // 1.2 units per second at 60 fps.
            transform.position = Vector3.MoveTowards(transform.position, target[temp].position, Speed);
            transform.LookAt(target[temp].position);
        }
        else if (!fishCaught)
        {
            temp = Random.Range(0, target.Length);
            Speed = Random.Range(0.009f, 0.02f);
        }
    }

    public void MoveToTargets()
    {


    }



    void OnTriggerEnter(Collider obj)
    {
        // fishCaught keeps a second touch during the same catch from starting another coroutine.
        if (Player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Stab") && fishCaught == false)
        {
            fishCaught = true;
            // With Speed at 0 the fish stays in place, and fishCaught stops it from picking a new
            // target.
            Speed = 0;
            StartCoroutine(Wait_for_caught());
        }
    }

    IEnumerator Wait_for_caught()
    {
        yield return new WaitForSeconds(1.5f);
        FishOnRod.GetComponent<SkinnedMeshRenderer>().enabled = true;
        PlayerPrefs.SetInt("Food", PlayerPrefs.GetInt("Food") + 2);
        Player.GetComponent<InventoryHandler>().TextUpdate();
        yield return new WaitForSeconds(1.5f);
        fishCaught = false;
        FishOnRod.GetComponent<SkinnedMeshRenderer>().enabled = false;
        Destroy(this.gameObject);
    }
}
