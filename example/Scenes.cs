// The host's part: the game's six scenes in build order, built in code with the objects the
// scripts find, index or are given, wired as Unity's inspector would. Placeholder art: a small
// mesh, a plain material and empty audio clips.
using System;
using System.Linq;
using EVP;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;

public static class Scenes
{
    /// <summary>
    /// One clip instance fills every AudioClip field set below in every scene. It lives in a static
    /// field, so it outlives each scene load.
    /// </summary>
    static readonly AudioClip Clip = new AudioClip();
    /// <summary>
    /// Shared by the renderers of all six enemies.
    /// </summary>
    static readonly Material Paint = new Material();
    /// <summary>
    /// Goal i+1 gets Goals[i] as its tag, so the length of this array sets how many goal objects
    /// BuildGamePlay makes.
    /// </summary>
    static readonly string[] Goals = { "levelsixteen", "levelseventeen", "leveleighteen", "gblevelone", "gbleveltwo", "gblevelthree" };

    /// <summary>
    /// The order of these calls fixes the build indices: SplashScreen is 0, which Program loads
    /// first, and GameOver is 5. AddScene replaces a scene of the same name, so a second call still
    /// leaves six scenes.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("SplashScreen", () => Make("SplashScreen").AddComponent<SplashScreen>());
        Engine.AddScene("MainMenu", BuildMainMenu);
        Engine.AddScene("VehicleSelection", BuildVehicleSelection);
        Engine.AddScene("LevelSelection", BuildLevelSelection);
        Engine.AddScene("GamePlay", BuildGamePlay);
        Engine.AddScene("GameOver", BuildGameOver);
    }

    /// <summary>
    /// The object is parented before it is placed, so at is an offset from the parent, or from the
    /// origin when there is none. The active flag is set last. An object made inactive is skipped
    /// by GameObject.Find even when its parent is active.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, Vector3 at = default)
    {
        var g = new GameObject(name);
        if (parent) g.transform.SetParent(parent.transform);
        g.transform.localPosition = at;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// The collider is a cube whose edges are size long. Callers that need another shape overwrite
    /// size on the collider this returns.
    /// </summary>
    static BoxCollider Box(GameObject g, float size, bool trigger = false)
    {
        var c = g.AddComponent<BoxCollider>();
        c.size = Vector3.one * size;
        c.isTrigger = trigger;
        return c;
    }

    /// <summary>
    /// The three dialogs are children of the MainMenu object, so they hide with it, and they are
    /// made active.
    /// </summary>
    static void BuildMainMenu()
    {
        var menu = Make("MainMenu").AddComponent<MainMenu>();
        menu.exitDialog = Make("ExitDialog", menu.gameObject);
        menu.ModeSelection = Make("ModeSelection", menu.gameObject);
        menu.removeAds = Make("RemoveAds", menu.gameObject);
    }

    static void BuildVehicleSelection()
    {
        Make("VehicleSelection").AddComponent<VehicleSelection>();
        var cam = Make("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        // The four previews hang under the camera, inactive, 6 units ahead along its local z.
        // Children keep their local positions, so the previews move with the camera.
        foreach (var name in new[] { "PoliceBike", "PoliceCar", "GangsterBike", "GangsterCar" }) Make(name, cam, false, new Vector3(0, 0, 6));
        var panels = Make("Panels", Make("Canvas"));
        foreach (var side in new[] { "PolicePanel", "GangsterPanel" })
        {
            // Each side panel starts inactive with an active Next child and an inactive Prev
            // child. GameObject.Find skips both until the panel is activated.
            var panel = Make(side, panels, false);
            Make("Next", panel);
            Make("Prev", panel, false);
        }
    }

    static void BuildLevelSelection()
    {
        var selection = Make("LevelSelection").AddComponent<LevelSelection>();
        var locks = Make("LockHandler").AddComponent<LockHandler>();
        var video = Make("RewardedVideoManager").AddComponent<RewardedVideoManager>();
        var panels = Make("Levels", Make("Canvas"));
        // lockSets[p] holds Panel p+1's five Lock objects, one under each button named 1 to 5. The
        // assignments below tie Panel1 to police bikes, Panel2 to police cars, Panel3 to gangster
        // bikes and Panel4 to gangster cars.
        var lockSets = new GameObject[4][];
        for (int p = 0; p < 4; p++)
        {
            var panel = Make("Panel" + (p + 1), panels, false);
            lockSets[p] = new GameObject[5];
            for (int level = 1; level <= 5; level++)
            {
                var button = Make(level.ToString(), panel);
                button.AddComponent<Button>();
                lockSets[p][level - 1] = Make("Lock", button, false);
            }
        }
        locks.PolicebikeLocks = lockSets[0];
        locks.PolicecarLocks = lockSets[1];
        locks.gangsterbikeLocks = lockSets[2];
        locks.gangstercarLocks = lockSets[3];
        locks.Car_Locks = new GameObject[0];
        // Locked and Loading are root objects outside the Canvas and start inactive. LoadingBar
        // and its Image sit under Loading, so they are hidden with it.
        selection.locked = Make("Locked", null, false);
        selection.loadingimage = Make("Loading", null, false);
        selection.loadingBar = Make("LoadingBar", selection.loadingimage);
        selection.loadingBar.AddComponent<Image>();
        video.ShowVideoButton = Make("VideoButton");
        // The video manager gets the same LockHandler that holds the four lock arrays.
        video.menuManger = locks;
    }

    static void BuildGameOver()
    {
        var over = Make("GameOver").AddComponent<GameOver>();
        // The three end dialogs start inactive at the root. Next is a child of LevelComplete, so
        // Find can reach it only while that dialog is active.
        over.levelCompleteDialogue = Make("LevelComplete", null, false);
        over.NextButton = Make("Next", over.levelCompleteDialogue);
        over.levelFailDialogue = Make("LevelFail", null, false);
        over.rateUsDialog = Make("RateUs", null, false);
        over.removeAds = Make("RemoveAds");
        over.loadingimage = Make("Loading", null, false);
        over.loadingBar = Make("LoadingBar", over.loadingimage);
        over.loadingBar.AddComponent<Image>();
        // Music and Effects are two separate AudioSources, both under bg.
        var bg = Make("bg");
        Make("Music", bg).AddComponent<AudioSource>();
        Make("Effects", bg).AddComponent<AudioSource>();
    }

    /// <summary>All levels share one world: the vehicle starts near the origin facing +z, enemy
    /// paths run from far ahead past the start and on behind it, police chase from behind, and
    /// the goals lie ahead.</summary>
    static void BuildGamePlay()
    {
        var gm = Make("GameManager").AddComponent<GameManager>();
        gm.gameObject.AddComponent<AudioSource>();
        gm.AC = Clip;
        // The box is made with size 1 and then stretched to 4000 by 1 by 4000. Centred at y -0.5,
        // its top face lies at y 0, half a unit under the y of 0.5 that vehicles, start points and
        // enemies use.
        Box(Make("Ground", null, true, new Vector3(0, -0.5f, 0)), 1).size = new Vector3(4000, 1, 4000);

        gm.objectiveDialog = Make("Objective");
        Make("ObjectiveText", Make("ObjectivePanel", gm.objectiveDialog)).AddComponent<Text>();
        gm.busted = Make("Busted").AddComponent<Text>();
        var timer = Make("Timer");
        // The timer's text field points at a Text on the timer's own object.
        timer.AddComponent<TimerPerLevel>().TimerMinutesText = timer.AddComponent<Text>();
        Make("Pause").AddComponent<PauseScript>().pausedialogue = Make("PauseDialog", null, false);
        Make("Background Music").AddComponent<AudioSource>().Play();
        var healthBar = Make("HealthBar");
        gm.minimaptarget = Make("MiniMap").AddComponent<bl_MiniMap>();
        gm.minicomtarget = Make("Compass").AddComponent<bl_MMCompass>();

        var canvas = Make("Canvas");
        // Every control set except FlightControls (index 1) gets a Drive child, named by replacing
        // the word, so PoliceBikeControls gets PoliceBikeDrive. All five sets start inactive under
        // Canvas.
        var controls = new[] { "PoliceBikeControls", "FlightControls", "GangsterCarControls", "PoliceCarControls", "GangsterBikeControls" };
        for (int i = 0; i < controls.Length; i++)
        {
            var c = Make(controls[i], canvas, false);
            if (i != 1) Make(controls[i].Replace("Controls", "Drive"), c);
        }
        var fly = Make("Fly", canvas, false);
        var drive = Make("Drive", canvas, false);

        var cameras = Make("Camera");
        var bikeCamera = Make("BikeCamera", cameras, false);
        var carCamera = Make("CarCamera", cameras, false);
        // Both cameras carry the MainCamera tag and start inactive under Camera.
        foreach (var cam in new[] { bikeCamera, carCamera })
        {
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
        }
        bikeCamera.AddComponent<BikeCamera>();
        // The CarCamera script starts disabled. The VehicleCameraController beside it stays
        // enabled but returns early until it is given a target.
        carCamera.AddComponent<CarCamera>().enabled = false;
        carCamera.AddComponent<VehicleCameraController>();

        var paths = Make("Pathmanager");
        for (int p = 0; p < 6; p++)
        {
            var path = Make("Path" + (p + 1), paths).AddComponent<PathManager>();
            // Even paths lie left and odd paths right, moving 4 further out every two paths: p 0
            // gives x -6, 1 gives 6, 2 gives -10, 3 gives 10, 4 gives -14 and 5 gives 14. Only
            // Path1 and Path4 (p 0 and 3) are at ground height 0.5; the rest are at 10.
            float lane = (p % 2 == 0 ? -1 : 1) * (6 + 4 * (p / 2)), height = p == 0 || p == 3 ? 0.5f : 10f;
            path.waypoints = new Transform[20];
            // Twenty waypoints, 20 apart, run from z 200 down to z -180. Every path therefore
            // passes the start at z 0 and the goals at z 120.
            for (int w = 0; w < 20; w++) path.waypoints[w] = Make("Waypoint", path.gameObject, true, new Vector3(lane, height, 200 - 20 * w)).transform;
        }
        var goals = Make("levelfinishpints");
        for (int i = 0; i < Goals.Length; i++)
        {
            // All six goals share one spot, 120 ahead, and start inactive. Each has a 10-unit
            // trigger box and its own tag from Goals.
            var goal = Make("Goal" + (i + 1), goals, false, new Vector3(0, 0.5f, 120));
            goal.tag = Goals[i];
            Box(goal, 10, true);
        }
        gm.StartingPoints = new Transform[5];
        for (int i = 0; i < 5; i++) gm.StartingPoints[i] = Make("StartPoint" + (i + 1), null, true, new Vector3(2 * i, 0.5f, 0)).transform;

        // A single mesh instance goes to all six enemies.
        var mesh = Cube();
        // The enemy bullet is made before the enemies, because each enemy's fire script is handed
        // it.
        var enemyBullet = Bullet(false);
        gm.GangsterCars = new Transform[6];
        // SM is allocated before the loop because Enemy stores each enemy's splineMove at SM[i].
        // This keeps SM index-aligned with GangsterCars.
        gm.SM = new splineMove[6];
        for (int i = 0; i < 6; i++) gm.GangsterCars[i] = Enemy(i, gm, enemyBullet, mesh);

        var playerBullet = Bullet(true);
        var names = new[] { "PoliceBike", "PoliceCar", "GangsterBike", "GangsterCar" };
        gm.vehicles = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            // The odd indices, PoliceCar and GangsterCar, are built as cars. PoliceBike and
            // GangsterBike are built as bikes.
            var v = Vehicle(names[i], i % 2 == 1, fly, drive);
            // Indices 2 and 3, the two gangster vehicles, also get gangstermode.
            if (i >= 2) v.AddComponent<gangstermode>();
            var gun = v.AddComponent<BulletFireScript>();
            gun.bulletShootingPoint = Make("ShootingPoint", v, true, new Vector3(0, 0.5f, 3)).transform;
            gun.bullet = playerBullet;
            gun.AC = Clip;
            // eo wraps each enemy transform in GangsterCars order, six entries in all. The enemies
            // must therefore exist before the vehicles are built.
            gun.eo = Array.ConvertAll(gm.GangsterCars, e => new BulletFireScript.EnemyObject { enemy = e });
            var health = v.AddComponent<playerhealth>();
            // All four vehicles share the one HealthBar object as their Slider.
            health.Slider = healthBar;
            health.expolision = Make("Explosion", v, false);
            health.AC = Clip;
            gm.vehicles[i] = v.transform;
        }

        // Traffic starts 300 behind and 30 to the right of the origin. It has a Rigidbody, a
        // 10-unit trigger box and the traffic tag.
        var traffic = Make("Traffic", null, true, new Vector3(30, 0.5f, -300));
        traffic.tag = "traffic";
        traffic.AddComponent<Rigidbody>();
        Box(traffic, 10, true);
        var trafficPath = Make("TrafficPath").AddComponent<PathManager>();
        // The two waypoints are the traffic's own start and (30, 0.5, 500). At speed 10 the
        // 800-unit run takes 80 seconds, which is 4000 frames of Engine.Step.
        trafficPath.waypoints = new[] { traffic.transform.position, new Vector3(30, 0.5f, 500) }
            .Select(p => Make("Waypoint", trafficPath.gameObject, true, p).transform).ToArray();
        var move = traffic.AddComponent<splineMove>();
        move.pathContainer = trafficPath;
        // With onStart set and a path given, the splineMove starts at its first Update and stops
        // at the last waypoint.
        move.onStart = true;
        move.speed = 10;
        var stop = traffic.AddComponent<SWSCarsStop>();
        stop.tyres = new GameObject[4];
        for (int t = 0; t < 4; t++) stop.tyres[t] = Make("Tyre" + (t + 1), traffic);
    }

    static GameObject Vehicle(string name, bool car, GameObject fly, GameObject drive)
    {
        // All four vehicles start inactive at the same point, (0, 0.5, 0).
        var v = Make(name, null, false, new Vector3(0, 0.5f, 0));
        v.tag = "Pick";
        // The body box is stretched to 2 by 1 by 4. The child Range carries a separate 80-unit
        // trigger box.
        Box(v, 1).size = new Vector3(2, 1, 4);
        Box(Make("Range", v), 80, true);
        var body = v.AddComponent<Rigidbody>();
        v.AddComponent<AudioSource>();
        // The capsule collider and the HelicopterController are added disabled.
        v.AddComponent<CapsuleCollider>().enabled = false;
        v.AddComponent<HelicopterController>().enabled = false;
        if (car)
        {
            // Only cars set a mass; bikes keep the Rigidbody's default.
            body.mass = 1000;
            v.AddComponent<CarController>();
            v.AddComponent<CarAudio>();
            v.AddComponent<CarUserControl>();
            var mode = v.AddComponent<roadtoflycar>();
            // Every vehicle gets the same shared Fly and Drive objects, whichever mode script it
            // has.
            mode.flybutton = fly;
            mode.drivebutton = drive;
        }
        else
        {
            v.AddComponent<BikeControl>();
            var mode = v.AddComponent<roadtofly>();
            mode.flybutton = fly;
            mode.drivebutton = drive;
        }
        return v;
    }

    /// <summary>Enemy1-4 are gangster vehicles that follow a path, Enemy5-6 police that also
    /// chase the player on the navigation mesh.</summary>
    static Transform Enemy(int i, GameManager gm, GameObject bullet, Mesh mesh)
    {
        // Enemies start inactive, 150 behind the start and 10 apart in x: Enemy1 is at x -45 and
        // Enemy6 at x 5.
        var e = Make("Enemy" + (i + 1), null, false, new Vector3(10 * i - 45, 0.5f, -150));
        e.tag = "enemy";
        Box(e, 6);
        e.AddComponent<AudioSource>();
        e.AddComponent<MeshFilter>().mesh = mesh;
        e.AddComponent<MeshRenderer>().material = Paint;
        // Four tyre children, each with its own TireRotation.
        for (int t = 0; t < 4; t++) Make("Tyre" + (t + 1), e).AddComponent<TireRotation>();
        var health = e.AddComponent<enemyhealth>();
        health.Explosion = Make("Explosion", e, false);
        health.AC = Clip;
        var fire = e.AddComponent<enemyfire>();
        fire.enemyHealth = health;
        fire.GM = gm;
        fire.bullet = bullet;
        fire.enemyShootingPoint = Make("ShootingPoint", e, true, new Vector3(0, 0.5f, 4)).transform;
        // This splineMove gets no path and onStart stays false, so it does not move until both are
        // set.
        gm.SM[i] = e.AddComponent<splineMove>();
        gm.SM[i].speed = 20;
        e.AddComponent<TriangleExplosion>().enabled = false;
        // Indices 4 and 5 (Enemy5 and Enemy6) also get a NavMeshAgent with speed 20, lifted 0.5,
        // and a navmeshhandler pointing at the manager.
        if (i >= 4)
        {
            var agent = e.AddComponent<NavMeshAgent>();
            agent.speed = 20;
            agent.baseOffset = 0.5f;
            e.AddComponent<navmeshhandler>().veh = gm;
        }
        return e.transform;
    }

    static GameObject Bullet(bool player)
    {
        // The bullet is built with new GameObject rather than Make, so it has no parent and sits
        // at the origin.
        var b = new GameObject(player ? "PlayerBullet" : "EnemyBullet");
        b.AddComponent<Rigidbody>();
        Box(b, 2, true);
        b.AddComponent<BulletFireHandler>().Player = player;
        // Engine.Asset removes the bullet and its children from the scene's object list. Find,
        // Named and scene unloading then never reach it, and it is used only as the source for
        // Instantiate.
        Engine.Asset(b);
        return b;
    }

    static Mesh Cube()
    {
        var mesh = new Mesh();
        mesh.vertices = new Vector3[8];
        mesh.normals = new Vector3[8];
        mesh.uv = new Vector2[8];
        for (int i = 0; i < 8; i++)
        {
            // The three low bits of i give the corner: i 5, binary 101, gives (1, 0, 1).
            mesh.vertices[i] = new Vector3(i & 1, (i >> 1) & 1, (i >> 2) & 1);
            // Each normal points from the cube's centre (0.5, 0.5, 0.5) out through its corner, so
            // corner 0 gets (-1, -1, -1) divided by the square root of 3.
            mesh.normals[i] = (mesh.vertices[i] - Vector3.one * 0.5f).normalized;
            mesh.uv[i] = new Vector2(i & 1, (i >> 1) & 1);
        }
        // There are 36 indices: two triangles for each of the six faces. The first pair, 0 2 1 and
        // 1 2 3, covers the face at z 0.
        mesh.triangles = new[] { 0, 2, 1, 1, 2, 3, 4, 5, 6, 5, 7, 6, 0, 1, 4, 1, 5, 4, 2, 6, 3, 3, 6, 7, 0, 4, 2, 2, 4, 6, 1, 3, 5, 3, 7, 5 };
        return mesh;
    }
}
