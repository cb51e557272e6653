// Stand-in for the DisplayMetricsAndroid helper: the display's size and density, taken from Screen.
using UnityEngine;

public static class DisplayMetricsAndroid
{
	public static int WidthPixels
	{
		get { return Screen.width; }
	}

	public static int HeightPixels
	{
		get { return Screen.height; }
	}

	public static float XDPI
	{
		get { return Screen.dpi; }
	}

	public static float YDPI
	{
		get { return Screen.dpi; }
	}
}
