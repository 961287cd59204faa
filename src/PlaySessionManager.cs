/*
 * Carries a run's resources, time of day and progress between Unity scenes, and chooses which
 * scene to load next. Gameplay levels (build indices 4 and up) are drawn at random, without
 * repeats, from a list that ResetLevelProgress rebuilds. Indices 0 to 3 hold the main menu, game
 * over, rest and win scenes. Before a level is left, LoadNextLevel or LoadRestScreen can copy
 * state out of an IResourceSupplier, and once the next scene has loaded, OnSceneLoaded pushes the
 * stored state into that scene's supplier. The gameScene field is set before each LoadScene call
 * because the sceneLoaded callback reads it to decide whether to push state.
 */
using Nomad.Structures;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

//This is a singleton meaning we can easily call it anywhere!
//It holds resources and switches between scenes
public class PlaySessionManager : SingletionBase<PlaySessionManager>
{
    [SerializeField]int currentLevelIndex;

    Nomad_Resources resources;
    int timeOfDay;
    int progressValue;

    GameScene gameScene;
    List<int> levelsNotVisited = new List<int>();

    private void Start()
    {
        gameScene = GameScene.MainMenu;
        // Subscribing here means every later scene load runs OnSceneLoaded.
        SceneManager.sceneLoaded += OnSceneLoaded;
        ResetLevelProgress();
    }

    void ResetLevelProgress()
    {
        levelsNotVisited.Clear();
        // Build indices below 4 are the fixed menu and result scenes, so only higher indices enter
        // the pool of levels.
        for (int i = 4; i < SceneManager.sceneCountInBuildSettings; i++)
            levelsNotVisited.Add(i);

        // Starting at 3, the counter rises once per loaded level and is compared with the number
        // of GameScene values; with five values, two levels load and the third call shows the win
        // screen.
        currentLevelIndex = 3;
        timeOfDay = 6;
        progressValue = 0;
        resources.fuel = 10;
        resources.food = 10;
        resources.water = 10;
        resources.ammo = 5;
    }

    void GetResourcesFromLevel(IResourceSupplier resourceSupplier)
    {
        timeOfDay = resourceSupplier.GetTimeOfDay();
        resources = resourceSupplier.GetAvailableResources();
        progressValue = resourceSupplier.GetProgress();
    }

    void SetResourcesForLevel()
    {
        IResourceSupplier resourceSupplier = (IResourceSupplier)FindObjectOfType(typeof(IResourceSupplier));
        resourceSupplier.SetResources(resources);
    }


    //Load next levels in the progression
    public void LoadNextLevel(IResourceSupplier resourceSupplier = null)
    {
        // With null, the state stored from the previous scene carries over unchanged.
        if (resourceSupplier != null)
            GetResourcesFromLevel(resourceSupplier);

        if (currentLevelIndex >= Enum.GetValues(typeof(GameScene)).Length)
        {
            LoadWinScreen();
        }
        else
        {
            //This will prevent visiting the same level twice
            if (levelsNotVisited.Count > 0)
            {
                // The int overload of Range excludes its upper bound, so the index is always valid
                // for the list.
                int randomLevelIndex = UnityEngine.Random.Range(0, levelsNotVisited.Count);
                int level = levelsNotVisited[randomLevelIndex];

                // Removing by value takes out exactly this entry because each build index was
                // added once.
                levelsNotVisited.Remove(level);
                currentLevelIndex++;
                gameScene = GameScene.GamePlayLevel;
                SceneManager.LoadScene(level);
            }
            else
                Debug.LogError("No more levels to go too!!!");
        }
    }

    bool canRemoveResources(int amountToRemove)
    {
        if (resources.fuel >= amountToRemove)
        {
            resources.fuel -= amountToRemove;
            print(resources.fuel);
        }
        else
            return false;

        if (resources.food >= amountToRemove)
            resources.food -= amountToRemove;
        else
            return false;

        if (resources.water >= amountToRemove)
            resources.water -= amountToRemove;
        else
            return false;

        return true;
    }

    //Main menu
    public void LoadMainMenu()
    {
        // Going to the menu or game over starts a fresh run, so the level pool refills and
        // resources return to their starting amounts.
        ResetLevelProgress();
        gameScene = GameScene.MainMenu;
        SceneManager.LoadScene(0);
    }

    //Game Over menu
    public void LoadGameOverMenu()
    {
        ResetLevelProgress();
        gameScene = GameScene.GameOver;
        SceneManager.LoadScene(1);
    }

    //Rest screen load After successfully completing a level
    public void LoadRestScreen(IResourceSupplier resourceSupplier)
    {
        if (resourceSupplier != null)
            GetResourcesFromLevel(resourceSupplier);

        gameScene = GameScene.RestScreen;
        SceneManager.LoadScene(2);
    }

    //WinScreen menu
    public void LoadWinScreen()
    {
        gameScene = GameScene.WinScreen;
        SceneManager.LoadScene(3);
    }

    //This is called every time we load a new scene
    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        //We set the resoruce values to send to our new level
        if (gameScene == GameScene.GamePlayLevel || gameScene == GameScene.RestScreen)
        {
            // The new scene needs an object tagged ResourceSupplier with an IResourceSupplier
            // component, or this line throws.
            IResourceSupplier resourceSupplier = GameObject.FindGameObjectWithTag("ResourceSupplier").GetComponent<IResourceSupplier>();
            resourceSupplier.SetTimeOfDay(timeOfDay);
            resourceSupplier.SetResources(resources);
            resourceSupplier.SetProgress(progressValue);
        }
    }

    //Fast way to quit the game!
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();
    }
}
