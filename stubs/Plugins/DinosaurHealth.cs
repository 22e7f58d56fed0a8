// Stands in for the creature health asset: it takes hits as FoxAI does.
using UnityEngine;

public class DinosaurHealth : MonoBehaviour
{
    public int health = 15;
    public bool dead;

    void OnTriggerEnter(Collider obj)
    {
        // Only weapons whose mesh is visible count as a hit.
        if ((obj.tag == "weapon" || obj.tag == "Arrow") && obj.GetComponent<MeshRenderer>().enabled)
        {
            health = health - 1;
            dead = health < 1;
        }
    }
}
