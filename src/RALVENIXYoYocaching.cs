/*
 * Downloads the in-game cross-promotion list once per run and caches each promo on the device. On
 * start and after every scene load, until something has loaded, it fetches JSON from
 * RALVENIXGameConstants.dynamicDataLink and walks the promos under result.ingame_multi_promo. Each
 * new promo image is saved as a PNG in persistent storage, and its URLs are stored in PlayerPrefs.
 * The static flags yoyoLoaded and yoyoClickURL are shared with other code.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.IO;
using UnityEngine.UI;

public class RALVENIXYoYocaching : MonoBehaviour
{
    public static RALVENIXYoYocaching yoyo;
    RawImage yoyoImage;

    public static bool yoyoLoaded = false;
    public static string yoyoClickURL = null;

    /// <summary>
    /// Only the first instance persists across scenes; later copies destroy themselves and return
    /// before subscribing to sceneLoaded.
    /// </summary>
    private void Awake()
    {
        //Create a singleton instance of the controller
        if (yoyo == null)
        {
            DontDestroyOnLoad(gameObject);
            yoyo = this;
        }
        else if (yoyo != this)
        {
            Destroy(gameObject);
            return;
        }
        // A reached instance subscribes once here and never unsubscribes.
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    // Use this for initialization
    private void Start()
    {
        StartCoroutine("FatchDynamicyoyo");
    }

    public bool GetLoadedSceneByName(string name)
    {
        // Checks every loaded scene by name and returns true on the first match.
        for (int i = 0; i < SceneManager.sceneCount; i++)
            if (SceneManager.GetSceneAt(i).name == name)
                return true;
        return false;
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Each scene load retries the fetch until some promo has set yoyoLoaded.
        if (!yoyoLoaded)
        {
            Debug.Log("<UPSELL CACHING> START");
            CheckForYoYo();
        }
    }

    public void CheckForYoYo()
    {
        StartCoroutine("FatchDynamicyoyo");
    }

    IEnumerator FatchDynamicyoyo()
    {
        // Waits one frame at a time until Unity's cache system is ready.
        while (!Caching.ready)
            yield return null;

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            WWW req = new WWW(RALVENIXGameConstants.dynamicDataLink);
            yield return req;
            if (req.error == null)
            {
                Hashtable reqData = (Hashtable)MiniJSON.jsonDecode(req.text);
                Hashtable result = reqData["result"] as Hashtable;
                if (result != null)
                {
                    Hashtable promos = result["ingame_multi_promo"] as Hashtable;
                    if (promos != null)
                    {
                        // Promos are keyed "1" to "n"; the zero-based i is turned into a key by
                        // adding one.
                        for (int i = 0; i < promos.Count; i++)
                        {
                            Hashtable promo = promos[(i + 1).ToString()] as Hashtable;
                            // A promo whose image URL matches the one stored under the zero-based
                            // key is skipped and counts as loaded; a missing entry also counts as
                            // loaded.
                            if (promo != null && PlayerPrefs.GetString("yoyo_image_url" + i) != promo["image_url"].ToString())
                            {
                                // The three requests are made and awaited one after another; only
                                // the image result is checked and kept.
                                WWW www_yoyoImage = new WWW(promo["image_url"].ToString());
                                yield return www_yoyoImage;

                                WWW www_yoyoClickurl = new WWW(promo["click_url"].ToString());
                                yield return www_yoyoClickurl;

                                WWW www_yoyoType = new WWW(promo["campaign"].ToString());
                                yield return www_yoyoType;

                                // A failed image download saves nothing for this promo, and the
                                // loop moves on after one frame.
                                if (!string.IsNullOrEmpty(www_yoyoImage.error))
                                    yield return null;
                                else
                                {
                                    yoyoLoaded = true;

                                    PlayerPrefs.SetInt("yoyoCount", promos.Count);
                                    // Indexing is mixed: promo "1" is stored as yoyo_image_url0,
                                    // also_play_click_url_1, also_play_campaign_1 and
                                    // alsoPlayImg_1.alsoplay.
                                    PlayerPrefs.SetString("yoyo_image_url" + i, promo["image_url"].ToString());
                                    PlayerPrefs.SetString("also_play_click_url_" + (i + 1), promo["click_url"].ToString());
                                    PlayerPrefs.SetString("also_play_campaign_" + (i + 1), promo["campaign"].ToString());
                                    // The downloaded texture is re-encoded to PNG before it is
                                    // written, replacing any earlier file for this slot.
                                    File.WriteAllBytes(Application.persistentDataPath + "/alsoPlayImg_" + (i + 1) + ".alsoplay", www_yoyoImage.texture.EncodeToPNG());
                                }
                            }
                            else
                                yoyoLoaded = true;
                        }
                    }
                }
            }
        }
    }
}
