/*
 * Drives the Genting entry in the daily challenge panel: a sign-up button that switches between
 * apply and cancel, and an enter-now button. Awake wires both buttons and sets their texts. It
 * turns the buttons gray and unclickable when DailyManager reports the event as not valid, and it
 * subscribes to attribute changes, which OnPreDestroy later removes. The sign-up label follows the
 * local player's PriProp_PlayerJoinState_Genting attribute, read on enable and whenever that
 * attribute changes for the local character.
 */
using UnityEngine;
using Daily;
using GwScene;

public class GentingTemplate : ChallengePanelTemplate
{
	public static GentingTemplate Instance;
	
	#region btnstate
	private Transform m_buttonBid;
	private Transform m_buttonOld;
	private GameObject m_nowInBtn;
	private UILabel m_applyLabel;
	private UILabel m_cancelApplyLabel;
	private UILabel m_nowInLabel;
	private UISprite m_btnSpri;
	private UISprite m_nowInSpri;
	/// <summary>
	/// Cached join state; it holds the applied value until UpdateUI or Apply reads the real one.
	/// </summary>
	private int m_status = (int)GwScene.PlayerJoinState.PlayerJoinStateApply;
	#endregion
	private void Awake()
	{
	    Instance = this;
		base.Awake();
		
		#region Btnstate
		m_buttonBid = this.transform.Find("Button");
		UIEventListener.Get(m_buttonBid.gameObject).onClick += Apply;
		m_nowInBtn = transform.Find("NowIn").gameObject;
		UIEventListener.Get(m_nowInBtn).onClick += ImmediatelyEnter;
		m_applyLabel = m_buttonBid.Find("Label").GetComponent<UILabel>();
		m_cancelApplyLabel = m_buttonBid.Find("Label1").GetComponent<UILabel>();
		m_nowInLabel  = m_nowInBtn.transform.Find("Label").GetComponent<UILabel>();
		m_btnSpri = m_buttonBid.GetComponent<UISprite>();
		m_nowInSpri = m_nowInBtn.GetComponent<UISprite>();

		m_buttonOld = this.transform.Find("ButtonChallenge");
		m_buttonOld.gameObject.SetActive(false);
		m_buttonBid.Find("Label").GetComponent<UILabel>().text = Locale.TextManager.GetText_S(Locale.TextDef.TextDefText162519);//立即报名
		m_buttonBid.Find("Label1").GetComponent<UILabel>().text = Locale.TextManager.GetText_S(Locale.TextDef.TextDefText318991);//取消报名
		m_nowInBtn.transform.Find("Label").GetComponent<UILabel>().text = Locale.TextManager.GetText_S(Locale.TextDef.TextDefText435090);//立即进入

		InitBtnStatus();
        Game.Sig.property.slot_AttributeChange_int += OnAttributeChange;
        #endregion
	}

	void InitBtnStatus()
	{
		// Genting's daily info is refreshed first, then its validity decides whether both buttons
		// take clicks and whether buttons and labels are drawn white or gray.
		Singleton<DailyManager>.Instance.ChangeDailyInfo(DailyType.Genting);
		bool bState = Singleton<DailyManager>.Instance.CheckValid(DailyType.Genting);
		m_buttonBid.GetComponent<BoxCollider>().enabled = bState;
		m_nowInBtn.GetComponent<BoxCollider>().enabled = bState;
		
		m_btnSpri.color = bState? Color.white : Color.gray;
		m_nowInSpri.color = bState ? Color.white : Color.gray;
		
		m_nowInLabel.color = bState ? Color.white : Color.gray;
		m_applyLabel.color = bState ? Color.white : Color.gray;
		m_cancelApplyLabel.color = bState ? Color.white : Color.gray;
	}

	#region 销毁消信

    protected override void OnPreDestroy()
    {
        base.OnPreDestroy();
        Game.Sig.property.slot_AttributeChange_int -= OnAttributeChange;
    }

    #endregion

	#region custom

	void OnEnable()
	{
	    base.OnEnable();
		UpdateUI();
	}

	private void UpdateUI()
	{
		if (LPersistentData.props != null)
		{
			// Only the not-applied state shows the apply text; every other value shows the cancel
			// text.
			m_status = LPersistentData.props.GetBaseProp<int>(RolebaseAttribute.PriProp_PlayerJoinState_Genting);
			m_applyLabel.gameObject.SetActive(m_status == (int)PlayerJoinState.PlayerJoinStateNoApply);
			m_cancelApplyLabel.gameObject.SetActive(m_status != (int)PlayerJoinState.PlayerJoinStateNoApply);
		}
	}

	void Apply(GameObject go)
	{
		// The state is read again at click time rather than taken from the cache: not applied
		// leads to a sign-up, any other state to a cancel.
		m_status = LPersistentData.props.GetBaseProp<int>(RolebaseAttribute.PriProp_PlayerJoinState_Genting);
		if ((PlayerJoinState)m_status == PlayerJoinState.PlayerJoinStateNoApply)
		{
			Singleton<GentingManager>.Instance.Apply();
		}
		else
		{
			Singleton<GentingManager>.Instance.CancelApply();
		}
	}

    public void OnAttributeChange(GwScene.Character character, RolebaseAttribute type, int value, bool relativeValue)
    {
        // Only this attribute on the local character updates the labels; changes to other
        // characters or attributes are ignored.
        if (type == RolebaseAttribute.PriProp_PlayerJoinState_Genting && character != null && character.IsLocal())
        {
            UpdateUI();
        }
    }

	void ImmediatelyEnter(GameObject go)
	{
        // Resources for the Genting map are checked first. The callback then sets
        // ClickJoinImmediately before triggering the daily panel action, so the flag is already
        // set when OnPanelButtonClick runs.
        Singleton<DailyManager>.Instance.NeedUpdateResource((int) Singleton<DailyManager>.Instance.m_GentingMapID,
            () =>
            {
                Singleton<GentingManager>.Instance.ClickJoinImmediately = true;
                Singleton<DailyManager>.Instance.OnPanelButtonClick(DailyType.Genting);
            });
	}
	#endregion
}
