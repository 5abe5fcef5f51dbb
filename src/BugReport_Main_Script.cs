/*
 * Sends a user report as one GET request, with the title and description joined as "title:
 * message" and URL-escaped into the query string. The result is reported through a callback.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections;

public class BugReport_Main_Script : MonoBehaviour
{
	string title, message, url;

	// The report server's address.
	public string reportServerUrl = "http://api.reports.example:8081";

	public void SendReport (string titleString, string descriptionString, Action<bool> onComplete)
	{
		title = titleString;
		message = descriptionString;

		url = reportServerUrl + "/api/mobile/userreports?message=" + WWW.EscapeURL (title + ": " + message);


		WWW www = new WWW (url);
		StartCoroutine (WaitForReport (www, onComplete));
	}

	IEnumerator WaitForReport (WWW www, Action<bool> onComplete)
	{
		yield return www;
		// Passes true only when the request finished with no error text.
		onComplete (string.IsNullOrEmpty (www.error));
	}
}
