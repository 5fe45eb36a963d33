/*
 * Loads the "levelScreen" scene as soon as it starts.
 */
using UnityEngine;

[System.Serializable]

public class gameLoadMenuScript : MonoBehaviour{
	public virtual void  Start (){
		Application.LoadLevel("levelScreen");
	}
	
	public virtual void  Update (){
	}
}
