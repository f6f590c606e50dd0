/*
 * Shows one texture centred on screen, laid out in a 640 by 960 reference space scaled evenly to
 * fit. Start computes the scale once, then deactivates the object, so OnGUI draws only after
 * something reactivates it.
 */
using System;
using UnityEngine;

[Serializable]
public class GUINowloading : MonoBehaviour
{
	public GUISkin skin;
	private float sw;
	private float sh;
	public float screenScale;
	public Matrix4x4 scaledMatrix;
	[SerializeField]
	private Texture2D tx;

	public GUINowloading()
	{
	}

	public virtual void initScreen()
	{
		float heightScale = Screen.height / 960f;
		float widthScale = Screen.width / 640f;
		// The smaller ratio wins so the whole reference area fits: a 768x1024 screen gives 1.067
		// against 1.2, so 1.067 is used.
		if (heightScale <= widthScale)
		{
			screenScale = heightScale;
		}
		else
		{
			screenScale = widthScale;
		}
		scaledMatrix = Matrix4x4.Scale(new Vector3(screenScale, screenScale, screenScale));
		// Virtual size before scaling, e.g. 720 by 960 for that screen.
		sw = Screen.width / screenScale;
		sh = Screen.height / screenScale;
	}

	public virtual void Start()
	{
		initScreen();
		gameObject.SetActive(false);
	}

	public virtual void OnGUI()
	{
		GUI.matrix = scaledMatrix;
		GUI.skin = skin;
		GUILayout.BeginArea(new Rect(0f, 0f, sw, sh), string.Empty);
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Box(tx);
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.EndArea();
	}

	public virtual void Main()
	{
	}
}
