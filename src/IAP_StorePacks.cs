/// <summary>
/// Store packs by name: G2WIAPHelper.GetIAPPack finds the pack whose IAPName (the IAP config's name,
/// upper case with underscores) equals the value's name, else the first pack. No code names a pack,
/// so the values come with the IAP config.
/// </summary>
public enum IAP_StorePacks
{
}
