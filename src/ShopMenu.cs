/*
 * Shows one shop panel at a time: Awake wires the segmented control to ShowShop, Start selects the
 * stored store preference, and every choice is written back to that preference.
 */
using UnityEngine;
using UnityEngine.UI.Extensions;

/// <summary>
/// The shop: a tab per StorePreference, opened at RALVENIXGameConstants._storepreference.
/// </summary>
public class ShopMenu : MonoBehaviour
{
	public static ShopMenu instance;

	public SegmentedControl ShopControl;
	[Tooltip("One panel per StorePreference, in enum order.")]
	public GameObject[] ShopPanels = new GameObject[0];
	[HideInInspector]
	public int shopIndex;

	void Awake()
	{
		instance = this;
		ShopControl.onValueChanged.AddListener(ShowShop);
	}

	void Start()
	{
		ShopControl.selectedSegmentIndex = (int)RALVENIXGameConstants._storepreference;
		ShowShop((int)RALVENIXGameConstants._storepreference);
	}

	public void ShowShop(int index)
	{
		shopIndex = index;
		RALVENIXGameConstants._storepreference = (StorePreference)index;
		for (int i = 0; i < ShopPanels.Length; i++)
		{
			// Panels match enum values by index; an out-of-range index hides them all.
			ShopPanels[i].SetActive(i == index);
		}
	}
}
