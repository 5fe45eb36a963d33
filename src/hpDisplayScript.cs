/*
 * Shows the player's hp, read from Tank every 0.2 seconds. Below 1 hp it records a loss for the
 * title and loads "gameToMenu".
 */
using UnityEngine;

[System.Serializable]

public class hpDisplayScript : MonoBehaviour{
	public GameObject Tank;
	public virtual void  Start (){
		GetComponent<exSpriteFont>().text = "hp:100";
		InvokeRepeating("getPlayerHp", 0, 0.2f);
	}
	
	public virtual void  Update (){
	}
	
	public virtual void  getPlayerHp (){
		GetComponent<exSpriteFont>().text = "hp:" + Tank.GetComponent<playerTank>().playerTankHp;
		if(Tank.GetComponent<playerTank>().playerTankHp < 1){
			levelScreenTitleScript.titleStatus = 2;
			Application.LoadLevel("gameToMenu");
		}
	}
}
