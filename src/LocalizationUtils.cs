using UnityEngine;
using System;
using System.Collections.Generic;

public static class LocalizationUtils
{
    /// <summary>
    /// Maps a resource colour to the text ID of its name; any other value gives -1, which
    /// GetLocalization turns into an empty string.
    /// </summary>
    private static Dictionary<String, int> kz;

    public static int GetResourceLocalizationID(ResourceTypes ResourceType)
    {
        switch (ResourceType)
        {
            case ResourceTypes.BLUE:
                return 64;
            case ResourceTypes.CYAN:
                return 65;
            case ResourceTypes.GREEN:
                return 66;
            case ResourceTypes.ORANGE:
                return 67;
            case ResourceTypes.PURPLE:
                return 68;
            case ResourceTypes.RED:
                return 69;
            default:
                return -1;
        }
    }

    public static Font GetCustomFontForLanguage()
    {
        String SelectedLanguage = Localization.CurrentLanguage;
        if (!String.IsNullOrEmpty(SelectedLanguage))
        {
            switch (Localization.CurrentLanguage.ToLower())
            {
                // Only this language key has its own font; null means the caller keeps its default
                // font.
                case "orosz":
                    return Resources.Load<Font>("Font/orosz");
            }
        }

        return null;
    }

    /// <summary>
    /// Only these text IDs get a Russian noun after the number; every other ID and every other
    /// language return just the digits.
    /// </summary>
    public static String GetLocalizationVariableForRussian(int LocalizationID, int Amount)
    {
        // Throws if no language has been set yet, because CurrentLanguage is null until
        // initialization.
        if (Localization.CurrentLanguage.ToLower() != "orosz")
        {
            return Amount.ToString();
        }
        else
        {
            //NounEndings lesznek, helyettük töltöm föl a baseforms értékkészletet, ahogy a jegyzetfüzetemben megvan
            String[,] baseForms = new String[2,3];

            //Az első index jelzi, hogy melyik típusú sokságról van szó
            //Ha 0-ás, akkor ez a másodperces eset ("секунду", "секунды", "секунд")
            //Ha 1-es, akkor ez a kredites eset ("кредит", "кредита", "кредитов")

            //Másodperc esetek
            baseForms[0, 0] = "секунду";
            baseForms[0, 1] = "секунды";
            baseForms[0, 2] = "секунд";

            //Kredit esetek
            baseForms[1, 0] = "кредит";
            baseForms[1, 1] = "кредита";
            baseForms[1, 2] = "кредитов";

            switch (LocalizationID)
            {
                case 13: //Figyelem jskodon idő kitöltő string
                    // Row 0 holds the seconds forms and row 1 the credits forms; the column comes
                    // from GetIndexByAmount.
                    return Amount + " " + baseForms[0, GetIndexByAmount(Amount)];
                case 18: //Figyelem sztorin kredit kitöltő string
                case 51: //Figyelem kreditbevalton gomb
                case 156: //Figyelem kreditbevalon hova köt dialógus
                    return Amount + " " + baseForms[1, GetIndexByAmount(Amount)];
                default:
                    return Amount.ToString();
            }
        }
    }

    /// <summary>
    /// Visszaadja a paraméterben megadott mennyiség alapján melyik értékét kell a baseForms tömb annak a sora alapján kiválasztani
    /// </summary>
    /// <param name="Amount">a paraméterben megadott mennyiség</param>
    /// <returns></returns>
    private static int GetIndexByAmount(int Amount)
    {
        // Returns the plural form column: 0 for 1, 1 for 2 to 4, 2 for 0 and 5 to 20; above 20
        // the last two digits decide while they are 20 or less, else the last digit, so 21 gives 0,
        // 23 gives 1, 25 gives 2 and 112 gives 2.
        if (Amount == 1)
        {
            return 0;
        }
        else
        {
            if (Amount > 1 && Amount < 5)
            {
                return 1;
            }
            else
            {
                if (Amount >= 5 && Amount <= 20 || Amount == 0)
                {
                    return 2;
                }
                else
                {
                    // For 30 the last digit is 0, so it gives form 2; negative amounts follow the
                    // same rule.
                    int LastNumber = Amount % 100 <= 20 ? Amount % 100 : Amount % 10;
                    if (LastNumber != Amount)
                    {
                        return GetIndexByAmount(LastNumber);
                    }
                }
            }
        }

        return 0;
    }
}
