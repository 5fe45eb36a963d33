/*
 * Shows a one-second rising heal notice. bullet sets the static renderMe; the next Update clears
 * it, resets the text's position, shows it and moves it up 0.2 units per second until setFontOff
 * hides it.
 */
using UnityEngine;

[System.Serializable]

public class hpPlus : MonoBehaviour{
	static public bool renderMe;
	public bool aniStart;
	public virtual void  Start (){
	}
	
	public virtual void  Update (){
		if(renderMe){
			renderMe = false;
			aniStart = true;
			gameObject.transform.localPosition = new Vector3(-0.9702432f, -0.1233893f, 2.455901f);
			GetComponent<exSpriteFont>().enabled = true;
			Invoke("setFontOff", 1);
		}
		if(aniStart){
			gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x , gameObject.transform.localPosition.y + 0.2f * Time.deltaTime, gameObject.transform.localPosition.z);
		}
	}
	
	public virtual void  setFontOff (){
		GetComponent<exSpriteFont>().enabled = false;
		aniStart = false;
	}
}
