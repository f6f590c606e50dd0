/*
 * Copies the inspector wallpaper list into a static array at startup. Entries with nonzero
 * priority come first, sorted by descending priority, followed by the zero-priority entries in
 * their original order. Static helpers add or spend per-stage points and open WallPaperGui with a
 * mode to return to.
 */
using UnityEngine;
using System.Collections.Generic;

public class wpManager : MonoBehaviour{
	public bool _isEnable;
	public static bool isEnable;
	public static int pointThisTime = 0;
	public static int pointBonus = 0;
	public GameObject objData;
	public wpData[] _arrWpData;
	public static wpData[] arrWpData;

	public virtual void Awake(){
		isEnable = _isEnable;
		arrWpData = new wpData[_arrWpData.Length];
		List<wpData> highArray = new List<wpData>();
		List<wpData> lowArray = new List<wpData>();
		
		for(int i = 0; i < _arrWpData.Length; i++){
			if(_arrWpData[i].priority!=0){
				highArray.Add(_arrWpData[i]);
			}else{
				lowArray.Add(_arrWpData[i]);
			}
		}
	
		
		// List.Sort is not stable, so entries with equal priority may swap places.
		if(highArray.Count > 0){
			highArray.Sort(ComparePriority);
	
			Debug.Log(highArray[0].wpname);
			highArray.AddRange(lowArray);
			lowArray = highArray;
		}

		for(int i = 0; i < _arrWpData.Length; i++){
			_arrWpData[i] = lowArray[i];		
		}
		

		for(int i = 0; i < arrWpData.Length; i++){
			arrWpData[i] = _arrWpData[i];
		}

		if(_isEnable){
			Debug.Log("Wallpaper : O");
		}else{
			Debug.Log("Wallpaper : X");
		}
	}

	public static void addPoint(int d){
		// Earned points go only to the current stage.
		Manager.curStageData.wpPoint += d;
	}
	/// <summary>
	/// Subtracts each cost from every stage with a matching name without a lower bound, so
	/// WallPaperGui checks isPointEnough before calling this.
	/// </summary>
	public static void reducePoint(pointData[] d){
		for(int i = 0; i < Manager.arrStageData.Length; i++){
			for(int j = 0; j < d.Length; j++){
				if(Manager.arrStageData[i].stageName == d[j].stageName){
					Manager.arrStageData[i].wpPoint -= d[j].point;
				}
			}
		}
	}

	public virtual void getWallPaper(){
		
	}

	public static void showGUI(GameMode m){
		WallPaperGui.bmode = m;
		WallPaperGui.showGUI();
	}

	public virtual void Main(){

	}

	/// <summary>
	/// Returns -1 when a has the higher priority, which gives descending order.
	/// </summary>
	internal int ComparePriority(wpData a, wpData b){
		if(a.priority > b.priority){
			return -1;
		}else if(a.priority < b.priority){
			return 1;
		}else{
			return 0;	
		}
	}
}
