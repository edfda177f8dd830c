/*
 * Holds a float health value, starting at maxhealth, that other scripts raise, lower and read;
 * AreDead reports true at zero or below. When Player is set, Update also shows the floored health
 * on a label and fades a circle image.
 */
using UnityEngine.UI;
using UnityEngine;

public class HealthManager : MonoBehaviour 
{
	private float health;
	public float maxhealth = 10;

	public bool Player;
	public GameObject GreenCircle;
	public GameObject Label;
	private RectTransform rt;
	private float StartingHeight;
	private float StartingY;

	public float DecrementHealth(float f)
	{
		// regular health decrementing code
		 health -= f;
		 return health;
	}

	public float IncrementHealth(float f)
	{
		health += f;
		return health;
	}

	public float GetHealth()
	{
		return health;
	}

	public float GetMaxHealth()
	{
		return maxhealth;
	}

	public bool AreDead()
	{
		if (health <= 0f)
			return true;
		return false;
	}
	
	void Start () 
	{
		health = maxhealth;
	}

	// Update is called once per frame
	void Update () 
	{
		if(Player == true)
		{
			if(health < 0)
			{
				health = 0;
				Application.Quit();
			}
			// Update player hp GUI
			Label.GetComponent<Text>().text = Mathf.Floor(health).ToString();
			// Alpha is health divided by 10, so 5 health gives 0.5.
			GreenCircle.GetComponent<Image>().color = new Color(1f,1f,1f,(health)/10f);
		}         
	}

	void LateUpdate()
	{
	 
	}
}
