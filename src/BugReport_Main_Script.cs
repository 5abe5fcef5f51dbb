using UnityEngine;
using UnityEngine.UI;

using System;

public class BugReport_Main_Script : MonoBehaviour
{
	string title, message, url;

	public void SendReport (string titleString, string descriptionString, Action<bool> onComplete)
	{

		// The report text is passed in the message query parameter.
		url = "http://api.reports.example:8081/api/mobile/userreports?message=";


		WWW www = new WWW (url);
	}
}
