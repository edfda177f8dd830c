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
            // Tag matching is case sensitive, so this lowercase "player" case does not match
            // "Player"; those hits fall to default.
            case "player":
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
