/*
 * Create adds the row component to a list item, binds its select button and shows the template,
 * and the setters later replace the shown template while the click callback reads whichever one is
 * current.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A picker row showing its template's name; a click selects the template.
/// </summary>
public class EditListItem : MonoBehaviour
{
    public enum ItemType
    {
        Pen,
        Spine,
        Text,
    }

    private ItemType mItemType;
    private object mTemplate;
    private ED_Void mSelect;

    public static EditListItem Create<T>(T temp, RectTransform item, ED_1Param<T> onSelect, ItemType type)
    {
        EditListItem listItem = item.gameObject.AddComponent<EditListItem>();
        listItem.mItemType = type;
        // The lambda reads mTemplate at click time, so a row refilled through a setter reports its
        // latest template.
        listItem.mSelect = () => onSelect((T)listItem.mTemplate);
        WJUtils.FindComponent<Button>(item.gameObject, "btn_select").onClick.AddListener(listItem.OnClickSelect);
        listItem.Show(temp);
        return listItem;
    }

    public PenTemplate SetPenTemplate { set { Show(value); } }
    public SpineTemplate SetSpineTemplate { set { Show(value); } }
    public EditStringTemplate SetEditStringTemplate { set { Show(value); } }

    private void Show(object temp)
    {
        mTemplate = temp;
        string name = string.Empty;
        // mItemType, set in Create before the first Show, picks the cast, and a null template
        // shows an empty name.
        switch (mItemType)
        {
            case ItemType.Pen:
                name = temp == null ? name : ((PenTemplate)temp).PrefabName;
                break;
            case ItemType.Spine:
                name = temp == null ? name : ((SpineTemplate)temp).key;
                break;
            case ItemType.Text:
                name = temp == null ? name : ((EditStringTemplate)temp).PrefabName;
                break;
        }
        WJUtils.FindComponent<Text>(gameObject, "name").text = name;
    }

    private void OnClickSelect()
    {
        mSelect();
    }
}
