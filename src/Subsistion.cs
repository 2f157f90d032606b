/*
 * Sets and lowers the health held in SubsistionHealthManager's static fields, which its HUD Text
 * shows; DecreaseHealth reports each hit through onDamage and a fall to zero or below through
 * onDeath.
 */
using System;
using SubsistionInternal;

public static class Subsistion
{
    public static Action onDeath;
    public static Action<int> onDamage;

    public static void SetMaxHealth(int maxHealth)
    {
        SubsistionHealthManager.maxHealth = maxHealth;
    }

    public static void SetHealth(int health)
    {
        SubsistionHealthManager.health = health;
    }

    public static void RestoreHealth()
    {
        SubsistionHealthManager.health = SubsistionHealthManager.maxHealth;
    }

    public static void DecreaseHealth(int amount)
    {
        SubsistionHealthManager.health -= amount;
        onDamage(amount);

        if (SubsistionHealthManager.health <= 0)
            onDeath();
    }
}
