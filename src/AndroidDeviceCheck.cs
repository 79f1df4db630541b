/*
 * Sorts an Android device into phone or tablet classes by its screen diagonal. Each method
 * recomputes the diagonal from the display's pixel counts divided by its DPI values, using
 * `DisplayMetricsAndroid`. Each call overwrites the shared static fields.
 */
using UnityEngine;

public class AndroidDeviceCheck : MonoBehaviour {


	public static double androidDevSize;
	static float screenWidth;
	static float screenHeight;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static bool isAndroidPhone()
	{
		screenWidth = DisplayMetricsAndroid.WidthPixels / DisplayMetricsAndroid.XDPI;
		screenHeight = DisplayMetricsAndroid.HeightPixels / DisplayMetricsAndroid.YDPI;
		
		// The diagonal is Pythagoras on the two physical sides, so 2.5 by 4.5 gives sqrt(6.25 +
		// 20.25) ≈ 5.15, which counts as a phone.
		androidDevSize = Mathf.Sqrt(Mathf.Pow(screenWidth, 2) + Mathf.Pow(screenHeight, 2));
		if(androidDevSize>6)				//Not a phone
		{
			return false;
		}else
		return true;
	}

	public static string androidDevType()
	{
		screenWidth = DisplayMetricsAndroid.WidthPixels / DisplayMetricsAndroid.XDPI;
		screenHeight = DisplayMetricsAndroid.HeightPixels / DisplayMetricsAndroid.YDPI;
		
		androidDevSize = Mathf.Sqrt(Mathf.Pow(screenWidth, 2) + Mathf.Pow(screenHeight, 2));
		// The ranges are open at both ends. A diagonal of exactly 6, exactly 8, or 11 and above
		// falls through to "checkforkindle". `isAndroidPhone` treats exactly 6 as a phone.
		if(androidDevSize>6 && androidDevSize<8)		//AndroidTAB7inches
		{
			return "androidTAB7inches";
		}else if(androidDevSize>8 && androidDevSize<11)	//AndroidTAB10inches
		{
			return "androidTAB10inches";
		}else if(androidDevSize<6)		//Android Phone
		{
			return "androidPhone";
		}
		else{		//Means Kindle Devices else condition comes
			return "checkforkindle";
		}
	}

	public static string chekDeviceName()
	{
		return SystemInfo.deviceModel;
	}



}
