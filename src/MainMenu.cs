/*
 * Handles the main menu buttons. The register button loads the LevelTest scene directly, while the
 * start button loads the same scene and posts the entered name and e-mail to a registration
 * endpoint. A successful reply is parsed as JSON for the user's id, and a failure changes the
 * start button's label.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Xml.Serialization;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;
using SimpleJSON;

public class MainMenu : MonoBehaviour {
	public InputField NameInput;
	public InputField EMailInput;
	public Text StartButtonText;


	// Use this for initialization
	void Start () {
	}

	public void RegisterButtonPushed(){
		LoadingUtils.LoadLevel ("LevelTest");
	}

	public void StartButtonPushed(){
		print ("Register player:" + NameInput.text + " email: " + EMailInput.text);
		print ("register user online");
		// Runs as a coroutine so it can wait across the yield for the web reply.
		StartCoroutine ("RegisterUser");
	}

	public void QuitButtonPushed(GameObject Sender)
	{
	}

	IEnumerator RegisterUser()
	{
		LoadingUtils.LoadLevel ("LevelTest");

		WWWForm form = new WWWForm ();
		form.AddField ("username", NameInput.text);
		form.AddField ("email", EMailInput.text);

		WWW w = new WWW ("https://registration.example/game_api/api.php", form);
		print ("www created yielding for answer");
		// Suspends until the request finishes with a reply or an error.
		yield return w;
		
		print ("WWW returned: " + w.text + " error " + w.error);		
		// A network error or the literal reply "WAT???" counts as failure.
		if (string.IsNullOrEmpty(w.error) && w.text != "WAT???") {
			print ("w.text " + w.text);

			var res = JSON.Parse(w.text);
			string userids_s = res ["id"].ToString ();
			// A quoted id keeps its quote marks in the node's text, so dropping the first and last
			// characters turns "42" with quotes into 42.
			if (userids_s.StartsWith ("\"")) {
				print ("Shitty formatted string");
				userids_s = userids_s.Substring (1, userids_s.Length - 2);
			}
			print ("Parsed user id: " + userids_s);
		} else {
			print ("Something went wrong, we have to have alternative methods, for score saving");
			StartButtonText.text = "Failed to register";
		}
	}
}
