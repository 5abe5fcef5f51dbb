/*
 * Scales the in-game HUD and the camera's orthographic size from the screen's aspect ratio at
 * startup. It then forces landscape and starts a repeating orientation check.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Aspect_Ratio_Fixer : MonoBehaviour {

	public Transform spritesParentHolder;
	public Transform hudParentHolder;
	public Transform hudTOPparentHolder;
	public Transform menuParentHolder;
	public Transform transMenuTopCanvasHolder;
	Vector3 ratioScale;
	Camera mainCam;
	float baseAspect;
	string sceneName; 

	void Awake () {


		sceneName = SceneManager.GetActiveScene ().name;

		baseAspect = 0.5625f;

		mainCam = Camera.main;

		// The single uniform factor is camera aspect times baseAspect. For example, an aspect of
		// 2.0 gives 1.125, so the HUD grows by 1.125 and the orthographic size is divided by
		// 1.125.
		ratioScale.x = mainCam.aspect * baseAspect;
		ratioScale.y = ratioScale.x;
		ratioScale.z = ratioScale.x;

		// Scenes with any other name keep their original scale and camera size.
		switch (sceneName) {
		case "InGame_Scene":
			hudParentHolder.localScale = ratioScale;
			hudTOPparentHolder.localScale = ratioScale;
			mainCam.orthographicSize = mainCam.orthographicSize / ratioScale.x;
			break;
		case "Menu_Scene":
			mainCam.orthographicSize = mainCam.orthographicSize / ratioScale.x;  
			break;
		}


		Screen.orientation = ScreenOrientation.LandscapeLeft;
		StartCoroutine (Orientation_Checker ());
	}

	/// <summary>
	/// Waits 5 seconds and enables auto-rotation. If the screen then reads Portrait, it forces
	/// landscape again and reloads the current scene. After a further second it starts a fresh copy
	/// of itself, so the check repeats roughly every 6 seconds.
	/// </summary>
	public IEnumerator Orientation_Checker(){
		yield return new WaitForSeconds(5);
		Screen.orientation = ScreenOrientation.AutoRotation;
		if (Screen.orientation == ScreenOrientation.Portrait) {
			
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			SceneManager.LoadScene (SceneManager.GetActiveScene().name);

		} 
		yield return new WaitForSeconds(1);
		StartCoroutine (Orientation_Checker ());
	}
}
