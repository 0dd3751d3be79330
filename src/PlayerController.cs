using UnityEngine;

public delegate void WeaponSlotActivatedEventHandler(WeaponSlots Slot);

/// <summary>
/// Absztrakt osztály, ami megadja egy Pozicionáláshoz használt metódus szignatúráját
/// </summary>
public abstract class PlayerController : MonoBehaviour
{
    /// <summary>
    /// A játékos mozgás sebessége
    /// </summary>
    public float MovementSpeed;
    /// <summary>
    /// A képernyőn kijelölt relatív koordináták, amihez a játékos igazítási érapontot vesz fel
    /// </summary>
    public Vector2 ScreenSpaceOffset;

    /// <summary>
    /// A játékos centrális pontja és a VertexBuffer által visszaadott pont kozti eltérés
    /// </summary>
    public Vector3 MovementOffset;
    /// <summary>
    /// Referencia a player control pont megjelenítésére szolgáló GameObjectre.
    /// </summary>
    [SerializeField]
    private Transform PlayerControlHelper;

    /// <summary>
    /// Referencia a target control pont megjelenítésére szolgáló GameObjectre.
    /// </summary>
    public Transform TargetIndicator;

    /// <summary>
    /// Referencia a player control pont megjelenítésére szolgáló GameObjectre.
    /// </summary>
    public Transform ControlPointIndicator;

    /// <summary>
    /// A játéktér helyi koordinatáiban megfogalmazott statikus határvonalai. xy -> bal alsó sarok pozíciója, zw -> jobb felső sarok pozíciója
    /// </summary>
    public Vector4 ScreenCorners;

    /// <summary>
    /// A játékos legyen elsődleges fegyvere mindig automatikus üzemmódban lövésre készen?
    /// </summary>
    [SerializeField]
    private bool _PrimaryAutoFire;
    /// <summary>
    /// The setter saves immediately to both stores; assignments to the field itself, as in
    /// LoadPlayerSettings, are not saved.
    /// </summary>
    public bool PrimaryAutoFire
    {
        get { return _PrimaryAutoFire; }
        set
        {
            _PrimaryAutoFire = value;
            PlayerPrefs.SetString("PrimaryAutoFire", _PrimaryAutoFire.ToString().ToLower());
            CustomPlayerPrefs.SetEntry("PrimaryAutoFire", _PrimaryAutoFire);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// A játékos legyen másodlagos fegyvere mindig automatikus üzemmódban lövésre készen?
    /// </summary>
    [SerializeField]
    private bool _SecondaryAutoFire;
    public bool SecondaryAutoFire
    {
        get { return _SecondaryAutoFire; }
        set
        {
            _SecondaryAutoFire = value;
            PlayerPrefs.SetString("SecondaryAutoFire", _SecondaryAutoFire.ToString().ToLower());
            CustomPlayerPrefs.SetEntry("SecondaryAutoFire", _SecondaryAutoFire);
            PlayerPrefs.Save();
        }
    }

    [SerializeField]
	private float Tilt = 10;

    [SerializeField]
    private float TiltSpeed = 10;

    /// <summary>
    /// Delegátja a harci akciók indítását
    /// </summary>
    public event WeaponSlotActivatedEventHandler OnWeaponSlotActivated;

    #region Unity Eventhandlers
    /// <summary>
    /// The screen corners must be computed before the first Update, because MovePlayerToPosition
    /// clamps to them.
    /// </summary>
    void Start ()
    {
        //Megnöveli a köztes területet a bal felső és jobb sarok között
        ConstructScreenRectangle();

        LoadPlayerSettings();
	}
    void Update ()
    {
        MovePlayer();
        HandleWeapons();
	}

    /// <summary>
    /// Player Controlhoz kostálon key bindokat betölt a mentett fájlból
    /// </summary>
    private void LoadPlayerSettings()
    {
        //Explicit beállítjuk Konstruktorban a pontos default értéket
        _PrimaryAutoFire = CustomPlayerPrefs.GetBool("PrimaryAutoFire", true);
        // The defaults are primary on and secondary off when no value is stored.
        _SecondaryAutoFire = CustomPlayerPrefs.GetBool("SecondaryAutoFire", false);
    }

    /// <summary>
    /// A képernyő délső sarkainak kiszámításából építi fel a mozgás határvonalait
    /// </summary>
    private void ConstructScreenRectangle()
    {
        //Bal felső végesback linear content       0, 0
        Vector3 NW = RaycastFromScreenPointToControlLayer(new Vector2(0, 0)).point;
        //Jobb alsó végesback linear content  width, height
        Vector3 SE = RaycastFromScreenPointToControlLayer(new Vector2(Screen.width, Screen.height)).point;
        //Bal alsó végesback linear content       0, height
        Vector3 SW = RaycastFromScreenPointToControlLayer(new Vector2(0, Screen.height)).point;

        // The x range is narrowed by 5 units on each side, and the z range runs from the top-left
        // hit to the bottom-right hit.
        ScreenCorners = new Vector4(SW.x + 5, NW.z, SE.x - 5, SE.z);
    }
#endregion

#region Common Code
    protected abstract Vector3 GetTargetPosition();
    protected RaycastHit RaycastFromScreenPointToControlLayer(Vector2 screenPoint)
    {
        Ray r = Camera.main.ScreenPointToRay(screenPoint);
        
        RaycastHit hit;
        // A mask value of 256 is bit 8, so only colliders on layer 8 are hit.
        LayerMask FloorLayer = 256;
        if (Physics.Raycast(r, out hit, Mathf.Infinity, FloorLayer))
        {
            return hit;
        }

        //Backup in case nobody's on the floor
        hit = new RaycastHit();
        // A miss returns the current control point with no collider, so movement stays put and
        // weapon checks find nothing.
        hit.point = this.transform.position + MovementOffset;
        return hit;
    }

    public static bool IsInputShielded()
    {
        // While a Button or Toggle is selected in the EventSystem, movement and touch fire are
        // ignored; autofire still runs.
        if (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == null)
        {
            return false;
        }

        //Block if it's over weather buttons
        if (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.GetComponent<UnityEngine.UI.Button>() != null)
        {
            return true;
        }

        //Over a toggle
        if (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.GetComponent<UnityEngine.UI.Toggle>() != null)
        {
            return true;
        }

        return false;
    }
#endregion

#region Movement Implementation

    /// <summary>
    /// Mozgatja a játékost a vertex buffer által visszadatott pont felé Lerpeléssel
    /// </summary>
    private void MovePlayer()
    {
        if (IsInputShielded())
        {
            return;
        }

        MovePlayerToPosition(GetTargetPosition());
    }

    private void MovePlayerToPosition(Vector3 targetPosition)
    {
        //A control point indicatorát frissítjük
        ControlPointIndicator.position = transform.position + MovementOffset;

        //Lerpeljük az aktuális pozíció és a kívánt között
        Vector3 NewPosition = Vector3.Lerp(transform.position + MovementOffset, targetPosition, Time.deltaTime * MovementSpeed) - MovementOffset;

        //Beállítjuk az új pozíciót, ügyelve hogy ne menjen ki a képernyőről
        this.transform.position = new Vector3(Mathf.Clamp(NewPosition.x, ScreenCorners.x, ScreenCorners.z), NewPosition.y, Mathf.Clamp(NewPosition.z, ScreenCorners.y, ScreenCorners.w));

        //Tilt
        float xDistance = transform.position.x - targetPosition.x;

        // Roll follows the horizontal gap to the target, scaled by Tilt degrees per unit.
        this.transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, 0, xDistance * Tilt), Time.deltaTime * TiltSpeed);
    }

#endregion

#region Weapon Implementation

