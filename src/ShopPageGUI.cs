/*
 * Base for shop pages; InitializeShopPage is the public entry that forwards to the subclass's
 * OnInitializeShopPage.
 */
using UnityEngine;

public abstract class ShopPageGUI : MonoBehaviour {
    public string RepresentedCategory;

    public RectTransform ClientArea;


    protected abstract void OnInitializeShopPage();


    public void InitializeShopPage() {
        OnInitializeShopPage();
    }
}
