/*
 * Keeps the static score that bullet increments, resets it at Start, and redraws it every half
 * second when it has grown. On destruction it saves a higher best score and sets
 * UILevelScreen.newRecordOn for the level screen.
 */
using UnityEngine;

[System.Serializable]

public class scoreDisplayScript : MonoBehaviour{
	static public int score;
	public int oldScore;
	public virtual void  Start (){
		score = 0;
		GetComponent<exSpriteFont>().text = "score:" + score;
		InvokeRepeating("checkScore", 0, 0.5f);
	}
	
	public virtual void  Update (){
	}
	
	public virtual void OnDestroy() {
		if(score > PlayerPrefs.GetInt("bestscore")){
			UILevelScreen.newRecordOn = true;
			PlayerPrefs.SetInt("bestscore", score);
		}else{
			UILevelScreen.newRecordOn = false;
		}
		print(PlayerPrefs.GetInt("bestscore"));
	}
	
	public virtual void  checkScore (){
		if(score > oldScore){
			GetComponent<exSpriteFont>().text = "score:" + score;
			oldScore = score;
		}
	}
}
