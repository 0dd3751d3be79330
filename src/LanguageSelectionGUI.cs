/*
 * Builds a grid of language buttons, one per entry in the LocLanguageOracle's
 * LanguageRepresentationList, each showing that language's icon. Start sizes the client area and
 * square cells for four columns, then FillClientArea creates the buttons and maps each language
 * name to its ButtonSelectable. When any button raises its selection event, its name is set as the
 * current language through Localization and the whole selection GUI is hidden.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LanguageSelectionGUI : MonoBehaviour
{
    #region Variables
    public GameObject LanguageButtonPrefab;
    public GameObject Clientarea;

    /// <summary>
    /// Keys are language names, so two entries with the same name make Dictionary.Add throw.
    /// </summary>
    Dictionary<string, ButtonSelectable> ButtonRefList;
    #endregion

    // Use this for initialization
    void Start()
    {
        Localization.InitializeLocalization();
        ButtonRefList = new Dictionary<string, ButtonSelectable>();

        RectTransform clientRect = Clientarea.GetComponent<RectTransform>();
        // Sizes the area as rows of square cells, four per row: width 400 and 8 languages give 100
        // × 2 = 200 high; a partial row counts as a whole one.
        clientRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, (clientRect.rect.width / 4.0f) * Mathf.Ceil(FindObjectOfType<LocLanguageOracle>().LanguageRepresentationList.Count / 4.0f));
        GridLayoutGroup gridLayout = Clientarea.GetComponent<GridLayoutGroup>();
        // Square cells a quarter of the area width wide, matching the row height used for the area
        // above.
        gridLayout.cellSize = new Vector2(clientRect.rect.width / 4.0f, clientRect.rect.width / 4.0f);

        FillClientArea();
    }


    void FillClientArea()
    {
        if (LanguageButtonPrefab == null)
        {
            Debug.LogError("language button prefab field is empty");
            return;
        }

        List<NameIconPair> LanguageRepresentationList = FindObjectOfType<LocLanguageOracle>().LanguageRepresentationList;
        foreach (NameIconPair languageRepresentation in LanguageRepresentationList)
        {
            GameObject tempButtonObject = Instantiate(LanguageButtonPrefab) as GameObject;
            tempButtonObject.transform.SetParent(Clientarea.transform);

            ButtonSelectable tempButtonSelectable = tempButtonObject.GetComponent<ButtonSelectable>();
            Image tempImage = tempButtonObject.GetComponent<Image>();

            // A prefab copy missing its Image or ButtonSelectable stays in the grid but is not
            // registered, so clicking it changes nothing.
            if (tempImage != null && tempButtonSelectable != null)
            {
                tempImage.sprite = languageRepresentation.Icon;
                tempButtonSelectable.SelectedImage = languageRepresentation.Icon;
                tempButtonSelectable.UnselectedImage = languageRepresentation.Icon;

                ButtonRefList.Add(languageRepresentation.Name, tempButtonSelectable);
                tempButtonSelectable.OnSelectionChangedEvent += HandleOnSelectionChangedEvent;
            }
        }


    }

    void HandleOnSelectionChangedEvent(ButtonSelectable ButtonRef)
    {
        // Reverse lookup from button to language name, scanning all pairs.
        foreach (KeyValuePair<string, ButtonSelectable> pair in ButtonRefList)
        {
            if (pair.Value == ButtonRef)
            {
                Localization.SetCurrentLanguage(pair.Key);
                gameObject.SetActive(false);
                break;
            }
        }
    }
}
