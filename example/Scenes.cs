using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code, in place of Unity's scene files: just the objects, components, names
/// and inspector values that the scripts look up or read. The index is the build index, in
/// PlaySessionManager's numbering.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The index in this array is the build index, and it matches GameScene: 0 menu, 1 game over, 2
    /// rest screen, 3 win screen, and 4 and 5 the two levels, built alike.
    /// </summary>
    public static readonly Action[] builders = { MainMenu, Empty, RestScreen, Empty, Level, Level };

    static void MainMenu() => Make("PlaySessionManager").AddComponent<PlaySessionManager>();

    // Game over and win screens.
    static void Empty() { }

    static void RestScreen()
    {
        GameObject manager = Make("RestLevelManager");
        manager.tag = "ResourceSupplier";
        RestLevelManager restLevelManager = manager.AddComponent<RestLevelManager>();
        Make("Slider_Progress").AddComponent<Slider>();

        GameObject scavenge = Make("Panel_Scavenge");
        GameObject supplies = Make("Panel_SupplyValues", scavenge);
        foreach (string name in new[] { "Text_FuelValue", "Text_FoodValue", "Text_WaterValue", "Text_AmmoValue" })
            Make(name, supplies).AddComponent<Text>();
        Make("Text_TimeValue", scavenge).AddComponent<Text>();

        GameObject travel = Make("Panel_Travel");
        GameObject travelButton = Make("Button_Travel", travel);
        travelButton.AddComponent<Button>();
        Make("Text_Travel", travelButton).AddComponent<Text>().text = "Travel";
        foreach (string name in new[] { "Text_TimeValueReq", "Text_Fuel_ReqValue", "Text_Food_ReqValue", "Text_Water_ReqValue", "Text_Travel_Value" })
            Make(name, travel).AddComponent<Text>();
        Slider travelTime = Make("Slider_TravelTime", travel).AddComponent<Slider>();
        travelTime.value = 1;
        // The starting value 1 is set before the listener is added; from here on each change
        // refreshes the travel readouts.
        travelTime.onValueChanged.AddListener(value => restLevelManager.UpdateTravelUI());

        Make("Button_Scavenge_Panel").AddComponent<Button>();
        Make("Button_Travel_Panel").AddComponent<Button>();
    }

    static void Level()
    {
        GameObject world = Make("WorldManager");
        world.tag = "ResourceSupplier";
        world.AddComponent<WorldManager>();
        Make("Slider_Health").AddComponent<Slider>();
        GameObject held = Make("Panel_HeldValues");
        foreach (string name in new[] { "Text_HeldFuel", "Text_HeldFood", "Text_HeldWater" })
            Make(name, held).AddComponent<Text>();

        // The player stands at (0, 1) and the enemy at (4, 1), so a pointer at (4, 1) aims
        // straight at the enemy.
        GameObject player = Make("Player", null, 0, 1);
        PlayerCharacter character = player.AddComponent<PlayerCharacter>();
        player.AddComponent<CharacterMovement>();
        player.AddComponent<PlayerInventory>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<CapsuleCollider>();
        GameObject model = Make("PlayerModel", player);
        model.AddComponent<Animator>();
        character.hitParticle = model.AddComponent<ParticleSystem>();
        GameObject gun = Make("Gun", player);
        CharacterShooting shooting = gun.AddComponent<CharacterShooting>();
        shooting.gunshotParticle = gun.AddComponent<ParticleSystem>();
        // Turned half a circle, so that -pointer.right lies along the gun's aim.
        GameObject pointer = Make("Pointer", gun);
        pointer.transform.localRotation = Quaternion.AngleAxis(180, Vector3.forward);
        // The field is private, so it is set by its name; if the field is renamed, GetField gives
        // null and building the level throws.
        typeof(CharacterShooting).GetField("pointer", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(shooting, pointer);

        GameObject enemy = Make("Enemy", null, 4, 1);
        enemy.AddComponent<BaseEnemyClass>();
        enemy.AddComponent<Rigidbody>();
        enemy.AddComponent<BoxCollider>();
        Make("EnemyModel", enemy).AddComponent<Animator>();

        // Its top is at y = 0.
        Make("Ground", null, 0, -0.5f).AddComponent<BoxCollider>().size = new Vector3(100, 1, 1);

        GameObject ladder = Make("Ladder", null, -2, 2);
        // The ladder's layer is set here because the scripts can tell it apart by layer as well as
        // by name.
        ladder.layer = 10;
        BoxCollider ladderTrigger = ladder.AddComponent<BoxCollider>();
        ladderTrigger.isTrigger = true;
        // Centred at (-2, 2), the trigger box spans y from 0 to 4, from the ground's top upward.
        ladderTrigger.size = new Vector3(1, 4, 1);

        GameObject camera = Make("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject gameObject = new GameObject(name);
        // Position is set after parenting, so x and y are relative to the parent.
        gameObject.transform.SetParent(parent?.transform);
        gameObject.transform.localPosition = new Vector3(x, y);
        return gameObject;
    }
}
