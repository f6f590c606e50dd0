/*
 * Raises one pizza piece and glues incoming Piyo(Clone) objects to it. pizzaManager calls Init
 * once, then Reset. A trigger entry may claim one of three shared raise slots through
 * pizzaManager.isUp, after which Update lifts the piece until it passes its height.
 */
using System;
using UnityEngine;

[Serializable]
public class pieceTrigger : MonoBehaviour
{
	private float torque;
	private GameObject piece;
	private GameObject piyo2;
	private GameObject ch1;
	private GameObject ch2;
	private bool isMoving;
	private bool isUp;
	private Vector3 bv;
	private float upHeight;

	public pieceTrigger()
	{
		torque = 0.6f;
	}

	public virtual void Init()
	{
		piece = transform.parent.gameObject;
		bv = piece.transform.position;
	}

	public virtual void Reset()
	{
		isMoving = false;
		isUp = false;
		piece.transform.position = bv;
		piyo2 = piece.transform.FindChild("pizza_Orange").gameObject;
		piyo2.SetActiveRecursively(false);
	}

	public virtual void OnTriggerEnter(Collider coll)
	{
		// Joints are made on a piece already raised, or on any piece while raise slots remain.
		if (Manager.vmode == GameMode.Main && (isUp || pizzaManager.isUp != 3))
		{
			if (coll.gameObject.name == "Piyo(Clone)")
			{
				FixedJoint fixedJoint = (FixedJoint)coll.gameObject.AddComponent(typeof(FixedJoint));
				fixedJoint.breakTorque = torque;
				fixedJoint.connectedBody = gameObject.transform.parent.rigidbody;
			}
			if (pizzaManager.isUp != 3 && !isUp)
			{
				piyo2.SetActiveRecursively(true);
				pizzaManager.isUp++;
				isUp = true;
				isMoving = true;
				Comm.PlaySound("sndBoyon");
				// The counter was just incremented, so the second piece raised reads
				// pizzaUpHeight[1].
				upHeight = pizzaManager.pizzaUpHeight[pizzaManager.isUp - 1];
			}
		}
	}

	public virtual void Update()
	{
		if (isMoving)
		{
			Vector3 position = piece.transform.position;
			position.y += 0.05f;
			piece.transform.position = position;
			// Stops on the first frame past upHeight, so the piece may overshoot by less than
			// 0.05.
			if (piece.transform.position.y - bv.y > upHeight)
			{
				isMoving = false;
			}
		}
	}

	public virtual void Main()
	{
	}
}
