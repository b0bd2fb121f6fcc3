/*
 * Drives a timed survival round's on-screen state from server messages. The NetMessageReg created
 * in Awake routes each message type to its OnNetMessage overload, and each overload writes shared
 * counters and refreshes labels. Once-per-second InvokeRepeating callbacks then count those fields
 * up or down: survival time, time to the next monster refresh, reward refresh and the start
 * countdown. When the live monster count reaches zero with a refresh pending, Update fast-forwards
 * survival time. ShowFullScreenCollider sets m_isEnd, which halts the survival, refresh and reward
 * ticks and runs the end countdown that opens GentingResultPanel; OnPreDestroy restores the UI
 * that Awake hid.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using GwScene;
using Network;
using Network.Messages;
using Goods;
using Locale;
using Common;
using NewMission;

public class GentingPanel : UIScene
{
    private bool m_isFirst = true;
    private NetMessageReg m_msgReg;
    /// <summary>
    /// End message kept by ShowFullScreenCollider until ShowEndLabel's countdown reaches zero, then
    /// handed to GentingResultPanel.Open.
    /// </summary>
    private GS2U_CrosGentingEnd msg;
    private UILabel m_lifeTime;
    private UILabel m_countDownTitle;
    private UILabel m_nextMonsterRefresh;
    private UILabel m_subTimeLabel;
    private UILabel m_allMonsterNumLabel;
    private UILabel m_addAllMonsterNumLabel;
    private UILabel m_endLabel;
    private UILabel m_currentNumLabel;
    private UISprite m_refreshSlider;
    private GameObject m_waitTip;
    private GameObject m_rewordPanel;
    private GameObject m_leaderBord;
    private GameObject m_fullScreenCollider;
    private GameObject m_monsterSliderGo;
    private bool m_showStartCountDown = true;
    /// <summary>
    /// Seconds left in the start countdown; StartCountDown shows it and then decrements it.
    /// </summary>
    private int m_startCountDownTime = 0;
    private int m_showCountTime = 0;
    /// <summary>
    /// Survival seconds, shown as mm:ss by UpdateSurvivalTime; the server sets it,
    /// StartSurvivalTime adds one per tick, and Update can fast-forward it.
    /// </summary>
    private uint m_survivalTime = 0;
    /// <summary>
    /// Value Update fast-forwards m_survivalTime toward once the live monster count drops to zero.
    /// </summary>
    private uint m_targetSurvivalTime = 0;
    /// <summary>
    /// m_allMonsternum and m_currentMonsterNum feed the slider fill current/all and the remaining
    /// count all minus current used by SetMonsterSliderStatus.
    /// </summary>
    private uint m_allMonsternum;
    private uint m_currentMonsterNum;
    /// <summary>
    /// Seconds until the next monster refresh; every decrement is guarded, so this unsigned value
    /// stops at zero instead of wrapping.
    /// </summary>
    private uint m_monsterRefreshRemainTime;
    /// <summary>
    /// Reward refresh countdown in seconds, decremented by StartRewordTime and pushed to
    /// GentingRewordPanel each tick.
    /// </summary>
    private ushort m_rewordRefreshRemainTime;
    /// <summary>
    /// Reused by UpdateSurvivalTime every second instead of building a new string.
    /// </summary>
    private System.Text.StringBuilder m_allTime;
    /// <summary>
    /// Set only by ShowFullScreenCollider; once true, the survival, monster-refresh and reward
    /// ticks do nothing.
    /// </summary>
    private bool m_isEnd = false;
    /// <summary>
    /// Makes the near-refresh warning in StartCountMonsterRefreshTime fire at most once, because
    /// nothing in this class resets it.
    /// </summary>
    private bool m_haveShow = false;
    /// <summary>
    /// Remembers whether the slider is already red, so the tip in SetMonsterSliderStatus shows only
    /// when the count crosses the threshold.
    /// </summary>
    private bool m_hasShowMonsterTip = false;
    /// <summary>
    /// Picks the text of the refresh prompt: one text for the first GS2U_GentingNextMonsterRefresh
    /// and another for every later one.
    /// </summary>
    private bool m_isFirstRefreshMonster = true;
    /// <summary>
    /// While true, Update drives survival time instead of the one-second tick.
    /// </summary>
    private bool m_isAddSurvivalTime = false;

    /// <summary>
    /// Thresholds loaded from GlobalSetup in Awake. m_monsterfresh holds the remaining seconds
    /// captured at the refresh warning and stays 0 until then; SetMonsterSliderStatus formats it
    /// into its tip. m_showEnd is the end countdown in seconds, counted down by ShowEndLabel.
    /// </summary>
    private int m_monsterRefreshFlag = 0;
    private int m_monsterNumFlag = 0;
    private int m_monsterfresh = 0;
    private int m_showEnd = 0;

    private TweenPosition m_tweenPos;
    private Animation m_refreshMonsterAnim;

    /// <summary>
    /// Starts true; OnClickLeftPanel flips it and picks the tween direction from the new value.
    /// </summary>
    private bool m_rewordPanelIsShow = true;

    /// <summary>
    /// Reuses and reactivates an existing instance, so a second Open never loads the prefab again.
    /// </summary>
    public static GentingPanel Open()
    {
        GentingPanel uiScene = Singleton<UIManager>.Instance.FindUISceneByType<GentingPanel>();
        if (uiScene == null)
        {
            uiScene = Singleton<UIManager>.Instance.OpenScene<GentingPanel>("UI/Panel/Genting/GentingPanel", false, true, true);
        }
        else
        {
            uiScene.gameObject.SetActive(true);
        }

        return uiScene;
    }

    public static void Close()
    {
        GentingPanel uiScene = Singleton<UIManager>.Instance.FindUISceneByType<GentingPanel>();
        if (uiScene != null)
        {
            Singleton<UIManager>.Instance.CloseScene(uiScene, true);
        }
    }

    /// <summary>
    /// Caches child widgets by path and hides the ones that appear only later. It also registers
    /// the message handlers, hides other UI and reads the thresholds the timers compare against, so
    /// all of this is ready before any message arrives.
    /// </summary>
    private void Awake()
    {
        m_lifeTime = transform.Find("TopLeft/Offset/LifeTime/Time").GetComponent<UILabel>();
        m_nextMonsterRefresh = transform.Find("TopLeft/Offset/MonsterRefreshTime/time").GetComponent<UILabel>();
        m_refreshMonsterAnim = m_nextMonsterRefresh.gameObject.GetComponent<Animation>();

        m_countDownTitle = transform.Find("TopCenter/CountDownTimer/CounDownTitle").GetComponent<UILabel>();
        m_countDownTitle.gameObject.SetActive(false);

        m_endLabel = transform.Find("TopCenter/EndLabel").GetComponent<UILabel>();
        m_endLabel.gameObject.SetActive(false);

        m_subTimeLabel = transform.Find("TopLeft/Offset/MonsterRefreshTime/subTime").GetComponent<UILabel>();
        m_subTimeLabel.gameObject.SetActive(false);
        m_currentNumLabel = transform.Find("Bottom/MonsterReresh/currentNum").GetComponent<UILabel>();
        m_allMonsterNumLabel = transform.Find("Bottom/MonsterReresh/allNum").GetComponent<UILabel>();
        m_addAllMonsterNumLabel = transform.Find("Bottom/MonsterReresh/addNum").GetComponent<UILabel>();
        m_addAllMonsterNumLabel.gameObject.SetActive(false);
        m_fullScreenCollider = transform.Find("FullScreenCollider").gameObject;
        m_fullScreenCollider.SetActive(false);

        m_monsterSliderGo = transform.Find("Bottom/MonsterReresh").gameObject;
        m_monsterSliderGo.SetActive(false);
         //tip
        m_waitTip = transform.Find("TopCenter/Offset").gameObject;
         //reword
        m_rewordPanel = transform.Find("TopLeft/Offset/RewordPanel").gameObject;

        // AddComponent would attach a second copy, so the component is added only when it is
        // absent.
        if (m_rewordPanel.GetComponent<GentingRewordPanel>() == null)
        {
            m_rewordPanel.AddComponent<GentingRewordPanel>();
        }

        // Disabled so the slide does not play on load; OnClickLeftPanel plays it forward or in
        // reverse.
        m_tweenPos = transform.Find("TopLeft/Offset").GetComponent<TweenPosition>();
        m_tweenPos.enabled = false;

        UIEventListener.Get(transform.Find("TopLeft/Offset/button").gameObject).onClick += OnClickLeftPanel;
        UIEventListener.Get(transform.Find("TopLeft/Offset/AllReowrd").gameObject).onClick += ClickAllReword;

        m_leaderBord = transform.Find("TopRight/LeaderBord/Icon").gameObject;
        UIEventListener.Get(m_leaderBord).onClick += OnLeaderBordClick;

        m_refreshSlider = transform.Find("Bottom/MonsterReresh/fore").GetComponent<UISprite>();

        m_allTime = new System.Text.StringBuilder();

        // Each Bind routes one message type to the matching overload below; the registration lives
        // until OnPreDestroy disposes it.
        m_msgReg = new NetMessageReg(
            NetMessageReg.Bind<GS2U_CrosGentingStartCd>(OnNetMessage),
            NetMessageReg.Bind<GS2U_GentingReword>(OnNetMessage),
            NetMessageReg.Bind<GS2U_GentingMonsterChange>(OnNetMessage),
            NetMessageReg.Bind<GS2U_GentingNextMonsterRefresh>(OnNetMessage),
            NetMessageReg.Bind<GS2U_GentingMonsterAppend>(OnNetMessage),
            NetMessageReg.Bind<GS2U_GentingDeducttime>(OnNetMessage),
            NetMessageReg.Bind<GS2U_PlayerRevive>(OnNetMessage)
            );

        HideOtherPanel();

        //全屏提示时间，临结算时间，秒
        m_showEnd = Database.GlobalSetup.Get("genting_settlementtime").setpara.Get<int>();
        //间隔生产时间,小于该时间，提示，并且更换为红色
        m_monsterRefreshFlag = Database.GlobalSetup.Get("genting_betweentime").setpara.Get<int>();
        //怪物数量小于该数值，提示，并且更换为红色
        m_monsterNumFlag = Database.GlobalSetup.Get("genting_monsterbetweennumber").setpara.Get<int>();

        // Sets the static wait and warning texts through TextManager.
        transform.Find("TopCenter/Offset/WaitOtherLabel").GetComponent<UILabel>().text = TextManager.GetText_S((TextDef)199534);//"等待其他玩家.."
        transform.Find("Center/Offset/Label").GetComponent<UILabel>().text = TextManager.GetText_S((TextDef)134524);//"一登场, 所有怪物瞬间会被吸引过来, 小心应对!"
    }


    /// <summary>
    /// The m_msgReg null check makes this teardown run at most once. It disposes the message
    /// handlers, undoes HideOtherPanel and SetMainPanelShowStatus(false), closes the round's
    /// related panels and re-enables TraceMissionPanel.
    /// </summary>
    protected override void OnPreDestroy()
    {
        if (m_msgReg != null)
        {
            m_msgReg.Dispose();
            m_msgReg = null;

            // Reverses the HideAllExclude call made in HideOtherPanel.
            Singleton<UIManager>.Instance.ShowAll();
            SetMainPanelShowStatus(true);
            SetAutoAttackLabelStatus();

            GentingResultPanel resultPanel;
            if (Singleton<UIManager>.Instance != null)
            {
                resultPanel = Singleton<UIManager>.Instance.FindUISceneByType<GentingResultPanel>();
                if (resultPanel)
                {
                    GentingResultPanel.Close();
                }
            }

            GentingAllRewordPanel allRewordPanel = Singleton<UIManager>.Instance.FindUISceneByType<GentingAllRewordPanel>();
            if (allRewordPanel)
            {
                GentingAllRewordPanel.Close();
            }

            GentingRankPanel rankPanel = Singleton<UIManager>.Instance.FindUISceneByType<GentingRankPanel>();
            if (rankPanel)
            {
                GentingRankPanel.Close();
            }

            TraceMissionPanel traceMissionPanel = Singleton<UIManager>.Instance.FindUISceneByType<TraceMissionPanel>();
            if (traceMissionPanel)
            {
                // Reactivates the mission tracker and also enables its UIPanel.
                traceMissionPanel.gameObject.SetActive(true);
                traceMissionPanel.gameObject.GetComponent<UIPanel>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Closes any GentingTipPanel, hides every scene except MainPanel and TextFollowPanel, then
    /// hides parts of MainPanel.
    /// </summary>
    void HideOtherPanel()
    {
        GentingTipPanel uiScene = Singleton<UIManager>.Instance.FindUISceneByType<GentingTipPanel>();
        if (uiScene != null)
        {
            Singleton<UIManager>.Instance.CloseScene(uiScene, true);
        }

        string[] uiNames = new string[] { "MainPanel", "TextFollowPanel" };
        Singleton<UIManager>.Instance.HideAllExclude(uiNames);

        SetMainPanelShowStatus(false);
    }

    /// <summary>
    /// Left and the two activity menus follow isShow, but NewMail and HangUpShow are only ever
    /// switched off, even when isShow is true.
    /// </summary>
    private void SetMainPanelShowStatus(bool isShow)
    {
        MainPanel mainPanel = Singleton<UIManager>.Instance.FindUISceneByType<MainPanel>();
        if (mainPanel != null)
        {
            Transform mainChildTransform = mainPanel.transform;
            mainChildTransform.Find("Left").gameObject.SetActive(isShow);
            mainChildTransform.Find("TopRight/ActivityOffset/MenuOne").gameObject.SetActive(isShow);
            mainChildTransform.Find("TopRight/ActivityOffset/MenuTwo").gameObject.SetActive(isShow);

            GameObject go = mainChildTransform.Find("Right/NewMail").gameObject;
            if (go.activeSelf)
            {
                go.SetActive(false);
            }

            go = mainChildTransform.Find("Top/HangUpShow").gameObject;
            if (go.activeSelf)
            {
                go.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Runs on teardown: it hides UnLabel and shows Label on the Skill_6 button.
    /// </summary>
    void SetAutoAttackLabelStatus()
    {
        MainRight mainRight = Singleton<UIManager>.Instance.FindUISceneByType<MainRight>();
        if (mainRight)
        {
            mainRight.transform.Find("Skill_6/Button/UnLabel").gameObject.SetActive(false);
            mainRight.transform.Find("Skill_6/Button/Label").gameObject.SetActive(true);
        }
    }

    void OnNetMessage(GS2U_PlayerRevive msg)
    {
        Singleton<SinglePanelMgr>.Instance.MessagePanel(MsgType.SystemPrompt, TextManager.GetText_S((TextDef)271345), null, null, 200, MsgPriority.Low, true);
    }

    /// <summary>
    /// Raises the total and refreshes the fill and threshold check. Example: total 50, current 20,
    /// append 10 gives total 60, fill 20/60 ≈ 0.33 and 40 remaining.
    /// </summary>
    void OnNetMessage(GS2U_GentingMonsterAppend msg)
    {
        m_allMonsternum += msg.m_appendNum;
        m_allMonsterNumLabel.text = m_allMonsternum.ToString();
        m_refreshSlider.fillAmount = (float)m_currentMonsterNum / m_allMonsternum;

        SetMonsterSliderStatus((int)(m_allMonsternum - m_currentMonsterNum));
        ShowAllMonsterNumChangeLabel(msg.m_appendNum);
    }

    /// <summary>
    /// Shows a prompt plus a "(+num)" label, and Invoke hides the label again after one second.
    /// </summary>
    void ShowAllMonsterNumChangeLabel(uint num)
    {
        Singleton<SinglePanelMgr>.Instance.MessagePanel(MsgType.SystemPrompt, string.Format(TextManager.GetText_S((TextDef)462877), num), null, null, 200, MsgPriority.Low, true);

        m_addAllMonsterNumLabel.gameObject.SetActive(true);
        m_addAllMonsterNumLabel.text = string.Format("(+{0})", num);
        Invoke("HideAllMonsterChangeLabel", 1f);

    }

    void HideAllMonsterChangeLabel()
    {
        m_addAllMonsterNumLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets the live monster count. When it reaches zero while a refresh is still pending, survival
    /// time jumps ahead by the remaining refresh seconds.
    /// </summary>
    void OnNetMessage(GS2U_GentingMonsterChange msg)
    {
        m_currentMonsterNum = msg.m_monsterNum;
        m_refreshSlider.fillAmount = (float)m_currentMonsterNum / m_allMonsternum;
        m_currentNumLabel.text = m_currentMonsterNum.ToString();

        // Same as m_currentMonsterNum == 0, since the value is unsigned.
        bool isZero = false;
        if (m_currentMonsterNum > 0)
        {
            isZero = false;
        }
        else
        {
            isZero = true;
        }

        SetMonsterSliderStatus((int)(m_allMonsternum - m_currentMonsterNum));
        if (isZero && m_monsterRefreshRemainTime > 0)
        {
            //战场结算，怪物数量为0(不进入无怪限制?) 战斗结算倒计时加速读秒，然后存活时间为 上次时间 加上 怪物刷新倒计时 （提示： 3秒内结算占位）
            m_isAddSurvivalTime = true;
            Singleton<SinglePanelMgr>.Instance.MessagePanel(MsgType.SystemPrompt, string.Format(TextManager.GetText_S((TextDef)460494), m_monsterRefreshRemainTime), null, null, 200, MsgPriority.Low, true);
            // Example: survival 100 and 15 seconds to refresh give target 115; Update then shows
            // 102, 104 … 114, 115.
            m_targetSurvivalTime = m_survivalTime + m_monsterRefreshRemainTime;
            // Stops the one-second tick so it does not add on top of Update's fast-forward; Update
            // restarts it once the target is reached.
            CancelInvoke("StartSurvivalTime");
        }
    }
    /// <summary>
    /// num is total minus current. At or below m_monsterNumFlag the slider turns red and the tip
    /// shows once; above it the slider turns white and the tip is re-armed. Example: flag 5 and
    /// total 60: current 56 gives 4, so red and tip; current 50 gives 10, so white again.
    /// </summary>
    void SetMonsterSliderStatus(int num)
    {
        if (num <= m_monsterNumFlag)
        {
            //怪物数量小于某值，进度条红色
            if (!m_hasShowMonsterTip)
            {
                m_refreshSlider.color = Color.red;
                m_hasShowMonsterTip = true;
                Singleton<SinglePanelMgr>.Instance.MessagePanel(MsgType.SystemPrompt, string.Format(TextManager.GetText_S((TextDef)262776), m_monsterfresh), null, null, 200, MsgPriority.Low, true);
            }
        }
        else
        {
            if (m_hasShowMonsterTip)
            {
                m_hasShowMonsterTip = false;
                m_refreshSlider.color = Color.white;
            }
        }
    }

    /// <summary>
    /// Subtracts with a floor of zero to avoid unsigned wrap. Example: 8 remaining and m_sec 10
    /// give 0. The display is then refreshed, and the sub-time label flashes for one second.
    /// </summary>
    void OnNetMessage(GS2U_GentingDeducttime msg)
    {
        if (m_monsterRefreshRemainTime > msg.m_sec)
        {
            m_monsterRefreshRemainTime -= msg.m_sec;
        }
        else
        {
            m_monsterRefreshRemainTime = 0;
        }

        ShowMonsterRefreshTimeStatus();

        StartCoroutine(SetSubLabelStatus());
    }

    IEnumerator SetSubLabelStatus()
    {
        m_subTimeLabel.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        m_subTimeLabel.gameObject.SetActive(false);

    }

    /// <summary>
    /// Server resync of survival time, time to refresh and monster total. Both one-second timers
    /// are cancelled and restarted, so their ticks line up with this message and never run twice.
    /// </summary>
    void OnNetMessage(GS2U_GentingNextMonsterRefresh msg)
    {
        m_survivalTime = msg.m_surviveTime;
        m_monsterRefreshRemainTime = msg.m_nextMonsterAppearTime;
        m_allMonsternum = msg.m_maxMonster;

        m_allMonsterNumLabel.text = m_allMonsternum.ToString();

        if (m_isFirstRefreshMonster)
        {
            Singleton<SinglePanelMgr>.Instance.MessagePanel(MsgType.SystemPrompt, TextManager.GetText_S((TextDef)512319), null, null, 200, MsgPriority.Low, true);
            m_isFirstRefreshMonster = false;
        }
        else
        {
            Singleton<SinglePanelMgr>.Instance.MessagePanel(MsgType.SystemPrompt, TextManager.GetText_S((TextDef)447013), null, null, 200, MsgPriority.Low, true);
        }


        // Shows the new time immediately instead of waiting for the first tick one second later.
        UpdateSurvivalTime();
        if (IsInvoking("StartSurvivalTime"))
        {
            CancelInvoke("StartSurvivalTime");
        }
        InvokeRepeating("StartSurvivalTime", 1, 1);

        ShowMonsterRefreshTimeStatus();

        if (IsInvoking("StartCountMonsterRefreshTime"))
        {
            CancelInvoke("StartCountMonsterRefreshTime");
        }
        InvokeRepeating("StartCountMonsterRefreshTime", 1, 1);
    }

    /// <summary>
    /// Counts down one second per tick. On the first tick that reaches the threshold it captures
    /// the value into m_monsterfresh and shows the warning. Example: flag 10 and remaining 11
    /// become 10, and the warning shows 10.
    /// </summary>
    void StartCountMonsterRefreshTime()
    {
        if (m_isEnd)
        {
            return;
        }

        if (m_monsterRefreshRemainTime > 0)
        {
            m_monsterRefreshRemainTime--;

            if (m_monsterRefreshRemainTime <= m_monsterRefreshFlag && !m_haveShow)
            {
                m_monsterfresh = (int)m_monsterRefreshRemainTime;
                Singleton<SinglePanelMgr>.Instance.MessagePanel(MsgType.SystemPrompt, string.Format(TextManager.GetText_S((TextDef)28413), m_monsterfresh), null, null, 200, MsgPriority.Low, true);
                m_haveShow = true;
            }
        }

        // Runs even at zero, so the colour and animation still update after the countdown ends.
        ShowMonsterRefreshTimeStatus();
    }

    /// <summary>
    /// At or below the threshold it plays "CheckIn" on every call and turns the text red; otherwise
    /// it turns the text white. At zero the text is not rewritten, so the label keeps its last
    /// value.
    /// </summary>
    void ShowMonsterRefreshTimeStatus()
    {
        if (m_monsterRefreshRemainTime <= m_monsterRefreshFlag)
        {
            //间隔生产时间，小于某值，时间变为红色
            m_refreshMonsterAnim.Play("CheckIn");
            if (m_nextMonsterRefresh.color != Color.red)
            {
                m_nextMonsterRefresh.color = Color.red;
            }
        }
        else
        {
            if (m_nextMonsterRefresh.color != Color.white)
            {
                m_nextMonsterRefresh.color = Color.white;
            }
        }

        if (m_monsterRefreshRemainTime > 0)
        {
            m_nextMonsterRefresh.text = string.Format("{0}" + TextManager.GetText_S((TextDef)50462), m_monsterRefreshRemainTime);
        }
    }

    /// <summary>
    /// Non-positive start values are ignored. Otherwise the wait tip is hidden, the first number
    /// shows at once through the direct call, and any running countdown is replaced.
    /// </summary>
    void OnNetMessage(GS2U_CrosGentingStartCd msg)
    {
        if (msg.m_startCd > 0)
        {
            m_waitTip.SetActive(false);

            m_startCountDownTime = msg.m_startCd;
            m_countDownTitle.gameObject.SetActive(true);
            StartCountDown();
            if (IsInvoking("StartCountDown"))
            {
                CancelInvoke("StartCountDown");
            }
            InvokeRepeating("StartCountDown", 1, 1);
        }
    }

    /// <summary>
    /// With m_startCountDownTime at 3, the label shows 3, 2 and 1 on successive ticks. The next tick
    /// hides the title and reveals the monster bar.
    /// </summary>
    void StartCountDown()
    {
        if (m_startCountDownTime > 0)
        {
            m_countDownTitle.text = string.Format(TextManager.GetText_S((TextDef)443944), m_startCountDownTime);
            m_startCountDownTime--;
        }
        else
        {
            CancelInvoke("StartCountDown");
            m_countDownTitle.gameObject.SetActive(false);
            m_monsterSliderGo.SetActive(true);
        }
    }

    /// <summary>
    /// Resets the reward countdown and passes it to GentingRewordPanel. Only ids above 1 produce a
    /// reward, and the one-second tick is restarted so it counts from this message.
    /// </summary>
    void OnNetMessage(GS2U_GentingReword msg)
    {
        //宝箱刷新倒计时重置，刷新宝箱时间为msg.m_cd s
        m_rewordRefreshRemainTime = msg.m_cd;
        //宝箱生成
        GentingRewordPanel.Instance.m_nextRewordRefreshTime = msg.m_cd;
        GentingRewordPanel.Instance.UpdateRefreshSlider(m_rewordRefreshRemainTime);
        if (msg.m_rewordId > 1)
        {
            GentingRewordPanel.Instance.ProduceNowReword(msg.m_rewordId);
        }

        if (IsInvoking("StartRewordTime"))
        {
            CancelInvoke("StartRewordTime");
        }
        InvokeRepeating("StartRewordTime", 1, 1);
    }

    /// <summary>
    /// Stops decrementing at zero or after the end, but the repeating invoke keeps firing until the
    /// next reward message replaces it.
    /// </summary>
    void StartRewordTime()
    {
        if (!m_isEnd && m_rewordRefreshRemainTime > 0)
        {
            m_rewordRefreshRemainTime--;
            GentingRewordPanel.Instance.UpdateRefreshSlider(m_rewordRefreshRemainTime);
        }
    }

    /// <summary>
    /// One-second survival tick, started in the refresh handler or by Update after a fast-forward.
    /// </summary>
    void StartSurvivalTime()
    {
        if (m_isEnd)
        {
            return;
        }

        m_survivalTime++;
        UpdateSurvivalTime();
    }

    /// <summary>
    /// Example: 125 seconds gives min 2 and sec 5, shown as "02:05"; minutes above 99 print in
    /// full, so 6000 seconds shows "100:00".
    /// </summary>
    void UpdateSurvivalTime()
    {
        uint min = m_survivalTime / 60;
        uint sec = m_survivalTime % 60;

        // Clears the reused builder before it is rebuilt.
        m_allTime.Remove(0, m_allTime.Length);

        m_allTime.Append(min.ToString("00"));
        m_allTime.Append(":");
        m_allTime.Append(sec.ToString("00"));

        m_lifeTime.text = m_allTime.ToString();
    }

    /// <summary>
    /// Freezes the round's timers through m_isEnd, blocks input with the full-screen collider and
    /// starts the end countdown from m_showEnd.
    /// </summary>
    public void ShowFullScreenCollider(GS2U_CrosGentingEnd msg)
    {
        m_isEnd = true;
        this.msg = msg;

        m_fullScreenCollider.SetActive(true);
        m_endLabel.gameObject.SetActive(true);
        m_endLabel.text = string.Format(TextManager.GetText_S((TextDef)319901), m_showEnd);

        InvokeRepeating("ShowEndLabel", 1f, 1f);
    }

    /// <summary>
    /// Pre-decrement: with m_showEnd at 3 the label shows 3 at once, the next ticks show 2 and 1,
    /// and the third tick reaches 0, hides the overlay and opens the result panel. With m_showEnd
    /// at 1, the first tick opens it.
    /// </summary>
    void ShowEndLabel()
    {
        if (--m_showEnd > 0)
        {
            m_endLabel.text = string.Format(TextManager.GetText_S((TextDef)319901), m_showEnd);
        }
        else
        {
            CancelInvoke("ShowEndLabel");
            m_fullScreenCollider.SetActive(false);
            m_endLabel.gameObject.SetActive(false);

            GentingResultPanel.Open(msg);
        }
    }

    /// <summary>
    /// Toggles the reward side panel: reverse play shows it, forward play hides it, and the
    /// button's z rotation sign follows the new state.
    /// </summary>
    private void OnClickLeftPanel(GameObject go)
    {
        m_rewordPanelIsShow = !m_rewordPanelIsShow;
        if (m_rewordPanelIsShow)
        {
            m_tweenPos.PlayReverse();
        }
        else
        {
            m_tweenPos.PlayForward();
        }

        go.transform.localRotation = new Quaternion(0f, 0f, m_rewordPanelIsShow ? 1 : -1, 1f);

    }

    /// <summary>
    /// Opens the ranking popup, which builds its list from GentingManager.
    /// </summary>
    private void OnLeaderBordClick(GameObject go)
    {
        GentingRankPanel.Open();
    }

    /// <summary>
    /// Opens the full reward list panel.
    /// </summary>
    private void ClickAllReword(GameObject go)
    {
        GentingAllRewordPanel.Open();
    }

    /// <summary>
    /// While fast-forwarding, adds 2 seconds per frame up to the target. Only then does
    /// it resume the one-second tick and clear the flag.
    /// </summary>
    void Update()
    {
        if (m_isAddSurvivalTime)
        {
            if (m_survivalTime < m_targetSurvivalTime)
            {
                m_survivalTime = System.Math.Min(m_survivalTime + 2, m_targetSurvivalTime);
                UpdateSurvivalTime();
            }
            else
            {
                if (!IsInvoking("StartSurvivalTime"))
                {
                    InvokeRepeating("StartSurvivalTime", 1, 1);
                    m_isAddSurvivalTime = false;
                }
            }
        }
    }
}
