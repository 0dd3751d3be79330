/*
 * Keeps a health bar over a Destructable. The fill follows HP/MaxHP on each damage event, and a
 * coroutine pins the background to the target's screen position plus Offset each frame, with a
 * width of Screen.width times ScreenRatio. Either destruction event unsubscribes all three
 * handlers and destroys the bar.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[AddComponentMenu("Scripts/GUI/Game Session/Enemy Health Bar GUI")]
public class HealthBarGUI : MonoBehaviour {
	public RectTransform Background;
	public Image ProgressBar;
	public Vector3 Offset;
	public float ScreenRatio;

	private Destructable _Target;

	#region Initialization
	public void InitializeEnemyHealthBar(Destructable Target)
	{
		// Float division gives the fill fraction; 30 of 120 HP fills a quarter.
		ProgressBar.fillAmount = (float)Target.HP / (float)Target.MaxHP;
		_Target = Target;
		_Target.OnDamage += OnTargetDamaged;
		_Target.OnDestruction += OnTargetDestroyed;
		_Target.OnDestroyed += OnTargetDestroyed;

		StartCoroutine("UpdateHealthBar");
	}
	#endregion

	#region Target Callbacks
	private void OnTargetDamaged(Destructable source, int damageAmount)
	{
		// Unity's destroyed-object check makes events that arrive after the bar is gone do
		// nothing.
		if(this != null)
		{
			ProgressBar.fillAmount = (float)source.HP / (float)source.MaxHP;
		}
	}

	private void OnTargetDestroyed(Destructable source)
	{
		if(this != null)
		{
			_Target.OnDamage -= OnTargetDamaged;
			_Target.OnDestruction -= OnTargetDestroyed;
			_Target.OnDestroyed -= OnTargetDestroyed;

			Destroy(gameObject);
		}
	}
	#endregion

	private IEnumerator UpdateHealthBar()
	{
		while(enabled)
		{
			Vector2 TargetPosition = Camera.main.WorldToScreenPoint(_Target.transform.position + Offset);
			Background.position = TargetPosition;
			Background.sizeDelta = new Vector2(Screen.width * ScreenRatio, Background.sizeDelta.y);

			yield return new WaitForEndOfFrame();
		}
	}
}
