/*
 * Runs the main in-game HUD. MainPanel finds its anchor areas in Awake, attaches the head,
 * activity, skill, control, side-column, item-use and chat sub-panels, applies the UI style read
 * from game settings, and tears most of them down in OnPreDestroy. A static m_mainPanel points at
 * the live instance; the static temporary-activity button methods write straight to it when it
 * exists and otherwise park their arguments in static fields that InitTempActivityBtn replays on
 * the next Awake. MainRight drives the right column, subscribing to scene, property and mission
 * signals in Awake and removing them in Destroy, which MainPanel.OnPreDestroy calls.
 * PowerSavingTips is a separate overlay that reuses an open instance and fades its frame in.
 */
using System;
using System.Collections;
using Common;
using GwScene;
using Locale;
using UnityEngine;
using UniScene;

public class MainPanel : UIScene
{
    #region public variable
    /// <summary>
    /// Each component field from here through m_chatPanel is assigned in AddComponent during Awake,
    /// replacing anything set in the inspector.
    /// </summary>
    public RoleAttributePanel   m_roleAttribute;    /// < 自己的头像
    public RolePetHead          m_rolePet;          /// < Pet头像
    public ActivityPanel m_activity;
    public ControlPadPanel      m_controlSkill;     /// < Skill
    public ControlPadInput      m_controlInput;     /// < Controller
    public MainRight            m_mainRight;
    public MainLeft             m_mainLeft;
    public ItemUse              m_itemUse;
    public ChatPanel            m_chatPanel;
    public GameObject           m_dayNight;
    /// <summary>
    /// Badge under the own-head panel; m_promptLb is looked up only when the badge is found, and
    /// SetPrompt does nothing without it.
    /// </summary>
    private GameObject m_prompt;
    private UILabel m_promptLb;
    public GameObject m_evadeBossSkillGuide;
    #endregion
    #region private variable
    /// <summary>
    /// Anchor areas looked up by child name in Awake; later methods use them without null checks,
    /// so the prefab must contain each one.
    /// </summary>
    private Transform bottom;
    private Transform bottomLeft;
    private Transform BottomRight;
    private Transform TopLeft;
    public Transform TopRight;
    private Transform Left;
    private Transform Right;
    /// 临时活动
    private Transform m_tempActivityBtnTrs;
    private UILabel m_tempActivityBtnLab;
    private UISprite m_tempActivityBtnSpr;
    private Transform m_topTrs;
    private Transform m_menuTwoTrs;
    private Transform m_newMailTrs;
    #endregion
    /// <summary>
    /// Set in Awake and cleared in OnPreDestroy; the static temporary-button methods use it to
    /// decide between applying a change now and buffering it.
    /// </summary>
    public static                   MainPanel m_mainPanel = null;
    /// <summary>
    /// Static so SetTargetHead can reach it; calls made before Awake assigns it are dropped.
    /// </summary>
    static OtherHeadPanel           m_otherHead = null;

