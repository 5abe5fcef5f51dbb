/*
 * Script that keeps only a reference to a settings pop-up script.
 */
using UnityEngine;

public class MenuBackAnims_Script : MonoBehaviour {

	public PopUpSettings_Script popUpSettingsScriptHolder;
}
