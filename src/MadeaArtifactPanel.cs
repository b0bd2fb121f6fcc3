/*
 * Builds the crafting list for recipes whose sourceType is 3 and whose occupation passes the
 * career check, skipping recipes already owned unless they sit at the career's maximum level.
 * InitItemList loads the bag and equipment lists, then walks the ItemTinker keys twice: the first
 * pass fills m_haveGet with owned recipe ids, and the second clones one row per eligible recipe
 * whose item id is at least the highest owned id, up to six rows. IsShow, IsInItem and IsInEquip
 * answer ownership and, as a side effect, also add any matching id to m_haveGet.
 */
using System.Collections.Generic;
using UnityEngine;
using Goods;
public class MadeaArtifactPanel : MakeResTemp 
{
    /// <summary>
    /// Both lists are refilled at the start of InitItemList, and every ownership check reads them,
    /// so they must be loaded before either pass runs.
    /// </summary>
    List<EquipInfo> m_equipList = new List<EquipInfo>();
    List<ItemInfo> m_itemInfo = new List<ItemInfo>();
    /// <summary>
    /// Owned recipe item ids, added by IsInItem and by the equipment loop in IsGet; after the first
    /// pass the list is in ascending order.
    /// </summary>
    List<uint> m_haveGet = new List<uint>();
    /// <summary>
    /// Counts rows added so far; InitItemList does not reset it, so the six-row cap counts on from
    /// whatever value the field already holds.
    /// </summary>
    int m_flagNum = 0;
    int m_maxLevel = 0;
    bool m_show = false;
    protected override void InitItemList()
    {
        m_equipList = BackpackInfoManager.Instance.GetEquipList(true);
        m_itemInfo = BackpackInfoManager.Instance.GetItemList();

        var _itemTinkerKeyArray = Database.ItemTinker.GetKeys();
        Transform itemPanel = transform.FindChild("ItemList/Panel");
        m_itemListParent = itemPanel.FindChild("List");
        GameObject item = itemPanel.FindChild("List/Item").gameObject;
        // The template stays in the list, hidden at zero scale. Its Name label and CanMake marker
        // are set before each clone, so each row is copied with that recipe's values.
        item.transform.localScale = Vector3.zero;
        UILabel name = item.transform.FindChild("Name").GetComponent<UILabel>();
        Transform canMake = item.transform.FindChild("CanMake");
        List<int> materials = null;
        if (_itemTinkerKeyArray != null)
        {
            for (int i = 0; i < _itemTinkerKeyArray.Count; i++)
            {
                var dbId = _itemTinkerKeyArray[i];
                var data = Database.ItemTinker.Get(dbId);
                // First pass: records which artifact ids of this career are already in the bag or
                // equipment. m_haveGet is sorted so its last element is the highest owned id.
                if (data != null && ItemCheck.CheckEquipCareer(data.Occupation) && data.sourceType == 3)
                {
                    IsGet((uint)data.itemid);
                }
                m_haveGet.Sort();
            }

            int index = 0;
            for (int i = 0; i < _itemTinkerKeyArray.Count; i++)
            {
                var dbId = _itemTinkerKeyArray[i];
                var data = Database.ItemTinker.Get(dbId);
                m_maxLevel = GetMaxLevelByCareer(data.Occupation);
                if (data != null && ItemCheck.CheckEquipCareer(data.Occupation) && data.sourceType == 3)
                {
                    // An entry is eligible if it is not owned, or if it is at the career's max
                    // level.
                    if (IsShow((uint)data.itemid) || IsMaxLevelAndShow((uint)data.itemid, data.ordernum, data.Occupation))
                    {
                        // Stops the list once 6 rows exist.
                        if (m_flagNum >= 6)
                            break;
                        // Worked case: owned ids 1003 and 1005 give a last element of 1005. An
                        // unowned 1004 fails this test and 1006 passes, while an owned 1005 can
                        // only reach here through the max-level check and then passes. With
                        // nothing owned, every eligible recipe passes.
                        if(m_haveGet.Count>0)
                        {
                            if (data.itemid >= m_haveGet[m_haveGet.Count-1])
                                m_show = true;
                            else
                                m_show = false;
                        }
                        else
                        {
                            m_show = true;
                        }
	                    if(m_show)
                        {
                            var equipData = Database.Equipment.Get(data.itemid);
                            name.text = equipData != null ? equipData.Name : string.Empty;
                            // The CanMake marker is scaled to zero when GetNoEnoughMaterialId
                            // returns false and shown at full size when it returns true; materials
                            // receives the call's out list and is not read here.
                            canMake.localScale = !ResourceMakeManager.GetNoEnoughMaterialId(data.NeedItem, out materials) ? Vector3.zero : Vector3.one;

                            GameObject go = NGUITools.AddChild(m_itemListParent.gameObject, item);
                            // The first row added loads its recipe into the detail area and
                            // switches its toggle on, so the panel opens with that row selected.
                            if (index == 0)
                            {
                                UpdateDetail(data);
                                if (go != null) go.GetComponent<UIToggle>().SetValue(true);
                            }
                            if (go != null)
                            {
                                go.name = data.id.ToString();
                                // Rows step 75 units down by their count, so the third row added
                                // (index 2) sits at y = -150.
                                go.transform.localPosition = new Vector3(0, -75 * index);
                                index++;
                                // The click handler receives the row's GameObject; the recipe
                                // record travels in the listener's parameter.
                                UIEventListener.Get(go).parameter = data;
                                UIEventListener.Get(go).onClick += UpdateDetail;
                                m_flagNum++;
                            }
                        }
                    }
                }
            }            
        }
        itemPanel.GetComponent<UIScrollView>().ResetPosition();
    }
    /// <summary>
    /// Reads the first parameter of the global setup entries maxlv1 to maxlv6 for careers 1 to 6,
    /// so career 3 reads maxlv3; any other career yields 0.
    /// </summary>
    int GetMaxLevelByCareer(int career)
    {
        switch(career)
        {
            case 1:
                return Database.GlobalSetup.Get("maxlv1").setpara.Get<int>(0);
            case 2:
                return Database.GlobalSetup.Get("maxlv2").setpara.Get<int>(0);
            case 3:
                return Database.GlobalSetup.Get("maxlv3").setpara.Get<int>(0);
            case 4:
                return Database.GlobalSetup.Get("maxlv4").setpara.Get<int>(0);
            case 5:
                return Database.GlobalSetup.Get("maxlv5").setpara.Get<int>(0);
            case 6:
                return Database.GlobalSetup.Get("maxlv6").setpara.Get<int>(0);
            default:
                return 0;
        }
    }
    /// <summary>
    /// True only for an owned recipe whose ordernum equals its career's maximum level; for a career
    /// outside 1 to 6 that level is 0.
    /// </summary>
    bool IsMaxLevelAndShow(uint id, int level,int career)
    {
        if(!IsShow(id) && level == GetMaxLevelByCareer(career))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Adds the id once if it appears in the bag or equipment. m_haveGet holds no duplicates.
    /// </summary>
    void IsGet(uint id)
    {
        IsInItem(id);
        for (int i = 0; i < m_equipList.Count; i++)
        {
            if (id == m_equipList[i].m_id && !m_haveGet.Contains(id))
            {
                m_haveGet.Add(id);
            }
        }
    }

    /// <summary>
    /// Returns true when the id is in neither the bag nor the equipment. The equipment is not
    /// searched when the bag already matches, and either search records a hit in m_haveGet.
    /// </summary>
    bool IsShow(uint id)
    {
        if (IsInItem(id) || IsInEquip(id))
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// Stops at the first bag entry with this id.
    /// </summary>
    bool IsInItem(uint id)
    {
        bool isIn = false;
        for (int i = 0; i < m_itemInfo.Count; i++)
        {
            if (id == m_itemInfo[i].m_id)
            {
                isIn = true;
                if(!m_haveGet.Contains(id))
                    m_haveGet.Add(id);
                break;
            }
        }
        return isIn;
    }
    bool IsInEquip(uint id)
    {
        bool isIn = false;
        for (int i = 0; i < m_equipList.Count; i++)
        {
            if (id == m_equipList[i].m_id)
            {
                isIn = true;
                if (!m_haveGet.Contains(id))
                    m_haveGet.Add(id);
                break;
            }
        }
        return isIn;
    }

}
