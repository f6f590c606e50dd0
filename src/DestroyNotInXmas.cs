/*
 * Removes this object from January 1 through November 19, outside the Christmas window.
 */
using UnityEngine;

[System.Serializable]
public class DestroyNotInXmas : MonoBehaviour {
	public virtual void Awake() 
	{
		if (Comm.isInTime("1/1", "11/19")) Destroy(this.gameObject);
	}
}
