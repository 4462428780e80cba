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
        for (int i = 0; i < eo.Length; i++)
        {
            nearesttarget = eo[0].dist;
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
