/*
 * Moves the object along its local right axis at bulletSpeed units per second once fireclick sets
 * the flag, and deactivates it when no camera renders it.
 */
using UnityEngine;

public class bullet : MonoBehaviour
{
    public bool bulletfire;
    public float bulletSpeed=10f;	
	
	// Update is called once per frame
	void Update ()
    {
        if(bulletfire)
        {
            transform.Translate(Vector3.right*bulletSpeed*Time.deltaTime);
        }
        
	
	}
    void OnBecameInvisible()
    {
        gameObject.SetActive(false);

    }

    public void fireclick()
    {
        bulletfire = true;
    }

}
