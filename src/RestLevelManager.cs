/*
 * Runs the rest screen between scavenging levels: it holds the party's supplies, a 24-hour clock,
 * journey progress and a real-time travel loop, and serves resources to other code through
 * IResourceSupplier. Start runs Init, which binds each UI widget by scene object name, sets the
 * fixed hourly journey cost, and loads the game over menu if one hour of travel is already
 * unaffordable. While travelling, each one-second tick pays one hour's cost, advances the clock
 * and progress, and stops travel when supplies run short or the chosen hours run out; reaching
 * winCount loads the win screen. A scavenge level can be opened only after travel has been started
 * since this screen loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using Nomad.Structures;

public class RestLevelManager : MonoBehaviour, IResourceSupplier
{
    //Scavenge Window Resource
    private Nomad_Resources currentResources;

    /// <summary>
    /// Number of travel ticks, each one hour, that progressValue must reach to win.
    /// </summary>
    private int winCount = 10;

    //Scavenge Window Journey Resource
    private Nomad_Resources requiredJourneyResources;

    private int progressValue;

    //Time System
    private bool travelling = false;
    private float travelTimer = 0;
    /// <summary>
    /// Seconds of real time per travelled hour.
    /// </summary>
    private float travelTick = 1;
    /// <summary>
    /// True blocks OpenScavengeLevel; Init sets it and starting travel clears it.
    /// </summary>
    private bool hasSearched = false;
    /// <summary>
    /// Hour of the day, kept in 0 to 23 by AdvanceTime.
    /// </summary>
    private int timeOfDay = 0;

    //Scavenge UI
    private GameObject panelScavenge;
    private GameObject panelTravel;

    [Header("Scavenge")]
    private Text worldTimeScavenge;
    private Text currentFuel;
    private Text currentFood;
    private Text currentWater;
    private Text currentAmmo;

    //Travel UI
    [Header("Travel")]
    private Text worldTimeTravel;

    private Button bTravel;
    private Text journeyTime;
    private Text reqFuel;
    private Text reqFood;
    private Text reqWater;
    private Slider progressSlider;
    private Slider journeySlider;

    private Button bScavengeTab;
    private Button bTravelTab;

    void Start()
    {
        Init();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape quits the application from this screen at any time, even mid-journey.
            Application.Quit();
        }

        //Handling Traveling Logic Tick
        if (travelling)
        {
            travelTimer += Time.deltaTime;

            // travelTimer resets to 0 rather than keeping the remainder, so each hour takes at
            // least one full second of frames.
            if (travelTimer >= travelTick) // TICK
            {
                //Deacrease Travel Time Left
                journeySlider.value -= 1;

                //Advancing Day Time System
                AdvanceTime();
                UpdateTravelUI();

                //Removing Resource Cost Every Tick
                RemoveResources(requiredJourneyResources);

                //Ending Travel if Resources run out
                if (!CheckResources())
                    StopTravel();

                //Reseting Count
                travelTimer = 0;

                // Progress still counts the tick that ended travel.
                progressSlider.value += 1;
                progressValue++;

                //After Many Ticks
                if (progressValue >= winCount)
                {
                    StopTravel();
                    PlaySessionManager.Instance.LoadWinScreen();
                }

                if (journeySlider.value <= 0)
                    StopTravel();

            }
        }
    }

    private void Init()
    {
        // Every lookup uses an exact scene object name, so each named object must exist when Start
        // runs.
        progressSlider = GameObject.Find("Slider_Progress").GetComponent<Slider>();

        panelScavenge = GameObject.Find("Panel_Scavenge");
        panelTravel = GameObject.Find("Panel_Travel");

        bScavengeTab = GameObject.Find("Button_Scavenge_Panel").GetComponent<Button>();
        bTravelTab = GameObject.Find("Button_Travel_Panel").GetComponent<Button>();

        worldTimeScavenge = GameObject.Find("Text_TimeValue").GetComponent<Text>();

        Text[] supplyValues = GameObject.Find("Panel_SupplyValues").GetComponentsInChildren<Text>();
        // The first four Text children, in the order returned, are taken as fuel, food, water and
        // ammo; extra ones are ignored and missing ones stay null, which UpdateScavengeUI
        // tolerates.
        for(int i = 0; i< supplyValues.Length; i++)
        {
            switch (i)
            {
                case 0:
                    currentFuel = supplyValues[i];
                    break;
                case 1:
                    currentFood = supplyValues[i];
                    break;
                case 2:
                    currentWater = supplyValues[i];
                    break;
                case 3:
                    currentAmmo = supplyValues[i];
                    break;
            }
        }

        bTravel = GameObject.Find("Button_Travel").GetComponent<Button>();
        worldTimeTravel = GameObject.Find("Text_TimeValueReq").GetComponent<Text>();
        reqFuel = GameObject.Find("Text_Fuel_ReqValue").GetComponent<Text>();
        reqFood = GameObject.Find("Text_Food_ReqValue").GetComponent<Text>();
        reqWater = GameObject.Find("Text_Water_ReqValue").GetComponent<Text>();
        journeySlider = GameObject.Find("Slider_TravelTime").GetComponent<Slider>();
        journeyTime = GameObject.Find("Text_Travel_Value").GetComponent<Text>();


        //Immoveable Resources
        requiredJourneyResources.fuel = 2;
        requiredJourneyResources.food = 1;
        requiredJourneyResources.water = 3;
        requiredJourneyResources.ammo = 0;

        //Updating the Screen to show new values
        UpdateScavengeUI();
        UpdateTravelUI();

        // Shows any progress given through SetProgress before Start, when the slider was not yet
        // bound.
        progressSlider.value = progressValue;

        panelTravel.SetActive(false);
        panelScavenge.SetActive(true);

        bTravelTab.interactable = true;
        bScavengeTab.interactable = false;

        hasSearched = true;

        // The supplies checked here are those set before Start through SetResources or
        // AddResources.
        if(!CheckMinRequiements())
            PlaySessionManager.Instance.LoadGameOverMenu();
    }


    /// <summary>
    /// Passes only when food, fuel and water each cover one hour: with fuel 2, food 1 and water 2
    /// it fails on water.
    /// </summary>
    private bool CheckMinRequiements()
    {
        if (currentResources.food < requiredJourneyResources.food)
            return false;

        if (currentResources.fuel < requiredJourneyResources.fuel)
            return false;

        if (currentResources.water < requiredJourneyResources.water)
            return false;

        return true;
    }

    private void AdvanceTime()
    {
        timeOfDay++;
        if(timeOfDay >= 24)
        {
            timeOfDay = 0;
        }

    }

    private void UpdateScavengeUI()
    {
        if(currentFuel != null)
            currentFuel.text = currentResources.fuel.ToString();

        if (currentFood != null)
            currentFood.text = currentResources.food.ToString();

        if (currentWater != null)
            currentWater.text = currentResources.water.ToString();

        if (currentAmmo != null)
            currentAmmo.text = currentResources.ammo.ToString();

        if (worldTimeScavenge != null)
            worldTimeScavenge.text = timeOfDay.ToString();
    }

    public void UpdateTravelUI()
    {
        UpdateTravelSlider();

        if (reqFuel != null)
            reqFuel.text = (requiredJourneyResources.fuel * journeySlider.value).ToString();
        if (reqFood != null)
            reqFood.text = (requiredJourneyResources.food * journeySlider.value).ToString();
        if (reqWater != null)
            reqWater.text = (requiredJourneyResources.water * journeySlider.value).ToString();

        if (worldTimeTravel != null)
            worldTimeTravel.text = timeOfDay.ToString();
    }

    private void UpdateTravelSlider()
    {
        if (journeyTime != null)
            journeyTime.text = journeySlider.value.ToString() + " hours";
    }

    private void UpdateProgressSlider()
    {

    }

    /// <summary>
    /// 0 shows travel and 1 shows scavenge; the active panel's tab is disabled, and any other id
    /// changes nothing.
    /// </summary>
    public void SwitchPanel(int newPanelID)
    {
        switch (newPanelID)
        {
            case 0: // Travel

                panelScavenge.SetActive(false);
                panelTravel.SetActive(true);

                bScavengeTab.interactable = true;
                bTravelTab.interactable = false;
                break;
            case 1: // Scavenge

                panelTravel.SetActive(false);
                panelScavenge.SetActive(true);

                bTravelTab.interactable = true;
                bScavengeTab.interactable = false;
                break;
        }
    }

    /// <summary>
    /// Adds each field with no upper limit and refreshes the supply texts.
    /// </summary>
    public void AddResources(Nomad_Resources resources)
    {
        currentResources.fuel += resources.fuel;
        currentResources.food += resources.food;
        currentResources.water += resources.water;
        currentResources.ammo += resources.ammo;

        UpdateScavengeUI();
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

        UpdateScavengeUI();
    }

    public void RemoveResources(Nomad_Resources resourcesToRemove)
    {
        currentResources.fuel -= resourcesToRemove.fuel;
        currentResources.food -= resourcesToRemove.food;
        currentResources.water -= resourcesToRemove.water;
        currentResources.ammo -= resourcesToRemove.ammo;

        // Each field is clamped separately after subtraction: water 2 minus 3 gives -1, stored as
        // 0.
        if(currentResources.fuel <= 0)
        {
            currentResources.fuel = 0;
        }
        if (currentResources.food <= 0)
        {
            currentResources.food = 0;
        }
        if (currentResources.water <= 0)
        {
            currentResources.water = 0;
        }
        if (currentResources.ammo <= 0)
        {
            currentResources.ammo = 0;
        }

        UpdateScavengeUI();
    }

    public void RemoveResources(RESOURCE_TYPES resourceType, int valueToRemove)
    {
        switch (resourceType)
        {
            case RESOURCE_TYPES.FUEL:
                currentResources.fuel -= valueToRemove;
                if (currentResources.fuel <= 0)
                {
                    currentResources.fuel = 0;
                }
                break;
            case RESOURCE_TYPES.FOOD:
                currentResources.food -= valueToRemove;
                if (currentResources.food <= 0)
                {
                    currentResources.food = 0;
                }
                break;
            case RESOURCE_TYPES.WATER:
                currentResources.water -= valueToRemove;
                if (currentResources.water <= 0)
                {
                    currentResources.water = 0;
                }
                break;
            case RESOURCE_TYPES.AMMO:
                currentResources.ammo -= valueToRemove;
                if (currentResources.ammo <= 0)
                {
                    currentResources.ammo = 0;
                }
                break;
        }

        UpdateScavengeUI();
    }

    public void SetProgress(int value)
    {
        // When called before Start the slider is not yet bound, so only the value is stored then.
        progressValue = value;
        if (progressSlider != null)
            progressSlider.value = progressValue;
    }

    public int GetProgress()
    {
        return progressValue;
    }

    public Nomad_Resources GetAvailableResources()
    {
        return currentResources;
    }

    public void SetResources(Nomad_Resources resources)
    {
        // Replaces all four counts at once without clamping.
        currentResources = resources;

        UpdateScavengeUI();
    }

    /// <summary>
    /// Travel needs one hour's cost of each, as on arrival; ammo is not required.
    /// </summary>
    private bool CheckResources()
    {
        return CheckMinRequiements();
    }

    public int GetTimeOfDay()
    {
        return timeOfDay;
    }

    public void SetTimeOfDay(int time)
    {
        // Stored as given without wrapping; the next AdvanceTime turns any value of 23 or more
        // into 0.
        timeOfDay = time;
    }

    public void OpenScavengeLevel()
    {
        if(!hasSearched)
            PlaySessionManager.Instance.LoadNextLevel(this);
    }

    private void StopTravel()
    {
        travelling = false;
        bTravel.GetComponentInChildren<Text>().text = "Travel";
        // Resets the slider to one hour and clears the tick timer, so a new journey starts on a
        // fresh second.
        journeySlider.value = 1;
        travelTimer = 0;
    }

    public void TravelButton()
    {
        // The same button stops a journey in progress.
        if (travelling)
        {
            StopTravel();
        }
        else
        {
            // Refuses to start with no hours chosen or with any supply below one hour's cost.
            if (journeySlider.value <= 0 || !CheckResources())
                return;

            // Starting travel unlocks OpenScavengeLevel for this screen.
            hasSearched = false;
            travelling = true;
            bTravel.GetComponentInChildren<Text>().text = "Stop";
        }


    }
}
