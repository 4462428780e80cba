/*
 * Keeps a NavMeshAgent chasing the selected player vehicle. Each frame, the destination is set to
 * GameManager.vehicles[VehicleSelection.vehicle - 1]; the agent then stops when its remaining path
 * is under 40 units and resumes otherwise.
 */
using UnityEngine;



public class navmeshhandler : MonoBehaviour
{
    UnityEngine.NavMeshAgent nav;
    public GameManager veh;
    public float playerdist;
    // Use this for initialization
    void Start ()
    {
        nav = GetComponent<UnityEngine.NavMeshAgent>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        print("Update Of Nav Mesh");
        nav.destination = veh.vehicles[VehicleSelection.vehicle - 1].position; 
        distanceCal();
	}

    public void distanceCal()
    {
        playerdist = nav.remainingDistance;
        if (playerdist < 40)
        {
            nav.Stop();
        }
        else
        {
            nav.Resume();
        }
    }

    
}
