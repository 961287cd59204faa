/*
 * Keeps the player's carried fuel, food and water in a Nomad_Resources value and pushes it to the
 * WorldManager's held-resources display after every change. Init must run first, as
 * PlayerCharacter does, because it finds the WorldManager and zeroes the counts. Ammo is handled
 * separately: picked-up ammo goes straight into the WorldManager's stock instead of this
 * inventory.
 */
using UnityEngine;
using Nomad.Structures;

public class PlayerInventory : MonoBehaviour
{
    private Nomad_Resources heldResources;
    private WorldManager worldManager;

    public void Init()
    {
        worldManager = FindObjectOfType<WorldManager>();

        heldResources.fuel = 0;
        heldResources.food = 0;
        heldResources.water = 0;
        heldResources.ammo = 0;

        worldManager.UpdateHeldUI(heldResources);
    }

    public void AddResources(RESOURCE_TYPES resourceType, int value)
    {
        switch (resourceType)
        {
            case RESOURCE_TYPES.FUEL:               
                heldResources.fuel += value;
                // The log shows the new total after the plus sign, not the amount added.
                Debug.Log("<b> Fuel: </b>+" + heldResources.fuel);
                break;
            case RESOURCE_TYPES.FOOD:
                heldResources.food += value;
                Debug.Log("<b> Food: </b>+" + heldResources.food);
                break;
            case RESOURCE_TYPES.WATER:             
                heldResources.water += value;
                Debug.Log("<b> Water: </b>+" + heldResources.water);
                break;
            case RESOURCE_TYPES.AMMO:
                // Ammo bypasses heldResources, so the log below reports the amount added rather
                // than a total.
                worldManager.AddResources(RESOURCE_TYPES.AMMO, value);
                Debug.Log("<b> Ammo: </b>+" + value);
                break;
        }

        worldManager.UpdateHeldUI(heldResources);
    }

    public void RemoveResources(RESOURCE_TYPES resourceType, int value)
    {
        switch (resourceType)
        {
            case RESOURCE_TYPES.FUEL:
                // Each removal clamps at zero: fuel 3 minus 5 gives -2, stored as 0.
                heldResources.fuel -= value;
                if(heldResources.fuel <= 0)
                {
                    heldResources.fuel = 0;
                }
                Debug.Log("<b> Fuel: </b>" + heldResources.fuel);
                break;
            case RESOURCE_TYPES.FOOD:
                heldResources.food -= value;
                if (heldResources.food <= 0)
                {
                    heldResources.food = 0;
                }
                Debug.Log("<b> Food: </b>" + heldResources.food);
                break;
            case RESOURCE_TYPES.WATER:
                heldResources.water -= value;
                if (heldResources.water <= 0)
                {
                    heldResources.water = 0;
                }
                Debug.Log("<b> Water: </b>" + heldResources.water);
                break;
            case RESOURCE_TYPES.AMMO:
                heldResources.ammo -= value;
                if (heldResources.ammo <= 0)
                {
                    heldResources.ammo = 0;
                }
                Debug.Log("<b> Ammo: </b>" + heldResources.ammo);
                break;
        }

        worldManager.UpdateHeldUI(heldResources);
    }

    public Nomad_Resources GetResources()
    {
        return heldResources;
    }
}
