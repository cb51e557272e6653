using UnityEngine;
using UnityEngine.SceneManagement;
using GameFramework.GameObjects.Components;
using GameFramework.UI.Dialogs.Components;

/// <summary>
/// Popup telling the player a purchase needs more coins, blueprints or keys; OK opens the store at
/// that currency's tab.
/// </summary>
public class ShowNotEnoughCurrencyPopUp : Singleton<ShowNotEnoughCurrencyPopUp>
{
	public DialogInstance _popup;
	StorePreference _storePreference;

	protected override void GameSetup()
	{
		if (_popup == null)
		{
			_popup = GetComponent<DialogInstance>();
		}
	}

	public void Show(StorePreference storePreference)
	{
		_storePreference = storePreference;
		_popup.Show("NOT ENOUGH " + storePreference.ToString() + "!", null, null, null, null, null, null, DoneCallback, false, DialogInstance.DialogButtonsType.Custom);
	}

	void DoneCallback(DialogInstance dialogInstance)
	{
		if (dialogInstance.DialogResult != DialogInstance.DialogResults.OK)
		{
			return;
		}
		// Opens the store the way OpenShop does: an open shop switches tab, otherwise the shop
		// scene is added on top.
		RALVENIXGameConstants.MainMenuState = MENUSTATE.Shop_Menu;
		RALVENIXGameConstants._storepreference = _storePreference;
		if (ShopMenu.instance)
		{
			ShopMenu.instance.ShopControl.selectedSegmentIndex = (int)_storePreference;
		}
		else
		{
			SceneManager.LoadScene(MENUSTATE.Shop_Menu.ToString(), LoadSceneMode.Additive);
		}
	}
}
