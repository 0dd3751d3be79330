/*
 * Creates one ResourceRowGUI row for each value of ResourceTypes, all bound to the same owner
 * account. SetupRows waits for the end of the frame, sizes the scroll area to 5% of the screen
 * height per row, and then instantiates and initializes the rows.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/GUI/Resource Storage/Resource Storage GUI")]
public class ResourceStorageGUI : MonoBehaviour
{
    private ResourceStorageOwnerAccount _ResourceStorageOwner;

    public GameObject ResourceRow;
    public RectTransform RowClientArea;

    public void InitializeResourceStorageGUI(ResourceStorageOwnerAccount ResourceStorageOwner)
    {
        _ResourceStorageOwner = ResourceStorageOwner;

        // resize the row client area
        StartCoroutine(SetupRows());
    }

    IEnumerator SetupRows()
    {
        // load the height of th parents
        yield return new WaitForEndOfFrame();
        float rowScreenPercentageModifier = 0.05f;

        int resourceLength = System.Enum.GetValues(typeof(ResourceTypes)).Length;
        // Height is the number of types times 5% of the screen height. For example, 6 types on a
        // 1080-pixel screen give 6 * 54 = 324.
        RowClientArea.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, (resourceLength * (Screen.height * rowScreenPercentageModifier))); 

        for(int i = 0; i < resourceLength; i++)
        {
            // add a row, which is a child of RowHandler
            GameObject row = Instantiate(ResourceRow) as GameObject;
            row.transform.SetParent(RowClientArea, false);

            // set up the child
            ResourceRowGUI rowGUI = row.GetComponent<ResourceRowGUI>();
            if(rowGUI != null)
            {
                // Index i is cast to the enum member with value i, so the rows line up with the
                // enum only if its values run from 0 to count-1. A row prefab without
                // ResourceRowGUI is still added, but it is left uninitialized.
                rowGUI.InitializeRow((ResourceTypes)i, _ResourceStorageOwner);
            }
        }
    }
}
