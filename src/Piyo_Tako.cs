/*
 * Bobs a rigidbody up and down around its starting position on a sine wave, switching between a
 * low and a high amplitude on each cycle.
 */
using UnityEngine;

[System.Serializable]
public class Piyo_Tako : MonoBehaviour {
	
	// Tako's L parameter
	[System.NonSerialized] public static float LowAmplitude = 0.5f;
	[System.NonSerialized] public static float HighAmplitude = 0.7f;
	
	// variable for calculation
	public Vector3 origin;
	public float   Angle;
	public float   CurrentAmplitude;
	
	virtual public void Awake(){
		origin = rigidbody.position;
		Reset ();
	}
	
	virtual public void Reset () {

		rigidbody.position = origin;
		CurrentAmplitude   = LowAmplitude;
		// At 270 degrees sin is -1, so a reset object starts at the bottom, 0.5 below origin.
		Angle = 270;
		
		setPiyoPosition();

	}
	
	virtual public void setPiyoPosition(){

		Vector3 pos = new Vector3(	0,
									Mathf.Sin(Angle * Mathf.Deg2Rad) * CurrentAmplitude,
									0	);

		rigidbody.MovePosition(origin + pos);
	}
	
	virtual public void Update(){
		
		// update piyo position
		if(Manager.vmode != GameMode.Prepare){
	
			// Steps 5 degrees per frame, so one bob takes 72 frames; each return to 270 swaps the
			// amplitude between 0.5 and 0.7.
			Angle += 5;
			setPiyoPosition();
			if(Angle >= 360) Angle = 0;
			if(Angle == 270)
				CurrentAmplitude = (LowAmplitude == CurrentAmplitude) ? HighAmplitude : LowAmplitude;
		}

	}
}	
