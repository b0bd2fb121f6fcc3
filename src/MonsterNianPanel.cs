/*
 * Drives the in-map bar for three banger items whose ids and cooldowns come from the
 * newyear_itemid setup entry. A click or an auto-use pick goes through Use to CheckStatus(itemID),
 * which does nothing while that item's cooldown flag is set. It then reaches CheckStatus(num,
 * itemID), which sends a use request or, when none is left, opens the item jump panel. The
 * server's use reply starts the cooldown, refreshes the count label and, in auto-use mode, removes
 * the id from AutoUseList. Update animates the cooldown mask and puts the id back when the
 * cooldown ends if stock remains.
 */
using Common;
using GwScene;
using Network.Messages;
using Network;
using Locale;
using Database;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using Goods;
using NewMission;

public class MonsterNianPanel : UIScene
{
    private NetMessageReg m_msgReg;

    private UISprite m_smallBanger;
    private UISprite m_bigBanger;
    private UISprite m_ztBanger;

    private UILabel m_smallBangerLabel;
    private UILabel m_bigBangerLabel;
    private UILabel m_ztBangerLabel;

    private UISprite m_smallCDMask;
    private UISprite m_bigCDMask;
    private UISprite m_ztCDMask;

    /// <summary>
    /// Public because AutoUseTipPanel copies them; set in InitData.
    /// </summary>
    public int m_smallID;
    public int m_bigID;
    public int m_ztID;

    /// <summary>
    /// Cooldown lengths in seconds, since ShowCD subtracts Time.deltaTime from the timers.
    /// </summary>
    private float m_smallCD;
    private float m_bigCD;
    private float m_ztCD;

    /// <summary>
    /// Remaining cooldown. It holds the full length while idle and counts down only while the
    /// matching m_isStart flag is set.
    /// </summary>
    private float m_smallCDTimer;
    private float m_bigCDTimer;
    private float m_ztCDTimer;

    /// <summary>
    /// True from a use until the timer runs out. While true, CheckStatus ignores clicks and
    /// auto-use skips the item.
    /// </summary>
    private bool m_isStartSmallCD = false;
    private bool m_isStartBigCD = false;
    private bool m_isStartZtCD = false;

    private StringBuilder m_str = new StringBuilder();

    /// <summary>
    /// Ids eligible for auto-use. AutoUseTipPanel fills it, each use reply in auto-use mode removes
    /// the used id, and ShowCD adds it back when a cooldown ends.
    /// </summary>
    public List<int> AutoUseList = new List<int>();


    public bool IsInAutoUse = false;

    /// <summary>
    /// AutoUseTipPanel reads the item IDs and AutoUseList through this, so this panel must be open
    /// before that dialog.
    /// </summary>
    public static MonsterNianPanel Instance;

    public static MonsterNianPanel Open()
    {
        MonsterNianPanel panel = UIManager.Instance.FindUISceneByType<MonsterNianPanel>();
        if (panel == null)
        {
            panel = UIManager.Instance.OpenScene<MonsterNianPanel>("UI/Panel/MonsterNian/MonsterNianPanel", false, true, true);
        }
        else
        {
            panel.gameObject.SetActive(true);
        }
        return panel;
    }

    public static void Close()
    {
        MonsterNianPanel panel = UIManager.Instance.FindUISceneByType<MonsterNianPanel>();
        if (panel != null)
        {
            UIManager.Instance.CloseScene(panel, true);
        }
    }

    void Awake()
    {
        Instance = this;
        this.m_smallBanger = base.transform.Find("Bottom/Offset/Item1/Icon").GetComponent<UISprite>();
        this.m_bigBanger = base.transform.Find("Bottom/Offset/Item2/Icon").GetComponent<UISprite>();
        this.m_ztBanger = base.transform.Find("Bottom/Offset/Item3/Icon").GetComponent<UISprite>();

        this.m_smallCDMask = base.transform.Find("Bottom/Offset/Item1/CD").GetComponent<UISprite>();
        this.m_smallCDMask.gameObject.SetActive(false);
        this.m_bigCDMask = base.transform.Find("Bottom/Offset/Item2/CD").GetComponent<UISprite>();
        this.m_bigCDMask.gameObject.SetActive(false);
        this.m_ztCDMask = base.transform.Find("Bottom/Offset/Item3/CD").GetComponent<UISprite>();
        this.m_ztCDMask.gameObject.SetActive(false);

        this.m_smallBangerLabel = base.transform.Find("Bottom/Offset/Item1/Num").GetComponent<UILabel>();
        this.m_bigBangerLabel = base.transform.Find("Bottom/Offset/Item2/Num").GetComponent<UILabel>();
        this.m_ztBangerLabel = base.transform.Find("Bottom/Offset/Item3/Num").GetComponent<UILabel>();

        m_msgReg = new NetMessageReg(
            NetMessageReg.Bind<GS2U_SingleUseItem>(OnNetMessage),
            NetMessageReg.Bind<GS2U_AddNormalItemToBag>(OnNetMessage)
            );

        // Unsubscribed in OnPreDestroy.
        Game.Sig.scene.slot_Disappear += UnselectMonster;
        // HideOtherPanel and SetMainPanelShowStatus(false) are undone by ShowAll and
        // SetMainPanelShowStatus(true) in OnPreDestroy.
        this.HideOtherPanel();
        this.SetMainPanelShowStatus(false);
        // InitData must run before InitItemIcon and InitEvent, which use the ids it sets.
        InitData();
        InitItemIcon();
        InitEvent();
    }

