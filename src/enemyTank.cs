/*
 * Drives an enemy tank whose turret always faces the player. The hull rolls a random state (stand,
 * chase, turn, reverse) lasting 1 to 2.5 seconds, or 6 seconds longer when turning. Each state
 * method moves the hull until that time is up, then sets canChangeState so the next Update rolls
 * again. The gun fires two-shell bursts 0.1 s apart with a 5 s pause between bursts.
 */
using UnityEngine;

[System.Serializable]

public class enemyTank : MonoBehaviour{
	public GameObject playerTank;
	public GameObject enemyTankUp;
	public Vector3 playerTankDir;
	public int tankState;
	public bool canChangeState;
	public float rateTime;
	public float startChangeTime;
	public bool canSetRateTime;
	public float rotateSpeed;
	public int enemyTankHp;
	public GameObject bullet;
	public float fireRate;
	public int fireCishu;
	public float fireTime;
	public AudioClip soundFire;
	public GameObject firePovit;
	public virtual void  Start (){
		canChangeState = true;
		playerTank = GameObject.FindWithTag("playerTankDown");
		enemyTankHp = 2;
	}
	
	public virtual void  Update (){
		playerTankDir = playerTank.transform.position - transform.position;
		enemyTankUp.transform.forward = playerTankDir;
		if(canChangeState){
			// The int overload excludes the upper bound, so tankState is 1 to 4.
			tankState = Random.Range(1,5);
			rateTime = Random.Range(1f, 2.5f);
			canChangeState = false;
			startChangeTime = Time.time;
			if(tankState == 3)
				rateTime = rateTime + 6;
		}
		if(tankState == 1)
			stopTank();
		if(tankState == 2)
			goToPlayer();
		if(tankState == 3){
			// The turn direction and speed are rolled again every frame; tankTurn turns by rotateSpeed.
			int num = Random.Range(1,3);
			if(num == 1)
				rotateSpeed = Random.Range(-45f, -25f);
			if(num == 2)
				rotateSpeed = Random.Range(45f, 25f);
			tankTurn();
		}
		if(tankState == 4){
			tankGoBack();
		}
		// fireRate and fireTime start at 0, so firing begins once Time.time is above 0. For
		// example, shots come at 10 and just after 10.1, then none until 5 s after the second.
		if(!(Time.time <= fireTime + fireRate)){
			fireRate = 0.1f;
			fireTime = Time.time;
			fireCishu++;
			firePovit.animation.Stop();
			firePovit.animation.Play();
			AudioSource.PlayClipAtPoint(soundFire,transform.position,1);
			Instantiate(this.bullet, enemyTankUp.transform.position + enemyTankUp.transform.TransformDirection(new Vector3(0, 0, 3)), enemyTankUp.transform.rotation);
			if(fireCishu >= 2){
				firePovit.animation.Stop();
				firePovit.animation.Play();
				AudioSource.PlayClipAtPoint(soundFire,transform.position,1);
				fireRate = 5;
				fireCishu = 0;
			}
		}
	}
	
	public virtual void  stopTank (){
		if(Time.time <= startChangeTime + rateTime){
			
		}else{
			canChangeState = true;
		}
	}
	
	public virtual void  goToPlayer (){
		if(Time.time <= startChangeTime + rateTime){
			transform.forward = playerTankDir;
			transform.Translate(5 * transform.forward * Time.deltaTime, Space.World);
		}else{
			canChangeState = true;
		}
	}
	
	public virtual void  tankTurn (){
		if(Time.time <= startChangeTime + rateTime){
			transform.Rotate(0, rotateSpeed * Time.deltaTime, 0);
			transform.Translate(3 * transform.forward * Time.deltaTime, Space.World);
		}else{
			canChangeState = true;
		}
		
	}
	
	public virtual void  tankGoBack (){
		if(Time.time <= startChangeTime + rateTime){
			transform.Translate(-3 * transform.forward * Time.deltaTime, Space.World);
		}else{
			canChangeState = true;
		}
	}
	
	/// <summary>
	/// Runs after Update's movement, so the turret sits 0.75 above the hull's final position each
	/// frame.
	/// </summary>
	public virtual void  LateUpdate (){
		enemyTankUp.transform.position = transform.position + new Vector3(0, 0.75f, 0);
	}
}
