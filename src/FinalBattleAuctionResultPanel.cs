/*
 * Lists the results of auction rounds as each one ends and totals income per currency. Each end
 * message on the signal clones a row template, fills it through the nested AuctionItem and adds
 * the round's benefit to a per-currency total shown as an icon and amount in a grid. A side button
 * slides the panel in and out with a position tween. The handler is attached in Awake and removed
 * in OnPreDestroy.
 */
using System.Collections.Generic;
using Common;
using Goods;
using UnityEngine;
using Database;
using Locale;
using Network.Messages;

public class FinalBattleAuctionResultPanel : Common.UIScene
{
    /// <summary>
    /// Wraps one cloned result row: the constructor finds its widgets and wires the item click, and
    /// InitAuctionItemInfo fills them from one end message.
    /// </summary>
    private class AuctionItem
    {
        private UILabel m_monsterName;
        private UILabel m_playerName;
        private UILabel m_price;
        private UILabel m_tallage;
        private UILabel m_earning;
        private UILabel m_num;

        private UISprite m_earningIcon;
        private UISprite m_priceIcon;

        private GameObject m_item;

        /// <summary>
        /// The row's benefit when the currency is bind diamond (m_binDiaNum) or diamond
        /// (m_norDiaNum), otherwise 0; the panel adds them to its running totals.
        /// </summary>
        public uint m_binDiaNum;
        public uint m_norDiaNum;
        
        public AuctionItem(Transform trans)
        {
            m_monsterName = trans.Find("MonsterName").GetComponent<UILabel>();
            m_playerName = trans.Find("PlayerName").GetComponent<UILabel>();
            m_price = trans.Find("Price").GetComponent<UILabel>();
            m_tallage = trans.Find("Tallage").GetComponent<UILabel>();
            m_earning = trans.Find("Earnings").GetComponent<UILabel>();
            m_num = trans.Find("Item/Num").GetComponent<UILabel>();
            m_earningIcon = trans.Find("incomeIcon").GetComponent<UISprite>();
            m_priceIcon = trans.Find("priceIcon").GetComponent<UISprite>();
            m_item = trans.Find("Item").gameObject;

            UIEventListener.Get(m_item).onClick = OnSelected;

            m_binDiaNum = 0;
            m_norDiaNum = 0;
        }

        public void InitAuctionItemInfo(GS2U_FinalBattleAuctEnd msg)
        {
            // Both components are ensured on the slot before the item id is stored in the data
            // holder, which UpdateData and OnSelected read.
            Common.UnityUtils.RequireComponent<GoodsNodeInfo>(m_item);
            Common.UnityUtils.RequireComponent<Common.UICustomDataHolder>(m_item);
            Goods.ItemInfo _info = new Goods.ItemInfo();
            _info.m_id = msg.m_itemID;
            Common.UICustomDataHolder.Get(m_item).data = _info;

            GoodsNodeInfo goodsnodeinfo = m_item.GetComponent<GoodsNodeInfo>();
            if (goodsnodeinfo != null)
            {
                goodsnodeinfo.UpdateData();
            }

            m_monsterName.text = Monster.Get((int)msg.m_monsterID).Name;
            m_playerName.text = msg.m_name;
            m_price.text = msg.m_price.ToString();
            m_earning.text = msg.m_benefit.ToString();
            m_tallage.text = msg.m_dedu.ToString();
            m_num.text = "x" + msg.m_itemNum;

            LastWar lastwar = LastWar.Get((int)msg.m_monsterID);
            WealthType wealthType = WealthType.Gold;
            // Same currency codes as the auction panel: 2 bind gold, 3 diamond, 6 bind diamond,
            // other values gold; only the two diamond codes record the benefit on the row.
            if (lastwar.currencytype == 2)
            {
                wealthType = WealthType.BindGold;
            }
            else if (lastwar.currencytype == 3)
            {
                wealthType = WealthType.Diamond;
                m_norDiaNum = msg.m_benefit;
            }
            else if (lastwar.currencytype == 6)
            {
                wealthType = WealthType.BindDiamond;
                m_binDiaNum = msg.m_benefit;
            }

            UIResourPath.SetMoneyIcon(wealthType, m_earningIcon);
            UIResourPath.SetMoneyIcon(wealthType, m_priceIcon);
            m_earningIcon.MakePixelPerfect();
            m_priceIcon.MakePixelPerfect();
        }

        private void OnSelected(GameObject obj)
        {
            if (obj != null)
            {
                // The tip shows only when the holder carries goods info, as stored by
                // InitAuctionItemInfo.
                GoodsInfoBase goodsInfo = UICustomDataHolder.Get(obj).data as GoodsInfoBase;
                if (goodsInfo != null)
                    Singleton<UICommon.BaseTips>.Instance.TipsPanelShow(
                        (int)goodsInfo.m_id, obj, true, null, null, true);
            }

        }
    }

    private GameObject m_cloneItem;
    private Transform m_parent;
    private TweenPosition m_tween;

    private GameObject incomeTmp;
    private UIGrid incomeGrid;
    private UILabel m_bindDia;
    private UILabel m_normalDia;

    private uint m_bin;
    private uint m_nor;
    private bool m_isShow;

