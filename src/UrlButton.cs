/*
 * Makes the attached Button log an analytics event tagged with Data and then open Url; Start
 * clears existing listeners first so each click runs the handler once.
 */
using UnityEngine;
using UnityEngine.UI;

public class UrlButton : MonoBehaviour {
    public string Url = "https://play.google.com/store/apps/dev?id=DEVELOPER_ID";
    public string Data = "NoData";	

	// Use this for initialization
	void Start () {
        this.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
        this.gameObject.GetComponent<Button>().onClick.AddListener(Click_Event);
	}

    void Click_Event()
    {
        Single<AnalyticsManager>.ins.LogEvent("UrlButton", "OnClick", Data, 0);
        Application.OpenURL(Url);
    }
}
