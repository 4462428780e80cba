/*
 * Sets up one gameplay scene from saved preferences and then keeps a few values updated every
 * frame. Start reads the saved side, vehicle id and level id. It runs one of four switch methods,
 * which calls one of twenty level methods, and then activates the player's vehicle, camera and HUD
 * panel. Each level method activates opponent vehicles, gives them paths from the scene's
 * Pathmanager object, sets the static Gangstercarnumber, moves the player to a starting point and
 * starts AnimateText to type the objective. Update reruns HeightCal and refreshes the busted
 * counter, and OnObjectiveOk ends the typing and hides the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;
using EVP;
using SWS;
using UnityEngine.SceneManagement;

/// <summary>
/// Unity calls Start once before the first Update, and all level setup happens there, so the
/// Inspector arrays must be filled with enough entries before the scene runs.
/// </summary>
public class GameManager : MonoBehaviour {




    /// <summary>
    /// The minimap and compass are pointed at the player's vehicle by GetSelectedVehicle. Several
    /// level methods also set them, but Start runs GetSelectedVehicle after the level method, so
    /// its assignment is the one that stays.
    /// </summary>
    public bl_MiniMap minimaptarget;
    public bl_MMCompass minicomtarget;
    /// <summary>
    /// Set up by index alongside GangsterCars: a level that activates GangsterCars[i] also sets
    /// SM[i]'s pathContainer, onStart and startPoint. Levels use indices 0 to 5, so six entries are
    /// needed.
    /// </summary>
    public splineMove[] SM;
    /// <summary>
    /// Player vehicles by index, as chosen in GetSelectedVehicle: 0 police bike, 1 police car, 2
    /// gangster bike, 3 gangster car.
    /// </summary>
    public Transform[] vehicles;
    /// <summary>
    /// Opponent vehicles, activated only by level methods. Indices 0 to 3 serve the police levels
    /// plus LevelFifteen and Leveltwenty, and 4 and 5 serve the other gangster levels. HeightCal
    /// adjusts the NavMeshAgent on 4 and 5.
    /// </summary>
    public Transform[] GangsterCars;

    /// <summary>
    /// Set only by OnObjectiveOk and never cleared here. Once it is true, AnimateText stops adding
    /// characters.
    /// </summary>
    bool objectiveStop;
    /// <summary>
    /// Spawn transforms indexed by level: level n of each mode moves the player to
    /// StartingPoints[n-1], except LevelSix, which uses index 1 as LevelSeven does. Five entries
    /// are needed.
    /// </summary>
    public Transform[] StartingPoints;

    /// <summary>
    /// Level number per mode, used as 1 to 5 by the switch methods. Start overwrites only the one
    /// for the saved mode, and the others keep their default of 1.
    /// </summary>
    public int bikelevel = 1;
    public int carlevel = 1;
    public int gangsterbike = 1;
    public int gangstercar = 1;

    /// <summary>
    /// Static, so it outlives this component. Every level method sets it to the number of
    /// GangsterCars entries it activates, for example 3 in LevelFour and 4 in LevelFive.
    /// </summary>
    public static int Gangstercarnumber;

    /// <summary>
    /// Recomputed every frame by HeightCal from the player's current height.
    /// </summary>
    public float Yaxis;
    /// <summary>
    /// Read from LevelID in Start. HeightCal uses it to pick which opponents' NavMeshAgents get the
    /// offset.
    /// </summary>
    public int levelid;

    public GameObject objectiveDialog;
    /// <summary>
    /// Text typed so far by AnimateText; each call rebuilds it from empty.
    /// </summary>
    string str;
    public AudioClip AC;
    /// <summary>
    /// Fetched from this GameObject in Start. AnimateText calls PlayOneShot on it, so the
    /// GameObject needs an AudioSource.
    /// </summary>
    AudioSource audio;

    public Text busted;

    /// <summary>
    /// Static, so its value would survive a scene reload; Start sets it back to 0.
    /// </summary>
    public static int enemyDead = 0;

    void Start()
    {

        // Static counters keep their values between scene loads, so both are zeroed before the new
        // level is configured.
        enemyDead = 0;

        audio = GetComponent<AudioSource>();
        enemyhealth.deadenemycount = 0;

        levelid = PlayerPrefs.GetInt("LevelID");


        // A Selection value containing both words takes the police branch, because police is
        // tested first. Each branch stores LevelID in the mode's level field before calling the
        // switch method that reads it.
        if (PlayerPrefs.GetString("Selection").Contains("police"))
        {
            // PoliceId 1 means bike and 2 means car. Any other value configures no level, and
            // GetSelectedVehicle then activates no vehicle either.
            if (PlayerPrefs.GetInt("PoliceId") == 1)
            {
                // The same LevelID also went into levelid above, so the two always match for the
                // chosen mode.
                bikelevel = PlayerPrefs.GetInt("LevelID");
                PoliceBikeLevel();
            }

            else if (PlayerPrefs.GetInt("PoliceId") == 2)
            {
                carlevel = PlayerPrefs.GetInt("LevelID");
                PoliceCarLevel();
            }

        }

        else if (PlayerPrefs.GetString("Selection").Contains("gangster"))
        {
            // GangsterId uses 3 for bike and 4 for car, continuing the PoliceId numbering.
            if (PlayerPrefs.GetInt("GangsterId") == 3)
            {
                gangsterbike = PlayerPrefs.GetInt("LevelID");
                GangsterbikeLevel();
            }

            else if (PlayerPrefs.GetInt("GangsterId") == 4)
            {
                gangstercar = PlayerPrefs.GetInt("LevelID");
                GangsterCarLevel();
            }
        }


        // Runs after the level method, so its minimap and compass targets replace any that the
        // level set.
        GetSelectedVehicle();
        // Hides the banner and logs a screen view for gameplay once setup is done.
        MoPubAds.hideBanner();
        GoogleAnalyticsV4.getInstance().LogScreen("GamePlay");
    }


    /// <summary>
    /// Activates the vehicle, camera child and HUD panel for the saved side and id, then points the
    /// camera scripts, minimap and compass at that vehicle. GameObject.Find only returns active
    /// objects with the exact name, so the scene needs active objects named Canvas and Camera.
    /// </summary>
    void GetSelectedVehicle()
    {
        if (PlayerPrefs.GetString("Selection").Contains("police"))
        {
            if (PlayerPrefs.GetInt("PoliceId") == 1)
            {
                // Canvas child used per mode: 0 police bike, 3 police car, 4 gangster bike, 2
                // gangster car.
                GameObject.Find("Canvas").transform.GetChild(0).gameObject.SetActive(true);
                vehicles[0].gameObject.SetActive(true);
                // Bikes use Camera child 0 with BikeCamera, and cars use child 1 with CarCamera
                // and VehicleCameraController. Each branch activates the child before reading
                // Camera.main, which only returns an enabled camera tagged MainCamera.
                GameObject.Find("Camera").transform.GetChild(0).gameObject.SetActive(true);
                Camera.main.GetComponent<BikeCamera>().target = vehicles[0].transform;
                minimaptarget.m_Target = vehicles[0].gameObject;
                minicomtarget.Target = vehicles[0].transform;
                Debug.Log("Police Bike in GamePlay ");

            }
            else if (PlayerPrefs.GetInt("PoliceId") == 2)
            {
                vehicles[1].gameObject.SetActive(true);
                GameObject.Find("Camera").transform.GetChild(1).gameObject.SetActive(true);
                GameObject.Find("Canvas").transform.GetChild(3).gameObject.SetActive(true);
                Debug.Log("Police Car in GamePlay ");
                minimaptarget.m_Target = vehicles[1].gameObject;
                minicomtarget.Target = vehicles[1].transform;
                // Car modes set the target on both camera scripts. Camera.main must carry both
                // components, otherwise GetComponent returns null and the assignment throws.
                Camera.main.GetComponent<CarCamera>().target = vehicles[1].transform;
                Camera.main.GetComponent<VehicleCameraController>().target = vehicles[1].transform;
            }

        }

        else if (PlayerPrefs.GetString("Selection").Contains("gangster"))
        {
            if (PlayerPrefs.GetInt("GangsterId") == 3)
            {
                vehicles[2].gameObject.SetActive(true);
                GameObject.Find("Camera").transform.GetChild(0).gameObject.SetActive(true);
                Camera.main.GetComponent<BikeCamera>().target = vehicles[2].transform;
                GameObject.Find("Canvas").transform.GetChild(4).gameObject.SetActive(true);
                minimaptarget.m_Target = vehicles[2].gameObject;
                minicomtarget.Target = vehicles[2].transform;
                Debug.Log("gangster bike in GamePlay ");

            }
            else if (PlayerPrefs.GetInt("GangsterId") == 4)
            {
                vehicles[3].gameObject.SetActive(true);
                GameObject.Find("Camera").transform.GetChild(1).gameObject.SetActive(true);
                Camera.main.GetComponent<CarCamera>().target = vehicles[3].transform;
                Camera.main.GetComponent<VehicleCameraController>().target = vehicles[3].transform;
                GameObject.Find("Canvas").transform.GetChild(2).gameObject.SetActive(true);
                minimaptarget.m_Target = vehicles[3].gameObject;
                minicomtarget.Target = vehicles[3].transform;
                Debug.Log("gangster car in GamePlay ");

            }

        }


    }

    /// <summary>
    /// Takes the y position of vehicles[VehicleSelection.vehicle - 1] and adds 87, so a y of 12
    /// gives 99. In gangster mode it writes that value to the NavMeshAgent baseOffset of the
    /// opponents the level activated. VehicleSelection.vehicle must be 1 to 4 to index vehicles.
    /// </summary>
    public void HeightCal()
    {
        Yaxis = vehicles[VehicleSelection.vehicle - 1].transform.position.y;
        Yaxis = Yaxis + 87;

        if (PlayerPrefs.GetString("Selection").Contains("gangster"))
        {

            // In both gangster modes, level 2 activates only GangsterCars[4] and level 3 activates
            // 4 and 5, which is why these cases use those indices. Levels 1, 4 and 5 leave the
            // offsets as the scene set them.
            if (levelid == 2)
            {

                GangsterCars[4].GetComponent<NavMeshAgent>().baseOffset = Yaxis;
            }

            if (levelid == 3)
            {
                GangsterCars[4].GetComponent<NavMeshAgent>().baseOffset = Yaxis;
                GangsterCars[5].GetComponent<NavMeshAgent>().baseOffset = Yaxis;
            }
        }

    }

    /// <summary>
    /// Calling HeightCal every frame keeps the offset following the player's current height.
    /// </summary>
    void Update()
    {
        HeightCal();

        // Shows the count that Start reset to 0, refreshed every frame.
        busted.text = enemyhealth.deadenemycount.ToString();
    } // update


    #region Police Bike Waypoints
    /// <summary>
    /// Maps bikelevel 1 to 5 onto LevelOne to LevelFive. Any other value does nothing, so no
    /// opponent is activated and no objective is typed.
    /// </summary>
    public void PoliceBikeLevel()
    {

        switch (bikelevel)
        {
            default:

                break;
            case 1:
                LevelOne();
                break;

            case 2:
                LevelTwo();
                break;

            case 3:
                LevelThree();
                break;

            case 4:
                LevelFour();
                break;

            case 5:
                LevelFive();
                break;

        }

    } //create level




    #endregion Police Bike Waypoints

    #region Police car waypoints

    /// <summary>
    /// Maps carlevel 1 to 5 onto LevelSix to LevelTen. Any other value only prints a message.
    /// </summary>
    public void PoliceCarLevel()
    {

        switch (carlevel)
        {
            default:
                print("Ye to LOL ho gya");
                break;
            case 1:
                LevelSix();
                break;

            case 2:
                LevelSeven();
                break;

            case 3:
                LevelEight();
                break;

            case 4:
                LevelNine();
                break;

            case 5:
                LevelTen();
                break;

        }

    } //create level

    #endregion Police car waypoints


    #region Gangster Bike Waypoints
    /// <summary>
    /// Maps gangsterbike 1 to 5 onto LevelEleven to LevelFifteen. Any other value does nothing.
    /// </summary>
    public void GangsterbikeLevel()
    {

        switch (gangsterbike)
        {
            default:

                break;
            case 1:
                LevelEleven();
                break;

            case 2:
                LevelTwelve();
                break;

            case 3:
                LevelThirteen();
                break;

            case 4:
                LevelFourteen();
                break;
                
            case 5:
                LevelFifteen();
                break;

        }

    }//create level
    #endregion Gangster Bike WayPoints

    #region Gangsters Car Waypoints

    /// <summary>
    /// Maps gangstercar 1 to 5 onto Levelsixteen to Leveltwenty. Any other value does nothing.
    /// </summary>
    public void GangsterCarLevel()
    {

        switch (gangstercar)
        {
            default:

                break;
            case 1:
                Levelsixteen();
                break;
            case 2:
                Levelseventeen();
                break;
            case 3:
                Leveleighteen();
                break;
            case 4:
                Levelnineteen();
                break;
            case 5:
                Leveltwenty();
                break;
        }

    }//create level

    #endregion Gangsters Car Waypoints

    #region Police Bike Levels

    /// <summary>
    /// Shows the pattern shared by the chase levels: for each opponent i, give SM[i] a Pathmanager
    /// child, activate GangsterCars[i], set onStart and startPoint, then move the player.
    /// Pathmanager must be an active object whose children carry PathManager components.
    /// </summary>
    public void LevelOne()
    {
        print("Into Level 1");     
        // Runs as a coroutine, so the objective types out over frames. This 46-character string
        // takes about 4.6 seconds at 0.1 s per character.
        StartCoroutine(AnimateText("Chase and Destroy The Gangster Vehicle On road"));
        SM[0].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(0).GetComponent<PathManager>();
        Gangstercarnumber = 1;
        GangsterCars[0].gameObject.SetActive(true);
        SM[0].onStart = true;
        SM[0].startPoint = 1;
        vehicles[0].transform.position = StartingPoints[0].transform.position;
    }

    /// <summary>
    /// Air version of LevelOne: one opponent, index 2, on Pathmanager child 1. It also points the
    /// minimap and compass at the police bike.
    /// </summary>
    public void LevelTwo()
    {
        print("Into Level 2");     
        StartCoroutine(AnimateText("Chase and Destroy The Gangster Vehicle In Air"));


        SM[2].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(1).GetComponent<PathManager>();
        Gangstercarnumber = 1;
        minimaptarget.m_Target = vehicles[0].gameObject;
        minicomtarget.Target = vehicles[0].transform;
        GangsterCars[2].gameObject.SetActive(true);
        SM[2].onStart = true;
        SM[2].startPoint = 1;


        // Disables TireRotation on the first four children of the opponent. Each such vehicle must
        // have at least four children carrying that component, or GetChild or the component access
        // throws.
        for (int a = 0; a < 4; a++)
        {
            GangsterCars[2].transform.GetChild(a).GetComponent<TireRotation>().enabled = false;
        }

        vehicles[0].transform.position = StartingPoints[1].transform.position;
    }

    /// <summary>
    /// Two opponents: 1 on path child 1 and 2 on path child 2, both started at point 1 and both
    /// with TireRotation turned off.
    /// </summary>
    public void LevelThree()
    {
        print("Into Level 3");     
        StartCoroutine(AnimateText("Chase and Destroy Two Gangster Vehicles In Air"));

        SM[1].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(1).GetComponent<PathManager>();
        SM[2].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(2).GetComponent<PathManager>();
        Gangstercarnumber = 2;
        minimaptarget.m_Target = vehicles[0].gameObject;
        minicomtarget.Target = vehicles[0].transform;
        GangsterCars[2].gameObject.SetActive(true);
        SM[2].onStart = true;
        SM[2].startPoint = 1;

        GangsterCars[1].gameObject.SetActive(true);
        SM[1].onStart = true;
        SM[1].startPoint = 1;
        vehicles[0].transform.position = StartingPoints[2].transform.position;

        for (int a = 0; a < 4; a++)
        {

            GangsterCars[2].transform.GetChild(a).GetComponent<TireRotation>().enabled = false;
            GangsterCars[1].transform.GetChild(a).GetComponent<TireRotation>().enabled = false;

        }
    }

    /// <summary>
    /// Three opponents: 0 and 1 share path child 0 but get startPoint 1 and 15, and 2 uses child 1.
    /// Only opponent 2 has TireRotation turned off.
    /// </summary>
    public void LevelFour()
    {
        print("Into Level 4");     
        StartCoroutine(AnimateText("Chase and Destroy Two Gangster Vehicles On road and One in Air "));
        SM[0].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(0).GetComponent<PathManager>();
        SM[1].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(0).GetComponent<PathManager>();
        SM[2].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(1).GetComponent<PathManager>();
        Gangstercarnumber = 3;
        minimaptarget.m_Target = vehicles[0].gameObject;
        minicomtarget.Target = vehicles[0].transform;
        GangsterCars[2].gameObject.SetActive(true);
        SM[2].onStart = true;
        SM[2].startPoint = 1;

        GangsterCars[0].gameObject.SetActive(true);
        SM[0].onStart = true;
        SM[0].startPoint = 1;

        GangsterCars[1].gameObject.SetActive(true);
        SM[1].onStart = true;
        SM[1].startPoint = 15;
        vehicles[0].transform.position = StartingPoints[3].transform.position;

        for (int a = 0; a < 4; a++)
        {
            GangsterCars[2].transform.GetChild(a).GetComponent<TireRotation>().enabled = false;
        }
    }

    /// <summary>
    /// Four opponents in two pairs that share a path: 0 and 1 on child 0 with startPoint 10 and 1,
    /// and 2 and 3 on child 2 with 1 and 15. TireRotation is turned off for 2 and 3.
    /// </summary>
    public void LevelFive()
    {
        print("Into Level 5");     
        StartCoroutine(AnimateText("Chase and Destroy Two Gangster Vehicles On road and Two in Air "));


        SM[0].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(0).GetComponent<PathManager>();
        SM[1].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(0).GetComponent<PathManager>();
        SM[2].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(2).GetComponent<PathManager>();
        SM[3].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(2).GetComponent<PathManager>();
        Gangstercarnumber = 4;
        minimaptarget.m_Target = vehicles[0].gameObject;
        minicomtarget.Target = vehicles[0].transform;
        GangsterCars[2].gameObject.SetActive(true);
        SM[2].onStart = true;
        SM[2].startPoint = 1;

        GangsterCars[1].gameObject.SetActive(true);
        SM[1].onStart = true;
        SM[1].startPoint = 1;

        GangsterCars[0].gameObject.SetActive(true);
        SM[0].onStart = true;
        SM[0].startPoint = 10;

        GangsterCars[3].gameObject.SetActive(true);
        SM[3].onStart = true;
        SM[3].startPoint = 15;
        vehicles[0].transform.position = StartingPoints[4].transform.position;

        for (int a = 0; a < 4; a++)
        {
            GangsterCars[2].transform.GetChild(a).GetComponent<TireRotation>().enabled = false;
            GangsterCars[3].transform.GetChild(a).GetComponent<TireRotation>().enabled = false;
        }
    }



    #endregion Police Levels

    #region PoliceCarLevel
    /// <summary>
    /// The police car levels repeat the bike layouts with vehicles[1] as the player and paths from
    /// Pathmanager children 2 to 5. This one puts opponent 0 on child 3.
    /// </summary>
    public void LevelSix()
    {
        print("Into Level 6");     
        StartCoroutine(AnimateText("Chase and Destroy The Gangster Vehicle On road"));
        SM[0].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(3).GetComponent<PathManager>();
        Gangstercarnumber = 1;
        minimaptarget.m_Target = vehicles[1].gameObject;
        minicomtarget.Target = vehicles[1].transform;
        GangsterCars[0].gameObject.SetActive(true);
        SM[0].onStart = true;
        SM[0].startPoint = 1;
        vehicles[1].transform.position = StartingPoints[1].transform.position;
    }

    /// <summary>
    /// One opponent, index 2, on path child 4, with TireRotation turned off.
    /// </summary>
    public void LevelSeven()
    {
        print("Into Level 7");     
        StartCoroutine(AnimateText("Chase and Destroy The Gangster Vehicle In Air"));

        SM[2].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(4).GetComponent<PathManager>();
        Gangstercarnumber = 1;
        minimaptarget.m_Target = vehicles[1].gameObject;
        minicomtarget.Target = vehicles[1].transform;
        GangsterCars[2].gameObject.SetActive(true);
        SM[2].onStart = true;
        SM[2].startPoint = 1;
        vehicles[1].transform.position = StartingPoints[1].transform.position;

        for (int a = 0; a < 4; a++)
        {
            GangsterCars[2].transform.GetChild(a).GetComponent<TireRotation>().enabled = false;
        }
    }

    /// <summary>
    /// Opponent 1 on path child 2 and opponent 2 on child 4, both at startPoint 1 with TireRotation
    /// turned off.
    /// </summary>
    public void LevelEight()
    {
        print("Into Level 8");     
        StartCoroutine(AnimateText("Chase and Destroy Two Gangsters Vehicle In Air"));
        SM[1].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(2).GetComponent<PathManager>();
        SM[2].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(4).GetComponent<PathManager>();
        Gangstercarnumber = 2;
        minimaptarget.m_Target = vehicles[1].gameObject;
        minicomtarget.Target = vehicles[1].transform;
        GangsterCars[2].gameObject.SetActive(true);
        SM[2].onStart = true;
        SM[2].startPoint = 1;

        GangsterCars[1].gameObject.SetActive(true);
        SM[1].onStart = true;
        SM[1].startPoint = 1;
        vehicles[1].transform.position = StartingPoints[2].transform.position;

        for (int a = 0; a < 4; a++)
        {
            GangsterCars[2].transform.GetChild(a).GetComponent<TireRotation>().enabled = false;
            GangsterCars[1].transform.GetChild(a).GetComponent<TireRotation>().enabled = false;
        }

    }

    /// <summary>
    /// Opponent 0 on path child 3, opponent 1 on child 4 at startPoint 15, and opponent 2 on child
    /// 5. Only opponent 2 has TireRotation turned off.
    /// </summary>
    public void LevelNine()
    {
        print("Into Level 9");     
        StartCoroutine(AnimateText("Chase and Destroy Two Gangster Vehicles On road and One in Air "));
        SM[0].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(3).GetComponent<PathManager>();
        SM[1].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(4).GetComponent<PathManager>();
        SM[2].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(5).GetComponent<PathManager>();
        Gangstercarnumber = 3;
        minimaptarget.m_Target = vehicles[1].gameObject;
        minicomtarget.Target = vehicles[1].transform;
        GangsterCars[2].gameObject.SetActive(true);
        SM[2].onStart = true;
        SM[2].startPoint = 1;

        GangsterCars[0].gameObject.SetActive(true);
        SM[0].onStart = true;
        SM[0].startPoint = 1;

        GangsterCars[1].gameObject.SetActive(true);
        SM[1].onStart = true;
        SM[1].startPoint = 15;
        vehicles[1].transform.position = StartingPoints[3].transform.position;

        for (int a = 0; a < 4; a++)
        {
            GangsterCars[2].transform.GetChild(a).GetComponent<TireRotation>().enabled = false;
        }

    }

    /// <summary>
    /// Same four-opponent layout as LevelFive, with the pairs on path children 2 and 4.
    /// </summary>
    public void LevelTen()
    {
        print("Into Level 10");     
        StartCoroutine(AnimateText("Chase and Destroy Two Gangster Vehicles On road and Two in Air"));


        SM[0].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(2).GetComponent<PathManager>();
        SM[1].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(2).GetComponent<PathManager>();
        SM[2].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(4).GetComponent<PathManager>();
        SM[3].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(4).GetComponent<PathManager>();
        Gangstercarnumber = 4;
        minimaptarget.m_Target = vehicles[1].gameObject;
        minicomtarget.Target = vehicles[1].transform;
        GangsterCars[2].gameObject.SetActive(true);
        SM[2].onStart = true;
        SM[2].startPoint = 1;

        GangsterCars[1].gameObject.SetActive(true);
        SM[1].onStart = true;
        SM[1].startPoint = 1;

        GangsterCars[0].gameObject.SetActive(true);
        SM[0].onStart = true;
        SM[0].startPoint = 10;

        GangsterCars[3].gameObject.SetActive(true);
        SM[3].onStart = true;
        SM[3].startPoint = 15;
        vehicles[1].transform.position = StartingPoints[4].transform.position;

        for (int a = 0; a < 4; a++)
        {
            GangsterCars[2].transform.GetChild(a).GetComponent<TireRotation>().enabled = false;
            GangsterCars[3].transform.GetChild(a).GetComponent<TireRotation>().enabled = false;
        }
    }

    #endregion Police Car level 

    #region Gangster Bike Levels
    /// <summary>
    /// Escape level: sets no SM paths, activates opponent 4 and turns on a levelfinishpints child,
    /// here 3. Gangster bike escape levels use children 3 to 5 and gangster car ones use 0 to 2, so
    /// that active object needs six children.
    /// </summary>
    public void LevelEleven()
    {
        print("Into Level 11");     
        StartCoroutine(AnimateText("Escape Or Destroy Police Vehicle On road"));
        Gangstercarnumber = 1;
        GameObject.Find("levelfinishpints").transform.GetChild(3).gameObject.SetActive(true);
        GangsterCars[4].gameObject.SetActive(true);


        vehicles[2].transform.position = StartingPoints[0].transform.position;
    }
    /// <summary>
    /// Finish point child 4 and one opponent, index 4, with TireRotation turned off. HeightCal
    /// offsets this opponent because this is level 2.
    /// </summary>
    public void LevelTwelve()
    {
        print("Into Level 12");     
        StartCoroutine(AnimateText("Escape Or Destroy Police Vehicle in Air"));
        Gangstercarnumber = 1;
        GameObject.Find("levelfinishpints").transform.GetChild(4).gameObject.SetActive(true);
        GangsterCars[4].gameObject.SetActive(true);


        vehicles[2].transform.position = StartingPoints[1].transform.position;

        for (int a = 0; a < 4; a++)
        {
            GangsterCars[4].transform.GetChild(a).GetComponent<TireRotation>().enabled = false;
        }
    }
    /// <summary>
    /// Finish point child 5 and opponents 4 and 5, both with TireRotation turned off and both
    /// offset by HeightCal as level 3.
    /// </summary>
    public void LevelThirteen()
    {
        print("Into Level 13");     
        StartCoroutine(AnimateText("Escape Or Destroy Two Police Vehicles in Air"));
        Gangstercarnumber = 2;
        GameObject.Find("levelfinishpints").transform.GetChild(5).gameObject.SetActive(true);
        GangsterCars[4].gameObject.SetActive(true);
        GangsterCars[5].gameObject.SetActive(true);


        vehicles[2].transform.position = StartingPoints[2].transform.position;

        for (int a = 0; a < 4; a++)
        {
            GangsterCars[4].transform.GetChild(a).GetComponent<TireRotation>().enabled = false;
            GangsterCars[5].transform.GetChild(a).GetComponent<TireRotation>().enabled = false;
        }
    }
    /// <summary>
    /// Uses SM[4] and SM[5] with path children 3 and 4 for opponents 4 and 5, both at startPoint 1.
    /// No finish point is turned on.
    /// </summary>
    public void LevelFourteen()
    {
        print("Into Level 14");     
        StartCoroutine(AnimateText("Chase and Destroy Two Gangsters Vehicle On road"));
        SM[4].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(3).GetComponent<PathManager>();
        SM[5].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(4).GetComponent<PathManager>();
        Gangstercarnumber = 2;

        GangsterCars[5].gameObject.SetActive(true);
        SM[5].onStart = true;
        SM[5].startPoint = 1;

        GangsterCars[4].gameObject.SetActive(true);
        SM[4].onStart = true;
        SM[4].startPoint = 1;
        vehicles[2].transform.position = StartingPoints[3].transform.position;

    }
    /// <summary>
    /// Same four-opponent layout as LevelTen, using path children 3 and 5 and moving vehicles[2].
    /// Its minimap and compass assignment to vehicles[1] is replaced by GetSelectedVehicle with
    /// vehicles[2].
    /// </summary>
    public void LevelFifteen()
    {
        print("Into Level 15");     
        StartCoroutine(AnimateText("Destroy Two Police Vehicles On road and Two in Air "));


        SM[0].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(3).GetComponent<PathManager>();
        SM[1].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(3).GetComponent<PathManager>();
        SM[2].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(5).GetComponent<PathManager>();
        SM[3].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(5).GetComponent<PathManager>();
        Gangstercarnumber = 4;
        minimaptarget.m_Target = vehicles[1].gameObject;
        minicomtarget.Target = vehicles[1].transform;
        GangsterCars[2].gameObject.SetActive(true);
        SM[2].onStart = true;
        SM[2].startPoint = 1;

        GangsterCars[1].gameObject.SetActive(true);
        SM[1].onStart = true;
        SM[1].startPoint = 1;

        GangsterCars[0].gameObject.SetActive(true);
        SM[0].onStart = true;
        SM[0].startPoint = 10;

        GangsterCars[3].gameObject.SetActive(true);
        SM[3].onStart = true;
        SM[3].startPoint = 15;
        vehicles[2].transform.position = StartingPoints[4].transform.position;

        for (int a = 0; a < 4; a++)
        {
            GangsterCars[2].transform.GetChild(a).GetComponent<TireRotation>().enabled = false;
            GangsterCars[3].transform.GetChild(a).GetComponent<TireRotation>().enabled = false;
        }
    }
    #endregion Gangster Bike Levels

    #region Gangster Car Levels

    /// <summary>
    /// Escape level for the gangster car: finish point child 0 and opponent 4, with the player
    /// moved to StartingPoints[0].
    /// </summary>
    public void Levelsixteen()
    {
        print("Into Level 16");     
        StartCoroutine(AnimateText("Escape Or Destroy Police Vehicle On road "));
        Gangstercarnumber = 1;
        GameObject.Find("levelfinishpints").transform.GetChild(0).gameObject.SetActive(true);
        GangsterCars[4].gameObject.SetActive(true);


        vehicles[3].transform.position = StartingPoints[0].transform.position;
    }

    /// <summary>
    /// Finish point child 1 and opponent 4 with TireRotation turned off. HeightCal offsets it as
    /// level 2.
    /// </summary>
    public void Levelseventeen()
    {
        print("Into Level 17");     
        StartCoroutine(AnimateText("Escape Or Destroy Police Vehicle in Air"));
        Gangstercarnumber = 1;
        GameObject.Find("levelfinishpints").transform.GetChild(1).gameObject.SetActive(true);
        GangsterCars[4].gameObject.SetActive(true);


        vehicles[3].transform.position = StartingPoints[1].transform.position;

        for (int a = 0; a < 4; a++)
        {
            GangsterCars[4].transform.GetChild(a).GetComponent<TireRotation>().enabled = false;
        }
    }
    /// <summary>
    /// Finish point child 2 and opponents 4 and 5 with TireRotation turned off. HeightCal offsets
    /// both as level 3.
    /// </summary>
    public void Leveleighteen()
    {
        print("Into Level 18");     
        StartCoroutine(AnimateText("Escape Or Destroy Two Police Vehicles in Air"));
        Gangstercarnumber = 2;
        GameObject.Find("levelfinishpints").transform.GetChild(2).gameObject.SetActive(true);
        GangsterCars[4].gameObject.SetActive(true);
        GangsterCars[5].gameObject.SetActive(true);


        vehicles[3].transform.position = StartingPoints[2].transform.position;

        for (int a = 0; a < 4; a++)
        {
            GangsterCars[4].transform.GetChild(a).GetComponent<TireRotation>().enabled = false;
            GangsterCars[5].transform.GetChild(a).GetComponent<TireRotation>().enabled = false;
        }
    }
    /// <summary>
    /// Opponents 4 and 5 on path children 3 and 5, both at startPoint 1, with no finish point.
    /// </summary>
    public void Levelnineteen()
    {
        print("Into Level 19");     
        StartCoroutine(AnimateText("Chase and Destroy Two Gangsters Vehicle On road"));
        SM[4].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(3).GetComponent<PathManager>();
        SM[5].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(5).GetComponent<PathManager>();
        Gangstercarnumber = 2;

        GangsterCars[5].gameObject.SetActive(true);
        SM[5].onStart = true;
        SM[5].startPoint = 1;

        GangsterCars[4].gameObject.SetActive(true);
        SM[4].onStart = true;
        SM[4].startPoint = 1;
        vehicles[3].transform.position = StartingPoints[3].transform.position;

    }
    /// <summary>
    /// Four-opponent layout with pairs on path children 3 and 4, moving vehicles[3].
    /// GetSelectedVehicle later points the minimap and compass at vehicles[3].
    /// </summary>
    public void Leveltwenty()
    {
        print("Into Level 20");     
        StartCoroutine(AnimateText("Destroy Two Civilian Vehicles On road and Two in Air "));


        SM[0].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(3).GetComponent<PathManager>();
        SM[1].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(3).GetComponent<PathManager>();
        SM[2].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(4).GetComponent<PathManager>();
        SM[3].pathContainer = GameObject.Find("Pathmanager").transform.GetChild(4).GetComponent<PathManager>();
        Gangstercarnumber = 4;
        minimaptarget.m_Target = vehicles[1].gameObject;
        minicomtarget.Target = vehicles[1].transform;
        GangsterCars[2].gameObject.SetActive(true);
        SM[2].onStart = true;
        SM[2].startPoint = 1;

        GangsterCars[1].gameObject.SetActive(true);
        SM[1].onStart = true;
        SM[1].startPoint = 1;

        GangsterCars[0].gameObject.SetActive(true);
        SM[0].onStart = true;
        SM[0].startPoint = 10;

        GangsterCars[3].gameObject.SetActive(true);
        SM[3].onStart = true;
        SM[3].startPoint = 15;
        vehicles[3].transform.position = StartingPoints[4].transform.position;

        for (int a = 0; a < 4; a++)
        {
            GangsterCars[2].transform.GetChild(a).GetComponent<TireRotation>().enabled = false;
            GangsterCars[3].transform.GetChild(a).GetComponent<TireRotation>().enabled = false;
        }
    }
    #endregion Gangster Car Levels


    /// <summary>
    /// Types strComplete into the Text on objectiveDialog's first child's first child, one
    /// character every 0.1 s, playing AC once per character. An empty string writes nothing and
    /// leaves the old text in place.
    /// </summary>
    IEnumerator AnimateText(string strComplete)
    {


        int i = 0;
        str = string.Empty;
        // objectiveStop is tested before each character, so setting it ends the typing at the next
        // step.
        while (i < strComplete.Length && !objectiveStop)
        {
            str += strComplete[i++];

            audio.PlayOneShot(AC);
            objectiveDialog.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = str;

            // WaitForSeconds uses scaled time, so the typing pauses while Time.timeScale is 0.
            yield return new WaitForSeconds(0.1f);


        }

    }

    /// <summary>
    /// Sets objectiveStop before hiding the dialog so a running AnimateText exits at its next step.
    /// Nothing here resets the flag, so an objective started later in this scene stops before
    /// typing any character.
    /// </summary>
    public void OnObjectiveOk()
    {
        objectiveStop = true;
        objectiveDialog.SetActive(false);
        StopCoroutine("AnimateText");
    }

 }//class
