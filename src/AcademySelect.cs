using UnityEngine;
using Prime31;
using UnityEngine.SceneManagement;


/// <summary>
/// Holds no behaviour; the Start and Update methods are empty.
/// </summary>
public class AcademySelect : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
}
