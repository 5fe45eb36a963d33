/*
 * Runs a store screen driven by mouse clicks. Each frame it casts a ray from the cursor, and on
 * left-button release it compares the hit collider with the four button objects. The arrow buttons
 * step the static itemNum within 1 to 8, and changeItem shows the matching item panel. Buy spends
 * PlayerPrefs "totalcoins" to set flags or add laser count, and Play destroys the music object and
 * loads "menuToGame".
 */
using UnityEngine;

[System.Serializable]
public class UIStoreScreen : MonoBehaviour {
	public GameObject buttonPlay;
	public GameObject buttonBuy;
	public GameObject buttonItemLeft;
	public GameObject buttonItemRight;
	[System.NonSerialized]
	public static int itemNum;
	public GameObject music;

	Ray buttonray;
	RaycastHit buttonhit;


	public GameObject item1Speed;
	public GameObject item2Hp;
	public GameObject item3Damage;
	public GameObject item4Reload;
	public GameObject item5Attack;
	public GameObject item6Laser100;
	public GameObject item7Laser300;
	public GameObject item8All;

	public virtual void Start () {
	itemNum = 1;
	// Replaces any inspector value with the object tagged "music", which Play later destroys.
	music=GameObject.FindWithTag("music");

	}
	
	public virtual void Update () {
	buttonray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0));
	// The ray reaches 20 units; buttonhit keeps whatever this cast writes.
	Physics.Raycast (buttonray, out buttonhit, 20);
	if (Input.GetMouseButtonUp (0)) {
			if(buttonhit.collider==buttonPlay.collider) {
				Destroy(music.gameObject);
				Application.LoadLevel("menuToGame");
			}
			if(buttonhit.collider==buttonItemLeft.collider) {
						// Stops at 1: from 1, 1-1 is 0, so there is no decrement, but the panel is
						// still refreshed.
						if(itemNum-1!=0)
							itemNum--;
						changeItem ();
			}
			if(buttonhit.collider==buttonItemRight.collider) {
				// Stops at 8: from 8, 8+1 is 9, so itemNum stays 8.
				if(itemNum+1!=9)
					itemNum++;
				changeItem ();
			}
			// Items 1 to 5 cost 200 and set one flag each; 6 costs 100 for 100 laser; 7 costs 200
			// for 300 laser. With 250 coins, buying item 1 leaves 50, and a second buy fails the
			// check.
			if(buttonhit.collider==buttonBuy.collider) {
				if(itemNum==1) {
					if(PlayerPrefs.GetInt ("totalcoins")>=200) {
						PlayerPrefs.SetInt ("buyedspeed",1);
						PlayerPrefs.SetInt ("totalcoins",PlayerPrefs.GetInt ("totalcoins")-200);
					}
				}
				if(itemNum==2) {
					if(PlayerPrefs.GetInt ("totalcoins")>=200) {
						PlayerPrefs.SetInt ("buyedhp",1);
						PlayerPrefs.SetInt ("totalcoins",PlayerPrefs.GetInt ("totalcoins")-200);
					}
				}
				if(itemNum==3) {
					if(PlayerPrefs.GetInt ("totalcoins")>=200) {
						PlayerPrefs.SetInt ("buyeddamage",1);
						PlayerPrefs.SetInt ("totalcoins",PlayerPrefs.GetInt ("totalcoins")-200);
					}
				}
				if(itemNum==4) {
					if(PlayerPrefs.GetInt ("totalcoins")>=200) {
						PlayerPrefs.SetInt ("buyedreload",1);
						PlayerPrefs.SetInt ("totalcoins",PlayerPrefs.GetInt ("totalcoins")-200);
					}
				}
				if(itemNum==5) {
					if(PlayerPrefs.GetInt ("totalcoins")>=200) {
						PlayerPrefs.SetInt ("buyedrange",1);
						PlayerPrefs.SetInt ("totalcoins",PlayerPrefs.GetInt ("totalcoins")-200);
					}
				}
				if(itemNum==6) {
					if(PlayerPrefs.GetInt ("totalcoins")>=100) {
						PlayerPrefs.SetInt ("laser",PlayerPrefs.GetInt ("laser")+100);
						PlayerPrefs.SetInt ("totalcoins",PlayerPrefs.GetInt ("totalcoins")-100);
					}
				}
				if(itemNum==7) {
					if(PlayerPrefs.GetInt ("totalcoins")>=200) {
						PlayerPrefs.SetInt ("laser",PlayerPrefs.GetInt ("laser")+300);
						PlayerPrefs.SetInt ("totalcoins",PlayerPrefs.GetInt ("totalcoins")-200);
					}
				}
				if(itemNum==8) {
					// Costs 800 and sets all five upgrade flags plus "buyedAds", and adds 400
					// laser.
					if(PlayerPrefs.GetInt ("totalcoins")>=800) {
						PlayerPrefs.SetInt ("buyedspeed",1);
						PlayerPrefs.SetInt ("buyedAds",1);
						PlayerPrefs.SetInt ("buyedhp",1);
						PlayerPrefs.SetInt ("buyeddamage",1);
						PlayerPrefs.SetInt ("buyedreload",1);
						PlayerPrefs.SetInt ("buyedrange",1);
						PlayerPrefs.SetInt ("laser",PlayerPrefs.GetInt ("laser")+400);
						PlayerPrefs.SetInt ("totalcoins",PlayerPrefs.GetInt ("totalcoins")-800);
					}
				}
			}
			}
	}
	
	/// <summary>
	/// Hides all eight panels and then enables only the one for itemNum. Start does not call this,
	/// so the scene decides what shows before the first arrow click.
	/// </summary>
	public virtual void changeItem () {
	item1Speed.gameObject.SetActiveRecursively(false);
		item2Hp.gameObject.SetActiveRecursively(false);
		item3Damage.gameObject.SetActiveRecursively(false);
		item4Reload.gameObject.SetActiveRecursively(false);
		item5Attack.gameObject.SetActiveRecursively(false);
		item6Laser100.gameObject.SetActiveRecursively(false);
		item7Laser300.gameObject.SetActiveRecursively(false);
		item8All.gameObject.SetActiveRecursively(false);
	if(itemNum==1)
			item1Speed.gameObject.SetActiveRecursively(true);
	if(itemNum==2)
			item2Hp.gameObject.SetActiveRecursively(true);
	if(itemNum==3)
			item3Damage.gameObject.SetActiveRecursively(true);
	if(itemNum==4)
			item4Reload.gameObject.SetActiveRecursively(true);
	if(itemNum==5)
			item5Attack.gameObject.SetActiveRecursively(true);
	if(itemNum==6)
			item6Laser100.gameObject.SetActiveRecursively(true);
	if(itemNum==7)
			item7Laser300.gameObject.SetActiveRecursively(true);
	if(itemNum==8)
			item8All.gameObject.SetActiveRecursively(true);
	}
}
