// A plain stand-in of the ex2D plug-in's sprite font, written for this project: it draws nothing and only holds
// the text that it would draw. The label is shown while its object is active and the font is enabled.
using UnityEngine;

public class exSpriteFont : MonoBehaviour {
	public string text;
}
