/*
 * Drives the game through a console Host with text commands that load scenes, run frames, set
 * input and call scripts by name, then reads the scripts' state and the stub components' fields to
 * check the results. Each test gets a fresh GameTests instance and so its own Host, since xUnit
 * builds the class anew for every test. The stubs run no physics, so velocities and positions
 * change only when scripts or the "move" command set them. The tests expect scene 1 after a game
 * over and scene 3 after a win, and level scenes numbered 4 or higher.
 */
using Nomad.Structures;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays the game through the console host's scenes, frames and commands, as a person does.
/// </summary>
public class GameTests
{
    readonly Host host = new Host();

    /// <summary>
    /// Passing the command as the assertion message makes a failing test name the command that
    /// Host.Run rejected. Later lines in the same call are not run.
    /// </summary>
    void Do(params string[] lines)
    {
        foreach (string line in lines)
            Assert.True(host.Run(line), line);
    }

    /// <summary>
    /// The short wait runs frames before the test reads the new scene.
    /// </summary>
    void StartLevel() => Do("call PlaySessionManager LoadNextLevel", "wait 0.1");

    /// <summary>
    /// Reaching the rest screen takes a finished level first.
    /// </summary>
    void RestScreen()
    {
        StartLevel();
        Do("call WorldManager LevelComplete", "wait 0.1");
    }

    static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    static Rigidbody Body(string name) => GameObject.Find(name).GetComponent<Rigidbody>();

    static Nomad_Resources Supplies(int fuel, int food, int water, int ammo) => new Nomad_Resources { fuel = fuel, food = food, water = water, ammo = ammo };

    // Jobs

    [Fact]
    public void NewGameLoadsALevelWithTheStartingHourAndSupplies()
    {
        StartLevel();

        // Level scenes are numbered from 4, above game over (1), the rest screen (2) and the win
        // screen (3).
        Assert.True(host.scene >= 4);
        Assert.Equal(6, Find<WorldManager>().GetTimeOfDay());
        Assert.Equal(Supplies(10, 10, 10, 5), Find<WorldManager>().GetAvailableResources());
    }

    [Fact]
    public void MovingRunsJumpsOnceAndClimbsLadders()
    {
        StartLevel();
        Do("axis Horizontal 1", "button Jump", "wait 0.1");

        Assert.Equal(new Vector3(5, 5), Body("Player").velocity);
        Assert.True(GameObject.Find("PlayerModel").GetComponent<Animator>().GetBool("Running"));

        Do("touch Ladder", "axis Vertical -1", "wait 0.1");
        // On a ladder the vertical axis sets the vertical velocity directly: -1 gives -5.
        Assert.Equal(-5, Body("Player").velocity.y);
        Assert.False(Body("Player").useGravity);
    }

    [Fact]
    public void AClickTowardTheEnemyKillsItAndSpendsOneAmmo()
    {
        StartLevel();
        Do("mouse 4 1", "click", "wait 0.1");

        Assert.Null(GameObject.Find("Enemy"));
        Assert.Equal(4, Find<WorldManager>().GetAvailableResources().ammo);
    }

    [Fact]
    public void TheEnemyRunsAtThePlayerAndHitsOnceEachWait()
    {
        // With the enemy placed near the player, the first hit lands within 0.1 seconds. No hit
        // follows in the next second, and one does by 0.3 seconds later. Each hit costs 50: 120 to
        // 70 to 20.
        StartLevel();
        Assert.Equal(-5, Body("Enemy").velocity.x);

        Do("move Enemy 0.5 1", "wait 0.1");
        Assert.Equal(70, Find<PlayerCharacter>().GetCurrentHealth());
        Do("wait 1");
        Assert.Equal(70, Find<PlayerCharacter>().GetCurrentHealth());
        Do("wait 0.3");
        Assert.Equal(20, Find<PlayerCharacter>().GetCurrentHealth());
    }

    [Fact]
    public void DamageLowersHealthAndItsSliderUntilGameOver()
    {
        StartLevel();
        Do("call PlayerCharacter ApplyDamage 30");

        // The expected values imply a maximum of 120: 120 - 30 = 90, and the slider shows 90 / 120
        // = 0.75.
        Assert.Equal(90, Find<PlayerCharacter>().GetCurrentHealth());
        Assert.Equal(0.75f, GameObject.Find("Slider_Health").GetComponent<Slider>().value);

        Do("call PlayerCharacter ApplyDamage 90", "wait 0.1");
        Assert.Equal(1, host.scene);
    }

