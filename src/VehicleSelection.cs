/*
 * Drives the vehicle-choice screen. The PlayerPrefs string "Selection" decides whether the police
 * or the gangster panel is shown. Children of "Main Camera" serve as the car models, and a model's
 * child index is its id minus one: police ids are 1–2 and gangster ids are 3–4. Start shows the
 * side's default car and writes the default ids, Update spins the current cars, and OnNext and
 * OnPrev step through the range, swap the visible models and save the id. The static vehicle holds
 * the chosen id, which enemyfire and navmeshhandler use as a 1-based index into
 * GameManager.vehicles.
 */
using UnityEngine;
using DG.Tweening;

public class VehicleSelection : MonoBehaviour
{
    
    /// <summary>
    /// Current police id, kept in 1..2 by OnNext and OnPrev; its model is Main Camera child
    /// PoliceId - 1.
    /// </summary>
    private int PoliceId = 1;

    /// <summary>
    /// Current gangster id, kept in 3..4, so its model starts as camera child 2.
    /// </summary>
    private int GangsterId = 3;

    /// <summary>
    /// Chosen vehicle id. It is static, so it outlives the scene load in OnSelect and other classes
    /// read it directly.
    /// </summary>
    public static int vehicle;
    /// <summary>
    /// Start clears it, and only OnBack sets it to true, just before it loads the main menu.
    /// </summary>
    public static bool modebool = false;
    // Use this for initialization
    void Awake()
    {
        Debug.Log("new level"+PlayerPrefs.GetString("Selection"));

    }
    void Start ()
    {
        modebool = false;
        // Time.deltaTime scales with timeScale, so a zero scale left in place would freeze
        // RotateCar.
        Time.timeScale = 1;
       SetDefaultCar();


        // This uses Contains, not equality, so any selection string holding "police" matches; when
        // neither word appears, no panel or model is activated.
        if (PlayerPrefs.GetString("Selection").Contains("police"))
        {
            GameObject.Find("Canvas").transform.GetChild(0).GetChild(0).gameObject.SetActive(true);

            GameObject.Find("Main Camera").transform.GetChild(PoliceId - 1).gameObject.SetActive(true);

        }
        else if (PlayerPrefs.GetString("Selection").Contains("gangster"))
        {
            GameObject.Find("Canvas").transform.GetChild(0).GetChild(1).gameObject.SetActive(true);

            GameObject.Find("Main Camera").transform.GetChild(GangsterId - 1).gameObject.SetActive(true);
        }
        GoogleAnalyticsV4.getInstance().LogScreen("VehicleSelection");
    }
      
	
	// Update is called once per frame
	void Update ()
    {
        RotateCar();
    }

    /// <summary>
    /// Writes both default ids, then reads back the one for the selected side, so vehicle becomes 1
    /// for police or 3 for gangster; with neither word, it keeps its last value.
    /// </summary>
    void SetDefaultCar()
    {
        PlayerPrefs.SetInt("PoliceId",PoliceId);
        PlayerPrefs.SetInt("GangsterId",GangsterId);
        if (PlayerPrefs.GetString("Selection").Contains("police"))
        {

            vehicle = PlayerPrefs.GetInt("PoliceId",PoliceId);
        }
        else if (PlayerPrefs.GetString("Selection").Contains("gangster"))
        {

            vehicle = PlayerPrefs.GetInt("GangsterId",GangsterId);
        }
    }

    public float carRotationSpeed=45f;
    void RotateCar()
    {
        // Both current models spin every frame, whichever side is active, at carRotationSpeed
        // degrees per second; for example, 45 × 0.0167 s ≈ 0.75° per frame at 60 fps.
        GameObject.Find("Main Camera").transform.GetChild(PoliceId - 1).Rotate(0, Time.deltaTime * carRotationSpeed, 0);           
        GameObject.Find("Main Camera").transform.GetChild(GangsterId - 1).Rotate(0, Time.deltaTime * carRotationSpeed, 0);

    }
    /// <summary>
    /// Steps forward only from the minimum id: police 1→2 hides child 0 and shows child 1, and
    /// gangster 3→4 hides child 2 and shows child 3; at the maximum, nothing happens.
    /// </summary>
    public void OnNext()
    {
        
        if (PlayerPrefs.GetString("Selection").Contains("police"))
        {
            Debug.Log("into police selection");
            if (PoliceId < 2)
            {
                PoliceId++;
                GameObject.Find("Main Camera").transform.GetChild(PoliceId -2).gameObject.SetActive(false);
             
                GameObject.Find("Main Camera").transform.GetChild(PoliceId - 1).gameObject.SetActive(true);

                // Turns on child 1 of the side's panel; OnPrev turns the same child off when
                // stepping back.
                GameObject.Find("Canvas").transform.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(true);
                

                PlayerPrefs.SetInt("PoliceId", PoliceId);

                vehicle = PlayerPrefs.GetInt("PoliceId");

              
            }

        }
        if (PlayerPrefs.GetString("Selection").Contains("gangster"))
        {
            Debug.Log("into gangster selection");
            if (GangsterId < 4)
            {
                GangsterId++;
                GameObject.Find("Main Camera").transform.GetChild(GangsterId -2).gameObject.SetActive(false);

                GameObject.Find("Main Camera").transform.GetChild(GangsterId - 1).gameObject.SetActive(true);

                GameObject.Find("Canvas").transform.GetChild(0).GetChild(1).GetChild(1).gameObject.SetActive(true);
                
                PlayerPrefs.SetInt("GangsterId", GangsterId);

                vehicle = PlayerPrefs.GetInt("GangsterId");

                
            }
        }
    }

    /// <summary>
    /// Checks no selection. Only OnNext raises an id above its minimum, and only for the selected
    /// side, so in practice only that side steps back; for example, PoliceId 2→1 hides child 1 and
    /// shows child 0.
    /// </summary>
    public void OnPrev()
    {
        
        if (PoliceId > 1)
        {
            PoliceId--;                      
            // After the decrement, PoliceId equals the child index of the model just left (id 2 →
            // child 1).
            GameObject.Find("Main Camera").transform.GetChild(PoliceId).gameObject.SetActive(false);

            GameObject.Find("Main Camera").transform.GetChild(PoliceId -1).gameObject.SetActive(true);

            GameObject.Find("Canvas").transform.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
           
            PlayerPrefs.SetInt("PoliceId", PoliceId);

            vehicle = PlayerPrefs.GetInt("PoliceId");
        }

        if (GangsterId > 3)
        {           
            GangsterId--;           
            GameObject.Find("Main Camera").transform.GetChild(GangsterId).gameObject.SetActive(false);

            GameObject.Find("Main Camera").transform.GetChild(GangsterId -1).gameObject.SetActive(true);

            GameObject.Find("Canvas").transform.GetChild(0).GetChild(1).GetChild(1).gameObject.SetActive(false);
            
            PlayerPrefs.SetInt("GangsterId", GangsterId);

            vehicle = PlayerPrefs.GetInt("GangsterId");
        }
    }

    public void OnBack()
    {
        modebool = true;
        Application.LoadLevel("MainMenu");
    }
    /// <summary>
    /// Loads the level list, then shows an interstitial unless the remove-ads pref is nonzero; an
    /// unset pref reads as 0, so ads show by default.
    /// </summary>
    public void OnSelect()
    {
       
        Application.LoadLevel("LevelSelection");
        if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 0)
        {    
            MoPubAds.showAd(MoPubAds._interstitialOnStartId);
        }
    }
}
