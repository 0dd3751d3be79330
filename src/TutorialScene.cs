/*
 * Runs the tutorial scene as a timed sequence of popup messages, advancing the shared stage
 * progress held by TutorialManager. Start resets all stages, so the sequence begins at stage 0.
 * Update shows the current stage's message, marks that stage finished and waits
 * TimeBetweenMessages before running the switch case for the next stage. Stage 6 adds the pause
 * and in-game menus, and from there stages advance only through player destruction events,
 * subscribed when the popup is clicked at stage 6. Every LoadStageInfo call is followed by
 * ActualStageSuccess, so the shown text belongs to the stage about to be finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialScene : MonoBehaviour
{
    /// <summary>
    /// Index of the current unfinished stage as last read from TutorialManager; -1 once all stages
    /// are finished.
    /// </summary>
    int ActualStage;
    private GameObject TutorialMessageRef;
    public float MessageDelay;
    /// <summary>
    /// Seconds to wait, indexed by stage. It needs an entry for every stage index reached,
    /// including index 0, which Start reads.
    /// </summary>
    public float[] TimeBetweenMessages;
    float StartWait;
    bool Started = false;
    public GameObject FingerMoveCanvasPrefab;
    public GameObject PrimaryWeaponFireHelperPrefab;
    public GameObject SecondaryWeaponHelperPrefab;
    private GameObject TutorialHelperRef;
    /// <summary>
    /// Set while a delayed SendMessage coroutine is pending, so further destruction events do not
    /// start another one.
    /// </summary>
    private bool IsDestroyCalledFlag = false;
    public AudioClip Pet_RMessageSound;

    int Counter;
    public int[] PickupAtLevel;
    public List<GameObject> FirstWaveDrops;
    public List<GameObject> SecondWaveDrops;
    public GameObject ResourcePrefabRef;
    public DropPicker PlayerDropPickerRef;
    public Destructable DestructablePlayerRef;
    
    /// <summary>
    /// Time after which Update runs the switch case for ActualStage. ActualStageSuccess moves it
    /// forward each time a stage finishes.
    /// </summary>
    float WaitTime;
    float WaitEnd;


    public GameObject PauseCanvasPrefab;
    public GameObject IngameMenuPrefab;
    public GameObject Player;

    /// <summary>
    /// Lets InsertPauseCanvas build the menus only once, although Update calls it every frame
    /// during stage 6.
    /// </summary>
    private bool _HasPauseCanvas = false;

    void Start()
    {
        // Clears all progress first, so GetCurrentTutorial below returns 0 whenever any stage
        // exists.
        TutorialManager.ResetTutorialStages();
        IsDestroyCalledFlag = false;
        Started = false;
        // ActualStage still has its default 0 here, so the first message waits
        // TimeBetweenMessages[0] seconds.
        StartWait = this.TimeBetweenMessages[this.ActualStage] + Time.time;
        // A large placeholder, so the switch in Update cannot run before the first stage sets a
        // real deadline.
        WaitEnd = 1000.0f + Time.time;
        this.ActualStage = TutorialManager.GetCurrentTutorial();
        Localization.InitializeLocalization();
        // With no stages configured this loads the Hangar scene but does not return, so the weapon
        // setup below still runs.
        if (this.ActualStage == -1)
        {
            LoadingUtils.LoadLevel("Hangar");
        }
        // This local hides the Player GameObject field for the rest of Start.
        PlayerController Player=FindObjectOfType<PlayerController>();
        if(Player != null)
        {
            Player.PrimaryAutoFire = false;
            Player.SecondaryAutoFire = false;
            WeaponUser weaponUsersRef = Player.GetComponent<WeaponUser>();
            if (weaponUsersRef != null)
            {
                weaponUsersRef.InitializeWeaponList();
                // Expects at least two weapons after InitializeWeaponList: index 0 fills the
                // primary slot and index 1 the secondary.
                weaponUsersRef.PrimarySlot=weaponUsersRef.AvailableWeapons[0];
                weaponUsersRef.SecondarySlot=weaponUsersRef.AvailableWeapons[1];
            }
        }

    }

    void Update()
    {
        // After StartWait passes, stage 0 is shown and finished. ActualStage becomes 1 and WaitEnd
        // is set from TimeBetweenMessages[1].
        if (Time.time > this.StartWait && Started == false)
        {
            Started = true;
            this.LoadStageInfo();
            this.ActualStageSuccess();
        }
        if (Started && this.WaitEnd < Time.time)
        {
            // Each case shows the current stage's message, then finishes that stage. Helpers are
            // spawned after LoadStageInfo because it destroys any existing helper. A case that
            // does not advance the stage, such as 6, runs again on every frame.
            switch (this.ActualStage)
            {
                case 1:
                    this.LoadStageInfo();
                    this.ActualStageSuccess();
                    TutorialHelperRef = GameObject.Instantiate(FingerMoveCanvasPrefab) as GameObject;
                    break;
                case 2:
                    LoadStageInfo();
                    ActualStageSuccess();
                    TutorialHelperRef = GameObject.Instantiate(PrimaryWeaponFireHelperPrefab) as GameObject;
                    break;
                case 3:
                    // ActualStageSuccess below replaces this deadline unless no stage remains, so
                    // the value only stands when stage 3 was the last.
                    WaitEnd = 10000.0f + Time.time;
                    LoadStageInfo();
                    ActualStageSuccess();
                    break;
                case 4:
                    WaitEnd = 4.5f + Time.time;
                    LoadStageInfo();
                    TutorialHelperRef = GameObject.Instantiate(SecondaryWeaponHelperPrefab) as GameObject;
                    ActualStageSuccess();
                    break;
                case 5:
                    LoadStageInfo();
                    ActualStageSuccess();
                    break;
                case 6:
                    // Repeated calls do nothing after the first; stage 6 advances through
                    // HandleOnDestruction instead of this switch.
                    InsertPauseCanvas();
                    break;
                case -1:
                    break;

            }
        }
    }


    /// <summary>
    /// Finishes the current stage, rereads the new index and, unless the tutorial is over,
    /// schedules the next switch case. For example, finishing stage 1 with TimeBetweenMessages[2] =
    /// 3 sets WaitEnd to now + 3.
    /// </summary>
    public void ActualStageSuccess()
    {
        TutorialManager.SetCurrentTutorialStageFinished();
        this.ActualStage = TutorialManager.GetCurrentTutorial();
        if (ActualStage != -1)
        {
            this.WaitEnd = Time.time + this.TimeBetweenMessages[this.ActualStage];
        }

    }

    /// <summary>
    /// Replaces any open popup and helper with a new message popup. Its text is the localization of
    /// the current stage's id. Does nothing when ActualStage is negative.
    /// </summary>
    private void LoadStageInfo()
    {
        if (this.ActualStage < 0)
        {
            return;
        }


        if (TutorialMessageRef != null)
        {
            // Detaches the listener first, so the old popup's button no longer calls
            // HandleOnInfoClicked.
            UnsubscribeFromButtonClick();
            GameObject.Destroy(TutorialMessageRef);
        }
        if (TutorialHelperRef != null)
        {
            GameObject.Destroy(TutorialHelperRef);
        }
        TutorialMessageRef = GameObject.Instantiate(Resources.Load("Tutorial/TutorialMessage")) as GameObject;
        if (TutorialMessageRef != null && Pet_RMessageSound!=null)
        {
            AudioManager.PlaySoundOnTarget(TutorialMessageRef, Camera.main.gameObject, Pet_RMessageSound);
        }
        Resources.UnloadUnusedAssets();

        TutorialPopupGUI TutorialPopupGUIRef = TutorialMessageRef.GetComponent<TutorialPopupGUI>();
        if (TutorialPopupGUIRef != null)
        {
            TutorialPopupGUIRef.TutorialPopupButtonRef.onClick.AddListener(HandleOnInfoClicked);
            TutorialPopupGUIRef.MessageText.text = Localization.GetLocalization(TutorialManager.GetCurrentTutorialLocalizedText());
        }
        else
        {
            print("messagepopup null");
        }

    }

    /// <summary>
    /// Dismisses the popup: it detaches the listener, sets Reverse on the popup's
    /// TutorialMessageMover and destroys the popup after 2 seconds. Any helper is removed at once.
    /// A click while ActualStage is 6 subscribes HandleOnDestruction to the player's destruction
    /// event.
    /// </summary>
    public void HandleOnInfoClicked()
    {
        this.UnsubscribeFromButtonClick();
        Destroy(TutorialMessageRef, 2.0f);
        TutorialMessageMover mover = TutorialMessageRef.GetComponentInChildren<TutorialMessageMover>();
        if (mover != null)
        {
            mover.Reverse = true;
        }
        if (this.TutorialHelperRef != null)
        {
            Destroy(this.TutorialHelperRef);
        }
        switch (this.ActualStage)
        {
            case 6:
                DestructablePlayerRef.OnDestruction += new DestructionEventHandler(HandleOnDestruction);
                break;
        }
    }

    private void UnsubscribeFromButtonClick()
    {
        if (TutorialMessageRef != null)
        {
            TutorialPopupGUI TutorialPopupGUIRef = TutorialMessageRef.GetComponent<TutorialPopupGUI>();
            if (TutorialPopupGUIRef != null)
            {
                TutorialPopupGUIRef.TutorialPopupButtonRef.onClick.RemoveListener(HandleOnInfoClicked);
            }
        }
    }


    /// <summary>
    /// Creates the pause canvas and in-game menu once, then wires them to the Player's
    /// PlayerDeathHandler and to each other. If the Player has no PlayerDeathHandler, both objects
    /// are created but left unwired.
    /// </summary>
    private void InsertPauseCanvas()
    {
        if(_HasPauseCanvas)
            return;
        _HasPauseCanvas=true;

        GameObject PauseCanvasRef=GameObject.Instantiate(this.PauseCanvasPrefab) as GameObject;
        GameObject IngameMenuRef=GameObject.Instantiate(this.IngameMenuPrefab) as GameObject;

        PlayerDeathHandler PlayerDeathHandlerRef=Player.GetComponent<PlayerDeathHandler>();
        if(PlayerDeathHandlerRef!=null)
        {
            GamePauseController GamePauseControllerRef=PauseCanvasRef.GetComponent<GamePauseController>();
            IngameMenu IngameMenuRef2=IngameMenuRef.GetComponent<IngameMenu>();
            if(GamePauseControllerRef!=null && IngameMenuRef2!=null)
            {
                PlayerDeathHandlerRef.PauseController=GamePauseControllerRef;
                PlayerDeathHandlerRef.Menu=IngameMenuRef2;
                IngameMenuRef2.PauseController=GamePauseControllerRef;
                IngameMenuRef2.MenuCanvas=IngameMenuRef;
            }

            // Child lookups follow fixed paths. Under the pause canvas:
            // Darken/Weapons/PrimaryPanel, SecondaryPanel and Darken/MenuButton. Under the menu:
            // window/clientArea/HangarButton and RestartButton. Renaming any of these children
            // breaks this wiring.
            GameObject WeaponsRef=PauseCanvasRef.transform.FindChild("Darken").FindChild("Weapons").gameObject;
            GameObject primaryPanel = WeaponsRef.transform.FindChild("PrimaryPanel").gameObject;
            GameObject secondaryPanel = WeaponsRef.transform.FindChild("SecondaryPanel").gameObject;
            GameObject menuButton = PauseCanvasRef.transform.FindChild("Darken").FindChild("MenuButton").gameObject;
            Transform clientAreaTransform = IngameMenuRef.transform.FindChild("window").FindChild("clientArea");
            UnityEngine.UI.Button iMenuHangarButton = clientAreaTransform.Find("HangarButton").gameObject.GetComponent<UnityEngine.UI.Button>();
            UnityEngine.UI.Button iRestartButton = clientAreaTransform.Find("RestartButton").gameObject.GetComponent<UnityEngine.UI.Button>();

            if(iMenuHangarButton != null)
            {
                iMenuHangarButton.onClick.AddListener(IngameMenuRef2.BackToHangar);
            }
            else
            {
                print("iMenuHangarButton = null");
            }
            if(iRestartButton != null)
            {
                iRestartButton.onClick.AddListener(IngameMenuRef2.RestartSession);
            }
            else
            {
                print("iRestartButton = null");
            }

            if (primaryPanel == null)
            {
                print("primaryPanel");
            }
            else
            {
                WeaponSwitchGUI weaponSwitchGUI = primaryPanel.GetComponent<WeaponSwitchGUI>();
                weaponSwitchGUI.WeaponUserRef = Player.GetComponent<WeaponUser>();
                weaponSwitchGUI.PlayerControllerRef = Player.GetComponent<PlayerController>();
            }

            if (secondaryPanel == null)
            {
                print("secondaryPanel");
            }
            else
            {
                WeaponSwitchGUI weaponSwitchGUI = secondaryPanel.GetComponent<WeaponSwitchGUI>();
                weaponSwitchGUI.WeaponUserRef = Player.GetComponent<WeaponUser>();
                weaponSwitchGUI.PlayerControllerRef = Player.GetComponent<PlayerController>();
            }

            if (menuButton == null)
            {
                print("menuButton null");
            }
            else
            {
                IngameMenu ingame = menuButton.GetComponent<IngameMenu>();
                ingame.MenuCanvas = IngameMenuRef;
            }
            // The menu starts hidden once its references are assigned.
            IngameMenuRef.SetActive(false);
        }
    }

    public void BackToMainMenu()
    {
        LoadingUtils.LoadLevel("Hangar");
    }

    /// <summary>
    /// Marks every stage finished and saved before leaving for the Hangar scene.
    /// </summary>
    public void SkipTutorial()
    {
        TutorialManager.SkipTutorial();
        this.BackToMainMenu();
    }

    /// <summary>
    /// Below stage 7, every destruction schedules the next message and the handler stays
    /// subscribed. From stage 7 on, it waits until the PlayerDeathHandler reports fewer than one
    /// droid, then unsubscribes. While a message is pending, IsDestroyCalledFlag makes further
    /// events do nothing.
    /// </summary>
    void HandleOnDestruction(Destructable source)
    {
        if (IsDestroyCalledFlag == false)
        {
            PlayerDeathHandler PlayerDeathHandlerRef = Player.GetComponent<PlayerDeathHandler>();
            if (this.ActualStage < 7)
            {
                this.IsDestroyCalledFlag = true;
                this.StartCoroutine(this.SendMessage());
            }
            else if (PlayerDeathHandlerRef != null && PlayerDeathHandlerRef.Droids < 1)
            {
                this.IsDestroyCalledFlag = true;
                source.OnDestruction-=new DestructionEventHandler(HandleOnDestruction);
                this.StartCoroutine(this.SendMessage());
            }
        }
    }

    /// <summary>
    /// Waits MessageDelay seconds, shows and finishes the current stage, then clears
    /// IsDestroyCalledFlag so the next destruction can schedule again.
    /// </summary>
    private IEnumerator SendMessage()
    {
        yield return new WaitForSeconds(this.MessageDelay);
        this.LoadStageInfo();
        this.ActualStageSuccess();
        this.IsDestroyCalledFlag = false;
    }
}
