// Stand-in for the Adunion4Unity ad service SDK: the ad service is not rebuilt; this prints what
// the game asked it to show.
using UnityEngine;

public class Adunion4Unity {
	private static Adunion4Unity instance;

	public static Adunion4Unity Instance {
		get {
			if (instance == null) {
				instance = new Adunion4Unity();
			}
			return instance;
		}
	}

	public void showBannerAd(int position) {
		StandIn.Print("[ad] banner " + position);
	}

	public void closeBannerAd() {
		StandIn.Print("[ad] banner closed");
	}

	public void showInterstitialAd(string description) {
		StandIn.Print("[ad] interstitial " + description);
	}

	public void linkTo(string target) {
		StandIn.Print("[ad] link " + target);
	}
}
