/*
 * Removes Piyo(Clone) and Piyo2(Clone) objects that enter its trigger. Start caches the Manager
 * found on the MainCamera-tagged object.
 */
using System;
using UnityEngine;

[Serializable]
public class Test_Destroyer : MonoBehaviour
{
	public Manager scrManager;

	public Test_Destroyer()
	{
	}

	public virtual void Start()
	{
		scrManager = (Manager)GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(Manager));
	}

	public virtual void OnTriggerEnter(Collider coll)
	{
		// Both target names are longer than 10 characters, so this check just skips shorter names.
		if (coll.gameObject.name.Length >= 10)
		{
			if (coll.gameObject.name == "Piyo(Clone)" || coll.gameObject.name == "Piyo2(Clone)")
			{
				Destroy(coll.gameObject);
			}
		}
	}

	public virtual void Main()
	{
	}
}
