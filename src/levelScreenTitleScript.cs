/*
 * Sets the title from titleStatus: 0 for select, 1 after a win, 2 after a loss, as recorded before
 * "gameToMenu" loads.
 */
using UnityEngine;

[System.Serializable]

public class levelScreenTitleScript : MonoBehaviour{
	static public int titleStatus;
	public virtual void  Start (){
		if(titleStatus == 0)
			GetComponent<exSpriteFont>().text = "select level";
		if(titleStatus == 1)
			GetComponent<exSpriteFont>().text = "you win!";
		if(titleStatus == 2)
			GetComponent<exSpriteFont>().text = "you lose!";
	}
	
	public virtual void  Update (){
	}
}
