/*
 * Handles main menu button messages. Most handlers play the object's AudioSource as a click sound;
 * OnPlay then loads scene 1, and OnRate opens a store page.
 */
using UnityEngine;
using System.Collections;

public class MainUImanager : MonoBehaviour {

    void Awake()
    {
        
    }

	// Use this for initialization
	void Start () 
    {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}




    void OnPlay()
    {
        this.GetComponent<AudioSource>().Play();
        Application.LoadLevel(1);
    }

    void OnRemoveAdds()
    {
        this.GetComponent<AudioSource>().Play();
    }

    void OnRestore()
    {
        this.GetComponent<AudioSource>().Play();
    }

    void OnShare()
    {
        Debug.Log("Shares");
    }

    void OnRate()
    {
        this.GetComponent<AudioSource>().Play();
        Application.OpenURL("https://itunes.apple.com/us/app/abandon-street-basketball/id904211954?ls=1&mt=8");
        StartCoroutine(WaitForRate());
    }

    IEnumerator WaitForRate()
    {
        // Waits 300 seconds and then finishes, with no further action after the wait.
        yield return new WaitForSeconds(300);
    }
}
