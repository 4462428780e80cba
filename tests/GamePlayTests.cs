/*
 * Plays each level through the scene console and checks what the player sees and does there. Most
 * tests call Play.Level, which unlocks every level and lands in scene 4, and Player, which
 * resolves the active vehicle from VehicleSelection.vehicle. The tests cover vehicle setup,
 * driving, switching between flight and driving, firing, damage, enemy behaviour, the timer,
 * pausing and traffic. Time advances only through Engine.Run, Engine.Frame, Until and "wait"
 * commands, so the assertions depend on how many seconds pass between them.
 */
using System;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class GamePlayTests
{
    /// <summary>
    /// Each row gives the side, the vehicle (1 bike, 2 car), the level, the logged level number,
    /// the starting-point index, the enemy indices written as digits and the objective text. For
    /// example, "012" means GangsterCars 0, 1 and 2 are active and Gangstercarnumber is 3.
    /// </summary>
    [Theory]
    [InlineData("police", 1, 1, 1, 0, "0", "Chase and Destroy The Gangster Vehicle On road")]
    [InlineData("police", 1, 2, 2, 1, "2", "Chase and Destroy The Gangster Vehicle In Air")]
    [InlineData("police", 1, 3, 3, 2, "12", "Chase and Destroy Two Gangster Vehicles In Air")]
    [InlineData("police", 1, 4, 4, 3, "012", "Chase and Destroy Two Gangster Vehicles On road and One in Air ")]
    [InlineData("police", 1, 5, 5, 4, "0123", "Chase and Destroy Two Gangster Vehicles On road and Two in Air ")]
    [InlineData("police", 2, 1, 6, 1, "0", "Chase and Destroy The Gangster Vehicle On road")]
    [InlineData("police", 2, 2, 7, 1, "2", "Chase and Destroy The Gangster Vehicle In Air")]
    [InlineData("police", 2, 3, 8, 2, "12", "Chase and Destroy Two Gangsters Vehicle In Air")]
    [InlineData("police", 2, 4, 9, 3, "012", "Chase and Destroy Two Gangster Vehicles On road and One in Air ")]
    [InlineData("police", 2, 5, 10, 4, "0123", "Chase and Destroy Two Gangster Vehicles On road and Two in Air")]
    [InlineData("gangster", 1, 1, 11, 0, "4", "Escape Or Destroy Police Vehicle On road")]
    [InlineData("gangster", 1, 2, 12, 1, "4", "Escape Or Destroy Police Vehicle in Air")]
    [InlineData("gangster", 1, 3, 13, 2, "45", "Escape Or Destroy Two Police Vehicles in Air")]
    [InlineData("gangster", 1, 4, 14, 3, "45", "Chase and Destroy Two Gangsters Vehicle On road")]
    [InlineData("gangster", 1, 5, 15, 4, "0123", "Destroy Two Police Vehicles On road and Two in Air ")]
    [InlineData("gangster", 2, 1, 16, 0, "4", "Escape Or Destroy Police Vehicle On road ")]
    [InlineData("gangster", 2, 2, 17, 1, "4", "Escape Or Destroy Police Vehicle in Air")]
    [InlineData("gangster", 2, 3, 18, 2, "45", "Escape Or Destroy Two Police Vehicles in Air")]
    [InlineData("gangster", 2, 4, 19, 3, "45", "Chase and Destroy Two Gangsters Vehicle On road")]
    [InlineData("gangster", 2, 5, 20, 4, "0123", "Destroy Two Civilian Vehicles On road and Two in Air ")]
    public void EachLevelSetsUpItsVehicleControlsCameraEnemiesAndObjective(string side, int vehicle, int level, int number, int start, string enemies, string objective)
    {
        Level(side, vehicle, level);
        var gm = Game;
        // Maps side and vehicle onto the four entries of gm.vehicles. For example, a gangster car
        // gives 2 + 2 - 1 = 3, and a police bike gives 0.
        int id = (side == "gangster" ? 2 : 0) + vehicle - 1;
        Assert.Contains("Into Level " + number, Log);
        for (int v = 0; v < 4; v++) Assert.Equal(v == id, gm.vehicles[v].gameObject.activeSelf);
        Assert.Equal(gm.StartingPoints[start].position, Player.transform.position);
        var canvas = Get("Canvas").transform;
        // Only one of the first five canvas children is active, chosen by vehicle id: police bike
        // 0, police car 3, gangster bike 4, gangster car 2.
        for (int c = 0; c < 5; c++) Assert.Equal(c == new[] { 0, 3, 4, 2 }[id], canvas.GetChild(c).gameObject.activeSelf);
        Assert.True(Get("Camera").transform.GetChild(vehicle - 1).gameObject.activeSelf);
        // The bike uses BikeCamera and the car uses CarCamera. On a car, VehicleCameraController
        // must follow the player as well.
        Assert.Equal(Player.transform, vehicle == 1 ? Camera.main.GetComponent<BikeCamera>().target : Camera.main.GetComponent<CarCamera>().target);
        if (vehicle == 2) Assert.Equal(Player.transform, Camera.main.GetComponent<VehicleCameraController>().target);
        Assert.Equal(Player, gm.minimaptarget.m_Target);
        Assert.Equal(Player.transform, gm.minicomtarget.Target);
        for (int e = 0; e < 6; e++) Assert.Equal(enemies.Contains(e.ToString()), gm.GangsterCars[e].gameObject.activeSelf);
        Assert.Equal(enemies.Length, GameManager.Gangstercarnumber);
        var goals = Get("levelfinishpints").transform;
        for (int g = 0; g < 6; g++)
            Assert.Equal(side == "gangster" && level <= 3 && g == (vehicle == 1 ? 2 : -1) + level, goals.GetChild(g).gameObject.activeSelf);
        // On gangster levels 2 and 3, enemy 4's NavMeshAgent offset must equal the player's height
        // plus 87.
        if (side == "gangster" && level is 2 or 3)
            Assert.Equal(Player.transform.position.y + 87, gm.GangsterCars[4].GetComponent<NavMeshAgent>().baseOffset);

        var text = Get<Text>("ObjectiveText");
        // Half a second in, the objective is only partly typed, so the shown text must be a prefix
        // of the expected text. It must then complete within seven more seconds.
        Engine.Run(0.5f);
        Assert.Equal(objective.Substring(0, text.text.Length), text.text);
        Assert.True(Until(() => text.text == objective, 7f));
        Assert.Equal("0", Get<Text>("Busted").text);
        // Confirming the objective hides its panel. The kill counter must still read "0" before
        // this.
        Do("GameManager OnObjectiveOk");
        Assert.False(Shown("Objective"));
    }

    [Fact]
    public void CarControlsEaseIntoTheCarControllerWhichDrivesTheCar()
    {
        // Police car on level 1. Each command holds or releases a control, and the wait lets
        // physics act on it.
        Level("police", 2, 1);
        var body = Player.GetComponent<Rigidbody>();
        Do("PoliceCar acceleration true", "wait 1");
        Assert.True(Player.transform.position.z > 10 && body.velocity.z > 0);
        Do("PoliceCar acceleration false", "wait 0.5");
        // Releasing acceleration must bring the car fully to rest within half a second, not just
        // slow it down.
        Assert.Equal(Vector3.zero, body.velocity);
        Do("PoliceCar deacceleration true", "wait 1");
        Assert.True(body.velocity.z < 0);
        Do("PoliceCar deacceleration false", "PoliceCar acceleration true", "PoliceCar TurnRight true", "wait 1");
        // Steering right while accelerating must swing the nose to positive x within one second.
        // Steering left for two seconds must swing it past zero.
        Assert.True(Player.transform.forward.x > 0.1f);
        Do("PoliceCar TurnRight false", "PoliceCar TurnLeft true", "wait 2");
        Assert.True(Player.transform.forward.x < 0);
        // Handbrake value 1 must stop the car within a tenth of a second.
        Do("PoliceCar HandBrake 1", "wait 0.1");
        Assert.Equal(Vector3.zero, body.velocity);
    }

    /// <summary>
    /// The drive panel name depends on side and vehicle. It stays visible until the switch to
    /// flight completes.
    /// </summary>
    [Theory]
    [InlineData("police", 1, "PoliceBikeDrive")]
    [InlineData("gangster", 1, "GangsterBikeDrive")]
    [InlineData("police", 2, "PoliceCarDrive")]
    [InlineData("gangster", 2, "GangsterCarDrive")]
    public void FlyAndDriveAreOfferedNearTheGroundAndSwitchPhysicsControllersCamerasAndPanels(string side, int vehicle, string drivePanel)
    {
        Level(side, vehicle, 1);
        var body = Player.GetComponent<Rigidbody>();
        Assert.True(Shown("Fly") && !Shown("Drive"));
        // changebikemood toggles flight. The Drive button replaces Fly at once, while the drive
        // panel gives way to FlightControls only after half a second.
        Do(Player.name + " changebikemood");
        Assert.True(Shown("Drive") && !Shown("Fly") && Shown(drivePanel));
        Do("wait 0.5");
        Assert.True(Shown("FlightControls") && !Shown(drivePanel));
        Assert.True(Player.GetComponent<HelicopterController>().enabled && Player.GetComponent<CapsuleCollider>().enabled);
        // In flight the body has drag 1 and angular drag 4, the helicopter controller and capsule
        // collider are on, and the ground controller or camera is off.
        Assert.Equal((1f, 4f), (body.drag, body.angularDrag));
        if (vehicle == 2)
        {
            // In flight the car body must weigh 5000, and CarCamera takes over from
            // VehicleCameraController.
            Assert.Equal(5000, body.mass);
            Assert.True(Camera.main.GetComponent<CarCamera>().enabled && !Camera.main.GetComponent<VehicleCameraController>().enabled);
        }
        else Assert.False(Player.GetComponent<BikeControl>().enabled);

        // Lifting the vehicle 20 units puts it out of ground range, so neither Fly nor Drive is
        // offered after a frame. Lowering it brings the option back.
        Player.transform.position += Vector3.up * 20;
        Do("wait 0.02");
        Assert.False(Shown("Fly") || Shown("Drive"));
        Player.transform.position -= Vector3.up * 20;
        Do(Player.name + " changebikemood", "wait 0.5");
        Assert.True(Shown("Fly") && !Shown("FlightControls") && Shown(drivePanel));
        Assert.False(Player.GetComponent<HelicopterController>().enabled || Player.GetComponent<CapsuleCollider>().enabled);
        // Landing zeroes both drags and turns the flight controller and capsule collider off
        // again.
        Assert.Equal((0f, 0f), (body.drag, body.angularDrag));
        if (vehicle == 2) Assert.True(Camera.main.GetComponent<VehicleCameraController>().enabled && !Camera.main.GetComponent<CarCamera>().enabled);
    }

    [Fact]
    public void FireShootsWhileHeldAndAimsAtAnEnemyInRange()
    {
        Level("police", 1, 1);
        // Holding fire for half a second must leave a PlayerBullet moving at 250 along z.
        Do("PoliceBike Fire", "wait 0.5");
        var shot = Get("PlayerBullet");
        Assert.Equal(250, shot.GetComponent<Rigidbody>().velocity.z, 2);
        // After fire stops, no PlayerBullet may remain 3.1 seconds later, so each shot is removed
        // within that time.
        Do("PoliceBike StopFire", "wait 3.1");
        Assert.Null(Get("PlayerBullet"));
        Do("PoliceBike Fire");
        // The log line naming enemy index 0 shows the fire script picked that enemy. The enemy
        // must die within 0.2 seconds of that line appearing.
        Assert.True(Until(() => Log.Exists(l => l.StartsWith("enemy  :0")), 10));
        Assert.True(Until(() => Get<enemyhealth>("Enemy1").enemydead, 0.2f));

        Engine.Run(2);
        // With Enemy1 gone, Enemy2 is placed 20 units ahead, and the fire script must pick index 1
        // within 0.1 seconds.
        UnityEngine.Object.Destroy(Get("Enemy1"));
        Get("Enemy2").transform.position = Player.transform.position + Vector3.forward * 20;
        Get("Enemy2").SetActive(true);
        Assert.True(Until(() => Log.Exists(l => l.StartsWith("enemy  :1")), 0.1f));
    }

    [Fact]
    public void BulletsDamageOnlyTheOtherSideAndAreRemovedOnAHit()
    {
        Level("police", 1, 1);
        var enemy = Get("Enemy1");
        var playerShot = Player.GetComponent<BulletFireScript>().bullet;
        var enemyShot = enemy.GetComponent<enemyfire>().bullet;
        // A player bullet starts at the player and an enemy bullet starts at the enemy, so each
        // overlaps only its own side.
        var own = (GameObject)UnityEngine.Object.Instantiate(playerShot, Player.transform.position, Quaternion.identity);
        var friendly = (GameObject)UnityEngine.Object.Instantiate(enemyShot, enemy.transform.position, Quaternion.identity);
        Engine.Frame();
        // Destroyed Unity objects compare false. True here means both bullets survived their first
        // frame without hitting anything.
        Assert.True(own && friendly);
        Assert.Equal(0, Player.GetComponent<playerhealth>().playerhitcount);
        Assert.False(enemy.GetComponent<enemyhealth>().enemydead);

        // Swapping the spawn points puts each bullet on the opposing side. Both bullets must
        // vanish in one frame, killing the enemy and adding one hit.
        var hit = (GameObject)UnityEngine.Object.Instantiate(playerShot, enemy.transform.position, Quaternion.identity);
        var hurt = (GameObject)UnityEngine.Object.Instantiate(enemyShot, Player.transform.position, Quaternion.identity);
        Engine.Frame();
        Assert.False(hit || hurt);
        Assert.True(enemy.GetComponent<enemyhealth>().enemydead);
        Assert.Equal(1, Player.GetComponent<playerhealth>().playerhitcount);
    }

    [Fact]
    public void EnemiesFireAtThePlayerWithinFiftyUnitsEveryTwoSecondsWhileAlive()
    {
        Level("police", 1, 1);
        var enemy = Get("Enemy1").transform;
        var health = Player.GetComponent<playerhealth>();
        // An enemy bullet must appear within ten seconds, and the enemy must then be within 50
        // units of the player.
        Assert.True(Until(() => Get("EnemyBullet"), 10));
        Assert.True(Vector3.Distance(enemy.position, Player.transform.position) < 50);
        Assert.True(Until(() => health.playerhitcount == 1, 0.5f));
        // After the first hit, 1.7 seconds pass with no second hit, and the second hit follows
        // within the next half second. This bounds the firing interval near two seconds.
        Engine.Run(1.7f);
        Assert.Equal(1, health.playerhitcount);
        Assert.True(Until(() => health.playerhitcount == 2, 0.5f));
        // Marking the enemy dead must stop its fire, so the hit count stays at 2 over three
        // seconds.
        enemy.GetComponent<enemyhealth>().enemydead = true;
        Engine.Run(3);
        Assert.Equal(2, health.playerhitcount);
    }

    [Fact]
    public void EnemyDeathExplodesShattersCountsTheKillAndOnlyTheLastKillCompletesTheLevel()
    {
        // Police bike level 3 has two enemies, so one kill must not end the level.
        Level("police", 1, 3);
        var enemy = Get("Enemy2");
        // Ten damage kills the enemy at once and activates its explosion.
        enemy.GetComponent<enemyhealth>().AddDamage(10);
        Assert.True(enemy.GetComponent<enemyhealth>().Explosion.activeSelf);
        Engine.Run(2.9f);
        // The triangle shatter has finished by 2.9 seconds, and the enemy object is destroyed
        // before 3.3 seconds.
        Assert.False(enemy.GetComponent<TriangleExplosion>().enabled);
        Engine.Run(0.4f);
        Assert.False(enemy);
        Assert.Equal("1", Get<Text>("Busted").text);
        // After that first kill the scene is still the level (4) and Busted reads 1.
        Assert.Equal(4, Application.loadedLevel);

        // Level 1 has a single enemy, so killing it must load the GameOver scene within 15
        // seconds.
        Level("police", 1, 1);
        Do("PoliceBike Fire");
        Assert.True(Ends(15));
        Assert.True(Shown("LevelComplete"));
        // Home, then back through the menus, selecting level 2 must log entry into level 2.
        Do("GameOver OnHome", "MainMenu modeselection", "VehicleSelection OnSelect", "LevelSelection SelectLevel 2", "LevelSelection OnSelect", "wait 0.02");
        Assert.Contains("Into Level 2", Log);
    }

    [Fact]
    public void PoliceDriveToThePlayerAndStopWithinFortyUnits()
    {
        // Gangster bike level 1, where enemy index 4 is the only police vehicle.
        Level("gangster", 1, 1);
        var police = Get("Enemy5").transform;
        var agent = police.GetComponent<NavMeshAgent>();
        // The police agent closes to under 40 units and then holds its position for a full second.
        Assert.True(Until(() => agent.remainingDistance < 40, 10));
        var held = police.position;
        Engine.Run(1);
        Assert.Equal(held, police.position);
        // Moving the player 100 units away must get the police moving again by more than 10 units
        // within a second.
        Player.transform.position += Vector3.forward * 100;
        Engine.Run(1);
        Assert.True(police.position.z > held.z + 10);
    }

    [Fact]
    public void EachHitShortensTheBarAndTheFifthExplodesTheVehicleAndFailsTheLevel()
    {
        Level("gangster", 1, 1);
        var health = Player.GetComponent<playerhealth>();
        var bar = Get("HealthBar").transform;
        Assert.True(Until(() => health.playerhitcount == 1, 10));
        // The bar's x scale drops by 0.2 per hit: 0.8 after one hit and 0 after five.
        Assert.Equal(0.8f, bar.localScale.x, 3);
        Assert.True(Until(() => health.playerhitcount == 5, 10));
        Assert.Equal(0f, bar.localScale.x, 3);
        // The fifth hit activates the explosion and makes the body kinematic. The level scene
        // stays loaded until the GameOver scene follows within 2.1 seconds.
        Assert.True(health.expolision.activeSelf && Player.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(4, Application.loadedLevel);
        Assert.True(Ends(2.1f));
        Assert.True(Shown("LevelFail") && !Shown("LevelComplete"));
    }

    [Fact]
    public void ReachingTheGoalCompletesTheLevelOneSecondLater()
    {
        Level("gangster", 2, 1);
        Do("GangsterCar acceleration true");
        // Driving the gangster car straight ahead reaches the goal within five seconds, which
        // stores LevelComplete at once.
        Assert.True(Until(() => PlayerPrefs.GetString("GameOver") == "LevelComplete", 5));
        // The scene is still the level 0.9 seconds later and becomes GameOver within 0.2 seconds
        // more, so the switch happens about one second after the goal.
        Engine.Run(0.9f);
        Assert.Equal(4, Application.loadedLevel);
        Assert.True(Ends(0.2f));
        Assert.True(Shown("LevelComplete"));
    }

    [Fact]
    public void TimerCountsDownAsMinutesAndSecondsAndFailsTheLevelAtZero()
    {
        Level("police", 1, 1);
        Engine.Run(1);
        // The timer shows 03:19 at entry and 03:18 one second later. The 200 seconds given to Ends
        // cover the whole countdown, and no engine errors may be raised on the way.
        Assert.Equal("03:18", Get<Text>("Timer").text);
        Assert.True(Ends(200));
        Assert.True(Shown("LevelFail"));
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void PauseStopsMusicAndTimeAndResumeRestartAndMenuCarryOn()
    {
        Level("police", 1, 1);
        var music = Get<AudioSource>("Background Music");
        // While paused, two seconds pass without the timer changing and with the music stopped.
        Do("Pause pauseclicked", "wait 2");
        Assert.True(Shown("PauseDialog") && !music.isPlaying);
        Assert.Equal("03:19", Get<Text>("Timer").text);
        Do("Pause Resume", "wait 1");
        Assert.True(!Shown("PauseDialog") && music.isPlaying);
        Assert.Equal("03:18", Get<Text>("Timer").text);

        // Clearing the log ensures the entry and ad lines below come from the restart.
        Log.Clear();
        Do("Pause pauseclicked", "Pause Restart", "wait 0.02");
        // Restart from the pause dialog must restore time scale 1, re-enter level 1 and show the
        // end-of-gameplay interstitial.
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("Into Level 1", Log);
        Assert.Contains("MoPubAds showAd interstitial-gameplay-end-unit", Log);
        // The pause menu button must load scene 1 and also leave time scale at 1.
        Do("Pause pauseclicked", "Pause Maimmenu");
        Assert.Equal((1, 1f), (Application.loadedLevel, Time.timeScale));
    }

    [Fact]
    public void TrafficHaltsForThePlayerAndMovesOnFiveSecondsLaterWithItsTyresTurning()
    {
        Level("police", 1, 1);
        var traffic = Get("Traffic").transform;
        var tyre = traffic.GetChild(0);
        Engine.Run(1);
        // The first tyre turns while the traffic drives freely.
        Assert.NotEqual(Quaternion.identity, tyre.localRotation);
        // Placing the player on the traffic halts it. Position and tyre rotation are sampled a
        // tenth of a second later.
        Player.transform.position = traffic.position;
        Engine.Run(0.1f);
        var (at, turned) = (traffic.position, tyre.localRotation);
        Player.transform.position = Vector3.zero;
        // The traffic stays frozen through 4.5 seconds after the player leaves, then moves forward
        // with turning tyres within one more second.
        Engine.Run(4.5f);
        Assert.Equal((at, turned), (traffic.position, tyre.localRotation));
        Engine.Run(1);
        Assert.True(traffic.position.z > at.z);
        Assert.NotEqual(turned, tyre.localRotation);
    }
}