    /// <summary>
    /// Running income per currency over every result this panel receives.
    /// </summary>
    Dictionary<WealthType,uint> incomeDic = new Dictionary<WealthType, uint>();

    public static FinalBattleAuctionResultPanel Open()
    {
        FinalBattleAuctionResultPanel panel = Singleton<Common.UIManager>.Instance.FindUISceneByType<FinalBattleAuctionResultPanel>();
        if (panel == null)
        {
            panel = Singleton<Common.UIManager>.Instance.OpenScene<FinalBattleAuctionResultPanel>("UI/Panel/FinalBattle/FinalBattleAuctionResultPanel", false, true);
        }
        else
        {
            panel.gameObject.SetActive(true);
        }

        return panel;
    }

    public static void Close()
    {
        FinalBattleAuctionResultPanel panel = Singleton<Common.UIManager>.Instance.FindUISceneByType<FinalBattleAuctionResultPanel>();
        if (panel != null)
        {
            Singleton<Common.UIManager>.Instance.CloseScene(panel, true);
        }
    }

    void Awake()
    {
        m_cloneItem = transform.Find("Anchor/Bg/FinalBattle/ItemClone").gameObject;
        // The template stays hidden and each result gets an active clone of it.
        m_cloneItem.SetActive(false);

        incomeTmp = transform.Find("Anchor/Bg/FinalBattle/Info/tmp").gameObject;
        incomeGrid = transform.Find("Anchor/Bg/FinalBattle/Info/grid").GetComponent<UIGrid>();
        m_parent = transform.Find("Anchor/Bg/FinalBattle/List");
        
        m_tween = transform.Find("Anchor/Bg").GetComponent<TweenPosition>();
        UIEventListener.Get(transform.Find("Anchor/Bg/Btn").gameObject).onClick += OnClickLeftPanel;
        
        Game.Sig.FinalBattle.slot_UpdateFinalBattleAuctionEnd += Init;
    }

    protected override void OnPreDestroy()
    {
        base.OnPreDestroy();
        Game.Sig.FinalBattle.slot_UpdateFinalBattleAuctionEnd -= Init;
    }

    private void Init(GS2U_FinalBattleAuctEnd msg)
    {
        GameObject go = (GameObject)Instantiate(m_cloneItem);
        go.SetActive(true);
        go.transform.parent = m_parent;
        // Rows stack 70 units apart: the first at y 150, the second at 80, the third at 10.
        go.transform.localPosition = new Vector3(365, 150 - (m_parent.childCount - 1) * 70,0);
        go.transform.localScale = Vector3.one;

        AuctionItem item = new AuctionItem(go.transform);
        item.InitAuctionItemInfo(msg);

        // Running diamond totals from the rows, bind diamond in m_bin and diamond in m_nor.
        m_bin += item.m_binDiaNum;
        m_nor += item.m_norDiaNum;

        uint addNum = 0;
        // The benefit counts toward income only when the message's role id is not the local
        // player's; otherwise 0 is added, which on a currency's first result still creates a grid
        // entry showing 0.
        if (GwScene.LPersistentData.lpRoleId != msg.m_roleID)
        {
            addNum = msg.m_benefit;
        }

        LastWar lastwar = LastWar.Get((int)msg.m_monsterID);
        WealthType wealthType = WealthType.Gold;
        if (lastwar.currencytype == 2)
        {
            wealthType = WealthType.BindGold;
        }
        else if (lastwar.currencytype == 3)
        {
            wealthType = WealthType.Diamond;
        }
        else if (lastwar.currencytype == 6)
        {
            wealthType = WealthType.BindDiamond;
        }

        // The first result in a currency adds the key and later ones accumulate onto it.
        if (incomeDic.ContainsKey(wealthType))
        {
            incomeDic[wealthType] += addNum;
        }
        else
        {
            incomeDic.Add(wealthType,addNum);
        }
        
        // Grid entries are named after their currency, so this finds the entry made by the first
        // result and only its amount is updated.
        Transform trans = incomeGrid.transform.Find(wealthType.ToString());
        if (trans != null)
        {
            trans.Find("price").GetComponent<UILabel>().text = incomeDic[wealthType].ToString();
        }
        else
        {
            // A new entry is cloned from the template under the grid, named for later lookups,
            // given a 0.6 scaled icon, and the grid is told to lay out again.
            GameObject _go = NGUITools.AddChild(incomeGrid.gameObject, incomeTmp);
            _go.SetActive(true);
            _go.name = wealthType.ToString();
            UISprite _icon = _go.transform.Find("Icon").GetComponent<UISprite>();
            UIResourPath.SetMoneyIcon(wealthType, _icon);
            _icon.MakePixelPerfect();
            _icon.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            _go.transform.Find("price").GetComponent<UILabel>().text = addNum.ToString();
            incomeGrid.repositionNow = true;
        }
    }

    private void OnClickLeftPanel(GameObject go)
    {
        // Showing plays the tween forward and hiding plays it back.
        m_isShow = !m_isShow;
        if (m_isShow)
            m_tween.PlayForward();
        else
            m_tween.PlayReverse();

        // Turns the button a quarter turn about z, one way when shown and the other when hidden.
        go.transform.localRotation = new Quaternion(0,0,m_isShow ? -1 : 1,1);
    }
}
