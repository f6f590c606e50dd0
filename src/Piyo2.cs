/*
 * Glues any Piyo(Clone) object that enters this trigger to the parent's rigidbody with a fixed
 * joint, but only in the main game mode.
 */
using System;
using UnityEngine;

[Serializable]
public class Piyo2 : MonoBehaviour
{
	private float torque;

	public Piyo2()
	{
		torque = 0.2f;
	}

	public virtual void OnTriggerEnter(Collider coll)
	{
		if (Manager.vmode == GameMode.Main && coll.gameObject.name == "Piyo(Clone)")
		{
			FixedJoint fixedJoint = (FixedJoint)coll.gameObject.AddComponent(typeof(FixedJoint));
			// The low break torque lets the joint snap off easily.
			fixedJoint.breakTorque = torque;
			fixedJoint.connectedBody = gameObject.transform.parent.rigidbody;
		}
	}

	public virtual void Main()
	{
	}
}
