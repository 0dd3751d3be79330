using UnityEngine;
using System;
using System.Collections;

[RequireComponent(typeof(Destructable))]
public class PlayerDeathHandler : MonoBehaviour
{
    [SerializeField]
    private Animator PlayerAnimator;
    [SerializeField]
    private Destructable DestructableRef;
    public IngameMenu Menu;
    public GamePauseController PauseController;

    /// <summary>
    /// A robbanást végző részecskéket tartalmazó objektum prefabja
    /// </summary>
    public GameObject FlamesPrefab;

    #region Unity Event Functions

    void Start()
    {
        DestructableRef = GetComponent<Destructable>();
        DestructableRef.OnDestruction += OnDestruction;

        RefreshDroidIcons();
    }
    #endregion

    /// <summary>
    /// Karbantartja a HUD-on a drónikonok gridjét
    /// </summary>
    private void RefreshDroidIcons()
    {
        // Destroy is deferred until end of frame, so old icons still exist while the new ones are
        // added.
        foreach (Transform child in DroidHolder.transform)
        {
            Destroy(child.gameObject);
        }

        for (int i = 0; i < Droids; i++)
        {
            GameObject DroidObject = Instantiate(DroidIconPrefab) as GameObject;
            DroidObject.transform.SetParent(DroidHolder);
        }
    }

    /// <summary>
    /// A pályán található összes vihető drón
    /// </summary>
    public int Droids;

    /// <summary>
    /// Drón prefabje
    /// </summary>
    [SerializeField]
    private GameObject DroidPrefab;

    /// <summary>
    /// Droid ikon prefabja
    /// </summary>
    [SerializeField]
    private GameObject DroidIconPrefab;
    [SerializeField]
    private RectTransform DroidHolder;

    /// <summary>
    /// Sztorin belüli kiiratkozás hangja
    /// </summary>
    public AudioClip EscapeSound;

    /// <summary>
    /// Folyamatban van-e már a játékos megsemmisülése
    /// </summary>
    private bool Destroyed = false;

    /// <summary>
    /// The run's end has begun: DestroyAfterFire runs once, whatever calls it again
    /// </summary>
    private bool Leaving = false;

    /// <summary>
    /// Meghalt a játékos
    /// </summary>
    /// <param name="source"></param>
    private void OnDestruction(Destructable source)
    {
        // The flag makes repeated destruction events start only one death sequence until
        // RegenerateAfterFire clears it.
        if (!Destroyed)
        {
            Destroyed = true;
            //Bool check hogy ne hívjuk meg nagyon sokat
            StartCoroutine(PlayerDestruction());
        }
    }

    /// <summary>
    /// Inicializálja magát a játékost a robbanást követően visszafelé
    /// </summary>
    /// <param name="flames"></param>
    /// <returns></returns>
    private IEnumerator RegenerateAfterFire(GameObject flames)
    {
        // Waits a frame before re-enabling control and restoring health.
        yield return new WaitForEndOfFrame();
        if (PauseController != null)
        {
            PauseController.gameObject.SetActive(true);
        }

        GetComponent<PlayerController>().enabled = true;
        
        Destroy(flames);

        DestructableRef.Heal(DestructableRef.MaxHP);
        // Gives 3 of invulnerability after respawn so the player is not killed again at once.
        DestructableRef.SetInvoulnerability(3);
        Destroyed = false;
    }

