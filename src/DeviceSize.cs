/*
 * Sorts the main camera's aspect ratio into a ScreenAspect value, flags a tall 1:2 portrait
 * screen, and estimates the diagonal in inches to tell phones from tablets. The state is static
 * and the object persists across scenes.
 */
using UnityEngine;

public class DeviceSize : MonoBehaviour
{
	static float screenWidth;
	static float screenHeight;
	public static double devSize;
	public static ScreenAspect m_curAspectRatio;

	public enum ScreenAspect
	{
		ASPECT_3_2,
		ASPECT_4_3,
		ASPECT_5_3,
		ASPECT_16_9,
		ASPECT_16_10,
		ASPECT_80_47,
		ASPECT_128_69,
		ASPECT_128_75,
		ASPECT_427_240,
		ASPECT_2048_1536,
		ASPECT_2160_1080,
		ASPECT_2436_1125
	}

	/// <summary>
	/// True when W/H is within 0.02 of Camera.main.aspect; for example, aspect 1.7778 against 16:9
	/// gives (16 - 16.0002)/9, about 0.00002. Camera.main must exist.
	/// </summary>
	static bool isAspectRatio(int W, int H)
	{
		if (Mathf.Abs((W - Camera.main.aspect * H) / H) <= 0.02f)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Every test runs and the last match wins. For example, 2048:1536 equals 4:3, so a 4:3 screen
	/// ends as ASPECT_2048_1536. If nothing matches, the previous value is kept.
	/// </summary>
	void detectAspectRatio()
	{
		if (isAspectRatio(3, 2))
		{
			m_curAspectRatio = ScreenAspect.ASPECT_3_2;
		}
		if (isAspectRatio(4, 3))
		{
			m_curAspectRatio = ScreenAspect.ASPECT_4_3;
		}
		if (isAspectRatio(5, 3))
		{
			m_curAspectRatio = ScreenAspect.ASPECT_5_3;
		}
		if (isAspectRatio(16, 9))
		{
			m_curAspectRatio = ScreenAspect.ASPECT_16_9;
		}
		if (isAspectRatio(16, 10))
		{
			m_curAspectRatio = ScreenAspect.ASPECT_16_10;
		}
		if (isAspectRatio(80, 47))
		{
			m_curAspectRatio = ScreenAspect.ASPECT_80_47;
		}
		if (isAspectRatio(128, 69))
		{
			m_curAspectRatio = ScreenAspect.ASPECT_128_69;
		}
		if (isAspectRatio(128, 75))
		{
			m_curAspectRatio = ScreenAspect.ASPECT_128_75;
		}
		if (isAspectRatio(427, 240))
		{
			m_curAspectRatio = ScreenAspect.ASPECT_427_240;
		}
		if (isAspectRatio(2048, 1536))
		{
			m_curAspectRatio = ScreenAspect.ASPECT_2048_1536;
		}
		if (isAspectRatio(2160, 1080))
		{
			m_curAspectRatio = ScreenAspect.ASPECT_2160_1080;
		}
		if (isAspectRatio(2436, 1125))
		{
			m_curAspectRatio = ScreenAspect.ASPECT_2436_1125;
		}
	}

	/// <summary>
	/// Diagonal in inches from pixels over DPI per axis; 1080 by 1920 pixels at 400 DPI gives 2.7
	/// and 4.8 inches, a diagonal of about 5.5, so the device counts as a phone. Above 6.5 inches
	/// it does not.
	/// </summary>
	public static bool isPhone()
	{
		screenWidth = DisplayMetricsAndroid.WidthPixels / DisplayMetricsAndroid.XDPI;
		screenHeight = DisplayMetricsAndroid.HeightPixels / DisplayMetricsAndroid.YDPI;
		devSize = Mathf.Sqrt(Mathf.Pow(screenWidth, 2f) + Mathf.Pow(screenHeight, 2f));
		if (devSize > 6.5)
		{
			return false;
		}
		return true;
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		detectAspectRatio();
		// Width 1080 over height 2160 matches an aspect near 0.5, a portrait screen twice as tall
		// as it is wide.
		if (isAspectRatio(1080, 2160))
		{
			RALVENIXGameConstants.isPhoneX = true;
		}
	}

	void Start()
	{
	}
}
