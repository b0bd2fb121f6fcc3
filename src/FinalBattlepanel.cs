/*
 * Shows the cross-server battle map overlay: a countdown for the current map, that map's buff and
 * a short intro effect. Awake closes the other battle panels, strips the main panel down and
 * subscribes InitMapCD to the FinalBattleMapCD signal. Each signal restarts a once-a-second
 * CountDown against a fixed end time. OnPreDestroy undoes this by restoring the UI, closing
 * leftover battle panels, stopping the countdown and unsubscribing.
 */
using UnityEngine;
using System.Collections;
using Locale;
using Common;
using Game;
using GwScene;

/// <summary>
/// 跨服战界面
/// </summary>
public class FinalBattlepanel : UIScene
{
    private UILabel m_Title;
    private UILabel m_BuffInfo;
    private int m_cd;

    public static FinalBattlepanel Open()
    {
        FinalBattlepanel panel =
            Singleton<Common.UIManager>.Instance.FindUISceneByType<FinalBattlepanel>();
        if (panel == null)
        {
            panel = Singleton<Common.UIManager>.Instance.OpenScene<FinalBattlepanel>(
                "UI/Panel/FinalBattle/FinalBattlePanel", false, true, true);
        }
        else
        {
            // An existing panel is reactivated rather than opened again, so Awake and its
            // subscription run only for a new one.
            panel.gameObject.SetActive(true);
        }
        return panel;
    }

    public static void Close()
    {
        FinalBattlepanel panel =
            Singleton<Common.UIManager>.Instance.FindUISceneByType<FinalBattlepanel>();
        if (panel != null)
        {
            Singleton<Common.UIManager>.Instance.CloseScene(panel, true);
        }
    }

    void Awake()
    {
        m_Title = transform.Find("Center/CountDown").GetComponent<UILabel>();
        m_Title.text = string.Empty;
        m_BuffInfo = transform.Find("Center/BuffInfo").GetComponent<UILabel>();
        m_BuffInfo.text = string.Empty;

        //隐藏其他跨服战面板
        HideOtherPanel();

        // The effect starts hidden and is shown only for the three seconds after each map
        // countdown starts.
        m_effect = transform.Find("Center/Eff").gameObject;
        m_tween = transform.Find("Center/Eff/Offset").GetComponent<TweenScale>();
        m_effect.SetActive(false);

        m_effectSpri1 = transform.Find("Center/Eff/Offset/Sprite1").GetComponent<UISprite>();
        m_effectSpri2 = transform.Find("Center/Eff/Offset/Sprite2").GetComponent<UISprite>();


        Sig.FinalBattle.slot_FinalBattleMapCD += new SigDef.FinalBattleMapCD(InitMapCD);
    }

    private GameObject m_effect;
    private UISprite m_effectSpri1;
    private UISprite m_effectSpri2;
    private TweenScale m_tween;


    IEnumerator InitAndPlayEffect()
    {
        m_effect.SetActive(true);
        m_tween.PlayForward();
  
        // Both sprite names come from the LastWar_map row of the active scene's map.
        Database.LastWar_map ls = Database.LastWar_map.Get(WorldState.activeScene.mapId);

        m_effectSpri1.spriteName = ls.pic_name;
        m_effectSpri2.spriteName = ls.pic_number;


        yield return new WaitForSeconds(3f);
        m_effect.SetActive(false);
    }

    private void InitMapCD(ushort cd)
    {
        //专门隐藏人物头像
        MainPanel panel = Singleton<Common.UIManager>.Instance.FindUISceneByType<MainPanel>();
        if (panel != null)
        {
            // Runs on each map countdown signal; the main panel's top area is set back to full
            // scale first.
            panel.transform.Find("Top").localScale = Vector3.one;
        }

        m_Title.gameObject.SetActive(true);
        m_BuffInfo.gameObject.SetActive(true);
        // The buff name is found through the buffid of the active map's LastWar_map row.
        m_BuffInfo.text = TextManager.GetText_S(TextDef.群雄逐鹿_BuffTips) + Database.Buff.Get(Database.LastWar_map.Get(WorldState.activeScene.mapId).buffid).BuffName;

        
        //显示加载特效
        StartCoroutine(InitAndPlayEffect());

        // Stores an absolute end time in whole seconds of unscaled time, so changing the time
        // scale does not slow it; e.g. unscaledTime 120.7 and cd 30 give 150, and a tick at 121.7
        // shows 29.
        m_cd = (int)( Time.unscaledTime) + cd;

        // A new signal replaces any running countdown instead of adding a second repeating call.
        if (IsInvoking("CountDown"))
        {
            CancelInvoke("CountDown");
        }
        InvokeRepeating("CountDown", 1f, 1f);
    }

