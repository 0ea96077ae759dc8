using UnityEngine;

/// <summary>
/// Hides its object as soon as the scene starts.
/// </summary>
public class HideForAndroid : MonoBehaviour {

	// Use this for initialization
	void Start () {
        gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
