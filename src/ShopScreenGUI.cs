/*
 * Runs the shop scene. Start initializes localization, the store once per process, and then the
 * screen, and it refreshes the currency balances every second. InitializeShopScreen subscribes to
 * wealth changes and initializes every page under TabHolder. It then opens DefaultScreen,
 * consuming it, or the last opened tab. These static names outlive the scene, so other code can
 * choose the tab before loading and a revisit returns to the last tab. Escape or the hangar button
 * saves prefs and loads the Hangar scene.
 */
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Scripts/GUI/Shop/Shop Screen GUI")]
public class ShopScreenGUI : MonoBehaviour {
    [HideInInspector]
    public static string DefaultScreen = string.Empty;
    static string _LastScreen = string.Empty;
    /// <summary>
    /// Static, so it persists across scene loads for the life of the process.
    /// </summary>
    static bool _StoreInitialized = false;

    CurrencyOwnerAccount _OwnerAccount;

    public RectTransform CurrencyDisplays;
    public RectTransform TabHolder;


    // ------------
    //  UNITY CALLS
    // ------------
    void Start() {
        Localization.InitializeLocalization();


        InitializeStore();
        InitializeShopScreen();

        // Refreshes every second in addition to the wealth-change subscription.
        InvokeRepeating("SetCurrencyDisplays", 0.0f, 1.0f);
    }

    void Update() {
        // GetKeyDown fires once per press, so the scene load is requested once.
        if(Input.GetKeyDown(KeyCode.Escape)) {
            LeaveShopScene();
        }
    }


    // ------------
    // PUBLIC METHODS
    // ------------
    public static void InitializeStore() {
        // The boot and every shop visit call this; the catalogue is handed to the store only once.
        if(!_StoreInitialized) {
            SoomlaStore.Initialize(new EVShopAssets());
            _StoreInitialized = true;
        }
    }

    public void InitializeShopScreen() {
        _OwnerAccount = FindObjectOfType<CurrencyOwnerAccount>();
        if(_OwnerAccount != null) {
            _OwnerAccount.SubscribeToWealthChange(OnPlayerWealthChange);
        }

        SetCurrencyDisplays();

        // Every page is initialized before any tab is activated.
        foreach(RectTransform child in TabHolder) {
            ShopPageGUI page = child.GetComponent<ShopPageGUI>();
            if(page != null) {
                page.InitializeShopPage();
            }
        }

        if(DefaultScreen != string.Empty) {
            ActivateTab(DefaultScreen);

            DefaultScreen = string.Empty;
        } else if(_LastScreen != string.Empty) {
            ActivateTab(_LastScreen);
        }
    }


    // ------------
    // PRIVATE METHODS
    // ------------
    void ActivateTab(string TabToActivate) {
        // Only ItemShopPageGUI children are toggled, by exact category match, so an unknown name
        // hides all of them.
        foreach(RectTransform child in TabHolder) {
            ItemShopPageGUI itemPage = child.GetComponent<ItemShopPageGUI>();
            if(itemPage != null) {
                itemPage.gameObject.SetActive(itemPage.RepresentedCategory == TabToActivate);
            }
        }

        // The shop manager builds the rows of the chosen category into its tab.
        ShopManager manager = FindObjectOfType<ShopManager>();
        if(manager != null) {
            manager.InitializeShopPage(TabToActivate);
        }

        // Remembered so the next visit reopens this tab when no DefaultScreen is set.
        _LastScreen = TabToActivate;
    }


    // ------------
    // STATIC METHODS
    // ------------
    public static Sprite GetCurrencyIcon(string CurrencyType) {
        // The name is lowercased, so "Coins" loads Icons/Currency/coins; a missing sprite gives
        // null.
        return Resources.Load<Sprite>("Icons/Currency/" + CurrencyType.ToLower());
    }


    // ------------
    // PRIVATE METHODS
    // ------------
    void OnPlayerWealthChange() {
        SetCurrencyDisplays();
    }

    void SetCurrencyDisplays() {
        if(CurrencyDisplays != null) {
            // Display child i shows the balance of StoreInfo.Currencies[i], so the first two
            // children and the first two currencies are paired by order.
            for(int i = 0; i < 2; ++i) {
                Transform child = CurrencyDisplays.GetChild(i);
                if(child != null) {
                    Text textComponent = child.GetComponentInChildren<Text>();
                    if(textComponent != null) {
                        string itemId = StoreInfo.Currencies[i].ItemId;

                        textComponent.text = StoreInventory.GetItemBalance(itemId).ToString();
                    }
                }
            }
        }
    }

    void LeaveShopScene() {
        // Prefs are saved before the scene changes.
        CustomPlayerPrefs.Save();

        LoadingUtils.LoadLevel("Hangar");
    }


    // ------------
    // EVENT HANDLING
    // ------------
    public void OnTabSelectButtonClicked(string TabToOpen) {
        ActivateTab(TabToOpen);
    }

    public void OnHangarButtonClicked() {
        LeaveShopScene();
    }
}
