/*
 * Chases the player with a NavMeshAgent once the player enters its trigger, and attacks when
 * within stopping distance. Touching the player deals 0.05 damage through PlayerScript_R.GetHit.
 * Weapon or arrow triggers with a visible mesh take one health each. On death it plays a death
 * clip and, one second later, increments the stored "TargetReached" count, removes its minimap
 * item, drops Food and destroys itself. An object named "BEAR" uses different animation clip
 * names.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;

public class FoxAI : MonoBehaviour
{
    NavMeshAgent nma;
    public GameObject Player;
    float distance;
    Animation anim;
    public bool TargetFound;
    bool alive = true;
    public GameObject Food;
    public int Health = 15;
    // Use this for initialization
    void Start()
    {
        nma = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animation>();
    }

    // Update is called once per frame
    void Update()
    {
        if (TargetFound)
        {
            distance = Vector3.Distance(gameObject.transform.position, Player.transform.position);
            // When the distance exactly equals the stopping distance, neither branch runs and the
            // last animation keeps playing.
            if (distance > nma.stoppingDistance)
            {
                nma.SetDestination(Player.transform.position);
                anim.Play("run");
                gameObject.transform.LookAt(Player.transform.position);
            }
            else if (distance < nma.stoppingDistance)
            {
                if (this.gameObject.name != "BEAR")
                {
                    anim.Play("bite");
                }
                else
                {
                    anim.Play("4LegsBiteAttack");
                }
                gameObject.transform.LookAt(Player.transform.position);
            }
        }
    }
    void OnCollisionEnter(Collision obj)
    {
        if (obj.gameObject.tag == "Player")
        {
            Player.GetComponent<PlayerScript_R>().GetHit(0.05f);
        }
    }
    void OnTriggerEnter(Collider obj)
    {
        if (obj.tag == "Player" && alive)
        {
            // Once set, chasing continues regardless of distance until death clears it.
            TargetFound = true;
        }
        if (obj.gameObject.tag == "weapon" || obj.gameObject.tag == "Arrow")
        {
            // Only hits from a visibly rendered weapon or arrow count, so with Health 15 it takes
            // 15 such hits to die.
            if (obj.GetComponent<MeshRenderer>().enabled)
            {
                Health = Health - 1;
                // alive makes the death sequence run only once, even when more hits arrive
                // afterwards.
                if (Health < 1 && alive)
                {
                    // Stopping the agent and clearing TargetFound ends both movement and the chase
                    // logic in Update.
                    nma.Stop();
                    alive = false;
                    TargetFound = false;
                    if (this.gameObject.name != "BEAR")
                    {
                        anim.Play("death");
                    }
                    else
                    {
                        anim.Play("4LegsDeath");
                    }

                    StartCoroutine(Destroy_whenDone());
                }
            }
        }

    }
    IEnumerator Destroy_whenDone()
    {
        // The one-second delay gives the death animation time to play before the object is
        // removed.
        yield return new WaitForSeconds(1f);
        PlayerPrefs.SetInt("TargetReached", PlayerPrefs.GetInt("TargetReached") + 1);
        print(PlayerPrefs.GetInt("TargetReached") + "  reached TargetFound");
        if (this.GetComponent<bl_MiniMapItem>())
        {
            this.GetComponent<bl_MiniMapItem>().DestroyItem(true);
            print("Destroyed minimap item civillian");
        }

        // Food is spawned at the animal's last position before it is destroyed.
        Instantiate(Food, this.gameObject.transform.position, Quaternion.identity);
        Destroy(this.gameObject);
    }
}
