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

	/// <summary>
	/// Each slot swaps with any index, not only later ones, so the orders are not equally likely.
	/// An empty array is left unchanged.
	/// </summary>
	public static void shuffle(float[] ary)
	{
		int num = ary.Length;
		for (int ix = 0; ix < num; ix++)
		{
			int index = UnityEngine.Random.Range(0, num);
			float num2 = ary[ix];
			ary[ix] = ary[index];
			ary[index] = num2;
		}
	}

	public virtual void Awake()
	{
		GameObject gameObject = null;
		// The static array is the same instance as the inspector array, so shuffling one shuffles
		// the other. It needs three entries for the raise count.
		pizzaUpHeight = _pizzaUpHeight;
		shuffle(pizzaUpHeight);
		for (int num = 0; num < piece.Length; num++)
		{
			gameObject = piece[num].transform.FindChild("Trigger").gameObject;
			gameObject.SendMessage("Init");
		}
		Reset();
	}

	public virtual void Reset()
	{
		// Clearing the shared raise count re-arms all pieces. Every piece needs a child named
		// "Trigger".
		isUp = 0;
		GameObject gameObject = null;
		for (int num = 0; num < piece.Length; num++)
		{
			gameObject = piece[num].transform.FindChild("Trigger").gameObject;
			gameObject.SendMessage("Reset");
		}
	}

	public virtual void Main()
	{
	}
}