    /// <summary>
    /// The button's authored position, captured in Awake. Hiding moves the button to y 10000, and
    /// showing moves it back here.
    /// </summary>
    private Vector3 m_tempBtnActivePos = Vector3.one;
    public bool isOne = true;
    /// <summary>
    /// Buffered temporary-button request, written only while no panel exists and replayed by
    /// InitTempActivityBtn.
    /// </summary>
    static bool m_tempBtnActive = false;
    static string m_showName = string.Empty;
    static string m_iconName = string.Empty;
    static Action m_tempAction = null;
    #region Unity API
    void Awake()
    {
        m_mainPanel = this;
        bottom = transform.FindChild("Bottom");
        bottomLeft = transform.FindChild("BottomLeft");
        BottomRight = transform.FindChild("BottomRight");
        TopLeft = transform.FindChild("TopLeft");
        TopRight = transform.FindChild("TopRight");
        Left = transform.FindChild("Left");
        Right = transform.FindChild("Right");

        // These two public fields are reset here from child paths under Right and TopRight.
        m_evadeBossSkillGuide = Right.Find("EvadeBossSkillArrow").gameObject;
        m_dayNight = TopRight.Find("ActivityOffset/MapName").gameObject;
        var barrageParent= transform.Find("Center").gameObject;
        // Adds the barrage component only when the Center child lacks one, so a reused prefab does
        // not get a second copy.
        if (barrageParent.GetComponent<BarrageItemParentPanel>() == null)
        {
            barrageParent.AddComponent<BarrageItemParentPanel>();
        }

        


        m_tempActivityBtnTrs = Left.FindChild("TempActivityBtn");
        // Captured before InitTempActivityBtn can move the button off screen, so the authored spot
        // is what gets restored later.
        m_tempBtnActivePos = m_tempActivityBtnTrs.localPosition;
        m_tempActivityBtnTrs.gameObject.SetActive(true);
        m_tempActivityBtnLab = m_tempActivityBtnTrs.FindChild("Name").GetComponent<UILabel>();
        m_tempActivityBtnSpr = m_tempActivityBtnTrs.FindChild("Icon").GetComponent<UISprite>();

        m_topTrs = transform.FindChild("Top");
        m_topTrs.Find("HangUpShow").gameObject.SetActive(false);
        m_menuTwoTrs = TopRight.FindChild("ActivityOffset/MenuTwo");
        m_newMailTrs = Right.FindChild("NewMail");

        // Must run before the next line, which reads m_roleAttribute, and before SetMainStyle,
        // which uses the control input, chat and left components.
        AddComponent();

        m_prompt = m_roleAttribute.transform.FindChild("Prompt").gameObject;
        if (m_prompt != null) m_promptLb = m_prompt.transform.FindChild("PromptCount").GetComponent<UILabel>();
        
        // one starts at 1 and is passed by ref, so isOne stays true unless the settings call
        // writes a different value.
        uint one = 1;
        Game.Setting.GameSettingData.Instance.TryGetServerDataFromDict((ushort)EGameSetting.UISystem_One_Setting, ref one);
        isOne = one == 1;
        SetMainStyle(isOne);
        // A count of 0 hides the badge, so the panel opens with no number showing.
        SetPrompt(0);
        InitTempActivityBtn();
        //烟花
        StartCoroutine(ReceiveOtherFlower());
    }




    private void AddComponent()
    {
        m_roleAttribute = TopLeft.FindChild("MyHeadOffset").gameObject.RequireComponent<RoleAttributePanel>();
        m_rolePet = TopLeft.FindChild("PetHeadOffset").gameObject.RequireComponent<RolePetHead>();
        m_otherHead = TopLeft.FindChild("OtherHeadOffset").gameObject.RequireComponent<OtherHeadPanel>();
        m_activity = TopRight.FindChild("ActivityOffset").gameObject.RequireComponent<ActivityPanel>();
        m_controlSkill = BottomRight.FindChild("SkillOffset").gameObject.RequireComponent<ControlPadPanel>();
        m_controlInput = bottomLeft.FindChild("ControlOffset").gameObject.RequireComponent<ControlPadInput>();
        m_mainRight = Right.gameObject.RequireComponent<MainRight>();
        m_mainLeft = Left.gameObject.RequireComponent<MainLeft>();
        m_itemUse = BottomRight.FindChild("OtherBtns").gameObject.RequireComponent<ItemUse>();
        m_chatPanel = bottom.FindChild("Chat").gameObject.RequireComponent<ChatPanel>();

        // Paired with ForceChangePanel.Close in OnPreDestroy.
        ForceChangePanel.Open();

    }

    /// <summary>
    /// Does nothing when no head panel has been attached yet.
    /// </summary>
    public static void SetTargetHead(Character character)
    {
        if (null != m_otherHead)
        {
            m_otherHead.SetRole(character);
        }
    }

    /// <summary>
    /// Bottom is switched with SetActive, while BottomRight only scales to zero and stays active.
    /// Style one hides the bottom-left control area; the other style hides the whole Left column.
    /// </summary>
    public void SetBottomActive(bool isShow)
    {
        bottom.gameObject.SetActive(isShow);
        BottomRight.localScale = isShow ? Vector3.one : Vector3.zero;
        if (isOne)
        {
            bottomLeft.gameObject.SetActive(isShow);
        }
        else
        {
            Left.gameObject.SetActive(isShow);
        }
    }

