using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Loading screen's driving tips: a random one is shown, and the next every TipDuration
/// seconds.
/// </summary>
public class LoadingTips : MonoBehaviour
{
	public Text TipText;
	public string[] Tips = new string[0];
	public float TipDuration = 3f;

	int currentTip;

	void Start()
	{
		if (Tips.Length == 0)
		{
			return;
		}
		currentTip = Random.Range(0, Tips.Length);
		ShowTip();
		InvokeRepeating("NextTip", TipDuration, TipDuration);
	}

	void NextTip()
	{
		currentTip = (currentTip + 1) % Tips.Length;
		ShowTip();
	}

	void ShowTip()
	{
		TipText.text = Tips[currentTip];
	}
}
