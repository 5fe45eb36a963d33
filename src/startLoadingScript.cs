/*
 * On first launch, sets laser to 20 and marks firsttime, then loads levelScreen.
 */
using UnityEngine;

[System.Serializable]
public class startLoadingScript : MonoBehaviour {
	
	public virtual void Start () {

		if (PlayerPrefs.GetInt ("firsttime") == 0) {
			PlayerPrefs.SetInt ("laser",20);	
			PlayerPrefs.SetInt ("firsttime",1);
		}
	Application.LoadLevel ("levelScreen");
	}
	
	public virtual void Update () {
	}
}
