using UnityEngine;

/// <summary>
/// Empty component with no behaviour of its own.
/// </summary>
public class SceneMode : MonoBehaviour
{

	// Update is called once per frame
	void Update ()
    {
    }
}
