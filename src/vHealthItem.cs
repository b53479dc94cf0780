/*
 * Heals a Player-tagged collider in this trigger by value on every physics step until it reaches
 * max health, showing Heal while it heals and hiding Heal when the player leaves. At full health
 * the player gets a ShowText message instead.
 */
using UnityEngine;
using Invector;
public class vHealthItem : MonoBehaviour
{
    [Tooltip("How much health will be recovery")]
    public float value;
    public GameObject Heal;

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag.Equals("Player"))
        {
            var health = other.GetComponent<vCharacter>();
            if (health.currentHealth < health.maxHealth)
            {
                // Clamp caps the total. For example, 95 + 10 with a max of 100 gives 100.
                health.currentHealth = Mathf.Clamp(health.currentHealth + value, 0, health.maxHealth);
                Heal.SetActive(true);
            }
            else
            {
                other.SendMessage("ShowText", "Health is Full", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    private void OnTriggerExit(Collider obj)
    {
        if (obj.gameObject.tag.Equals("Player"))
        {
            Heal.SetActive(false);
        }
    }
}