    private void CountDown()
    {
        // Once the manager reports the battle ended, both labels are hidden and the countdown
        // stops.
        if (!Singleton<FinalBattleManager>.Instance.IsEnd)
        {
            int time = m_cd - (int)Time.unscaledTime;

            if (time <= 0)
            {
                time = 0;
            }
            if (time > 0)
            {
                m_Title.text = string.Format(TextManager.GetText_S(TextDef.FinalBattle_MapCD), time);
            }
            else
            {
                // At zero only the title hides; the buff text stays shown.
                m_Title.gameObject.SetActive(false);
                CancelInvoke("CountDown");
                return;
            }
        }
        else
        {
            m_BuffInfo.gameObject.SetActive(false);
            m_Title.gameObject.SetActive(false);
            CancelInvoke("CountDown");
        }
    }

    protected override void OnPreDestroy()
    {
        // ShowAll and the main panel restore reverse what HideOtherPanel hid in Awake.
        Singleton<Common.UIManager>.Instance.ShowAll();
        SetMainPanelShowStatus(true);

        //因为特殊情况（如直接切换地图）其他相关面板不能马上关闭，所以这里再判断一次
        FinalBattleAuctionResultPanel panel =
        Singleton<Common.UIManager>.Instance.FindUISceneByType<FinalBattleAuctionResultPanel>();
        if (panel)
        {
            FinalBattleAuctionResultPanel.Close();
        }

        FinalBattleTipPanel tipPanel =
        Singleton<Common.UIManager>.Instance.FindUISceneByType<FinalBattleTipPanel>();
        if (tipPanel)
        {
            FinalBattleTipPanel.Close();
        }

        FinalBattleAuctionPanel auctionPanel =
        Singleton<Common.UIManager>.Instance.FindUISceneByType<FinalBattleAuctionPanel>();
        if (auctionPanel)
        {
            FinalBattleAuctionPanel.Close();
        }

        if (IsInvoking("CountDown"))
        {
            CancelInvoke("CountDown");
        }

        // Removing a new delegate for the same method and instance detaches the one added in
        // Awake.
        Sig.FinalBattle.slot_FinalBattleMapCD -= new SigDef.FinalBattleMapCD(InitMapCD);
    }

    /// <summary>
    /// 隐藏其他跨服战面板
    /// </summary>
    private void HideOtherPanel()
    {
        //隐藏跨服战准备界面
        FinalBattlePreparePanel.Close();

        //隐藏跨服战提示界面
        FinalBattleTipPanel.Close();

        //隐藏主线界面
        SetMainPanelShowStatus(false);

        //隐藏跨服战准备界面
        FinalBattlePreparePanel panel1 =
        Singleton<Common.UIManager>.Instance.FindUISceneByType<FinalBattlePreparePanel>();

        if (panel1 != null)
        {
            Singleton<Common.UIManager>.Instance.CloseScene(panel1, true);
        }

        //隐藏跨服战准备界面
        FinalBattlePreparePanel panel2 =
        Singleton<Common.UIManager>.Instance.FindUISceneByType<FinalBattlePreparePanel>();

        if (panel2 != null)
        {
            Singleton<Common.UIManager>.Instance.CloseScene(panel2, true);
        }



    }

    private void SetMainPanelShowStatus(bool isShow)
    {
        MainPanel panel = Singleton<Common.UIManager>.Instance.FindUISceneByType<MainPanel>();
        if (panel != null)
        {
            Transform tran = panel.transform;
            // Left and the two activity menus follow isShow, while the top area is always set to
            // full scale.
            tran.Find("Left").gameObject.SetActive(isShow);
            tran.Find("Top").localScale = Vector3.one;
            tran.Find("TopRight/ActivityOffset/MenuOne").gameObject.SetActive(isShow);
            tran.Find("TopRight/ActivityOffset/MenuTwo").gameObject.SetActive(isShow);

            GameObject go = tran.Find("Right/NewMail").gameObject;
            // NewMail is only hidden here, never shown, for either value of isShow.
            if (go.activeSelf)
            {
                go.SetActive(false);
            }
        }

    }
}
