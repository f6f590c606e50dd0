/*
 * A component whose Start and Main methods do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class wallpaper : MonoBehaviour
{
	public wallpaper()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Main()
	{
	}
}
