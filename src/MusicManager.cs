/*
 * Switches between two music sources by name: PlaySong stops the source it started last, then
 * plays the requested one and remembers it; an unknown name only stops the current song.
 */
using UnityEngine;

/* Example of how to use
 * 
 * MusicManager mm = GameObject.Find("MusicManager").GetComponent<MusicManager>();
 * mm.PlaySong("Bioshock");
*/
public class MusicManager : MonoBehaviour 
{
	private string lastSong;

	public AudioSource bio;
	public AudioSource por;

	public void PlaySong(string song)
	{
		switch (lastSong)
		{
			case "Bioshock":
				bio.Stop();
				break;
			case "Portal":
				por.Stop();
				break;
		}

		switch (song)
		{
			case "Bioshock":
				lastSong = "Bioshock";
				bio.Play();
				break;
			case "Portal":
				lastSong = "Portal";
				por.Play();
				break;
		}
	}
}
