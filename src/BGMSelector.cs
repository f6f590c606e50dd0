/*
 * Swaps the stage's main BGM for the Christmas track when today falls between November 20 and
 * December 31.
 */
using UnityEngine;

[System.Serializable]
public class BGMSelector : MonoBehaviour {
	//クリスマス用の特殊なBGM
	public AudioSource xmasBGM;
	
	public virtual void Awake() 
	{
		if (Comm.isInTime("11/20", "12/31"))
		{
			StageData scrStageData = (StageData)this.gameObject.GetComponent("StageData");
			scrStageData.bgmMain = xmasBGM;
		}
	}
}
