// Stand-in for the iTween tween plug-in: RotateTo and MoveTo turn and move the object over the
// given time, frame by frame (linear), then send oncomplete to oncompletetarget.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	bool move;
	Vector3 from, to;
	Quaternion fromR, toR;
	float time, elapsed;
	string oncomplete;
	GameObject target;

	public static void RotateTo(GameObject obj, Vector3 rotation, float time)
	{
		var t = (iTween)obj.AddComponent(typeof(iTween));
		t.fromR = obj.transform.rotation;
		t.toR = Quaternion.Euler(rotation);
		t.time = time;
	}

	/// <summary>
	/// Reads only position, time, oncomplete and oncompletetarget; other keys such as easetype,
	/// which iTween honours, are ignored.
	/// </summary>
	public static void MoveTo(GameObject obj, Hashtable args)
	{
		var t = (iTween)obj.AddComponent(typeof(iTween));
		t.move = true;
		t.from = obj.transform.position;
		t.to = (Vector3)args["position"];
		t.time = Convert.ToSingle(args["time"]);
		t.oncomplete = (string)args["oncomplete"];
		t.target = (GameObject)args["oncompletetarget"] ?? obj;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float k = Mathf.Clamp01(elapsed / time);
		if (move) transform.position = from + (to - from) * k;
		else
		{
			float s = fromR.x * toR.x + fromR.y * toR.y + fromR.z * toR.z + fromR.w * toR.w < 0 ? -1 : 1;
			var q = new Quaternion(fromR.x + (s * toR.x - fromR.x) * k, fromR.y + (s * toR.y - fromR.y) * k, fromR.z + (s * toR.z - fromR.z) * k, fromR.w + (s * toR.w - fromR.w) * k);
			float n = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			transform.rotation = new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}
		if (k < 1) return;
		Destroy(this);
		if (oncomplete != null) target.SendMessage(oncomplete);
	}
}
