/*
 * A bullet that expires after three seconds and, on trigger contact, sends 10 damage to the side
 * it targets, then destroys itself.
 */
using UnityEngine;

public class BulletFireHandler : MonoBehaviour {

    public bool Player;
    void Start()   
    {     
        Destroy (gameObject,3);     
    }

    void OnTriggerEnter (Collider col) {
        if(col.CompareTag("enemy")&&Player)
        {
            col.SendMessage("AddDamage", 10.0f, SendMessageOptions.DontRequireReceiver);
            Destroy(gameObject);
        }
        else if(col.CompareTag("Pick")&&!Player)
        {
            // SendMessageUpwards also reaches the collider's parents.
            col.SendMessageUpwards("playerhit", 10.0f, SendMessageOptions.DontRequireReceiver);
            Destroy(gameObject);
        }
    }
}