    private IEnumerator DestroyAfterFire()
    {
        // A second Escape, or a purchase dialog ending during an escape, must not pay the credits
        // and save the score again.
        if (Leaving)
        {
            yield break;
        }
        Leaving = true;

        if (EscapeSound != null)
        {
            AudioManager.PlaySoundOnTarget(gameObject, gameObject, EscapeSound, false);
        }

        SphereCollider collider = GetComponent<SphereCollider>();
        if (collider != null)
        {
            collider.enabled = false;
        }

        if (PauseController == null)
        {
            PauseController = GameObject.FindObjectOfType<GamePauseController>();
        }
        // Pausing is disabled for the rest of the run, which ends with the object destroyed after
        // 3 seconds.
        if (PauseController != null)
            PauseController.enabled = false;

        DropMagnet magnet = GameObject.FindObjectOfType<DropMagnet>();
        if (magnet != null)
        {
            magnet.gameObject.SetActive(false);
        }

        if (PlayerAnimator != null)
        {
            PlayerAnimator.CrossFade("Escape", 0);
        }

        Destroy(gameObject, 3);

        ResourceOwner resOwner = GetComponent<ResourceOwner>();
        if (resOwner != null)
        {
            resOwner.ReleaseResourcesAfterDeath = true;
            resOwner.ReleaseResources(GetComponent<Destructable>());
        }

        yield return new WaitForSeconds(1);
        if (Menu != null)
        {
            Menu.gameObject.SetActive(true);
            Menu.CalculateCredits();

            SessionTrecker tracker = GetComponent<SessionTrecker>();
            if (tracker != null)
            {
                // Compares scores as unsigned 64-bit values after a round trip through text.
                if (UInt64.Parse(tracker.ScorePoints.ToString()) > tracker.HighScore)
                {
                    PlayerPrefs.SetString("HighScore", tracker.ScorePoints.ToString());
                    CustomPlayerPrefs.SetEntry("HighScore", tracker.ScorePoints.ToString());
                    PlayerPrefs.Save();
                    CustomPlayerPrefs.Save();
                }
                // The score is submitted every time, not only when it beats the high score.
                Leaderboard.SubmitScore((long)tracker.ScorePoints);
            }
        }
        else
        {
            LoadingUtils.LoadLevel("Hangar");
        }
    }

    public void OnPurchaseDroidDialogDone(bool PlayerPurchased)
    {
        if (PlayerPurchased)
        {
            // Finds the flames by the name given in PlayerDestruction, so that name must not
            // change.
            StartCoroutine(RegenerateAfterFire(GameObject.Find("PlayerDeathFlame")));
        }
        else
        {
            SurvivalJobExtension[] jobs = FindObjectsOfType<SurvivalJobExtension>();
            foreach (SurvivalJobExtension eachJob in jobs)
            {
                // Stops survival job coroutines before the escape so they do not keep running
                // during it.
                eachJob.StopAllCoroutines();
            }

            StartCoroutine(DestroyAfterFire());
        }
    }

    public void EscapeWithDroids()
    {
        //Timert fektetünk, szóval ezt visszaválltani 1re
        Time.timeScale = 1;

        if (PauseController != null)
            PauseController.gameObject.SetActive(false);

        GetComponent<PlayerController>().enabled = false;
        PlayerAnimator = GetComponentInChildren<Animator>();

        StartCoroutine(DestroyAfterFire());
    }

    private IEnumerator PlayerDestruction()
    {
        //Timert fektetünk, szóval ezt visszaválltani 1re
        Time.timeScale = 1;

        if (PauseController != null)
            PauseController.gameObject.SetActive(false);

        //Wait for the explosion
        GetComponent<PlayerController>().enabled = false;
        PlayerAnimator = GetComponentInChildren<Animator>();
        GameObject flames = Instantiate(FlamesPrefab, transform.position, transform.rotation) as GameObject;
        flames.name = "PlayerDeathFlame";
        if (PlayerAnimator != null)
        {
            // Parenting the flames to the model makes them follow it during the wait.
            flames.transform.parent = PlayerAnimator.transform;
        }
        else
        {
            flames.transform.parent = this.transform;
        }

        //Ha van hátra droid, futunk is a fegyverrel :D
        if (Droids > 0)
        {
            // Spends one drone as an extra life and respawns after 3 seconds; with none left, the
            // purchase dialog decides through OnPurchaseDroidDialogDone.
            Droids--;
            RefreshDroidIcons();

            yield return new WaitForSeconds(3);
            StartCoroutine(RegenerateAfterFire(flames));
        }
        //Ha nincs, marad a plαταφορμά
        else
        {
            DroidPurchaseGUI purchaseGUI = FindObjectOfType<DroidPurchaseGUI>();
            if (purchaseGUI != null)
            {
                purchaseGUI.InitializeDroidPurchase();
            }
        }
    }
}
