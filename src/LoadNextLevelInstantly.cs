/*
 * Starts loading scene 1 additively in the background and clears LoadLevel. Load then sets
 * LoadLevel to 1 and removes this object.
 */
using UnityEngine;

public class LoadNextLevelInstantly : MonoBehaviour {

    public GameObject NextLevel;
    public static LoadNextLevelInstantly instance;
	// Use this for initialization
	void Start () {
        PlayerPrefs.SetInt("LoadLevel", 0);
        instance = this;
        
        Application.LoadLevelAdditiveAsync(1);
	}
	
	public void Load () 
    {
        PlayerPrefs.SetInt("LoadLevel", 1);
        Destroy(gameObject);
	}
}
