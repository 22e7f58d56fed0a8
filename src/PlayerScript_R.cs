using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's health bar. An empty bar fails the level.
/// </summary>
public class PlayerScript_R : MonoBehaviour
{
    public Image Health;

    public void GetHit(float damage)
    {
        // Image clamps fillAmount at 0, so exactly zero is reached.
        Health.fillAmount = Health.fillAmount - damage;
        if (Health.fillAmount == 0)
        {
            GameObject.Find("UIController").GetComponent<UIController>().GameFail();
        }
    }
}
