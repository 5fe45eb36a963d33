/*
 * Flies an enemy shell forward for 4 seconds, about 120 units. On reaching the player's hull it
 * plays a hit effect and takes 3 hp, or plays the destroy effect once hp is already below 1. An
 * untagged collider stops it.
 */
using UnityEngine;

[System.Serializable]

public class enemyBullet : MonoBehaviour{
	public GameObject beHit;
	public GameObject beDestroy;
	public virtual void  Start (){
		Destroy(this.gameObject, 4);
	}
	
	public virtual void  Update (){
		transform.Translate(30 * Vector3.forward * Time.deltaTime);
	}
	
	public virtual void  OnTriggerEnter (Collider other){
		if(other.collider.tag == "playerTankDown"){
			print("hit player");
			Instantiate(beHit, new Vector3(other.transform.position.x,  other.transform.position.y  + 0.38f, other.transform.position.z),  other.transform.rotation);
			// Below 1 hp no more damage is taken; hpDisplayScript ends the game on that value.
			if(other.GetComponent<playerTank>().playerTankHp < 1)
				Instantiate(beDestroy, new Vector3(other.transform.position.x,  other.transform.position.y  + 0.38f, other.transform.position.z),  other.transform.rotation);
			else
				other.GetComponent<playerTank>().playerTankHp = other.GetComponent<playerTank>().playerTankHp - 3;
			Destroy(this.gameObject);
		}
		if(other.collider.tag == "Untagged"){
			Destroy(this.gameObject);
		}
	}
}
