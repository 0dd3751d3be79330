using UnityEngine;
using System;

public delegate void ScoreChangedEventHandler();
public delegate void MultiplierChangedEventHandler();

/// <summary>
/// The score of one run, kept on the player's ship: the points, the best score so far (the "HighScore"
/// entry that the death handler writes), the session multiplier that grows with the cleared waves, and
/// the lifetime multiplier that grows with fame.
/// </summary>
[AddComponentMenu("Scripts/Game Session/Session Tracker")]
public class SessionTrecker : MonoBehaviour
{
	public event ScoreChangedEventHandler OnScoreChanged;
	public event MultiplierChangedEventHandler OnMultiplierChanged;

	private ulong _ScorePoints;
	private int _ClearedWaveCount;
	private ulong _HighScore;
	private float _StartTime;

	void Awake()
	{
		_StartTime = Time.time;
		UInt64.TryParse(CustomPlayerPrefs.GetString("HighScore", "0"), out _HighScore);
	}

	public ulong ScorePoints
	{
		get { return _ScorePoints; }
		set
		{
			_ScorePoints = value;
			if (OnScoreChanged != null)
			{
				OnScoreChanged();
			}
		}
	}

	/// <summary>
	/// Waves cleared in this run; the session multiplier is the whole part of its natural logarithm.
	/// </summary>
	public int ClearedWaveCount
	{
		get { return _ClearedWaveCount; }
		set
		{
			_ClearedWaveCount = value;
			if (OnMultiplierChanged != null)
			{
				OnMultiplierChanged();
			}
		}
	}

	public int ScoreMultiplier
	{
		get { return _ClearedWaveCount > 0 ? (int)Mathf.Log(_ClearedWaveCount) : 0; }
	}

	public ulong HighScore
	{
		get { return _HighScore; }
	}

	public float StartTime
	{
		get { return _StartTime; }
	}

	/// <summary>
	/// The multiplier earned with fame: the natural logarithm of the fame (fame 10 gives 2.3), or its
	/// whole part.
	/// </summary>
	public static float GetLifetimeScoreMultiplier(int Fame, bool WholePart)
	{
		float multiplier = Mathf.Log(Mathf.Max(1, Fame));
		return WholePart ? (int)multiplier : multiplier;
	}
}
