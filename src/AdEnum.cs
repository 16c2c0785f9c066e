public enum AdEnum {
	AdMob,
	UnityAd
}
