/*
 * Daily-activity entry for the battle that hides the inherited challenge button and uses a Match
 * button instead; Awake wires the click and sets the button state once from DailyManager.
 */
using UnityEngine;
using Common;
using Daily;

/// <summary>
/// 修罗战场模板
/// </summary>
public class FinalBattleTemplate : ChallengePanelTemplate
{
    #region [静态链接]
    #endregion

    #region [成员变量]
    private GameObject m_btn;
    private UISprite m_spri;
    private UILabel m_name;
    #endregion

    #region [内部变量]
    #endregion

    #region [属性]
    #endregion

    #region [公开方法]
    #endregion

    #region [内部方法]

    private void Awake()
    {
        base.Awake();
        m_btn = transform.Find("Match").gameObject;
        m_spri = m_btn.GetComponent<UISprite>();
        m_name = transform.Find("Match/Label").GetComponent<UILabel>();
        UIEventListener.Get(transform.Find("Match").gameObject).onClick += Apply;
        transform.Find("ButtonChallenge").gameObject.SetActive(false);
        InitBtnStatus();

    }

    /// <summary>
    /// Refreshes the daily info before checking validity; when invalid, the collider is disabled,
    /// blocking clicks, and the sprite and label turn gray.
    /// </summary>
    private void InitBtnStatus()
    {
        DailyManager.Instance.ChangeDailyInfo(DailyType.FinalBattle);
        bool isValid = DailyManager.Instance.CheckValid(DailyType.FinalBattle);
        m_btn.GetComponent<BoxCollider>().enabled = isValid;
        m_spri.color = !isValid ? Color.gray : Color.white;
        m_name.color = !isValid ? Color.gray : Color.white;
    }

    protected override void OnPreDestroy()
    {
        base.OnPreDestroy();
    }

    private void OnEnable()
    {
        base.OnEnable();
    }

    /// <summary>
    /// Matching starts only from the callback passed to NeedUpdateResource for the m_fireMapID map.
    /// </summary>
    private void Apply(GameObject go)
    {
        DailyManager.Instance.NeedUpdateResource((int)DailyManager.Instance.m_fireMapID, () =>
        {
            FinalBattleManager.Instance.FinalBattleMatch();
        });
    }

    #endregion
}
