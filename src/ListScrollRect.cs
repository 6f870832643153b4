using System.Collections.Generic;
using UnityEngine;

public delegate Transform ED_InstantiateItem(int modelIndex, int dataIndex);
public delegate Transform ED_InstantiateGroup(int groupIndex);

/// <summary>
/// List view on a scroll view's content: items top-down, with a group header before every
/// groupSize items. Each item's view is made once, its model index being its data index.
/// </summary>
public class ListScrollRect : MonoBehaviour
{
    public ED_2Param<int, int> ED_UpdateItem;

    private ED_InstantiateItem mInstantiateItem;
    private ED_InstantiateGroup mInstantiateGroup;
    private int mGroupSize;
    private float mHeight;
    private List<RectTransform> mLis_Item = new List<RectTransform>();

    public void ListViewTranCount(int count, ED_InstantiateItem item, int groupSize = 0, ED_InstantiateGroup group = null)
    {
        mInstantiateItem = item;
        mGroupSize = groupSize;
        mInstantiateGroup = group;
        ListViewTranCount(count);
    }

    /// <summary>
    /// Grows the list to count items, making the views of the new ones.
    /// </summary>
    public void ListViewTranCount(int count)
    {
        for (int i = mLis_Item.Count; i < count; i++)
        {
            if (mGroupSize > 0 && i % mGroupSize == 0 && mInstantiateGroup != null)
            {
                Place((RectTransform)mInstantiateGroup(i / mGroupSize));
            }
            RectTransform item = (RectTransform)mInstantiateItem(i, i);
            Place(item);
            mLis_Item.Add(item);
        }
        RectTransform content = (RectTransform)transform;
        content.sizeDelta = new Vector2(content.sizeDelta.x, mHeight);
    }

    private void Place(RectTransform rect)
    {
        rect.SetParent(transform, false);
        rect.gameObject.SetActive(true);
        rect.anchoredPosition = new Vector2(0, -mHeight - rect.sizeDelta.y * 0.5f);
        mHeight += rect.sizeDelta.y;
    }

    /// <summary>
    /// Raises ED_UpdateItem for every item.
    /// </summary>
    public void UpdateShow()
    {
        for (int i = 0; i < mLis_Item.Count; i++)
        {
            if (ED_UpdateItem != null)
            {
                ED_UpdateItem(i, i);
            }
        }
    }

    public Vector2 GetAnchoredPositionByDataIndex(int index)
    {
        return mLis_Item[index].anchoredPosition;
    }
}
