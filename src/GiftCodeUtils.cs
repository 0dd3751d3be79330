/*
 * On start, posts the inspector-set email and message as a form to a remote stats service and
 * prints its reply; SendCode posts a redeem code the same way.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Sends a message to our server that can be viewed on the test site.
/// </summary>
public class GiftCodeUtils : MonoBehaviour
{
	public string email;
	public string message;
	
	void Start()
	{
		this.StartCoroutine(SendSupportMessage(this.email, this.message));
	}
	
	void Update()
	{
	}
	
	IEnumerator SendSupportMessage(string eMailAddress, string message)
	{
		WWWForm form = new WWWForm();
		
		form.AddField("Service", "SUPPORT_MESSAGE");
		form.AddField("EMail", eMailAddress);
		form.AddField("Message", message);
		form.AddField("Version", "1.1.3");
		
		WWW serviceCall = new WWW("https://stats.example/ev_stats/api1.php", form);
		// Yielding the WWW suspends the coroutine until the request completes, so error and text
		// are only read afterwards.
		yield return serviceCall;
		
		if(serviceCall.error != null)
		{
			// The exception ends the coroutine and is logged by Unity; it does not reach Start,
			// which only launched it.
			throw new Exception("Failed to send support message");
		}
		else
		{
			print ("serviceCall:" + serviceCall.text);
		}
	}
	
	IEnumerator SendCode(string userCode)
	{
		WWWForm form = new WWWForm();
		
		form.AddField("Service", "REDEEM_CODE");
		form.AddField("Code", userCode);
		
		WWW serviceCall = new WWW("http://stats.example/ev_stats/api.php", form);
		yield return serviceCall;
		
		if(serviceCall.error != null)
		{
			throw new Exception("Unable to determine version validation");
		}
	}
}
