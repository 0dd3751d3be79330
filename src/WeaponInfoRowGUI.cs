/*
 * Displays one weapon in the weapon list. InitializeWeaponInfoRow must run before the row is used:
 * it stores the weapon and its user and fills the icon, cost and produced-resource fields once.
 * Update then refreshes the shot count every frame and makes the row's Button clickable only while
 * the time scale is at most 0.5.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Scripts/GUI/Game Session/Weapon Info Row GUI")]
public class WeaponInfoRowGUI : MonoBehaviour 
{
    private Weapon _RepresentedWeapon;
    private WeaponUser _User;

    #region Scene References
    public Text ShotCountText;
    public Image WeaponIcon;
    public Image UsedIcon;
    public Text UsedText;
    public Image GeneratedIcon;
    public Text GeneratedText;

    #endregion

    public void InitializeWeaponInfoRow(Weapon RepresentedWeapon, WeaponUser User)
    {
        _RepresentedWeapon = RepresentedWeapon;
        _User = User;
        DrawInfoData();
    }

    void Update()
    {
        ShotCountText.text = GetShotCount();
        GetComponent<Button>().interactable = Time.timeScale <= 0.5f;
    }

    private void DrawInfoData()
    {
        WeaponIcon.sprite = _RepresentedWeapon.Icon;
        ShotCountText.text = GetShotCount();        
        if (_RepresentedWeapon.UsageCost.Amount > 0)
        {
            UsedIcon.gameObject.SetActive(true);
            // The sprite path comes from the lowercased resource type, so a type named Energy
            // loads "Icons/Resource/energy_sign".
            UsedIcon.sprite = Resources.Load<Sprite>("Icons/Resource/" + _RepresentedWeapon.UsageCost.ResourceType.ToString().ToLower() + "_sign");
        }
        else
            UsedIcon.gameObject.SetActive(false);

        // The amount is written even when the cost icon is hidden.
        UsedText.text = _RepresentedWeapon.UsageCost.Amount.ToString();

        DamageFunctionality dps = _RepresentedWeapon.GetComponent<DamageFunctionality>();
        // Weapons without DamageFunctionality leave the generated icon and text as the prefab set
        // them.
        if(dps != null)
        {
            GeneratedIcon.sprite = Resources.Load<Sprite>("Icons/Resource/" + dps.ProductionPacket.ResourceType.ToString().ToLower() + "_sign");
            GeneratedText.text = dps.ProductionPacket.Amount.ToString();
        }
    }

    private string GetShotCount()
    {
        // Free weapons show infinity. Otherwise the count is how many cost packets the owner's
        // resources cover.
        if (_RepresentedWeapon.UsageCost.Amount == 0)
        {
            return "∞";
        }
        else
            return _User.ResourceOwnerReference.PacketCount(_RepresentedWeapon.UsageCost).ToString();
    }
}
