/*
 * Plays the animation 2 seconds after start and destroys the object after 8.
 */
using UnityEngine;

[System.Serializable]

public class fadeOut : MonoBehaviour{
	public virtual void  Start (){
		Invoke("playAni", 2);
		Invoke("DestroyMe", 8);
	}
	
	public virtual void  Update (){
	}
	
	public virtual void  DestroyMe (){
		Destroy(this.gameObject);
	}
	
	public virtual void  playAni (){
		this.animation.Play();
	}
}
