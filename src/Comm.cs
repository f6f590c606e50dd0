/*
 * Static helpers shared by the scene scripts. The sound and camera helpers look up the object
 * tagged MainCamera on each call; the rest cover zero padding, show/hide and a date-window test
 * used by the seasonal scripts.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Comm : MonoBehaviour { 
	//メインカメラにアタッチされている音データを再生する
	public static void  PlaySound(string mySound)
	{
        GameObject obj = GameObject.FindWithTag("MainCamera");
        // The named child must exist under the camera, and its AudioSource is the one that plays.
        GameObject SoundObj = obj.transform.Find(mySound).gameObject;
        ((AudioSource)SoundObj.GetComponent(typeof(AudioSource))).Play();
    }
	
    //メインカメラにアタッチされている音データを停止する
	public static void StopSound(string mySound){
        GameObject obj = GameObject.FindWithTag("MainCamera");
        GameObject SoundObj = obj.transform.Find(mySound).gameObject;
        ((AudioSource)SoundObj.GetComponent(typeof(AudioSource))).Stop();
	}
	
	//カメラを移動させるメソッド
	public static void CameraMove(Vector3 p, Vector3 r, GameObject objCall, string funcName){
		GameObject obj = GameObject.FindWithTag("MainCamera");
		// Rotation and movement both take 0.6 seconds, and funcName is invoked on objCall when the
		// move ends.
		iTween.RotateTo(obj, r, 0.6f);
		Hashtable hash = new Hashtable();
		hash.Add("position", p);
		hash.Add("time", 0.6f);
		hash.Add("oncomplete", funcName);
		hash.Add("oncompletetarget", objCall);
		iTween.MoveTo(obj, hash);
	}
	public static void CameraMove(Vector3 p, Vector3 r){
		GameObject obj = GameObject.FindWithTag("MainCamera");
		iTween.RotateTo(obj, r, 0.6f);
		Hashtable hash = new Hashtable();
		hash.Add("position", p);
		// This overload has no callback, and it moves over 2 seconds while the rotation finishes
		// in 0.6.
		hash.Add("time", 2);
		iTween.MoveTo(obj, hash);
	}
	
	//ゼロパディングをします(1→0001みたいな？)
	public static string zeroPadding(string s, int n){
		string h = s;
		// Prepends zeros until the length reaches n, so ("7", 4) gives "0007"; a string already n
		// long or longer comes back unchanged.
		for(int i=s.Length+1; i<=n; i++) h = "0" + h;
		return h;
	}

	//ゲームオブジェクトを表示する
	public static void ShowObject(GameObject obj){
		if(obj) obj.SetActiveRecursively(true);
	}
	//ゲームオブジェクトを非表示にする
	public static void HideObject(GameObject obj){
		if(obj) obj.SetActiveRecursively(false);
	}

	//指定した年月でイベント発生させるやつ
	public static System.DateTime s2d(string d){
		return System.DateTime.Parse(d, System.Globalization.CultureInfo.InvariantCulture);
	}
	
	public static bool isInTime(string sDate, string eDate) {
		bool ret = true;
		string strToday = System.DateTime.Now.ToString("yyyy/MM/dd");
		// Round-trips through a date string to drop the time of day, so both bounds count
		// inclusively.
		System.DateTime today = System.DateTime.Parse(strToday);
		
		// Month/day bounds parse into the current year, so with "11/20" and "12/31", December 25
		// passes both checks.
		if (sDate != string.Empty && System.DateTime.Compare(today, s2d(sDate)) == -1) ret = false;
		if (eDate != string.Empty && System.DateTime.Compare(today, s2d(eDate)) == 1) ret = false;
		return ret;
	}
}
