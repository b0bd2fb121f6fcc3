/*
 * Shows one live auction round: the item, its current price, the raise the player will bid and a
 * countdown bar. The server drives it through two signals: InitAucView sets up a new item with its
 * currency, starting price, raise and countdown, and AuctionUpdate records each new top bid,
 * restarts the countdown and appends a line to the bid log. The player adjusts the raise with up
 * and down buttons that repeat while held, and ClickAuctionBtn passes the raise shown in the label
 * to the manager. A repeating CountDown every 0.1 seconds ticks the timer, closes the panel at
 * zero and drives held buttons; OnPreDestroy cancels it and unhooks both signals.
 */
using Common;
using Goods;
using Locale;
using UnityEngine;
using Database;
using Network.Messages;
using Network;

public class FinalBattleAuctionPanel : Common.UIScene
{
    private UISprite m_itemIcon;
    private UISprite m_itemQuality;
    private UILabel m_itemName;
    private UISprite m_auctionPriceIcon;
    private UILabel m_auctionPrice;
    private UISprite m_addPriceIcon;
    private UILabel m_addPrice;
    private UILabel m_time;
    private UISprite m_process;
    private GameObject m_auctionBtn;
    private UILabel m_count;
    private UILabel m_nameLabel;
    private UIButtonColor btnColor;

    private GameObject m_dropDownGo;
    private GameObject m_labelTmp;
    private Transform m_labelGrid;

    private BoxCollider add_upBox;
    private BoxCollider add_downBox;
    private UISprite add_upSprite;
    private UISprite add_downSprite;
    private GameObject add_up;
    private GameObject add_down;

    /// <summary>
    /// Table row for the round's monster, supplying the raise step (addmoney), the cap on the raise
    /// (premium), the round length and the currency code; the raise and update methods read it, so
    /// they expect InitAucView to have run first.
    /// </summary>
    private LastWar m_auctionItemInfo;

    /// <summary>
    /// Time.time of the last press or release on either raise button; holding starts repeating 0.5
    /// seconds after it.
    /// </summary>
    private float curTime;
    /// <summary>
    /// Seconds left in the round, lowered by 0.1 on each CountDown tick.
    /// </summary>
    private float m_countDownTime;

    private bool isPressedUp;
    private bool isPressedDown;
    /// <summary>
    /// Whether the bid log drop-down is open.
    /// </summary>
    private bool isHide;
    /// <summary>
    /// True when the local player holds the top bid, which locks the bid button.
    /// </summary>
    private bool isLocal;

    /// <summary>
    /// Price plus the raise steps added or removed locally; PressUp compares it with m_maxPrice.
    /// </summary>
    private uint m_currentPrice;
    private uint m_maxPrice;
    /// <summary>
    /// Full round length, used as the denominator of the progress bar fill.
    /// </summary>
    private ushort m_spaceTime;

    private readonly Color m_canNotClickColor = new Color(128f / 255f, 128f / 255f, 128f / 255f);
    private readonly Color m_hoverColor = new Color(225f / 255f, 200f / 255f, 150f / 255f);
    private readonly Color m_pressedColor = new Color(183f / 255f, 163f / 255f, 123f / 255f);

    public static FinalBattleAuctionPanel Open()
    {
        FinalBattleAuctionPanel panel = Singleton<Common.UIManager>.Instance.FindUISceneByType<FinalBattleAuctionPanel>();
        if (panel == null)
        {
            panel = Singleton<Common.UIManager>.Instance.OpenScene<FinalBattleAuctionPanel>("UI/Panel/FinalBattle/FinalBattleAuctionPanel", false, true);
        }
        else
        {
            panel.gameObject.SetActive(true);
        }

        return panel;
    }

    public static void Close()
    {
        FinalBattleAuctionPanel panel = Singleton<Common.UIManager>.Instance.FindUISceneByType<FinalBattleAuctionPanel>();
        if (panel != null)
        {
            Singleton<Common.UIManager>.Instance.CloseScene(panel, true);
        }
    }

