/*
 * Lists crafting recipes whose sourceType is 0 and whose occupation passes the career check,
 * naming each row from the Item table instead of the Equipment table. Rows are cloned from the
 * hidden template in key order, each 75 units below the last, with no row limit. The first row is
 * selected and its recipe loaded into the detail area, and every row passes its recipe to the
 * click handler through the listener parameter.
 */
using System.Collections.Generic;
using UnityEngine;

public class MakeItemsPanel : MakeResTemp 
{
    protected override void InitItemList()
    {
        var _itemTinkerKeyArray = Database.ItemTinker.GetKeys();
        Transform itemPanel = transform.FindChild("ItemList/Panel");
        m_itemListParent = itemPanel.FindChild("List");
        GameObject item = itemPanel.FindChild("List/Item").gameObject;
        item.transform.localScale = Vector3.zero;
        UILabel name = item.transform.FindChild("Name").GetComponent<UILabel>();
        Transform canMake = item.transform.FindChild("CanMake");
        List<int> materials = null;
        if (_itemTinkerKeyArray != null)
        {
            int index = 0;
            for (int i = 0; i < _itemTinkerKeyArray.Count; i++)
            {
                var dbId = _itemTinkerKeyArray[i];
                var data = Database.ItemTinker.Get(dbId);
                if (data != null && ItemCheck.CheckEquipCareer(data.Occupation) && data.sourceType == 0)
                {
                    var itemData = Database.Item.Get(data.itemid);
                    name.text = itemData != null ? itemData.name : string.Empty;
                    canMake.localScale = !ResourceMakeManager.GetNoEnoughMaterialId(data.NeedItem, out materials) ? Vector3.zero : Vector3.one;

                    GameObject go = NGUITools.AddChild(m_itemListParent.gameObject, item);
                    if (index == 0)
                    {
                        UpdateDetail(data);
                        if (go != null) go.GetComponent<UIToggle>().SetValue(true);
                    }
                    if (go != null)
                    {
                        go.name = data.id.ToString();
                        // index counts only rows actually added, so skipped recipes leave no gaps;
                        // the fourth row added sits at y = -225.
                        go.transform.localPosition = new Vector3(0, -75 * index);
                        index++;
                        UIEventListener.Get(go).parameter = data;
                        UIEventListener.Get(go).onClick += UpdateDetail;
                    }
                }
            }
        }
        itemPanel.GetComponent<UIScrollView>().ResetPosition();
    }
}
