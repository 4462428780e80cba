/*
 * Tracks the distance to the nearest listed enemy while a collider tagged enemy stays in its
 * trigger.
 */
using UnityEngine;

public class TargetRange : MonoBehaviour
{
    [System.Serializable]
    public class EnemyObject
    {
        public Transform enemy;
        public float dist;
    }
    public EnemyObject[] eo;
    public float nearesttarget;
    public void busted()
    {
        // Starting at infinity means the first enemy always becomes the nearest. With an empty
        // array the value stays infinite.
        nearesttarget = Mathf.Infinity;
        for (int i = 0; i < eo.Length; i++)
        {
            eo[i].dist = Vector3.Distance(eo[i].enemy.position, transform.position);
            if (eo[i].dist < nearesttarget)
            {
                print("enemy  :" + i + "  " + eo[i].dist);
                nearesttarget = eo[i].dist;
            }
        }

    }

    void Update()
    {
    }

    void OnTriggerStay(Collider col)
    {
        if (col.tag == "enemy")
        {
            print("into tag");
            busted();
        }
    }
}
