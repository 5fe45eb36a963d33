/*
 * Runs the level-select screen. It shows the highest unlocked level and the saved best score, and
 * on mouse release either steps the chosen level or loads the store screen. The static levelNum
 * set here is later compared with biggestLevel when a level is won, to decide whether to unlock
 * the next one.
 */
using UnityEngine;

[System.Serializable]

public class UILevelScreen : MonoBehaviour{
	public GameObject buttonStartScreenPlay;
	static public int levelNum;
	public GameObject levelNumDisplay;
	public GameObject bestScoreDisplay;
	public GameObject ButtonGameCenter;
	public GameObject rankDisplay;
	public GameObject nameDisplay;
	static public bool newRecordOn;//最佳分数满足条件时，可以在等级界面按钮显示new record
	public GameObject newRecordDisplay;
	public GameObject buttonLevelLeft;
	public GameObject buttonLevelRight;
	private Ray buttonray;
	private RaycastHit buttonhit;
	public virtual void  Start (){
		if(newRecordOn)
			newRecordDisplay.active = true;
		else
			newRecordDisplay.active = false;
		// An unset key reads as 0, so the first run stores level 1 as unlocked, and selection
		// starts at the highest unlocked level.
		if(PlayerPrefs.GetInt("biggestLevel") == 0)
			PlayerPrefs.SetInt("biggestLevel", 1);
		levelNum = PlayerPrefs.GetInt("biggestLevel");
		levelNumDisplay.GetComponent<exSpriteFont>().text = levelNum.ToString();
		bestScoreDisplay.GetComponent<exSpriteFont>().text = "best score:" + PlayerPrefs.GetInt("bestscore");      
	}
	
	public virtual void  Update (){
		buttonray  = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y,0));
		Physics.Raycast(buttonray, out buttonhit, 40);
		// The ray is cast every frame but only acted on at button release, so whatever is under
		// the pointer at that moment picks the button.
		if(Input.GetMouseButtonUp(0)){
			if(buttonhit.collider == buttonStartScreenPlay.collider){
				Application.LoadLevel("storeScreen");
			}
			if(buttonhit.collider == buttonLevelLeft.collider){
				if(levelNum - 1 == 0)
					levelNum = 1;
				else{
					levelNum--;
					levelNumDisplay.GetComponent<exSpriteFont>().text = levelNum.ToString();
				}
			}
			if(buttonhit.collider == buttonLevelRight.collider){
				if(levelNum + 1 <= PlayerPrefs.GetInt("biggestLevel")){
					levelNum++;
					levelNumDisplay.GetComponent<exSpriteFont>().text = levelNum.ToString();
				}
				print("+1");
			}
		}
	}
}
