/*
 * Keeps the first instance alive across scene loads and destroys any later copies. It sets the
 * shared language to ja on a Japanese device and en otherwise.
 */
using System;
using UnityEngine;

[Serializable]
public class Singleton : MonoBehaviour
{
	[NonSerialized]
	public static string language = "ja";
	private static Singleton instance;
	[NonSerialized]
	public static bool isEnableGameCenter;

	public Singleton()
	{
	}

	public virtual void Awake()
	{
		Debug.Log("Singleton Awake********************************");
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
			if (Binding.CurrentLanguage() == "ja")
			{
				language = "ja";
			}
			else
			{
				language = "en";
			}
		}
		else
		{
			Destroy(gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
