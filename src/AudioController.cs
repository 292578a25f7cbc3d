/*
 * Plays sounds through the AudioSource on the same object: a looping background clip, and one-shot
 * clips picked from Audios by index.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {

    public AudioClip BackgroundMusic;
    public AudioClip[] Audios;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void playMainSound()
    {
        this.GetComponent<AudioSource>().clip = BackgroundMusic;
        this.GetComponent<AudioSource>().loop = true;
        this.GetComponent<AudioSource>().Play();
    }

    public void playHitSound()
    {
        // Index 0 is the hit clip, and PlayOneShot layers it over the looping music without
        // replacing the assigned clip.
        this.GetComponent<AudioSource>().PlayOneShot(Audios[0]);
    }

    public void StopMainSound()
    {
        this.GetComponent<AudioSource>().loop = false;
        this.GetComponent<AudioSource>().Stop();
    }
    public void playMissSound()
    {
        this.GetComponent<AudioSource>().PlayOneShot(Audios[1]);
    }
}
