// Stand-in for the Android display-metrics plugin: the device is not here, so the screen's size
// and density are read from Screen.
using UnityEngine;

public static class DisplayMetricsAndroid
{
	public static int WidthPixels { get { return Screen.width; } }
	public static int HeightPixels { get { return Screen.height; } }
	public static float XDPI { get { return Screen.dpi; } }
	public static float YDPI { get { return Screen.dpi; } }
}
