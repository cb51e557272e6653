/*
 * Reports a click on this reward box to RewardInterface, passing the box's coin amount and index
 * as they are when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardBox : MonoBehaviour {

    public Button BoxButton;
    [SerializeField] public int coins;
    public int index;

	// Use this for initialization
	void Awake () {
        BoxButton = GetComponent<Button>();
    }

    void Start()
    {
        // RewardInterface.instance is read only when clicked, so it need not exist yet at Start.
        BoxButton.onClick.AddListener(() => {
            RewardInterface.instance.RewardBoxOpened(coins, index);
        });
    }
}
