/*
 * Serializable wallpaper records holding name, images, ownership, per-stage costs and priority,
 * plus the detail-view sub-states.
 */
using UnityEngine;

public enum wpmode2{
	NotEnough = 0,
	Get1 = 1,
	Get2 = 2,
	Save1 = 3,
	Save2 = 4,
	Saved = 5,
}

[System.Serializable]
public class wpData {
	public string wpname;
	public Texture2D img;
	public Texture2D imgL;
	public bool isGet;
	public pointData[] points;
	public int priority;
	
}
[System.Serializable]
public class pointData{
	public StageName stageName;
	public int point;
}
