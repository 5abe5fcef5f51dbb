/*
 * Launches a mustache pickup toward a screen point and credits its amount when it finishes. A
 * shoot method stores the amount, rotates the object, plays the trail particles and starts the
 * animation 0.01 s later. EndOfMustacheAnim then credits the amount to whichever player-data
 * singleton exists and destroys the object.
 */
using UnityEngine;

public class Mustache_Script : MonoBehaviour {

	
	public int mustacheAmount;
	public Transform mustacheTargetTransHolder;
	public ParticleSystem mustacheParticleHolder;
	public ParticleSystem mustacheParticleExplodeHolder;
	
	public Animation mustacheAnimHolder;
	
	public Vector3 v3_MustacheTarget;
	
	
	public Vector3 mustacheAngle;
		
	// Use this for initialization
	void Start () {
		// Set in Start, so a ShootMustache call made before Start aims at the origin instead of
		// this point.
		v3_MustacheTarget = new Vector3(9.8f, 4.5f, 0f);			// Mustache Target
		mustacheAngle = Vector3.zero;
	}

	private void MustacheMoveStart() {
		
		mustacheAnimHolder.Play();
	}
	
	public void Mustache_Colorize(Color newColor) {
		mustacheParticleHolder.startColor = newColor;
		mustacheParticleExplodeHolder.startColor = newColor;
	}
	
	public void ShootMustache(int newMustache) {
		
		mustacheAmount = newMustache;
		
		// Rotates about Z to face the target; from position (0,0), Atan2(4.5, 9.8) gives about
		// 24.7 degrees.
		mustacheAngle.z = Mathf.Atan2(v3_MustacheTarget.y - transform.position.y, v3_MustacheTarget.x - transform.position.x) * Mathf.Rad2Deg;
		transform.eulerAngles = mustacheAngle;
		
		mustacheParticleHolder.Play();
		
		
		Invoke("MustacheMoveStart", 0.01f);
	}
	
	public void ShootMustache_Awards(int newMustache) {


		mustacheAmount = newMustache;
		
		// The awards screen uses a fixed 13 degree tilt instead of aiming at the target.
		transform.eulerAngles = new Vector3(0f, 0f, 13);
		
		mustacheParticleHolder.Play();
		
		Invoke("MustacheMoveStart", 0.01f);
	}
	
	
	public void EndOfMustacheAnim() {
		// Main Data Hold For SepMenu
		if(PlayerData_InGame.Instance != null) {
			PlayerData_InGame.Instance.PlayerMustache_Gain(mustacheAmount);
		}
		else { 
			PlayerData_Main.Instance.Player_Mustache_Add(mustacheAmount);
		}
		
		// Destroy mustache
		Destroy(this.gameObject);
	}
}
