using UnityEngine;

public class PopUpSettings_Script : MonoBehaviour {

	// The Google Play icon, shown while the player is signed in.
	public GameObject objGooglePlayObjHolder_ON;
}
