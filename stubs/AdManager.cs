// Stand-in for the ad service's object: it shows no ad. Its interstitial stays open for a moment
// of game time, then the game goes on to the title (Manager.startTitle).
using System.Collections;
using UnityEngine;

public class AdManager : MonoBehaviour
{
	public float seconds = 1;

	public void ShowInterstitial()
	{
		Debug.Log("AdManager: interstitial open (no ad)");
		StartCoroutine(Close());
	}

	IEnumerator Close()
	{
		yield return new WaitForSeconds(seconds);
		Debug.Log("AdManager: interstitial closed");
		GameObject.FindWithTag("MainCamera").SendMessage("startTitle");
	}
}
