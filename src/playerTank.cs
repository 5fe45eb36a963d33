/*
 * Controls the player tank by touch. A drag on the left area steers and drives the hull. A drag on
 * the right area turns the turret, and lifting the finger there asks for a shell. The laser button
 * sweeps two laser lines for half a second. Saved upgrades set hp, burst size and speed at Start,
 * and Update consumes the shot and laser requests.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class playerTank : MonoBehaviour{
	public bool fireBullet;
	public GameObject bullet;
	public float fireRate;
	public float fireTime;
	public Vector3 moveDirection;
	
	public Vector2 oldTouchMovePos;
	public float oldTouchMoveTime;
	public Vector2 newTouchMovePos;
	public float newTouchMoveTime;
	public Vector2 touchMoveVector;
	
	public Vector2 oldTouchRotatePos;
	public Vector2 newTouchRotatePos;
	public Vector2 touchRotateVector;
	
	public GameObject tankUp;
	
	public GameObject leftScreen;
	public GameObject rightScreen;
	
	public int translateSpeed;
	public GameObject firePovit;
	public AudioClip soundFire;
	public AudioClip soundLaser;
	public GameObject laserDisplay;
	
	public int playerTankHp;
	
	public int fireCishu;
	public int fireCishuLimit;
	
	public bool fireLaser;
	public GameObject buttonLaser;
	public Transform laserCenter1;
	public Transform laserCenter2;
	public GameObject laserLine1;
	public GameObject laserLine2;
	
	public Vector3 testVector3;
	public virtual void  touchControll (){
		for(int x = 0; x < Input.touchCount; x++)
		{
			Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.touches[x].position.x, Input.touches[x].position.y, 0));
			RaycastHit hit;
			Physics.Raycast(ray, out hit, 20);
			if(hit.collider == leftScreen.collider){
				newTouchMovePos = Input.touches[x].position;
				// A zero anchor means no drag is in progress, so the first touch becomes the
				// anchor and motion starts from rest.
				if(oldTouchMovePos == new Vector2(0, 0)){
					oldTouchMovePos = newTouchMovePos;
					touchMoveVector = Vector2.zero;
				}
				// Jitter within a squared distance of 2 keeps the previous drag vector, so the
				// tank keeps driving while the finger rests. The drag is turned into the turret's
				// frame, so an upward drag heads where the turret points.
				if((newTouchMovePos - oldTouchMovePos).sqrMagnitude > 2){
					touchMoveVector = newTouchMovePos - oldTouchMovePos;
					testVector3 = tankUp.transform.TransformDirection(new Vector3(touchMoveVector.x, 0, touchMoveVector.y));
					transform.forward = Vector3.Lerp(transform.forward, tankUp.transform.TransformDirection(new Vector3(touchMoveVector.x, 0, touchMoveVector.y)), Time.deltaTime * 2);
				}
				if((newTouchMovePos - oldTouchMovePos).sqrMagnitude > 4){
					// The anchor creeps toward the finger, so the drag vector follows recent
					// finger motion rather than the first contact.
					oldTouchMovePos = Vector2.Lerp(oldTouchMovePos, newTouchMovePos, Time.deltaTime * 2);
				}
			}
			if((hit.collider == leftScreen.collider) && (touchMoveVector.sqrMagnitude > 2)){
				transform.Translate(translateSpeed * transform.forward * Time.deltaTime, Space.World);
				if(!audio.isPlaying)
					audio.Play();
			}
			// Clearing both anchors makes the next touch start a fresh drag.
			if(Input.touches[x].phase == TouchPhase.Ended && hit.collider == leftScreen.collider){
				newTouchMovePos = Vector2.zero;
				oldTouchMovePos = Vector2.zero;
				audio.Stop();
			}
			
			///////right
			if(hit.collider == rightScreen.collider){
				newTouchRotatePos = Input.touches[x].position;
				if(oldTouchRotatePos == new Vector2(0, 0)){
					oldTouchRotatePos = newTouchRotatePos;
					touchRotateVector = Vector2.zero;
				}
				if((newTouchRotatePos - oldTouchRotatePos).sqrMagnitude > 2){
					touchRotateVector = newTouchRotatePos - oldTouchRotatePos;
				}
				if((newTouchRotatePos - oldTouchRotatePos).sqrMagnitude > 2){
					// This anchor follows at a third of the frame time, much slower than the move
					// anchor, so a held offset keeps the turret turning.
					oldTouchRotatePos = Vector2.Lerp(oldTouchRotatePos, newTouchRotatePos, Time.deltaTime / 3);
				}
			}
			if(hit.collider == rightScreen.collider){
				// Both branches turn by deltaTime times the horizontal offset, e.g. 30 pixels
				// turns 30 degrees per second; offsets within 2 pixels do nothing.
				if(touchRotateVector.x > 2)
					tankUp.transform.Rotate(0, Time.deltaTime * touchRotateVector.x, 0);
				if(touchRotateVector.x < -2)
					tankUp.transform.Rotate(0, -Time.deltaTime * -touchRotateVector.x, 0);
			}
			//fire
			if(Input.touches[x].phase == TouchPhase.Ended && hit.collider == rightScreen.collider){
				newTouchRotatePos = Vector2.zero;
				oldTouchRotatePos = Vector2.zero;
				fireBullet = true;
			}
			// The charge is only checked here; LaserFinish later sets fireLaser, and Update spends
			// the charge.
			if(Input.touches[x].phase == TouchPhase.Began && (hit.collider == buttonLaser.collider) && (PlayerPrefs.GetInt("laser") > 0)){
				laserLine1.active = true;
				laserLine2.active = true;
				AudioSource.PlayClipAtPoint(soundLaser,transform.position,1);
				StartCoroutine(rotateLaser(laserCenter1, laserCenter2, 0.5f));
				Invoke("LaserFinish", 0.5f);
			}
		}
	}
	
	public virtual void  Start (){
		fireRate = 0.2f;
		fireCishu = 0;
		fireTime = -fireRate;
		if(PlayerPrefs.GetInt("buyedhp") == 1)
			playerTankHp = 300;
		else
			playerTankHp = 100;
		if(PlayerPrefs.GetInt("buyedreload") == 1)
			fireCishuLimit = 4;
		else
			fireCishuLimit = 2;
		if(PlayerPrefs.GetInt("buyedspeed") == 1)
			translateSpeed = 9;
		else
			translateSpeed = 5;
	}
	
	/// <summary>
	/// i goes from 0 to 1 over time seconds (rate 2 for 0.5 s), and Mathf.Lerp clamps it. The two
	/// centres sweep in mirror, one from 20 to -20 degrees and the other from -20 to 20.
	/// </summary>
	public virtual IEnumerator rotateLaser (Transform thisTransform1, Transform thisTransform2, float time){
		float i = 0.0f;
		float rate = 1.0f/time;
		while (i < 1.0f) {
			i += Time.deltaTime * rate;
			Vector3 angles1 = thisTransform1.localEulerAngles;
			angles1.y = Mathf.Lerp(20, -20, i);
			thisTransform1.localEulerAngles = angles1;
			Vector3 angles2 = thisTransform2.localEulerAngles;
			angles2.y = Mathf.Lerp(-20, 20, i);
			thisTransform2.localEulerAngles = angles2;
			yield return null;
		}
	}
	
	public virtual void  Update (){
		touchControll();
		// A shot goes out once fireRate has passed since the last one; after fireCishuLimit shots the
		// gun waits a reload pause of 1 second.
		if(fireBullet){
			fireBullet = false;
			if(!(Time.time <= fireTime + fireRate)){
				fireRate = 0.2f;
				fireTime = Time.time;
				fireCishu++;
				firePovit.animation.Stop();
				firePovit.animation.Play();
				AudioSource.PlayClipAtPoint(soundFire,transform.position,1);
				Instantiate(this.bullet, tankUp.transform.position + tankUp.transform.TransformDirection(new Vector3(0, 0, 3)), tankUp.transform.rotation);
				// With the default limit of 2, shots at t = 1.0 and 1.3 mean the next comes no
				// earlier than 2.3; the reload upgrade allows 4 shots before the pause.
				if(fireCishu >= fireCishuLimit){
					fireRate = 1;
					fireCishu = 0;
				}
			}
		}
		// Each laser shot spends one saved charge.
		if(fireLaser){
			fireLaser = false;
			PlayerPrefs.SetInt("laser", PlayerPrefs.GetInt("laser") - 1);
		}
	}
	
	public virtual void  LaserFinish (){
		fireLaser = true;
		laserLine1.active = false;
		laserLine2.active = false;
	}
	
	/// <summary>
	/// Runs after Update's movement, so the turret sits 0.5 above the hull each frame.
	/// </summary>
	public virtual void  LateUpdate (){
		tankUp.transform.position = transform.position + new Vector3(0, 0.5f, 0);
	}
}
