/*
 * Keeps this object alive across scene loads.
 */
using UnityEngine;

[System.Serializable]

public class playMusic : MonoBehaviour{
	public virtual void  Start (){
		DontDestroyOnLoad(this);
	}
	
	public virtual void  Update (){
	}
}
