/*
 * Shows the saved coin total on this object's exSpriteFont, refreshing immediately and every 0.2
 * seconds.
 */
using UnityEngine;

[System.Serializable]
public class totalCoinsDisplay : MonoBehaviour {
	
	public virtual void Start () {
		checkCoins ();
		InvokeRepeating("checkCoins",0,0.2f);
	}
	
	public virtual void Update () {
	
	}
	
	public virtual void checkCoins () {
		GetComponent<exSpriteFont>().text = "total coins : " + PlayerPrefs.GetInt ("totalcoins");
	}
}
