/*
 * Passes Piyo clones that enter this trigger to the main camera's Manager, which Start caches.
 */
using UnityEngine;

[System.Serializable]
public class Destroyer : MonoBehaviour {
	
	public Manager scrManager;
	
	virtual public void Start(){
		scrManager = (Manager)GameObject.FindGameObjectWithTag ("MainCamera")
								.GetComponent(typeof(Manager));	
	}

	virtual public void OnTriggerEnter(Collider coll){
		// Both accepted clone names are longer than 10 characters, so this length check never
		// rejects them.
		if(coll.gameObject.name.Length >= 10)
			if(coll.gameObject.name == "Piyo(Clone)" ||
			   coll.gameObject.name == "Piyo2(Clone)")	scrManager.PiyoFalled(coll);
	}
}