    void Awake()
    {
        Transform auction = transform.Find("Anchor/auction");

        Transform item = auction.Find("item");
        m_itemIcon = item.Find("Icon").GetComponent<UISprite>();
        m_itemQuality = item.Find("Quality").GetComponent<UISprite>();
        m_itemName = item.Find("Name").GetComponent<UILabel>();
        m_count = item.Find("count").GetComponent<UILabel>();

        Transform auctionPrice = auction.Find("auctionPrice");
        m_auctionPriceIcon = auctionPrice.Find("Icon").GetComponent<UISprite>();
        m_auctionPrice = auctionPrice.Find("price").GetComponent<UILabel>();

        Transform addPrice = auction.Find("addPrice");
        m_addPriceIcon = addPrice.Find("Icon").GetComponent<UISprite>();
        m_addPrice = addPrice.Find("price").GetComponent<UILabel>();

        Transform countDown = auction.Find("countDown");
        m_time = countDown.Find("time").GetComponent<UILabel>();
        m_process = countDown.Find("process").GetComponent<UISprite>();

        m_auctionBtn = auction.Find("auctionBtn").gameObject;
        btnColor = m_auctionBtn.transform.GetComponent<UIButtonColor>();
        UIEventListener.Get(m_auctionBtn).onClick = ClickAuctionBtn;

        UIEventListener.Get(auction.Find("giveUpBtn").gameObject).onClick = delegate(GameObject _obj)
        {
            Close();
        };

        m_nameLabel = auction.Find("name").GetComponent<UILabel>();

        Transform dropbtn = auction.Find("DropDownButton");
        UIEventListener.Get(dropbtn.Find("Btn").gameObject).onClick = ClickUpDownBtn;

        Transform dropBg = auction.Find("DropDownBg");
        m_dropDownGo = dropBg.gameObject;
        m_dropDownGo.SetActive(false);
        m_labelTmp = dropBg.Find("tmp").gameObject;
        m_labelTmp.SetActive(false);
        m_labelGrid = dropBg.Find("SceneList");

        Transform addBtn = auction.Find("addBtn");
        
        add_up = addBtn.Find("up").gameObject;
        add_upBox = add_up.GetComponent<BoxCollider>();
        add_upSprite = add_up.GetComponent<UISprite>();
        UIEventListener.Get(add_up).onPress = OnPressUp;
        
        add_down = addBtn.Find("down").gameObject;
        add_downBox = add_down.GetComponent<BoxCollider>();
        add_downSprite = add_down.GetComponent<UISprite>();
        UIEventListener.Get(add_down).onPress = OnPressDown;

        // Signals are hooked before the countdown starts and removed again in OnPreDestroy.
        Game.Sig.FinalBattle.slot_InitFinalBattleAuctionPanel += InitAucView;
        Game.Sig.FinalBattle.slot_UpdateFinalBattleAuctionPanel += AuctionUpdate;

        // Starts right away; CountDown subtracts a fixed 0.1 per call, so the timer follows these
        // calls rather than measured elapsed time.
        InvokeRepeating("CountDown",0,0.1f);
    }

    protected override void OnPreDestroy()
    {
        base.OnPreDestroy();
        // Stopping the repeat and unhooking the static signals keeps them from reaching this panel
        // after it is destroyed.
        CancelInvoke("CountDown");
        Game.Sig.FinalBattle.slot_InitFinalBattleAuctionPanel -= InitAucView;
        Game.Sig.FinalBattle.slot_UpdateFinalBattleAuctionPanel -= AuctionUpdate;
    }

    #region DropEvent
    private void OnPressUp(GameObject obj, bool isPress)
    {
        // Both press and release reset the hold timer, and a release applies one step, so a short
        // tap raises once.
        curTime = Time.time;
        isPressedUp = isPress;
        if (!isPress)
            PressUp();
    }

    private void PressUp()
    {
        uint addPrice = 0;
        uint.TryParse(m_addPrice.text, out addPrice);
        // A step that would push the price past the cap is refused, e.g. current 900, step 100 and
        // max 950 give 1000 > 950, so nothing changes.
        if (m_currentPrice + m_auctionItemInfo.addmoney > m_maxPrice)
            return;

        // The raise itself may not exceed premium: with step 10 and premium 50, a raise of 40 goes
        // to 50 and a raise of 50 stays.
        if (addPrice + m_auctionItemInfo.addmoney <= (uint)m_auctionItemInfo.premium)
        {
            m_addPrice.text = (addPrice + m_auctionItemInfo.addmoney).ToString();
            m_currentPrice += m_auctionItemInfo.addmoney;
            // Both buttons are refreshed because one raise can disable up and enable down.
            ChangeUpState();
            ChangeDownState();
        }
    }

