using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The job window's e-mail part for the job that reports its score by e-mail (DalbeMexJobExtension):
/// while such a job is held the window asks for the player's e-mail and hands it to the job; when the
/// player's run ends the job sends the e-mail and the score to the game's server.
/// </summary>
[AddComponentMenu("Scripts/GUI/Job/DalbeMex Job Window GUI")]
public class DalbeMexJobWindowGUI : MonoBehaviour
{
	public const string SERVICE = "DALBEMEX_SCORE";

	public GameObject EmailPanel;
	public InputField EmailField;

	public void InitializeWindow()
	{
		EmailPanel.SetActive(GetHeldJob() != null);
	}

	public void OnEmailOkButtonClicked()
	{
		DalbeMexJobExtension job = GetHeldJob();
		if (job != null)
		{
			job.SetEmail(EmailField.text);
		}
		EmailPanel.SetActive(false);
	}

	private static DalbeMexJobExtension GetHeldJob()
	{
		JobOwnerAccount owner = FindObjectOfType<JobOwnerAccount>();
		for (int i = 0; owner != null && i < JobOwnerAccount.MAX_ACTIVE_JOBS; i++)
		{
			BaseJob job = owner.GetActiveJob(i);
			if (job != null && job.GetComponent<DalbeMexJobExtension>() != null)
			{
				return job.GetComponent<DalbeMexJobExtension>();
			}
		}
		return null;
	}

	public static void OnPlayerFinishedJob(string Email, ulong Score)
	{
		Dictionary<string, string> fields = new Dictionary<string, string>();
		fields.Add("DeviceUID", SystemInfo.deviceUniqueIdentifier);
		fields.Add("EMail", Email);
		fields.Add("Score", Score.ToString());

		WebCallUtils.CreateWebcall(SERVICE, fields, Callback: (result) =>
		{
			Debug.Log("DalbeMex score " + Score + " for " + Email + ": " + (string.IsNullOrEmpty(result.error) ? result.text : result.error));
		});
	}
}
