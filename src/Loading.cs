using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {
	// Use this for initialization
	void Start () {
        // Loads the scene after this one in build order, so this scene must not be last.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);

    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
