/*
 * Removes this object from November 20 through December 31.
 */
using UnityEngine;

[System.Serializable]
public class DestroyInXmas : MonoBehaviour {
	public virtual void Awake() 
	{
		if (Comm.isInTime("11/20", "12/31")) Destroy(this.gameObject);
	}
}
