using UnityEngine;

// Enemy bullet collide and destroy on hit
public class BulletCollisionEnemy : MonoBehaviour {

    public float BulletDamage = 2.5f;
    /* On collide with something
    * damage the player and destroy the bullet
    */
    void OnTriggerEnter(Collider other)
    {
        string tag = other.gameObject.tag;
        switch (tag)
        {
            case "Enemy":
                break;
            case "BulletPass":
                break;
            // The player's collider object must carry a HealthManager.
            case "Player":
                Debug.Log("[DEBUG] Player Hit");
                other.GetComponent<HealthManager>().DecrementHealth(BulletDamage);
                Destroy(gameObject);
                break;
            default:
                Destroy(gameObject);
                break;
        }
    }
}
