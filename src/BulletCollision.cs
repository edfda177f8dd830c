using UnityEngine;

// Player bullet collide and destroy on hit
public class BulletCollision : MonoBehaviour {

    public float BulletDamage = 2.5f;
    /* On collide with something
    * damage enemies and destroy the bullet
    */
    void OnTriggerEnter(Collider other)
    {
        string tag = other.gameObject.tag;
        switch (tag)
        {
            case "Player":
                break;
            case "BulletPass":
                break;
            // Every object tagged Enemy needs a HealthManager on the same object as its collider.
            case "Enemy": // Get enemy HealthManager Script and call DecrementHealth
                Debug.Log("[DEBUG] Hit");
                other.GetComponent<HealthManager>().DecrementHealth(BulletDamage);
                Destroy(gameObject);
                break;
            default:
                Debug.Log("[DEBUG] Bullet Hit: " + other.gameObject.name);
                Destroy(gameObject);
                break;


        }
    }
}
