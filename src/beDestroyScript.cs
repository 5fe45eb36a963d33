using UnityEngine;

[System.Serializable]

public class beDestroyScript : MonoBehaviour{
	public AudioClip beDestroyAudio;
	public virtual void  Start (){
	}
	
	public virtual void  Update (){
		//Destroy the game object when the particle system has finished
		if(!GetComponent<ParticleSystem>().IsAlive())   
			Destroy(gameObject);
	}
}
