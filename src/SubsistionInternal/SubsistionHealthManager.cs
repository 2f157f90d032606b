using UnityEngine;
using UnityEngine.UI;

namespace SubsistionInternal
{
    /// <summary>
    /// Sits on the health Text of the HUD and writes the local player's health into it.
    /// </summary>
    public class SubsistionHealthManager : MonoBehaviour
    {
        public static int health = 20;
        public static int maxHealth = 20;

        Text healthText;

        void Start()
        {
            healthText = GetComponent<Text>();
        }

        void Update()
        {
            healthText.text = "Health " + health + "/" + maxHealth;
        }
    }
}
