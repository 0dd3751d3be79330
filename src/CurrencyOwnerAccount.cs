/*
 * Keeps a float balance for each currency name and fires a wealth-changed event after every write.
 * ModCurrency adds a delta and SetCurrency overwrites the balance; both create the entry the first
 * time a name is used. Reading an unknown name returns 0 without creating an entry, so
 * affordability checks treat a missing currency as empty.
 */
using UnityEngine;
using System.Collections.Generic;

public delegate void OnWealthChangedEventHandler();

[AddComponentMenu("Scripts/Account/Currency Owner Account")]
[RequireComponent(typeof(PlayerAccount))]
public class CurrencyOwnerAccount : MonoBehaviour {

    Dictionary<string, float> _OwnedCurrencies = new Dictionary<string, float>();


    event OnWealthChangedEventHandler _OnWealthChanged;

    /// <summary>
    /// Amount is a delta, so a negative value spends: a balance of 10 plus -3 leaves 7.
    /// </summary>
    public void ModCurrency(string Type, float Amount) {
        if (_OwnedCurrencies.ContainsKey(Type)) {
            _OwnedCurrencies[Type] += Amount;
        }
        else {
            _OwnedCurrencies.Add(Type, Amount);
        }

        // The event is null while nobody has subscribed.
        if (_OnWealthChanged != null) {
            _OnWealthChanged();
        }
    }

    public void SetCurrency(string Type, int Amount) {
        if (_OwnedCurrencies.ContainsKey(Type)) {
            _OwnedCurrencies[Type] = Amount;
        }
        else {
            _OwnedCurrencies.Add(Type, Amount);
        }
        
        if (_OnWealthChanged != null) {
            _OnWealthChanged();
        }
    }

    public float GetCurrencyAmount(string Type) {
        if (_OwnedCurrencies.ContainsKey(Type)) {
            return _OwnedCurrencies[Type];
        }

        return 0;
    }

    /// <summary>
    /// A balance equal to the price counts as affordable, so 5 against a price of 5 returns true.
    /// </summary>
    public bool CanAffordItem(string Type, int Price) {
        return GetCurrencyAmount(Type) >= Price;
    }

    public bool CanAffordItem(ShopItem Item) {
        return GetCurrencyAmount(Item.RequiredCurrency) >= Item.Price;
    }

    public void SubscribeToWealthChange(OnWealthChangedEventHandler CallbackMethod) {
        _OnWealthChanged += CallbackMethod;
    }

    public void UnsubscribeFromWealthChange(OnWealthChangedEventHandler CallbackMethod) {
        _OnWealthChanged -= CallbackMethod;
    }
}
