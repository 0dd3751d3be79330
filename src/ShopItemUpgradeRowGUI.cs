/*
 * Shop row that shows the represented item's progress, read against the CurrencyOwnerAccount, as
 * the fill of a bar. Initialization sets the fill at once, while updates and button rechecks
 * animate it. A coroutine cannot start on an inactive object, so an initialization that happens
 * while hidden is deferred to OnEnable. Each refresh stops the previous slide before starting a
 * new one.
 */
using Soomla.Store;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Scripts/GUI/Shop/Shop Item Upgrade Row GUI"), System.ObsoleteAttribute("Use advanced shop item row instead.")]
public class ShopItemUpgradeRowGUI : ShopItemRowGUI {
    /// <summary>
    /// Set when initialization ran while the object was inactive.
    /// </summary>
    bool _ShouldUpdateOnEnable = false;

    public RectTransform ProgressBar;
    public float SlideSpeed = 5f;
    Coroutine _Slide;


    protected override void OnEnable() {
        base.OnEnable();
        if(_ShouldUpdateOnEnable) {
            GetProgress(false);
            _ShouldUpdateOnEnable = false;
        }
    }

    void GetProgress(bool UseSlide) {
        int current, max;
        if(_RepresentedItem.GetProgressStatus(FindObjectOfType<CurrencyOwnerAccount>(), out current, out max)) {
            ProgressBar.gameObject.SetActive(true);

            // A slide still running toward an older value is stopped so only one pulls the bar.
            if(_Slide != null) {
                StopCoroutine(_Slide);
            }
            // Max(1, max) guards division by zero; current 3 and max 4 gives 0.75, and max 0 gives
            // current divided by 1.
            _Slide = StartCoroutine(SlideProgressBar((float)current / (float)Mathf.Max(1, max), UseSlide));
        } else {
            // When GetProgressStatus returns false, the bar is hidden.
            ProgressBar.gameObject.SetActive(false);
        }
    }

    IEnumerator SlideProgressBar(float newPercentage, bool UseSlide) {
        yield return new WaitForEndOfFrame();

        // The fill Image must be on the first child of ProgressBar.
        Transform progress = ProgressBar.GetChild(0);
        if(progress != null) {
            Image progressImg = progress.GetComponent<Image>();
            if(progressImg != null) {
                if(UseSlide) {
                    // Eases about SlideSpeed times deltaTime of the gap per frame until within
                    // 0.001, then the line below snaps to the exact value.
                    while(Mathf.Abs(progressImg.fillAmount - newPercentage) > 0.001f) {
                        progressImg.fillAmount = Mathf.Lerp(progressImg.fillAmount, newPercentage, SlideSpeed * Time.deltaTime);

                        yield return new WaitForEndOfFrame();
                    }
                }

                progressImg.fillAmount = newPercentage;
            }
        }
    }

    // ------------
    // PROTECTED
    // ------------
    protected override void OnInitializeShopItemRow() {
        // StartCoroutine cannot run on an inactive object, hence the deferral.
        if(gameObject.activeInHierarchy) {
            GetProgress(false);
        } else {
            _ShouldUpdateOnEnable = true;
        }
    }

    protected override void OnUpdateElements() {
        GetProgress(true);
    }

    protected override void OnRecheckButtons() {
        GetProgress(true);
    }
}
