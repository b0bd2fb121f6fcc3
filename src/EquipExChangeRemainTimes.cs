/*
 * Tracks, per shop item id, how many exchanges the role has left and, per group and subgroup pair,
 * how many items in that pair have run out. OnRecv_ExchangeUsedTimesList rebuilds both lists from
 * the server's list of used ids, and OnRecv_ExchangeResult updates them after a single exchange.
 * Both then call SetGroupExchangeNum, which asks EquipHaveExChangeTimes whether the item is used
 * up. The static flags link this data to the fixed exchange panel: isClickFor asks for the panel
 * to open once the list arrives, and isOpenedFixedPanel records that the data has arrived.
 */
using System.Collections.Generic;
/// <summary>
/// 道具 以及剩余的兑换次数
/// </summary>
public class EquipExChangeRemainTimes
{
    //道具id
    public int equipId;
    //角色剩余兑换次数
    public int roleRemainTimes;
}

public class EquipGroupExChangeNum
{
    //分组id
    public int groupId;
    //小分组id
    public int subGroupId;
    //兑换数量
    public int exChangeNum;
}


public class FixedEquipExchangeLogic
{
    /// <summary>
    /// Set outside this class; when true, the next used-times list opens the fixed exchange panel
    /// and clears the flag.
    /// </summary>
    public static bool isClickFor=false;
    public static bool isOpenedFixedPanel = false;
    //剩余兑换次数列表
    private List<EquipExChangeRemainTimes> m_remainTimesList = new List<EquipExChangeRemainTimes>();
    //不可兑换数据列表
    private List<EquipGroupExChangeNum> m_groupExChangeNumList = new List<EquipGroupExChangeNum>();
    //进入游戏初始化数据
    public void EnterToLoginInitData()
    {
        m_remainTimesList.Clear();
        m_groupExChangeNumList.Clear();
        isOpenedFixedPanel = false;
    }
    //退回到登录清空数据
    public void BackToLoginClearData()
    {
        m_remainTimesList.Clear();
        m_groupExChangeNumList.Clear();
        isOpenedFixedPanel = false;
    }
    //此装备是否有剩余兑换次数
    public bool EquipHaveExChangeTimes(int id)
    {
        // An id with no entry counts as having times left, so only the daily limit below can block
        // it; there is one entry per id, since entries are added only when GetRemainTimes finds
        // none.
        bool isHaveTimes = false;
        if (m_remainTimesList != null)
        {
            isHaveTimes = true;
            for (int i = 0; i < m_remainTimesList.Count; i++)
            {
                EquipExChangeRemainTimes remainTimeItem = m_remainTimesList[i];
                if (remainTimeItem.equipId == id)
                {
                    if (remainTimeItem.roleRemainTimes > 0)
                    {
                        isHaveTimes = true;
                    }
                    else
                    {
                        isHaveTimes = false;
                    }
                }
            }
        }
        else
        {
            isHaveTimes = true;
        }
        //再判断当天是否兑换此装备
        if (isHaveTimes)
        {
            // Even with role times left, the item is blocked once its daily counter reaches the
            // table's maxchange_day, e.g. maxchange_day 3 with 3 used gives false; an id missing
            // from the sourceshop table also gives false.
            int haveUsedTimes = Singleton<Daily.DailyManager>.Instance.GetDailyCounter(Daily.TDailyCounter.ResourceExchange, id);
            Database.sourceshop shop = Database.sourceshop.Get(id);
            isHaveTimes = shop != null && shop.maxchange_day > haveUsedTimes;
        }
        return isHaveTimes;
    }


    public void OnRecv_ExchangeUsedTimesList(List<ushort> list)
    {
        if (list != null)
        {
            // Each list rebuilds the state from scratch; a null list leaves the old data in place
            // but still marks the panel as openable below.
            m_remainTimesList.Clear();
            m_groupExChangeNumList.Clear();

            for (int i = 0; i < list.Count;i++ )
            {
                // Each occurrence of an id is one used exchange: the first sets remaining to
                // maxchange - 1 and later ones subtract one, so maxchange 3 with the id listed
                // twice leaves 1.
                int id = list[i];
                Database.sourceshop shop = Database.sourceshop.Get(id);
                if (shop!=null)
                {
                    EquipExChangeRemainTimes times = GetRemainTimes(id);
                    if (times==null)
                    {
                        AddExChangeRemainTimesItem(id, shop.maxchange - 1);
                    }
                    else
                    {
                        times.roleRemainTimes--;
                    }
                    // Runs after each occurrence, so a pair's count grows each time the item is
                    // found used up, including when the daily limit is what blocks it.
                    SetGroupExchangeNum(shop);
                 
                   
                }
            }
        }
        //客户端可以打开面板
        isOpenedFixedPanel = true;
        //打开操作中的固定兑换面板
        if (isClickFor)
        {
            isClickFor = false;
            Singleton<SinglePanelMgr>.Instance.GetFixedEquipExchangePanel();
        }
    }

