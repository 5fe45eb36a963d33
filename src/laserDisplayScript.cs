/*
 * Shows the saved laser charge count, rewriting the text only when the stored value differs from
 * the last one shown.
 */
using UnityEngine;

[System.Serializable]

public class laserDisplayScript : MonoBehaviour{
	public int oldLaser;
	public virtual void  Start (){
		GetComponent<exSpriteFont>().text = "laser:" + PlayerPrefs.GetInt("laser").ToString();
	}
	
	public virtual void  Update (){
		if(PlayerPrefs.GetInt("laser") != oldLaser){
			GetComponent<exSpriteFont>().text = "laser:" + PlayerPrefs.GetInt("laser").ToString();
			oldLaser = PlayerPrefs.GetInt("laser");
		}
	}
}
