/*
 * Moves a player shell forward and settles what it touches. An enemy loses a hit point, or is
 * destroyed for a score point and a coin. A "car" object is destroyed, which heals the player by 5
 * and flashes hpPlus. An untagged collider just stops the shell.
 */
using UnityEngine;

[System.Serializable]

public class bullet : MonoBehaviour{
	public GameObject scoreDisplay;
	public GameObject beHit;
	public GameObject beDestroy;
	public GameObject playerTankDown;
	public virtual void  Start (){
		// At 30 units per second the shell reaches about 120 units with the range upgrade (4 s)
		// and 45 without it (1.5 s).
		if(PlayerPrefs.GetInt("buyedrange") == 1)
			Destroy(this.gameObject, 4);
		else
			Destroy(this.gameObject, 1.5f);
		scoreDisplay = GameObject.FindWithTag("scoreDisplay");
		playerTankDown = GameObject.FindWithTag("playerTankDown");
	}
	
	public virtual void  Update (){
		transform.Translate(30 * Vector3.forward * Time.deltaTime);
	}
	
	public virtual void  OnTriggerEnter (Collider other){
		if(other.collider.tag == "enemy"){
			print("hit enemy");
			// Destroy takes effect at the end of the frame, so the rest of this handler still
			// runs.
			Destroy(this.gameObject);
			Instantiate(beHit, new Vector3(other.transform.position.x,  other.transform.position.y  + 0.38f, other.transform.position.z),  other.transform.rotation);
			// Enemy tanks start with 2 hp, so without the damage upgrade the first hit drops one
			// to 1 and the second destroys it.
			if(PlayerPrefs.GetInt("buyeddamage") == 1 || other.GetComponent<enemyTank>().enemyTankHp <= 1){
				foreach(Transform t in other.transform.parent){
					Destroy(t.gameObject);
				}
				scoreDisplayScript.score++;
				Instantiate(beDestroy, new Vector3(other.transform.position.x,  other.transform.position.y  + 0.38f, other.transform.position.z),  other.transform.rotation);
				PlayerPrefs.SetInt("totalcoins", PlayerPrefs.GetInt("totalcoins") + 1);
				Destroy(other.transform.parent.gameObject);
			}else{
				other.GetComponent<enemyTank>().enemyTankHp = other.GetComponent<enemyTank>().enemyTankHp  - 1;
				other.rigidbody.AddForce(200 * new Vector3(0.1f,1,0.1f));
			}
		}
		if(other.collider.tag == "Untagged"){
			Destroy(this.gameObject);
		}
		if(other.collider.tag == "car"){
			foreach(Transform t in other.transform){
				Destroy(t.gameObject);
			}
			hpPlus.renderMe = true;
			playerTankDown.GetComponent<playerTank>().playerTankHp = playerTankDown.GetComponent<playerTank>().playerTankHp + 5;
			Instantiate(beDestroy, new Vector3(other.transform.position.x,  other.transform.position.y  + 0.38f, other.transform.position.z),  other.transform.rotation);
			Destroy(other.gameObject);
			Destroy(this.gameObject);
		}
	}
}