    /// <summary>
    /// In the monster nian map, select monster die
    /// </summary>
    private void UnselectMonster(ulong code)
    {
        // The selected monster's disappearing has emptied the selection; another's leaves it.
        if (LPersistentData.backboard.curSelectedCode == 0)
            MonsterNianManager.Instance.HasSelectMonster = false;
    }

    /// <summary>
    /// Setup entries 0, 1 and 2 are the small, big and ZT items. In each row, column 0 is the item
    /// id and column 1 the cooldown.
    /// </summary>
    private void InitData()
    {
        //Base on Server's configuration, the initial
        DataTable dt = GlobalSetup.Get("newyear_itemid").setpara.Get<DataTable>(0);
        m_smallCD = dt.Get<float>(1);
        m_smallID = dt.Get<int>(0);

        dt = GlobalSetup.Get("newyear_itemid").setpara.Get<DataTable>(1);
        m_bigCD = dt.Get<float>(1);
        m_bigID = dt.Get<int>(0);

        dt = GlobalSetup.Get("newyear_itemid").setpara.Get<DataTable>(2);
        m_ztCD = dt.Get<float>(1);
        m_ztID = dt.Get<int>(0);

        // Timers start full so the first cooldown runs its whole length.
        m_smallCDTimer = m_smallCD;
        m_bigCDTimer = m_bigCD;
        m_ztCDTimer = m_ztCD;

        this.m_smallBangerLabel.text = BackpackInfoManager.Instance.GetItemCountInBag(m_smallID).ToString();
        this.m_bigBangerLabel.text = BackpackInfoManager.Instance.GetItemCountInBag(m_bigID).ToString();
        this.m_ztBangerLabel.text = BackpackInfoManager.Instance.GetItemCountInBag(m_ztID).ToString();
    }

    /// <summary>
    /// Initial banger icon
    /// </summary>
    private void InitItemIcon()
    {
        Database.Item item = Database.Item.Get(m_smallID);
        UIResourPath.SetAllIcon(ResourceType.Item, m_smallBanger, item.iconPath.ToString());

        item = Database.Item.Get(m_bigID);
        UIResourPath.SetAllIcon(ResourceType.Item, m_bigBanger, item.iconPath.ToString());

        item = Database.Item.Get(m_ztID);
        UIResourPath.SetAllIcon(ResourceType.Item, m_ztBanger, item.iconPath.ToString());
    }

    private void InitEvent()
    {
        // All three icons share Use, and each listener's parameter carries the item id that
        // Use(GameObject) reads back. The listeners are fetched with GetComponent, so the icon
        // objects must already carry one.
        UIEventListener listener = m_smallBanger.gameObject.GetComponent<UIEventListener>();
        listener.onClick = Use;
        listener.parameter = m_smallID;

        listener = m_bigBanger.gameObject.GetComponent<UIEventListener>();
        listener.onClick = Use;
        listener.parameter = m_bigID;

        listener = m_ztBanger.gameObject.GetComponent<UIEventListener>();
        listener.onClick = Use;
        listener.parameter = m_ztID;
    }

