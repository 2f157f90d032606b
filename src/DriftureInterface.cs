/*
 * Wires the Drifture entity system to the network, to DriftureManager's hooks and to the scene's
 * EntityInstancer; Simulate runs once a frame.
 */
using UnityEngine;

public static class DriftureInterface
{
    public static void ConfigureSubmanager()
    {
        Drifture.Submanager.Setup();
    }

    public static void ConfigureDriftureManager()
    {
        DriftureManager.thisName = Config.Runtime.Values.Username;
        DriftureManager.CreateEntity = Drifture.Submanager.Create;
        DriftureManager.DeleteEntity = Drifture.Submanager.Delete;
        DriftureManager.AttackEntity = Drifture.Submanager.Attack;
        DriftureManager.InteractEntity = Drifture.Submanager.Interact;
    }

    public static void ConfigureEntityManager()
    {
        Drifture.EntityManager.instancer = Object.FindObjectOfType<EntityInstancer>();
    }

    public static void Simulate()
    {
        Drifture.EntityManager.Simulate();
        Drifture.Submanager.Simulate();
    }
}