    //设置设置分组兑换数量
    private void SetGroupExchangeNum(Database.sourceshop shop)
    {
        if (shop != null)
        {
            // Only items with no times left, by role total or daily limit, add to their group and
            // subgroup pair; the first one creates the entry with a count of 1.
            if (!EquipHaveExChangeTimes(shop.id))
            {
                EquipGroupExChangeNum num = GetGroupExChangeNumItem(shop.groupid, shop.Sub_Groupid);
                if (num != null)
                {
                    num.exChangeNum++;
                }
                else
                {
                    AddGroupExchangeItem(shop.groupid, shop.Sub_Groupid);
                }
            }
        }
    }

    //添加组兑换数据项
    private void AddGroupExchangeItem(int groupId,int subGroupId){
        EquipGroupExChangeNum item = new EquipGroupExChangeNum();
        item.groupId = groupId;
        item.subGroupId = subGroupId;
        item.exChangeNum = 1;
        m_groupExChangeNumList.Add(item);
    }
    
    //添加装备兑换剩余数的数据项
    private void AddExChangeRemainTimesItem(int equipId,int remainTimes)
    {
        EquipExChangeRemainTimes timesItem = new EquipExChangeRemainTimes();
        timesItem.equipId = equipId;
        timesItem.roleRemainTimes = remainTimes;
        m_remainTimesList.Add(timesItem);
    }
    //获取分组兑换的数据项
    public EquipGroupExChangeNum GetGroupExChangeNumItem(int groupId, int subGroupId)
    {
        EquipGroupExChangeNum num = null;
        if (m_groupExChangeNumList!=null)
        {
            for (int i = 0; i < m_groupExChangeNumList.Count; i++)
            {
                EquipGroupExChangeNum item = m_groupExChangeNumList[i];
                if (item.groupId ==groupId && item.subGroupId ==subGroupId)
                {
                    num = item;
                    break;
                }
            }
        }
        return num;
    }

    //获取兑换数量
    public int GetGroupExChangeNum(int groupId, int subGroupId)
    {
        int num = 0;
        EquipGroupExChangeNum item = GetGroupExChangeNumItem(groupId, subGroupId);
        if (item!=null)
        {
            num = item.exChangeNum;
        }
        return num;
    }

    //获取角色兑换的数据项
    public EquipExChangeRemainTimes GetRemainTimes(int id)
    {
        EquipExChangeRemainTimes times = null;
        if (m_remainTimesList!=null)
        {
            for (int i = 0; i < m_remainTimesList.Count; i++)
            {
                EquipExChangeRemainTimes item = m_remainTimesList[i];
                if (item.equipId == id)
                {
                    times = item;
                    break;
                }
            }
        }
        return times;
    }

    //便捷购买的结果
    public void OnRecv_ExchangeResult(Network.Messages.GS2U_ExchangeResult result)
    {
        // The server's m_itemCount replaces the stored remaining count rather than being
        // subtracted from it.
        int id = (int)result.m_id;
        EquipExChangeRemainTimes times = GetRemainTimes(id);
        if (times!=null)
        {
            times.roleRemainTimes = result.m_itemCount;
        }else{
            AddExChangeRemainTimesItem(id,result.m_itemCount);
        }
        // Get may return null here, which SetGroupExchangeNum ignores.
        SetGroupExchangeNum(Database.sourceshop.Get(id));
        // The panel is refreshed only if it already exists; the success prompt shows either way.
        FixedEquipExchangePanel panel = Singleton<SinglePanelMgr>.Instance.TryGetFixedEquipExchangePanel();
        if (panel!=null)
        {
            panel.UpdateExchanged(id);
        }
        string tip = Locale.TextManager.GetText_S(Locale.TextDef.FinalBattle_SourceExchangeSucessed);
        Singleton<SinglePanelMgr>.Instance.MessagePanel(MsgType.SystemPrompt, tip, null, null, 0, MsgPriority.Low, true);
    }
}
