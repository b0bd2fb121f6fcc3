/*
 * Shows a cross-server battle prompt whose text counts down once a second and closes itself at the
 * end, with either a confirm or a cancel button. A manager fills it through the
 * InitFinalBattleTipPanel signal, which Awake subscribes Init to and OnPreDestroy removes. Either
 * button runs the stored action and closes the panel.
 */
using Game;
using UnityEngine;
using Common;

/// <summary>
/// 跨服战提示面板
/// </summary>
public class FinalBattleTipPanel : UIScene
{
    private UILabel m_info;
    private GameObject m_panel;

    private GameObject m_sureBtn; //确定按钮
    private GameObject m_cancelBtn;//取消按钮

    private string m_str; //提示信息
    private System.Action m_action; //确定执行的事件
    private int m_allTime = 10; //总时间


    public static FinalBattleTipPanel Open()
    {
        FinalBattleTipPanel panel =
            Singleton<Common.UIManager>.Instance.FindUISceneByType<FinalBattleTipPanel>();
        if (panel == null)
        {
            panel = Singleton<Common.UIManager>.Instance.OpenScene<FinalBattleTipPanel>(
                "UI/Panel/FinalBattle/FinalBattleTipPanel", true, true, true);
        }
        else
        {
            // An existing panel is reused and reactivated rather than opened again.
            panel.gameObject.SetActive(true);
        }
        return panel;
    }

    public static void Close()
    {
        FinalBattleTipPanel panel =
            Singleton<Common.UIManager>.Instance.FindUISceneByType<FinalBattleTipPanel>();
        if (panel != null)
        {
            Singleton<Common.UIManager>.Instance.CloseScene(panel, true);
        }
    }

    void Awake()
    {
        Sig.FinalBattle.slot_InitFinalBattleTipPanel += new SigDef.InitFinalBattleTipPanel(Init);

        m_info = transform.Find("Anchor/Offset/info").GetComponent<UILabel>();

        m_sureBtn = transform.Find("Anchor/Offset/Sure").gameObject;
        m_cancelBtn = transform.Find("Anchor/Offset/Cancel").gameObject;

        UIEventListener.Get(m_cancelBtn).onClick += ClickBtn;
        UIEventListener.Get(m_sureBtn).onClick += ClickBtn;


        // After a battle ends, the content stays hidden for 3.5 seconds and then the manager's
        // ShowTipPanel is called; IsEnd is cleared first, so a later Awake skips this unless the
        // flag is set again.
        if (Singleton<FinalBattleManager>.Instance.IsEnd)
        {
            Singleton<FinalBattleManager>.Instance.IsEnd = false;
            m_panel = transform.Find("Anchor/Offset").gameObject;

            m_panel.SetActive(false);
            StartCoroutine(ShowPanel());
        }

    }

    System.Collections.IEnumerator ShowPanel()
    {
        yield return new WaitForSeconds(3.5f);
        m_panel.SetActive(true);
        Singleton<FinalBattleManager>.Instance.ShowTipPanel();
        
    }

    /// <summary>
    /// 由管理类初次调用
    /// </summary>
    public void Init(string info,int time,bool showSure, System.Action action)
    {

        m_str = info;
        m_allTime = time;
        m_action = action;

        // Exactly one of the two buttons is visible, and both call ClickBtn, so cancel also runs
        // the action.
        m_cancelBtn.SetActive(!showSure);
        m_sureBtn.SetActive(showSure);
     
      
        // m_str is used as a format string with the seconds as its first argument.
        m_info.text = string.Format(m_str, m_allTime);

        InvokeRepeating("CountDown",1f,1f);
    }

    private void CountDown()
    {
        // With time 3, Init shows 3, the ticks at 1, 2 and 3 seconds show 3, 2 and 1, and the
        // fourth tick closes the panel.
        if (m_allTime - 1 >= 0)
        {
            m_info.text = string.Format(m_str,m_allTime);
            m_allTime--;
        }
        else
        {
            Close();
        }
    }

    protected override void OnPreDestroy()
    {
        if (IsInvoking("CountDown"))
        {
            CancelInvoke("CountDown");
        }

        Sig.FinalBattle.slot_InitFinalBattleTipPanel -= new SigDef.InitFinalBattleTipPanel(Init);
    }

    private void ClickBtn(GameObject go)
    {
        if (m_action != null)
        {
            m_action();

        }

        Close();

    }
}
