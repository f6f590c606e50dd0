/*
 * Coordinates the pizza pieces. Awake shuffles the rise heights, then sends Init and Reset to each
 * piece's Trigger child. Reset zeroes the shared raise counter that the triggers increment.
 */
using System;
using UnityEngine;

[Serializable]
public class pizzaManager : MonoBehaviour
{
	[NonSerialized]
	public static int isUp;
	public GameObject[] piece;
	public float[] _pizzaUpHeight;
	[NonSerialized]
	public static float[] pizzaUpHeight;

	public pizzaManager()
	{
	}

	public static void shuffle(float[] ary)
	{
		int length = ary.Length;
		for (int ix = 0; ix < length; ix++)
		{
			// The upper bound is exclusive, so the index stays in range.
			int index = UnityEngine.Random.Range(0, length);
			float tmp = ary[ix];
			ary[ix] = ary[index];
			ary[index] = tmp;
		}
	}

	public virtual void Awake()
	{
		pizzaUpHeight = _pizzaUpHeight;
		shuffle(pizzaUpHeight);
		for (int i = 0; i < piece.Length; i++)
		{
			GameObject trigger = piece[i].transform.FindChild("Trigger").gameObject;
			trigger.SendMessage("Init");
		}
		Reset();
	}

	public virtual void Reset()
	{
		isUp = 0;
		for (int i = 0; i < piece.Length; i++)
		{
			GameObject trigger = piece[i].transform.FindChild("Trigger").gameObject;
			trigger.SendMessage("Reset");
		}
	}

	public virtual void Main()
	{
	}
}
