/*
 * Sets the "Swimming" PlayerPrefs key to 1 while a collider tagged Player is inside this trigger,
 * and to 0 when it leaves. The key is not saved here.
 */
using UnityEngine;

public class Water : MonoBehaviour {
    public GameObject TimeObject;
    public GameObject WaterTop;
    public GameObject WaterBottom;
    public Material MaterialDay;
    public Material MaterialNight;

    void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            PlayerPrefs.SetInt("Swimming", 1);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            PlayerPrefs.SetInt("Swimming", 0);
        }
    }
}
