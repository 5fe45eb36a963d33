/*
 * Only holds inspector references; its Start and Update do nothing.
 */
using UnityEngine;

[System.Serializable]

public class playerTankUpScript : MonoBehaviour{
	public GameObject scoreDisplay;
	public GameObject beDestroy;
	public GameObject playerTankDown;
	public virtual void  Start (){
	}
	
	public virtual void  Update (){
	}
}