    /// <summary>
    /// Received the server's feedback
    /// </summary>
    private void OnNetMessage(Network.Messages.GS2U_SingleUseItem msg)
    {
        // This runs for every use reply. An emptied selection clears HasSelectMonster here, so the
        // next manual use picks a new target.
        if (LPersistentData.backboard.curSelectedCode == 0)
        {
            MonsterNianManager.Instance.HasSelectMonster = false;
        }
        if (msg.m_itemID == m_smallID)
        {
            // The reply, not the request, starts the cooldown; the count label re-reads the bag.
            m_isStartSmallCD = true;
            this.m_smallBangerLabel.text = BackpackInfoManager.Instance.GetItemCountInBag(m_smallID).ToString();
            // In auto-use mode the item leaves AutoUseList until ShowCD restores it after the
            // cooldown.
            if (IsInAutoUse)
            {
                if (AutoUseList.Contains(m_smallID))
                {
                    AutoUseList.Remove(m_smallID);
                }
            }
        }

        if (msg.m_itemID == m_bigID)
        {
            m_isStartBigCD = true;
            this.m_bigBangerLabel.text = BackpackInfoManager.Instance.GetItemCountInBag(m_bigID).ToString();
            if (IsInAutoUse)
            {
                if (AutoUseList.Contains(m_bigID))
                {
                    AutoUseList.Remove(m_bigID);
                }
            }
        }

        if (msg.m_itemID == m_ztID)
        {
            m_isStartZtCD = true;
            this.m_ztBangerLabel.text = BackpackInfoManager.Instance.GetItemCountInBag(m_ztID).ToString();
            if (IsInAutoUse)
            {
                if (AutoUseList.Contains(m_ztID))
                {
                    AutoUseList.Remove(m_ztID);
                }
            }
        }
    }

    /// <summary>
    /// Add bangers to the bag
    /// </summary>
    private void OnNetMessage(Network.Messages.GS2U_AddNormalItemToBag msg)
    {
        // Refreshes all three counts for any added item, since the message's item is not checked.
        this.m_smallBangerLabel.text = BackpackInfoManager.Instance.GetItemCountInBag(m_smallID).ToString();
        this.m_bigBangerLabel.text = BackpackInfoManager.Instance.GetItemCountInBag(m_bigID).ToString();
        this.m_ztBangerLabel.text = BackpackInfoManager.Instance.GetItemCountInBag(m_ztID).ToString();
    }
   

    /// <summary>
    /// Icon click entry. The cast expects the int item id stored as the parameter in InitEvent.
    /// </summary>
    private void Use(GameObject go)
    {         
        CheckStatus((int)go.GetComponent<UIEventListener>().parameter);       
    }

    /// <summary>
    /// Auto-use entry from Update; it takes the same path without a listener.
    /// </summary>
    private void Use(int id)
    {
        CheckStatus(id);
    }

    /// <summary>
    /// Check whether CD all ok
    /// </summary>
    private void CheckStatus(int itemID)
    {
        // An id matching none of the three items does nothing. The bag count is read before the
        // cooldown check and passed on.
        int num = BackpackInfoManager.Instance.GetItemCountInBag(itemID);

        if (itemID == m_smallID)
        {
            if (!m_isStartSmallCD)
            {
                CheckStatus(num,itemID); 
            }
        }
        if (itemID == m_bigID)
        {
            if (!m_isStartBigCD)
            {
                CheckStatus(num,itemID);
            }
        }
        if (itemID == m_ztID)
        {
            if (!m_isStartZtCD)
            {
                CheckStatus(num,itemID);
            }
        }
    }

    /// <summary>
    /// Check the status for using banger
    /// </summary>
    private void CheckStatus(int num,int itemID)
    {
        // With stock, no auto-use and no monster selected, it first selects the nearest attack
        // target if one exists. The use request is sent even when no target was found.
        if (num > 0)
        {
            if (!MonsterNianManager.Instance.HasSelectMonster && !IsInAutoUse)
            {
                GwScene.Character target = CombatUtil.GetNearestAttackTarget(WorldState.activeScene.GetLocalPlayer(),
                    null, 0, false, float.MaxValue, true);
                if (target != null)
                {
                    LPersistentData.backboard.Write_DisplaySelected(target);
                    LPersistentData.backboard.Write_ObjectSelected(target);
                }
              
            }
            // Finds the bag entry by item id and sends its uid with a count of 1; the server reply
            // drives the cooldown.
            Goods.GoodsInfoBase item = BackpackInfoManager.Instance.GetGoodsByID(Goods.ContainerType.Item_Location_Bag, (uint)itemID);
            U2GS_UseItem msg = new U2GS_UseItem();
            msg.m_itemUID = item.m_uid;
            msg.m_useNum = 1;
            Networker.Instance.SendMessage(msg);
        }
        else
        {
            // With none in the bag, no request is sent and the jump panel is opened with
            // ResourceMakePanel as its target.
            ItemJumpPanel.ItemJump(itemID, new UIPanelName[] { UIPanelName.ResourceMakePanel });            
        }
    }

