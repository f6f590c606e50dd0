using UnityEngine;

/// <summary>
/// A banner: shown when not disabled, between sDate and eDate (an empty date is no bound), on
/// the platforms that pf names; its button opens url.
/// </summary>
[System.Serializable]
public class bannerData {
	public bool isDisable;
	public string sDate = string.Empty;
	public string eDate = string.Empty;
	public bannerpf pf;
	public Texture2D txBanner;
	public string url;
}
