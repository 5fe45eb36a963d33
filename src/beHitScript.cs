using UnityEngine;

[System.Serializable]

public class beHitScript : MonoBehaviour{
	public AudioClip beHitAudio;
	public virtual void  Start (){
	}
	
	public virtual void  Update (){
		//Destroy the game object when the particle system has finished
		if(!GetComponent<ParticleSystem>().IsAlive())   
			Destroy(gameObject);
	}
}
