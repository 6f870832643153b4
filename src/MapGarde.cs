/*
 * Adds itself to a level thumbnail element. Create finds the RawImage sp_icon, wires the element's
 * Button so that a click sends the stored template to the callback, and then fills the label; the
 * texture setter relies on sp_icon found there.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A level's thumbnail item: "LEVEL n" and its texture; a click selects the level.
/// </summary>
public class MapGarde : MonoBehaviour
{
    private MapTemplate mMapTemplate;
    private ED_1Param<MapTemplate> mSelect;
    private RawImage sp_icon;

    public static MapGarde Create(MapTemplate temp, RectTransform element, ED_1Param<MapTemplate> onSelect)
    {
        MapGarde garde = element.gameObject.AddComponent<MapGarde>();
        garde.mSelect = onSelect;
        garde.sp_icon = WJUtils.FindComponent<RawImage>(element.gameObject, "sp_icon");
        element.GetComponent<Button>().onClick.AddListener(garde.OnClickSelect);
        // Set last, because this writes the label under the object the component was just added
        // to.
        garde.SetEditMapTemplate = temp;
        return garde;
    }

    public MapTemplate SetEditMapTemplate
    {
        set
        {
            mMapTemplate = value;
            // A null template is still stored and sent on click, but it leaves the label
            // unchanged.
            if (value != null)
            {
                Common.SetString(gameObject, "lb_name", "@1009", value.MapIndex);
            }
        }
    }

    public Texture2D SetMapTexture
    {
        set
        {
            sp_icon.texture = value;
        }
    }

    private void OnClickSelect()
    {
        if (mSelect != null)
        {
            mSelect(mMapTemplate);
        }
    }
}
