/*
 * Item shop page that pairs a horizontal ScrollRect with a row of 3D hangar ship models. The
 * content is one screen width per owned ship, and the scroll position moves the ship parent
 * sideways in step. When the nearest ship index changes, CurrentShip is set and the rows are
 * rebuilt. Ending a drag starts a delayed ease onto the current ship, and starting a drag stops
 * all coroutines.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Scripts/GUI/Shop/Page/Upgrade Shop Page GUI")]
public class UpgradeShopPageGUI : ItemShopPageGUI {
    /// <summary>
    /// InitialPosition is where the parent sits at scroll 0, and InitialRotation is the local
    /// rotation given to each ship.
    /// </summary>
    public Vector3 InitialPosition;
    public Vector3 InitialRotation;

    Transform _ShipParent;
    ShipOwnerAccount _ShipOwnerAcc;

    public RectTransform ScrollRectContent;
    public float ShipSpace = 30.0f;
    public float ShipSnapSpeed = 3.0f;


    // ------------
    // UNITY CALLS
    // ------------
    void OnEnable() {
        if(_ShipOwnerAcc != null) {
            ScrollRectContent.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Screen.width * _ShipOwnerAcc.OwnedShipCount);
        }

        StartCoroutine(UpdateRows());
    }

    void OnDisable() {
    }


    // ------------
    // PRIVATE METHODS
    // ------------
    void CreateShips() {
        if(_ShipOwnerAcc == null) {
            _ShipOwnerAcc = FindObjectOfType<ShipOwnerAccount>();
        }

        if(_ShipOwnerAcc != null) {
            if(_ShipParent == null) {
                _ShipParent = new GameObject("shipParent").transform;

                // Starts as the ship index but is replaced by the scroll position when a
                // ScrollRect exists.
                float percentage = _ShipOwnerAcc.CurrentShip;
                ScrollRect ScrollRectComponent = ScrollRectContent.parent.GetComponent<ScrollRect>();
                if(ScrollRectComponent != null) {
                    if(_ShipOwnerAcc.OwnedShipCount > 0) {
                        // Index over count minus one; ship 2 of 5 gives 0.5, and Max keeps a
                        // single ship from dividing by zero.
                        ScrollRectComponent.horizontalNormalizedPosition = (float)_ShipOwnerAcc.CurrentShip / (float)Mathf.Max(1, _ShipOwnerAcc.OwnedShipCount - 1);
                    }

                    percentage = ScrollRectComponent.horizontalNormalizedPosition;
                }


                // With percentage 0.5, 5 ships and ShipSpace 30, x is InitialPosition.x minus 60.
                // The parent is turned 180 degrees, so ship 2 at local x -60 lands exactly on
                // InitialPosition.x.
                _ShipParent.position = new Vector3(InitialPosition.x - (ShipSpace * percentage) * (_ShipOwnerAcc.OwnedShipCount - 1), InitialPosition.y, InitialPosition.z);
                _ShipParent.eulerAngles = new Vector3(0.0f, -180.0f, 0.0f);
            }

            Vector3 position = Vector3.zero;
            for(int i = 0; i < _ShipOwnerAcc.OwnedShipCount; ++i) {
                Ship prefab = ShipPrefabList.GetShipPrefab(_ShipOwnerAcc.GetShipIDByIndex(i));
                if(prefab != null) {
                    position.x = i * -ShipSpace;

                    GameObject shipGO = Instantiate(prefab.HangarPrefab, position, Quaternion.identity) as GameObject;
                    Destroy(shipGO.GetComponent<HangarShipInspector>());
                    // Passing false keeps the i times -ShipSpace offset as a local position under
                    // the parent.
                    shipGO.transform.SetParent(_ShipParent, false);
                    shipGO.transform.localEulerAngles = InitialRotation;
                }
            }
        }
    }

    void DestroyShips() {
        if(_ShipParent != null) {
            Destroy(_ShipParent.gameObject);
        }
    }

    IEnumerator UpdateRows() {
        if(_ShipOwnerAcc != null) {
            InitializeShopPage();
        }

        yield return new WaitForEndOfFrame();
    }

    IEnumerator FocusCurrentShip() {
        yield return new WaitForSeconds(1.5f);


        ScrollRect scrollRect = ScrollRectContent.parent.GetComponent<ScrollRect>();
        if(scrollRect != null && _ShipOwnerAcc != null) {
            // Uses the same index-to-position mapping as CreateShips.
            float targetPercentage = (float)_ShipOwnerAcc.CurrentShip / (float)(_ShipOwnerAcc.OwnedShipCount - 1);

            // Eases until within 0.001 without a final snap.
            while(Mathf.Abs(scrollRect.horizontalNormalizedPosition - targetPercentage) > 0.001f) {
                scrollRect.horizontalNormalizedPosition = Mathf.Lerp(scrollRect.horizontalNormalizedPosition, targetPercentage, ShipSnapSpeed * Time.deltaTime);

                yield return new WaitForEndOfFrame();
            }
        }
    }


    // ------------
    // EVENT HANDLING
    // ------------
    protected override void OnInitializeShopPage() {
        base.OnInitializeShopPage();

        if(_ShipOwnerAcc == null) {
            _ShipOwnerAcc = FindObjectOfType<ShipOwnerAccount>();
        }

        if(_ShipOwnerAcc != null) {
            // One screen width per ship; 3 ships on a 1080-pixel screen gives 3240.
            ScrollRectContent.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Screen.width * _ShipOwnerAcc.OwnedShipCount);
        }
    }

    public void OnScrollRectValueChanged(Vector2 Value) {
        if(_ShipOwnerAcc != null) {
            // A scroll of 0.6 with 5 ships gives 2.4, which rounds to ship 2.
            int shipIndex = Mathf.RoundToInt(Value.x * (_ShipOwnerAcc.OwnedShipCount - 1));

            if(_ShipParent != null) {
                _ShipParent.position = new Vector3(InitialPosition.x - (ShipSpace * Value.x) * (_ShipOwnerAcc.OwnedShipCount - 1), InitialPosition.y, InitialPosition.z);
            }

            // Rows are rebuilt only when the nearest index changes, not on every scroll event.
            if(_ShipOwnerAcc.CurrentShip != shipIndex) {
                _ShipOwnerAcc.CurrentShip = shipIndex;
                StartCoroutine(UpdateRows());
            }
        }        
    }

    public void OnDragEvent(bool IsStarting) {
        if(IsStarting) {
            // Stops a pending or running FocusCurrentShip, so it does not fight the drag.
            StopAllCoroutines();
        } else {
            StartCoroutine(FocusCurrentShip());
        }
    }
}
