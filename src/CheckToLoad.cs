using UnityEngine;

public class CheckToLoad : MonoBehaviour {

    public GameObject Obj;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Polls every frame until Load sets the flag, then shows Obj once and removes itself.
        if (PlayerPrefs.GetInt("LoadLevel") == 1)
        {
            Obj.SetActive(true);
            Destroy(gameObject);
        }
	}
}