    private void ChangeUpState()
    {
        uint addPrice = 0;
        uint.TryParse(m_addPrice.text, out addPrice);

        // Up greys out and stops taking clicks once one more step would pass premium; this check
        // reads only premium, not m_maxPrice.
        if (addPrice + m_auctionItemInfo.addmoney > (uint)m_auctionItemInfo.premium)
        {
            add_upBox.enabled = false;
            add_upSprite.color = Color.gray;
        }
        else
        {
            add_upBox.enabled = true;
            add_upSprite.color = Color.white;
        }
    }

    private void OnPressDown(GameObject obj, bool isPress)
    {
        curTime = Time.time;
        isPressedDown = isPress;
        if (!isPress)
            PressDown();
    }

    private void PressDown()
    {

        uint addPrice = 0;
        uint.TryParse(m_addPrice.text, out addPrice);
        // One step must always remain: with addmoney 10, a raise of 20 drops to 10 and a raise of
        // 10 stays.
        if (addPrice >= m_auctionItemInfo.addmoney && addPrice - m_auctionItemInfo.addmoney >= m_auctionItemInfo.addmoney)
        {
            m_addPrice.text = (addPrice - m_auctionItemInfo.addmoney).ToString();
            // Keeps the local price total in step with the label.
            m_currentPrice -= m_auctionItemInfo.addmoney;
            ChangeDownState();
            ChangeUpState();
        }
    }

    private void ChangeDownState()
    {
        uint addPrice = 0;
        uint.TryParse(m_addPrice.text, out addPrice);

        // Down greys out when lowering would leave less than one step; checking addPrice <
        // addmoney first keeps the unsigned subtraction from wrapping.
        if (addPrice < m_auctionItemInfo.addmoney || addPrice - m_auctionItemInfo.addmoney < m_auctionItemInfo.addmoney)
        {
            add_downBox.enabled = false;
            add_downSprite.color = Color.gray;
        }
        else
        {
            add_downBox.enabled = true;
            add_downSprite.color = Color.white;
        }
    }

    private void ClickUpDownBtn(GameObject obj)
    {
        isHide = !isHide;
        // Flips the button vertically to show whether the list is open.
        obj.transform.localScale = new Vector3(1,isHide ? -1 : 1,1);
        m_dropDownGo.SetActive(isHide);
    }
    #endregion

    #region ClickAuction
    private void ClickAuctionBtn(GameObject obj)
    {
        uint price = 0;
        // A label that does not parse leaves price at 0, and that value is what gets passed on.
        uint.TryParse(m_addPrice.text,out price);
        Singleton<FinalBattleManager>.Instance.RequestAuction(price);
    }
    #endregion

    private void InitAucView(GS2U_FinalBattleStartAuction info,ushort cd)
    {
        // A new item starts with no local top bid, so the button is unlocked.
        isLocal = false;
        SetUiClickStatus();

        // The table row and countdown are set before the item lookup, so they are in place even
        // when the item id is unknown and the rest is skipped.
        m_auctionItemInfo = LastWar.Get((int) info.m_monsterID);
        m_spaceTime = cd;
        m_countDownTime = cd;

        Database.Item item = Database.Item.Get((int) info.m_itemID);
        if (item == null)
            return;

        m_itemName.text = item.name;
        m_count.text = "x" + info.m_itemNum;
        UIResourPath.SetAllIcon(ResourceType.Item, m_itemIcon, item.iconPath.ToString());
        UIResourPath.SetAllSprite(ResourceType.Public, m_itemQuality, "Gridbak_" + item.quality);

        // Message type 2, 3 and 6 choose bind gold, diamond and bind diamond, and any other value
        // shows gold; CreateInfo uses the same codes against the table's currencytype.
        WealthType wealthType = WealthType.Gold;
        if (info.m_type == 2)
        {
            wealthType = WealthType.BindGold;
        }
        else if (info.m_type == 3)
        {
            wealthType = WealthType.Diamond;
        }
        else if (info.m_type == 6)
        {
            wealthType = WealthType.BindDiamond;
        }

        UIResourPath.SetMoneyIcon(wealthType, m_auctionPriceIcon);
        m_auctionPriceIcon.MakePixelPerfect();
        UIResourPath.SetMoneyIcon(wealthType, m_addPriceIcon);
        m_addPriceIcon.MakePixelPerfect();

        // The price label shows the server price, while m_currentPrice later also moves with local
        // raise steps.
        m_auctionPrice.text = info.m_price.ToString();
        m_currentPrice = info.m_price;
        m_addPrice.text = info.m_addPrice.ToString();

        m_maxPrice = info.m_maxPrice;

        // Button states are set from the server's starting raise.
        ChangeDownState();
        ChangeUpState();
    }