    [Fact]
    public void GatheredSuppliesReachTheRestScreenAndAmmoTheWorldAtOnce()
    {
        StartLevel();
        Do("call PlayerInventory AddResources FUEL 3", "call PlayerInventory AddResources WATER 4", "call PlayerInventory AddResources AMMO 2");

        // Ammo goes straight to the world's supplies (5 + 2 = 7). Fuel and water are only held
        // until the level ends, so the rest screen shows 10 + 3 = 13 fuel and 10 + 4 = 14 water.
        Assert.Equal(7, Find<WorldManager>().GetAvailableResources().ammo);
        Assert.Equal("3", GameObject.Find("Text_HeldFuel").GetComponent<Text>().text);

        Do("call WorldManager LevelComplete", "wait 0.1");
        Assert.Equal(Supplies(13, 10, 14, 7), Find<RestLevelManager>().GetAvailableResources());
        Assert.Equal("13", GameObject.Find("Text_FuelValue").GetComponent<Text>().text);
    }

    [Fact]
    public void EachHourOfTravelSpendsSuppliesAndAdvancesClockAndProgress()
    {
        RestScreen();
        Do("call RestLevelManager SwitchPanel 0", "slide Slider_TravelTime 2", "call RestLevelManager TravelButton", "wait 1");

        RestLevelManager rest = Find<RestLevelManager>();
        // Each travelled hour costs 2 fuel, 1 food and 3 water, with no ammo: 10,10,10 becomes
        // 8,9,7. The clock moves from 6 to 7.
        Assert.Equal(Supplies(8, 9, 7, 5), rest.GetAvailableResources());
        Assert.Equal(7, rest.GetTimeOfDay());
        Assert.Equal(1, rest.GetProgress());

        Do("wait 2");
        // Travel stops once the slider's 2 hours are done, so the extra waiting spends nothing
        // more.
        Assert.Equal(Supplies(6, 8, 4, 5), rest.GetAvailableResources());
        Assert.Equal(2, rest.GetProgress());
        Assert.Equal("Travel", GameObject.Find("Text_Travel").GetComponent<Text>().text);
    }

    [Fact]
    public void ScavengingCarriesTheRestScreensSuppliesAndTenHoursWin()
    {
        StartLevel();
        Do("call PlayerInventory AddResources FUEL 10", "call PlayerInventory AddResources WATER 20", "call WorldManager LevelComplete", "wait 0.1");
        Do("slide Slider_TravelTime 4", "call RestLevelManager TravelButton", "wait 4", "call RestLevelManager OpenScavengeLevel", "wait 0.1");

        WorldManager world = Find<WorldManager>();
        // The supplies enter the rest screen as 20 fuel, 10 food and 30 water. Four hours then
        // cost 8, 4 and 12, which leaves 12, 6 and 18. The clock reads 6 + 4 = 10, and the
        // scavenging level carries these values over.
        Assert.Equal(Supplies(12, 6, 18, 5), world.GetAvailableResources());
        Assert.Equal(10, world.GetTimeOfDay());
        Assert.Equal(4, world.GetProgress());

        // Six more hours cost exactly the remaining 12 fuel, 6 food and 18 water. Progress reaches
        // 10 and the win screen (scene 3) loads.
        Do("call WorldManager LevelComplete", "wait 0.1", "slide Slider_TravelTime 6", "call RestLevelManager TravelButton", "wait 6.1");
        Assert.Equal(3, host.scene);
    }

    // Rules and error paths

    [Fact]
    public void LoadNextLevelVisitsEachLevelOnceThenLoadsTheWinScreen()
    {
        StartLevel();
        int first = host.scene;
        Do("call PlaySessionManager LoadNextLevel", "wait 0.1");
        Assert.NotEqual(first, host.scene);

        Do("call PlaySessionManager LoadNextLevel", "wait 0.1");
        // After two distinct levels, a third LoadNextLevel gives the win screen.
        Assert.Equal(3, host.scene);
    }

    [Fact]
    public void ASecondJumpWaitsForGroundWithinTwoUnitsAndLeavingTheLadderRestoresGravity()
    {
        StartLevel();
        Rigidbody body = Body("Player");
        Do("button Jump", "wait 0.1", "button Jump", "wait 0.1");
        // A jump in mid-air is ignored, so the velocity stays at the first jump's 5.
        Assert.Equal(5, body.velocity.y);

        Do("move Player 0 3", "touch Ground", "button Jump", "wait 0.1");
        Assert.Equal(5, body.velocity.y);

        Do("move Player 0 1", "touch Ground", "button Jump", "wait 0.1");
        // Ground within two units allows the jump. Nothing slows the body between frames, so the
        // new 5 adds to the earlier 5.
        Assert.Equal(10, body.velocity.y);

        Do("touch Ladder", "wait 0.1");
        Assert.False(body.useGravity);
        Do("leave Ladder", "wait 0.1");
        Assert.True(body.useGravity);
    }

