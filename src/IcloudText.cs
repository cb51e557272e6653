/*
 * Caches the attached Text component in Awake and hides its GameObject in Start.
 */
using UnityEngine;

public class IcloudText : MonoBehaviour
{

    UnityEngine.UI.Text text;
    // Use this for initialization
    void Awake()
    {
        text = this.GetComponent<UnityEngine.UI.Text>();
    }
    void Start()
    {
        text.gameObject.SetActive(false);
    }
}