    private void AuctionUpdate(GS2U_FinalBattleAuctUpdate info)
    {
        m_currentPrice = info.m_price;
        m_auctionPrice.text = m_currentPrice.ToString();
        // Each new top bid restarts the full round length from the table row, not the cd given at
        // the start.
        m_spaceTime = (ushort)m_auctionItemInfo.time;
        m_countDownTime = (ushort)m_auctionItemInfo.time;
        // Comparing with the local role id locks the button while the local player leads.
        isLocal = info.m_roleID == GwScene.LPersistentData.lpRoleId;
        SetUiClickStatus();

        m_nameLabel.text = string.Format(Locale.TextManager.GetText_S(TextDef.FinalBattle_auctionWhose), info.m_name);
        CreateInfo(info.m_name,info.m_price);
    }

    private void SetUiClickStatus()
    {
        // Disabling the collider is what blocks clicks; the colours, including the UIButtonColor
        // states, only show the locked look.
        m_auctionBtn.transform.GetComponent<BoxCollider>().enabled = !isLocal;
        m_auctionBtn.transform.GetComponent<UISprite>().color = isLocal ? m_canNotClickColor : Color.white;
        m_auctionBtn.transform.GetComponentInChildren<UILabel>().color = isLocal ? m_canNotClickColor : Color.white;
        btnColor.defaultColor = isLocal ? m_canNotClickColor : Color.white;
        btnColor.hover = isLocal ? m_canNotClickColor : m_hoverColor;
        btnColor.pressed = isLocal ? m_canNotClickColor : m_pressedColor;
    }

    private void CreateInfo(string name, uint price)
    {
        GameObject go = (GameObject)Instantiate(m_labelTmp);
        go.SetActive(true);
        go.transform.parent = m_labelGrid;
        // Entries stack downward 42 units apart: the first child sits at y 16, the second at -26,
        // the third at -68.
        go.transform.localPosition = new Vector3(0,16 - 42 * (m_labelGrid.childCount - 1),0);

        UILabel label = go.transform.Find("label").GetComponent<UILabel>();
        string str = Locale.TextManager.GetText_S(TextDef.FinalBattle_AuctionInfoPlayer);

        // Picks the log text by currency code, keeping the plain text for other codes, then fills
        // it with the bidder name and price.
        if (m_auctionItemInfo.currencytype == 2)
        {
            str = Locale.TextManager.GetText_S(TextDef.FinalBattle_AuctionInfoPlayerBindGold);
        }
        else if (m_auctionItemInfo.currencytype == 3)
        {
            str = Locale.TextManager.GetText_S(TextDef.FinalBattle_AuctionInfoPlayerDia);
        }
        else if (m_auctionItemInfo.currencytype == 6)
        {
            str = Locale.TextManager.GetText_S(TextDef.FinalBattle_AuctionInfoPlayerBindDia);
        }

        label.text = string.Format(str, name, price);

        TweenScale ts = go.GetComponent<TweenScale>();
        if (ts != null)
        {
            // Scale up, then play it in reverse. A second handler set at that point replaces the
            // first and left-aligns the label when the reverse play ends.
            EventDelegate.Add(ts.onFinished, delegate()
            {
                ts.PlayReverse();
                EventDelegate.Set(ts.onFinished, () => { label.pivot = UIWidget.Pivot.Left;});
            });

            // Enabling the tween starts its forward play.
            ts.enabled = true;
        }
    }

    private void CountDown()
    {
        // The fixed 0.1 step matches the InvokeRepeating interval.
        m_countDownTime -= 0.1f;
        if (m_countDownTime <= 0f)
        {
            // Reaching zero closes the panel; the held-button checks below still run on this tick.
            Close();
        }
        else
        {
            m_time.text = m_countDownTime.ToString("f1") + "s";
            // E.g. 4.5 seconds left of a 15 second round gives a fill of 0.3 and the text "4.5s".
            m_process.fillAmount = m_countDownTime/m_spaceTime;
        }   

        //长按可以一直加
        if(isPressedUp && Time.time - curTime >= 0.5)
            PressUp();

        // A held button applies one step on every tick once it has been held 0.5 seconds, about
        // ten steps per second.
        if (isPressedDown && Time.time - curTime >= 0.5)
            PressDown();
    }
}
