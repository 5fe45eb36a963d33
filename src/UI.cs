/*
 * Holds the battle's enemy count, raised once for each enemy tank the host builds.
 */
using UnityEngine;

[System.Serializable]

public class UI : MonoBehaviour{
	public int allEnemy;
}
