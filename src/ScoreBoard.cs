/*
 * Mirrors the session score into the attached Text and shows a high-score marker. It subscribes to
 * the tracker's score-change event on Start and unsubscribes on destroy.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class ScoreBoard : MonoBehaviour 
{
    private Text ScoreText;
    private SessionTrecker ScoreSource;

    #region Scene References
    [SerializeField]
    private GameObject HighScoreMarker;

    #endregion

	// Use this for initialization
	void Start ()
    {
        ScoreText = GetComponent<Text>();
        // Throwing here ends Start before the subscription, so the text never updates.
        if(ScoreSource == null)
            if((ScoreSource = FindObjectOfType<SessionTrecker>()) == null)
                throw new System.Exception("No session tracker was found, so scores will not be updated");

        ScoreSource.OnScoreChanged += RefreshScore;
        RefreshScore();
	}
	
    void Update () {
	
	}

    void OnDestroy()
    {
        if (ScoreSource != null)
            ScoreSource.OnScoreChanged -= RefreshScore;
    }

    public void RefreshScore()
    {
        ScoreText.text = ScoreSource.ScorePoints.ToString();
        // An equal score also counts, so the marker appears once the score ties the stored high
        // score.
        HighScoreMarker.SetActive(UInt64.Parse(ScoreSource.ScorePoints.ToString()) >= ScoreSource.HighScore);
    }
}
