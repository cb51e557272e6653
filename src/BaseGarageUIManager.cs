using UnityEngine;

/// <summary>
/// The garage's colour controls: the preset palette and the unlock button until the colour slider
/// is bought, then the slider.
/// </summary>
public class BaseGarageUIManager : MonoBehaviour
{
	public static BaseGarageUIManager instance;

	public GameObject ColorPallete;
	public GameObject PurchaseSlider;
	public GameObject PurchaseSliderUnlockCoins;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		bool sliderBought = RALVENIXGameConstants.IsColorPickerPurchased;
		ColorPallete.SetActive(!sliderBought);
		PurchaseSliderUnlockCoins.SetActive(!sliderBought);
		PurchaseSlider.SetActive(sliderBought);
	}
}
