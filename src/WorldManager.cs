using UnityEngine;
using UnityEngine.UI;
using Nomad.Structures;

/// <summary>
/// Gameplay level manager: holds the level's hour, supplies and progress for PlaySessionManager,
/// shows the player's health and held supplies, and ends the level on death or completion.
/// </summary>
public class WorldManager : MonoBehaviour, IResourceSupplier
{
    private Nomad_Resources currentResources;
    private int progressValue;
    private int timeOfDay;

    private Slider healthSlider;
    private Text heldFuel;
    private Text heldFood;
    private Text heldWater;

    /// <summary>
    /// UI is found by object name in Awake, so it is ready before PlayerCharacter.Init updates it.
    /// </summary>
    void Awake()
    {
        healthSlider = GameObject.Find("Slider_Health").GetComponent<Slider>();

        // Held texts are assigned by child order: fuel, food, water.
        Text[] heldValues = GameObject.Find("Panel_HeldValues").GetComponentsInChildren<Text>();
        heldFuel = heldValues[0];
        heldFood = heldValues[1];
        heldWater = heldValues[2];
    }

    /// <summary>
    /// Night runs from 18:00 to 6:00.
    /// </summary>
    public bool isNight()
    {
        return timeOfDay >= 18 || timeOfDay < 6;
    }

    public void UpdateHealthUI(float currentHealth, float maxHealth)
    {
        healthSlider.value = currentHealth / maxHealth;
    }

    public void UpdateHeldUI(Nomad_Resources heldResources)
    {
        heldFuel.text = heldResources.fuel.ToString();
        heldFood.text = heldResources.food.ToString();
        heldWater.text = heldResources.water.ToString();
    }

    public void PlayerKilled()
    {
        PlaySessionManager.Instance.LoadGameOverMenu();
    }

    /// <summary>
    /// Adds what the player holds to the level's supplies and moves on to the rest screen.
    /// </summary>
    public void LevelComplete()
    {
        Nomad_Resources held = FindObjectOfType<PlayerInventory>().GetResources();
        AddResources(RESOURCE_TYPES.FUEL, held.fuel);
        AddResources(RESOURCE_TYPES.FOOD, held.food);
        AddResources(RESOURCE_TYPES.WATER, held.water);

        PlaySessionManager.Instance.LoadRestScreen(this);
    }

    public void AddResources(RESOURCE_TYPES resourceType, int valueToAdd)
    {
        switch (resourceType)
        {
            case RESOURCE_TYPES.FUEL:
                currentResources.fuel += valueToAdd;
                break;
            case RESOURCE_TYPES.FOOD:
                currentResources.food += valueToAdd;
                break;
            case RESOURCE_TYPES.WATER:
                currentResources.water += valueToAdd;
                break;
            case RESOURCE_TYPES.AMMO:
                currentResources.ammo += valueToAdd;
                break;
        }
    }

    /// <summary>
    /// Clamped at 0, like RestLevelManager's.
    /// </summary>
    public void RemoveResources(RESOURCE_TYPES resourceType, int valueToRemove)
    {
        AddResources(resourceType, -valueToRemove);

        currentResources.fuel = System.Math.Max(currentResources.fuel, 0);
        currentResources.food = System.Math.Max(currentResources.food, 0);
        currentResources.water = System.Math.Max(currentResources.water, 0);
        currentResources.ammo = System.Math.Max(currentResources.ammo, 0);
    }

    public int GetTimeOfDay()
    {
        return timeOfDay;
    }

    public Nomad_Resources GetAvailableResources()
    {
        return currentResources;
    }

    public int GetProgress()
    {
        return progressValue;
    }

    public void SetTimeOfDay(int time)
    {
        timeOfDay = time;
    }

    public void SetResources(Nomad_Resources resources)
    {
        currentResources = resources;
    }

    public void SetProgress(int value)
    {
        progressValue = value;
    }
}
