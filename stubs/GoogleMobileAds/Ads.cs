// Stand-in for the mobile ad plug-in: the types that src/GoogleMobileAds names, and the demo script's
// onClick, which shows no ad and only logs.
using System;

namespace GoogleMobileAds.Api {
	public class AdRequest { }
	public class AdSize { }
	public class AdFailedToLoadEventArgs : EventArgs { }
	public class CustomNativeEventArgs : EventArgs { }
}

public class GoogleMobileAdsDemoScript {
	public static void onClick() => UnityEngine.Debug.Log("ad stand-in: no ad shown");
}
