/*
 * Share popup: shows its component on the open-share event and hides it on Awake. Each share
 * button hides the popup, then schedules the Facebook share, or the Twitter share with the
 * localized Let_Us_Play text, through TimeDelay after 0.01 seconds.
 */
using UnityEngine;

public class ShareUI : MonoBehaviour {
	[SerializeField]
	private GameObject component;
	private static System.Action ap;

	private void Awake () {
		GameEvent.EventBase<NotifyOpenShareUI>.AddEventListener ((NotifyOpenShareUI e) => { component.SetActive (true); });
		component.SetActive (false);
	}

	private void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	public void Fb_Share () {
		component.SetActive (false);
		TimeDelay.Instance.AddAction (0.01f, Singleton<ShareManager>.instance.FacebookShare);
	}

	public void Twitter_Share () {
		component.SetActive (false);
		TimeDelay.Instance.AddAction (0.01f, () => { Singleton<ShareManager>.instance.TwitterShare (Singleton<Localization>.instance.GetLable ("Let_Us_Play")); });
	}
}
