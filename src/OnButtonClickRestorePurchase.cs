using GameFramework.UI.Buttons.Components.AbstractClasses;
using UnityEngine;
using UnityEngine.UI;
using Prime31;

/// <summary>
/// On button click restore purchase.
/// </summary>
[RequireComponent(typeof(Button))]
[AddComponentMenu("Game Framework/UI/Buttons/OnButtonClickRestorePurchase")]
public class OnButtonClickRestorePurchase : OnButtonClick
{
    /// <summary>
    /// Handles the On Button Click event.
    /// </summary>
    public override void OnClick()
    {
        // The restore runs on the shared IAP helper instance, which must exist before this button
        // is tapped.
        G2WIAPHelper.instance.RestorePurchases();
    }
}
