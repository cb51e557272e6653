using UnityEngine;

/// <summary>
/// The level end's stars: as many are lit as RALVENIXGameConstants.currentStarCount says.
/// </summary>
public class LevelEnd : MonoBehaviour
{
	public GameObject[] Stars = new GameObject[0];

	void Start()
	{
		UpdateStars();
	}

	public void UpdateStars()
	{
		for (int i = 0; i < Stars.Length; i++)
		{
			Stars[i].SetActive(i < RALVENIXGameConstants.currentStarCount);
		}
	}
}
