/*
 * Relays a Reset message to each assigned object in objs, skipping empty or destroyed entries.
 */
using UnityEngine;

[System.Serializable]
public class KinectObjects : MonoBehaviour {
	//Manager.csからResetコールするときに、objsがNULLじゃなければResetメソッドを呼ぶ
	[SerializeField]
	private GameObject[] objs;
	
	virtual public void Reset(){
		if(objs != null) {
			for(int i=0; i<objs.Length; i++){
				if(objs[i]) objs[i].SendMessage("Reset");
			}
		}
	}
}	