    /// <summary>
    /// Tüzelésért felelős logika
    /// </summary>
    private void HandleWeapons()
    {
        // Autofire runs before the input shield check, so it keeps firing while UI is selected.
        if (_PrimaryAutoFire && OnWeaponSlotActivated != null)
        {
            OnWeaponSlotActivated(WeaponSlots.PRIMARY);
        }

        if (_SecondaryAutoFire && OnWeaponSlotActivated != null)
        {
            OnWeaponSlotActivated(WeaponSlots.SECONDARY);
        }
        
        if (IsInputShielded())
        {
            return;
        }

        //Ouh, ezzel akár a kényszerített swipet le is tudhatjuk cserélni :)
        int ActiveInputs = 0;
        //Kezdőérték: 1, mert mindig ott a move-ra használt első input, azt kihagyhatjuk a csekkolásból
        for (int i = 1; i < Input.touches.Length; i++)
        {
            Collider colliderUnderControl = RaycastFromScreenPointToControlLayer(Input.touches[i].position).collider;
            if (colliderUnderControl != null)
            {
                //Primary weapon control
                if (colliderUnderControl.tag == "PrimaryWeaponControl")
                {
                    ActiveInputs++;

                    if (OnWeaponSlotActivated != null)
                    {
                        OnWeaponSlotActivated(WeaponSlots.PRIMARY);
                    }
                }
                //Secondary weapon control
                else if (colliderUnderControl.tag == "SecondaryWeaponControl")
                {
                    ActiveInputs++;
                    
                    if (OnWeaponSlotActivated != null)
                    {
                        OnWeaponSlotActivated(WeaponSlots.SECONDARY);
                    }
                }
            }

            //We don't need to iterate further since we've hit a required input combination
            if (ActiveInputs >= 2)
                break;
        }
    }
#endregion
}