    public void SetWeddingUI(bool isWedding)
    {
        TopRight.gameObject.SetActive(!isWedding);
        Left.gameObject.SetActive(!isWedding);
        Right.gameObject.SetActive(!isWedding);
    }

    /// <summary>
    /// Stores the style and pushes it to the chat and left panels; the joystick input is shown only
    /// in style one.
    /// </summary>
    public void SetMainStyle(bool isOne)
    {
        this.isOne = isOne;
        m_controlInput.gameObject.SetActive(isOne);
        m_chatPanel.SetMainStyle(isOne);
        m_mainLeft.SetMainStyle(isOne);
    }

    /// <summary>
    /// In cross-server mode the top bar, second menu, left column and new-mail button shrink to
    /// zero, and isFumo restores the top bar. With both flags true, only the top bar of these four
    /// stays visible.
    /// </summary>
    public void SetCrossMainPanelShow(bool isInCross, bool isFumo)
    {
        Vector3 _localScale = isInCross? Vector3.zero :  Vector3.one;
        m_topTrs.localScale = _localScale;
        m_menuTwoTrs.localScale = _localScale;
        m_mainLeft.transform.localScale = _localScale;
        m_newMailTrs.localScale = _localScale;
        if (isFumo)
        {
            m_topTrs.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// All teardown sits in one try block with an empty catch, so an exception from any step skips
    /// the steps after it, including clearing m_mainPanel and the buffered button flag.
    /// </summary>
    protected override void OnPreDestroy()
    {
        try
        {
            ForceChangePanel.Close();
            m_roleAttribute.Destroy();
            m_rolePet.Destroy();
            m_otherHead.Destroy();
            m_activity.Destroy();
            m_controlSkill.Destroy();
            m_mainLeft.Destroy();
            m_mainRight.Destroy();
            m_itemUse.Destroy();
            m_mainPanel = null;
            // With the flag cleared, a later panel starts with the temporary button hidden unless
            // SetTempActivityBtn is called again.
            m_tempBtnActive = false;
        }
        catch (Exception)
        {
        }
    }
    #endregion

    public ActivityPanel activityPanel {
        get {
            return m_activity;
        }
    }

    /// <summary>
    /// 0 hides the badge; any other value, negative included, shows it with the number as text, so
    /// 3 shows "3".
    /// </summary>
    public void SetPrompt(int promptCount)
    {
        if (m_prompt != null)
        {
            if (promptCount == 0)
            {
                m_prompt.SetActive(false);
            }
            else
            {
                m_prompt.SetActive(true);
                m_promptLb.text = promptCount.ToString();
            }
        }
    }

    /// <summary>
    /// Replays a request buffered while no panel existed; otherwise it parks the button off screen.
    /// </summary>
    void InitTempActivityBtn()
    {
        if (m_tempBtnActive)
        {
            SetTempActivityBtn(m_showName, m_iconName, m_tempAction);
        }
        else
        {
            HideTempActivityBtn();
        }
    }
    #region 临时活动
    /// <summary>
    /// With no live panel the arguments are only stored for the next Awake. With one, the button
    /// returns to its captured position and takes the label and sprite, and its onClick is replaced
    /// by assignment, so only the latest action runs. A null action leaves a click doing nothing,
    /// and this branch leaves the static buffer unchanged.
    /// </summary>
    public static void SetTempActivityBtn(string showName, string iconName, Action action = null)
    {
        if (m_mainPanel == null)
        {
            m_tempBtnActive = true;
            m_showName = showName;
            m_iconName = iconName;
            m_tempAction = action;
        }
        else
        {
            m_mainPanel.m_tempActivityBtnTrs.localPosition = m_mainPanel.m_tempBtnActivePos;
            m_mainPanel.m_tempActivityBtnLab.text = showName;
            UIResourPath.SetAllSprite(ResourceType.Public, m_mainPanel.m_tempActivityBtnSpr, iconName);
            UIEventListener.Get(m_mainPanel.m_tempActivityBtnTrs.gameObject).onClick = (GameObject _go) =>
            {
                if (action != null){
                    action();
                }
            };
        }
    }

    /// <summary>
    /// Without a panel only the buffered flag is cleared. With one, the button is moved to y 10000
    /// instead of being deactivated, which lets SetTempActivityBtn restore it by position alone.
    /// </summary>
    public static void HideTempActivityBtn()
    {
        if (m_mainPanel == null)
        {
            m_tempBtnActive = false;
        }
        else
        {
            m_mainPanel.m_tempActivityBtnTrs.localPosition = new Vector3(0, 10000, 0);
        }
    }
    #endregion

    #region 烟花
    /// <summary>
    /// Number of effects to play and number played so far, shared by PlayFlowerVFX and Play.
    /// </summary>
    uint m_playTimes;
    uint m_playTimer;
    /// <summary>
    /// Resets the counter and starts Play. A num of 3 plays the effect three times, one second
    /// apart, and 0 plays nothing.
    /// </summary>
    public  void PlayFlowerVFX(uint num)
    {
        m_playTimes = num;
        m_playTimer = 0;
        StartCoroutine(Play());
    }

    public IEnumerator Play()
    {
        while (m_playTimer < m_playTimes)
        {
            VFXManager.Instance.PlayAt("wedding/ef_marry09", Vector3.up, LayerUtils.UI);
            m_playTimer ++;
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Started from Awake. After 10 seconds, if the flower manager flags a gift received from
    /// others, it opens the tip panel, switches it to its offline display, plays the effect once
    /// and clears the flag so the tip is not shown again.
    /// </summary>
    public IEnumerator ReceiveOtherFlower()
    {
        yield return new WaitForSeconds(10f);
        if (FlowerManager.Instance.ReceiveOthersFlower)
        {
            AcceptFlowerTipPanel.Open();
            AcceptFlowerTipPanel panel = UIManager.Instance.FindUISceneByType<AcceptFlowerTipPanel>();
            if (panel != null)
            {
                panel.ShowWhenOffLine();
            }
           
            VFXManager.Instance.PlayAt("wedding/ef_marry09", Vector3.up, LayerUtils.UI);
            FlowerManager.Instance.ReceiveOthersFlower = false;
        }
    }

    /// <summary>
    /// Asks the flower manager for its next tip two seconds after this call.
    /// </summary>
    public void ShowNetFlowerTip()
    {
        StartCoroutine(ShowNext());
        
    }
    IEnumerator ShowNext()
    {
        yield return new WaitForSeconds(2f);
        FlowerManager.Instance.ShowNextTip();
    }
    #endregion


}






/// <summary>
/// 主场景右侧UI
/// </summary>
public class MainRight : UIScene
{
    Transform offset;
    GameObject      m_hangUpBtn;
	UILabel         m_hangUp; //uiskill6label
	UILabel         m_hangingUp;//uiskill6labelautocast
    Transform m_newMail;
    #region Unity API
    /// <summary>
    /// Wires the hang-up button and its two labels, starting with Label shown and UnLabel hidden,
    /// hooks the mail button, subscribes to four game signals and sets the button's visibility
    /// once.
    /// </summary>
    void Awake()
    {
        offset = transform;
        m_hangUpBtn = offset.FindChild("Skill_6/Button").gameObject;
        m_newMail = offset.Find("NewMail");
        
        if (m_hangUpBtn != null)
        {
            UIEventListener.Get(m_hangUpBtn).onClick += OnClick_HangUP;

            {
                var t = m_hangUpBtn.transform.FindChild("Label");
                m_hangUp = t == null ? null : t.GetComponent<UILabel>();
                if (m_hangUp != null)
                {
                    m_hangUp.gameObject.SetActive(true);
                }
            }

            {
                var t = m_hangUpBtn.transform.FindChild("UnLabel");
                m_hangingUp = t == null ? null : t.GetComponent<UILabel>();
				if (m_hangingUp != null)
				{
					m_hangingUp.gameObject.SetActive(false);
				}
			}
		}

        if(m_newMail != null)
        {
            UIEventListener.Get(m_newMail.gameObject).onClick += OnClick_NewMail;
        }

        Game.Sig.scene.slot_HangUpModelChange += HangUpModelChange;
        Game.Sig.property.slot_AttributeChange_int += OnAttributeChangeInt;
        Game.Sig.mission.slot_AddNewCompleteTask += OnUpdateTask;
        Game.Sig.mission.slot_AddNewAcceptTask += OnUpdateTask;
        UpdateHangupEnable();
	}

    /// <summary>
    /// Removes the same four handlers that Awake added; MainPanel.OnPreDestroy calls this, and the
    /// signals keep these handlers until it runs.
    /// </summary>
    public void  Destroy()
    {
        Game.Sig.scene.slot_HangUpModelChange -= HangUpModelChange;
        Game.Sig.property.slot_AttributeChange_int -= OnAttributeChangeInt;
        Game.Sig.mission.slot_AddNewCompleteTask -= OnUpdateTask;
        Game.Sig.mission.slot_AddNewAcceptTask -= OnUpdateTask;
    }
    /// <summary>
    /// The task id is ignored; accepting or completing any task re-checks the hang-up button's
    /// visibility.
    /// </summary>
    void OnUpdateTask(int id)
    {
        UpdateHangupEnable();
    }

    /// <summary>
    /// Only level changes re-check the button.
    /// </summary>
    public void OnAttributeChangeInt(Character character, RolebaseAttribute type, int value, bool relativeValue)
    {
        if (type == RolebaseAttribute.Level)
        {
            UpdateHangupEnable();
        }
    }

    /// <summary>
    /// The button is shown when MainMenuPanel reports the hang-up menu active; the Unity bool test
    /// skips this when the object is missing or destroyed.
    /// </summary>
    void UpdateHangupEnable()
    {
        if(m_hangUpBtn)
        {
            m_hangUpBtn.SetActive(MainMenuPanel.IsMenuActive(TMenuType.HangUp));
        }
    }
    #endregion

    /// <summary>
    /// mapId stays 0 when there is no active scene, and 0 skips the map lookup, so the mail panel
    /// opens. A map flagged as cross-server capture shows a low-priority system prompt instead.
    /// </summary>
    void OnClick_NewMail(GameObject go)
    {
        // 检查跨服场景中不能打开邮件
        int mapId = 0;
        if (WorldState.activeScene != null)
            mapId = WorldState.activeScene.mapId;
        Database.Mapsetting data = null;
        if (mapId > 0)
            data = Database.Mapsetting.Get(mapId);
        if (data != null)
        {
            if (Database.MapUtil.MapIsCrossSerCapture(data))
            {
                SinglePanelMgr.Instance.MessagePanel(MsgType.SystemPrompt, TextManager.GetText_S(TextDef.CrossCheck_MailForbidden), null, null, 200, MsgPriority.Low);
                return;
            }
        }
        SinglePanelMgr.Instance.GetMailPanel();
    }
    /// <summary>
    /// Reacts only to the local player's hang-up change.
    /// </summary>
    void HangUpModelChange(Character owner)
    {
		if (owner != null && owner.IsLocalPlayer())
		{
			ChangeHangUpShowState();
		}
	}
    /// <summary>
    /// Shows UnLabel while the local player's blackboard has autoAttack set and shows Label
    /// otherwise, so exactly one of the two found labels is active. It does nothing when the
    /// background sprite, player, controller or blackboard is missing, or when the controller is
    /// not a PlayerController.
    /// </summary>
    void ChangeHangUpShowState()
    {
	    var bg    = m_hangUpBtn.transform.Find("Background").GetComponent<UISprite>();
        if (bg != null)
        {
            var player = WorldState.activeScene.GetLocalPlayer();
            if (player != null)if(player.actionCmdController!=null)
            {
                    var ctrl = player.actionCmdController as PlayerController;
                    if (ctrl != null)if(ctrl.blackboard!=null)
                    {
                        var blackboard = ctrl.blackboard;
                        if (m_hangingUp != null)
                        {
                            m_hangingUp.gameObject.SetActive(blackboard.autoAttack);
                        }
                        if (m_hangUp != null)
                        {
                            m_hangUp.gameObject.SetActive(!blackboard.autoAttack);
                        }
                    }
                }
        }
    }

    /// <summary>
    /// When the Nian panel is open, the click also flips its auto-use mode, empties its auto-use
    /// list and opens the tip panel when auto-use turns on. In every case it then asks the main
    /// panel's skill pad to begin auto attack, if both exist.
    /// </summary>
    void OnClick_HangUP(GameObject go)
    {
        if (UIManager.Instance.FindUISceneByType<MonsterNianPanel>() != null)
        {
            MonsterNianPanel.Instance.IsInAutoUse = !MonsterNianPanel.Instance.IsInAutoUse;
            MonsterNianPanel.Instance.AutoUseList.Clear();
            if (MonsterNianPanel.Instance.IsInAutoUse)
                AutoUseTipPanel.Open();
        }
        MainPanel mainPanel = UIManager.Instance.FindUISceneByType<MainPanel>();
        var con = mainPanel == null ? null : mainPanel.m_controlSkill;
        if (con)
            con.BeginAutoAttack();
    }
}

class PowerSavingTips : UIScene
{
    /// <summary>
    /// Static switch; turning it off through SetPowerSavingState closes any open tip.
    /// </summary>
    public static bool  m_isOpenPowerSaving = true;

    UISprite m_frame;
    
    /// <summary>
    /// Reuses an existing instance by reactivating it and loads the prefab only when none is found.
    /// </summary>
    public static PowerSavingTips Open()
    {
        PowerSavingTips panel = UIManager.Instance.FindUISceneByType<PowerSavingTips>();
        if (panel == null)
        {
            panel = UIManager.Instance.OpenScene<PowerSavingTips>("UI/Panel/MainPanel/PowerSavingTips");
        }
        else
        {
            panel.gameObject.SetActive(true);
        }

        return panel;
    }

    /// 设置状态
    public static void SetPowerSavingState(bool state)
    {
        m_isOpenPowerSaving = state;
        if (!m_isOpenPowerSaving)
        {
            Close();
        }
    }

    /// <summary>
    /// Does nothing when no tip panel is open.
    /// </summary>
    public static void Close()
    {
        PowerSavingTips panel = UIManager.Instance.FindUISceneByType<PowerSavingTips>();
        if (panel != null)
        {
            panel.OnClose();
        }
    }

    /// <summary>
    /// Sets the localized description, starts the frame fully transparent and makes a click on the
    /// frame close the panel.
    /// </summary>
    void Awake()
    {
        var label = transform.FindChild("Anchor/Bg/Label");
        var lb = label == null ? null : label.GetComponent<UILabel>();
        if (lb)
        {
            lb.text = TextManager.GetText_S(TextDef.PowerSave_Desc);
        }
        var frame = transform.FindChild("Anchor/Frame");
        if (frame)
        {
            m_frame = frame.GetComponent<UISprite>();
            if (m_frame)
            {
                m_frame.alpha = 0;
            }
            var event_ = UIEventListener.Get(frame.gameObject);
            event_.onClick += OnClose;
        }
    }

    /// <summary>
    /// Raises the frame's alpha by 0.001 each frame until it reaches 1. At 60 frames per second
    /// that takes about 1000 frames, roughly 17 seconds.
    /// </summary>
    void Update()
    {
        if (m_frame != null)
        {
            if (m_frame.alpha < 1)
            {
                m_frame.alpha += 0.001f;
            }
        }
    }

    void OnClose()
    {
        UIManager.Instance.CloseScene(this);
    }

    /// <summary>
    /// Overload matching the click delegate, so the frame can close the panel.
    /// </summary>
    void OnClose(GameObject go)
    {
        OnClose();
    }
}
