/*
 * Every half second shows how many enemies remain, which is this.UI.allEnemy minus the score. Once
 * none remain it records a win, unlocks the next level if the highest one was played, and loads
 * "gameToMenu".
 */
using UnityEngine;

[System.Serializable]

public class enemyLeftDisplayScript : MonoBehaviour{
	public  UI UI;
	public virtual void  Start (){
		InvokeRepeating("checkEnemyNum", 0, 0.5f);
	}
	
	public virtual void  Update (){
		// Leaves one enemy to go, so the next kill wins the level.
		if(Input.GetKeyDown("space")){
			scoreDisplayScript.score = this.UI.allEnemy - 1;
		}
	}
	
	public virtual void  checkEnemyNum (){
		GetComponent<exSpriteFont>().text = (this.UI.allEnemy - scoreDisplayScript.score) + " enemies left";
		if(scoreDisplayScript.score == this.UI.allEnemy){
			levelScreenTitleScript.titleStatus = 1;
			if(UILevelScreen.levelNum == PlayerPrefs.GetInt("biggestLevel"))
				PlayerPrefs.SetInt("biggestLevel", PlayerPrefs.GetInt("biggestLevel") + 1);
			Application.LoadLevel("gameToMenu");
		}
	}
}