    /// <summary>
    /// Each frame advances active cooldowns, then makes at most one auto-use attempt.
    /// </summary>
    void Update()
    {
        if (m_isStartSmallCD)
        {
            ShowCD(m_smallID, ref m_smallCDTimer, m_smallCDMask, m_smallCD, ref m_isStartSmallCD);
        }

        if (m_isStartBigCD)
        {
            ShowCD(m_bigID, ref m_bigCDTimer, m_bigCDMask, m_bigCD, ref m_isStartBigCD);
        }

        if (m_isStartZtCD)
        {
            ShowCD(m_ztID, ref m_ztCDTimer, m_ztCDMask, m_ztCD, ref m_isStartZtCD);
        }

        if (AutoUseList.Count > 0 && IsInAutoUse && MonsterNianManager.Instance.IsSelect)
        {
            // Random.Range with int bounds excludes the maximum, so a list of two ids picks index
            // 0 or 1.
            int id = AutoUseList[UnityEngine.Random.Range(0, AutoUseList.Count)];
            if (id == m_smallID && !m_isStartSmallCD)
            {
                Use(id);
                // The flag is set at once so later frames skip this item while the use reply is
                // pending. ShowCD clears it when the timer runs out.
                m_isStartSmallCD = true;
            }
            if (id == m_bigID && !m_isStartBigCD)
            {
                Use(id);
                m_isStartBigCD = true;
            }
            if (id == m_ztID && !m_isStartZtCD)
            {
                Use(id);
                m_isStartZtCD = true;
            }
        }       

    }

    /// <summary>
    /// CD Logic
    /// </summary>
    private void ShowCD(int id,ref float cdTimer, UISprite cdSprite, float cdTime, ref bool isCD)
    {
        // Example with cdTime 10: the first frame fills the mask to 10/10 = 1, and it reads 0.5
        // with 5 seconds left. Once the timer drops below zero, the fill is set to 0, the timer
        // resets to 10 and the flag clears.
        if (cdTimer >= 0)
        {
            // Activated on the first cooldown only. At the end the mask stays active with fill 0,
            // so later cooldowns just update the fill.
            if (!cdSprite.gameObject.activeSelf)
            {
                cdSprite.gameObject.SetActive(true);
                cdSprite.fillAmount = 1;
            }
            cdSprite.fillAmount = cdTimer / cdTime;
            cdTimer -= Time.deltaTime;
        }
        else
        {
            cdSprite.fillAmount = 0;
            isCD = false;
            cdTimer = cdTime;
            // The id goes back into AutoUseList only in auto-use mode, only if it is missing and
            // only with stock left, so an item that ran out is not re-added here.
            if (!AutoUseList.Contains(id) && IsInAutoUse)
            {
                if (BackpackInfoManager.Instance.GetItemCountInBag(id) > 0)
                {
                    AutoUseList.Add(id);
                }
            }
        }
    }


    protected override void OnPreDestroy()
    {
        // The null check makes this cleanup run once. It restores the UI hidden in Awake and
        // removes the slot_Disappear handler.
        if (m_msgReg != null)
        {
            m_msgReg.Dispose();
            m_msgReg = null;

            UIManager.Instance.ShowAll();
            this.SetMainPanelShowStatus(true);
            // Closes through UIManager if the manager still lists this panel.
            MonsterNianPanel panel = UIManager.Instance.FindUISceneByType<MonsterNianPanel>();
            if (panel)
            {
                MonsterNianPanel.Close();
            }

            Game.Sig.scene.slot_Disappear -= UnselectMonster;
        }
    }

    private void HideOtherPanel()
    {
        // Shows every panel except the three mission trace panels, which it hides.
        UIManager.Instance.ShowAllExclude(new string[]{
            typeof(TraceMissionPanel).Name,
            typeof(CycleTracePanel).Name,
            typeof(EpicTracePanel).Name
        }
        );
    }

    /// <summary>
    /// Toggles the main panel's left column and two activity menus. The NewMail object is only
    /// hidden here, whatever isShow is, and nothing happens without a MainPanel.
    /// </summary>
    public void SetMainPanelShowStatus(bool isShow)
    {
        MainPanel main = UIManager.Instance.FindUISceneByType<MainPanel>();
        if (main != null)
        {
            Transform mainTransform = main.transform;
            mainTransform.Find("Left").gameObject.SetActive(isShow);
            mainTransform.Find("TopRight/ActivityOffset/MenuOne").gameObject.SetActive(isShow);
            mainTransform.Find("TopRight/ActivityOffset/MenuTwo").gameObject.SetActive(isShow);

            GameObject go = mainTransform.Find("Right/NewMail").gameObject;
            if (go.activeSelf)
            {
                go.SetActive(false);
            }
        }
    }
}
