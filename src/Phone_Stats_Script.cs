/*
 * Script that registers itself as Instance on Awake and keeps a menu script reference.
 */
using UnityEngine;

public class Phone_Stats_Script : MonoBehaviour {

	public static Phone_Stats_Script Instance;

	public MenuBackAnims_Script menuBackAnimsScriptHolder;

	void Awake () {
		Instance = this;
	}
}