    [Fact]
    public void WithNoAmmoNothingIsFired()
    {
        StartLevel();
        Do("call WorldManager RemoveResources AMMO 5", "mouse 4 1", "click", "wait 0.1");

        Assert.NotNull(GameObject.Find("Enemy"));
        Assert.False(GameObject.Find("Gun").GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void AtNightEnemySpeedAndWaitTripleAndReturnAtDay()
    {
        StartLevel();
        Do("call WorldManager SetTimeOfDay 18", "wait 0.1");
        // Time 18 counts as night and triples the enemy's speed from -5 to -15. Time 12 restores
        // it.
        Assert.Equal(-15, Body("Enemy").velocity.x);
        Do("call WorldManager SetTimeOfDay 12", "wait 0.1");
        Assert.Equal(-5, Body("Enemy").velocity.x);

        // Hour 5 also counts as night, so the gap between hits grows to roughly three times the
        // daytime gap.
        Do("call WorldManager SetTimeOfDay 5", "move Enemy 0.5 1", "wait 3.5");
        Assert.Equal(70, Find<PlayerCharacter>().GetCurrentHealth());
        Do("wait 0.2");
        Assert.Equal(20, Find<PlayerCharacter>().GetCurrentHealth());
    }

    [Fact]
    public void TravelIsRefusedWithoutHoursOrSuppliesAndStopsWhenAnHourCantBePaid()
    {
        RestScreen();
        Do("call RestLevelManager OpenScavengeLevel", "wait 0.1");
        Assert.Equal(2, host.scene);

        RestLevelManager rest = Find<RestLevelManager>();
        Do("slide Slider_TravelTime 0", "call RestLevelManager TravelButton", "wait 1");
        Assert.Equal(0, rest.GetProgress());

        // With 10 water and 3 spent per hour, only 3 hours can be paid, which leaves 1 water. The
        // later request fails at once.
        Do("slide Slider_TravelTime 6", "call RestLevelManager TravelButton", "wait 6");
        Assert.Equal(3, rest.GetProgress());
        Assert.Equal(1, rest.GetAvailableResources().water);

        Do("call RestLevelManager TravelButton", "wait 1");
        Assert.Equal(3, rest.GetProgress());
    }

    [Fact]
    public void ArrivingUnableToTravelIsGameOverAndGameOverAndTheMenuResetTheSession()
    {
        StartLevel();
        // 10 - 8 leaves 2 water, less than one hour's 3, so arriving at the rest screen ends the
        // game.
        Do("call WorldManager RemoveResources WATER 8", "call WorldManager LevelComplete", "wait 0.1");
        Assert.Equal(1, host.scene);

        StartLevel();
        Assert.Equal(Supplies(10, 10, 10, 5), Find<WorldManager>().GetAvailableResources());

        Do("call WorldManager SetTimeOfDay 9", "call PlayerInventory AddResources FUEL 1", "call WorldManager LevelComplete", "wait 0.1");
        Do("call PlaySessionManager LoadMainMenu", "wait 0.1");
        StartLevel();
        Assert.Equal(6, Find<WorldManager>().GetTimeOfDay());
        Assert.Equal(Supplies(10, 10, 10, 5), Find<WorldManager>().GetAvailableResources());
    }

    [Fact]
    public void SuppliesAndHeldCountsStopAtZero()
    {
        StartLevel();
        Do("call PlayerInventory RemoveResources FOOD 2", "call WorldManager RemoveResources FUEL 12");

        // Taking 2 food from an empty hold, or 12 fuel from 10, leaves 0 and not a negative count.
        Assert.Equal(0, Find<PlayerInventory>().GetResources().food);
        Assert.Equal(0, Find<WorldManager>().GetAvailableResources().fuel);
    }

    [Fact]
    public void EscapeQuitsFromTheSessionAndTheRestScreen()
    {
        int quits = 0;
        Application.quitting += () => quits++;
        RestScreen();
        Do("key Escape", "wait 0.1");

        // A single Escape is expected to raise the quitting event twice, once from the session and
        // once from the rest screen.
        Assert.Equal(2, quits);
        Assert.True(host.quit);
    }
}
