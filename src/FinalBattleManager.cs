/*
 * Bridges the server's final-battle messages and the battle UI. Initialize binds one OnNetMessage
 * overload per incoming message type and reads the match time, and each handler opens or closes
 * panels and forwards data through Game.Sig.FinalBattle signals. The flow runs from matching
 * (prepare panel with a countdown and member list), through a start or failure tip, a map
 * countdown and an auction, to a map-end result. Each outgoing request method builds one message
 * and sends it through Networker. The map-end handler stores a result flag in m_Flag, which
 * ShowTipPanel later reads to choose the tip text and the exit callback.
 */
using UnityEngine;
using GwScene;
using Common;
using Locale;
using Network;
using Network.Messages;
using Game;


/// <summary>
/// 修罗战场管理
/// </summary>
public class FinalBattleManager : Singleton<FinalBattleManager>
{
    /// <summary>
    /// Flag values compared with server message flags and sent as invite replies; 1 and 0 are the
    /// confirm and cancel answers in the invite dialog.
    /// </summary>
    private const byte FLAG_ONE = 1;
    private const byte FLAG_ZERO = 0;
    private const byte FLAG_TWO = 2;

    /// <summary>
    /// Holds the handler bindings created in Initialize; Uninitialize disposes it and sets it to
    /// null.
    /// </summary>
    private NetMessageReg m_msgReg = null;

    private FinalBattlePreparePanel m_preparePanel;
    /// <summary>
    /// Looks up the open prepare panel and caches it; while the cache is null it queries UIManager
    /// again on each access, and it returns null when no panel is open.
    /// </summary>
    private FinalBattlePreparePanel finalBattlePreparePanel
    {
        get
        {
            if (m_preparePanel == null)
            {
                m_preparePanel = Singleton<UIManager>.Instance.FindUISceneByType<FinalBattlePreparePanel>();
                if (m_preparePanel)
                {
                    return m_preparePanel;
                }
                return null;
            }
            else
            {
                return m_preparePanel;
            }
        }
    }

    /// <summary>
    /// Within this class it is only ever set to true, by the auction-start and map-end handlers;
    /// clearing it is left to callers of the public setter.
    /// </summary>
    private bool m_isEnd = false;
    public bool IsEnd
    {
        get { return m_isEnd; }
        set { m_isEnd = value; }
    }

    /// <summary>
    /// Result of the last map end, normalized to FLAG_ZERO, FLAG_ONE or FLAG_TWO; read by
    /// ShowTipPanel.
    /// </summary>
    private ushort m_Flag = 0;

    private int m_currentMapID = 0;
    public int CurrentMapID
    {
        get { return m_currentMapID; }
        set { m_currentMapID = value; }
    }

    /// <summary>
    /// Full match countdown in seconds; it is 20 until Initialize replaces it with the first
    /// parameter of the matchtime setup entry, truncated to ushort.
    /// </summary>
    private ushort m_allTime = 20;

    public override void Initialize()
    {
        // Each binding routes one server message type to the OnNetMessage overload whose parameter
        // has that type.
        m_msgReg = new NetMessageReg(
            NetMessageReg.Bind<GS2U_FinalBattleMatchAck>(OnNetMessage),
            NetMessageReg.Bind<GS2U_FinalBattleInvite>(OnNetMessage),
            NetMessageReg.Bind<GS2U_FinalBattleStart>(OnNetMessage),
            NetMessageReg.Bind<GS2U_FinalBattleMapCD>(OnNetMessage),
            NetMessageReg.Bind<GS2U_FinalBattleStartAuction>(OnNetMessage),
            NetMessageReg.Bind<GS2U_FinalBattleAuctUpdate>(OnNetMessage),
            NetMessageReg.Bind<GS2U_FinalBattleAuctEnd>(OnNetMessage),
            NetMessageReg.Bind<GS2U_FinalBattleMapEnd>(OnNetMessage)
            );

        m_allTime = (ushort)Database.GlobalSetup.Get("matchtime").setpara.Get<int>(0);
    }

    public override void Uninitialize()
    {
        // The null check turns a second Uninitialize, or one without a prior Initialize, into a
        // no-op.
        if (m_msgReg != null)
        {
            m_msgReg.Dispose();
            m_msgReg = null;
        }
    }

    private void OnNetMessage(GS2U_FinalBattleMatchAck msg)
    {
        if (msg!=null)
        {
            // The panel must exist before the signals below, because it subscribes to UpdateCD,
            // UpdateMemberStatus and AddSelf in its Awake; the daily panel is closed only when the
            // prepare panel is newly opened.
            if (finalBattlePreparePanel == null)
            {
                FinalBattlePreparePanel.Open();
                Daily.DailyManager.Instance.CloseDailyPanel();
            }

            // m_cd is subtracted from the current time, so endtime is the seconds elapsed and the
            // emitted value is what remains. With m_allTime 20 and an m_cd 5 seconds ago, 15 is
            // emitted; an elapsed value below 0 or above m_allTime is reset to 0, so the ushort
            // cast never receives a negative number.
            int endtime = (int)(GameTime.GetCurTime - msg.m_cd);
            if (endtime < 0 || m_allTime - endtime < 0) endtime = 0;
            Game.Sig.FinalBattle.emit_UpdateCD((ushort)(m_allTime - endtime));
            
            if (msg.m_playList!=null)
            {
                // Each entry's m_flag decides in the panel whether that player is added (1) or
                // removed (any other value).
                for (int i = 0; i < msg.m_playList.Count; i++)
                {
                    Game.Sig.FinalBattle.emit_UpdateMemberStatus(msg.m_playList[i].m_flag, msg.m_playList[i]);
                }
            }
            // Emitted after the member list, so the local player takes the first slot still free;
            // the panel skips this if the role ID is already shown.
            Game.Sig.FinalBattle.emit_AddSelf();
        }
    }

    /// <summary>
    /// 邀请
    /// </summary>
    /// <param name="msg"></param>
    public void OnNetMessage(GS2U_FinalBattleInvite msg)
    {
        // Shows a confirm dialog naming the inviter; confirming replies with FLAG_ONE and
        // cancelling with FLAG_ZERO through InviteStatus.
        if (msg != null)
        {
            ButtonInformation buttonInfo_confirm = new ButtonInformation();
            ButtonInformation buttonInfo_cancel = new ButtonInformation();

            buttonInfo_confirm.buttonName = TextManager.Instance.GetTextConfirm();
            buttonInfo_cancel.buttonName = TextManager.Instance.GetTextCancel();

            buttonInfo_confirm.buttonDelegate = delegate (GameObject go)
            {
                InviteStatus(FLAG_ONE);
            };
            buttonInfo_cancel.buttonDelegate = delegate (GameObject go)
            {
                InviteStatus(FLAG_ZERO);
            };

            Singleton<SinglePanelMgr>.Instance.MessagePanel(
                MsgType.TeamInvite,
                string.Format(TextManager.GetText_S(TextDef.RequestRelived_TeamInvite_confirm), msg.m_name),
                buttonInfo_confirm,
                buttonInfo_cancel
                );
        }
    }

    /// <summary>
    /// 开启
    /// </summary>
    /// <param name="msg"></param>
    private void OnNetMessage(GS2U_FinalBattleStart msg)
    {
        // The tip panel replaces the prepare panel; flag 1 shows the start tip and any other value
        // the match-failed tip, both with the match_failed setup value and CancelEnterMapCallBack,
        // which cancels matching.
        FinalBattleTipPanel.Open();

        FinalBattlePreparePanel.Close();

        if (msg.m_flag == FLAG_ONE)
        {
            //战场开启
            Game.Sig.FinalBattle.emit_InitFinalBattleTipPanel(TextManager.GetText_S(TextDef.FinalBattle_Tip_1), Database.GlobalSetup.Get("match_failed").setpara.Get<int>(0), false, CancelEnterMapCallBack);
        }
        else
        {
            //匹配失败
            Game.Sig.FinalBattle.emit_InitFinalBattleTipPanel(TextManager.GetText_S(TextDef.FinalBattle_Tip_2), Database.GlobalSetup.Get("match_failed").setpara.Get<int>(0), false, CancelEnterMapCallBack);
        }
    }

    /// <summary>
    /// 地图开启倒计时
    /// </summary>
    /// <param name="msg"></param>
    private void OnNetMessage(GS2U_FinalBattleMapCD msg)
    {
        // Opens the battle and auction-result panels, passes the countdown on, and closes any tip
        // panel still open, such as the one opened by the start handler.
        FinalBattlepanel.Open();
        FinalBattleAuctionResultPanel.Open();
        Game.Sig.FinalBattle.emit_FinalBattleMapCD((ushort)msg.m_cd);
        FinalBattleTipPanel _panel = Singleton<UIManager>.Instance.FindUISceneByType<FinalBattleTipPanel>();
        if (_panel != null)
            Singleton<UIManager>.Instance.CloseScene(_panel);
    }

    /// <summary>
    /// 开启竞拍
    /// </summary>
    /// <param name="msg"></param>
    private void OnNetMessage(GS2U_FinalBattleStartAuction msg)
    {
        // Marks the battle as ended, then opens the auction panel and initializes it with the
        // message and its countdown.
        m_isEnd = true;
        FinalBattleAuctionPanel.Open();

        Game.Sig.FinalBattle.emit_InitFinalBattleAuctionPanel(msg, (ushort)msg.m_cd);
    }

    /// <summary>
    /// 竞拍更新通知
    /// </summary>
    /// <param name="msg"></param>
    private void OnNetMessage(GS2U_FinalBattleAuctUpdate msg)
    {
        // Updates are dropped while the auction panel is not open.
        if (Singleton<UIManager>.Instance.FindUISceneByType<FinalBattleAuctionPanel>() != null)
        {
            Game.Sig.FinalBattle.emit_UpdateFinalBattleAuctionPanel(msg);
        }
    }

    /// <summary>
    /// 竞拍结束通知
    /// </summary>
    /// <param name="msg"></param>
    private void OnNetMessage(GS2U_FinalBattleAuctEnd msg)
    {
        // The end notice goes to the auction-result panel opened by the map countdown handler, and
        // is dropped if that panel is not open.
        if (Singleton<UIManager>.Instance.FindUISceneByType<FinalBattleAuctionResultPanel>() != null)
        {
            Game.Sig.FinalBattle.emit_UpdateFinalBattleAuctionEnd(msg);
        }

    }

    private void OnNetMessage(GS2U_FinalBattleMapEnd msg)
    {
        // Flag 0 plays one effect and every other value plays the other.
        if (msg.m_flag == FLAG_ZERO)
        {
            Singleton<UniScene.VFXManager>.Instance.PlayAt("ui/g_16", Vector3.zero, UniScene.LayerUtils.UITop);
        }
        else
        {
            Singleton<UniScene.VFXManager>.Instance.PlayAt("ui/g_15", Vector3.zero, UniScene.LayerUtils.UITop);
        }
        // m_Flag keeps 1 and 2 and maps any other value to 0, and it is set before the tip panel
        // opens.
        m_isEnd = true;
        if (msg.m_flag == FLAG_ONE)
            m_Flag = FLAG_ONE;
        else if (msg.m_flag == FLAG_TWO)
            m_Flag = FLAG_TWO;
        else
            m_Flag = FLAG_ZERO;
        FinalBattleTipPanel.Open();
    }

    /// <summary>
    /// 发起匹配
    /// </summary>
    public void FinalBattleMatch()
    {
        // Sends a match request with no fields; FinalBattleTemplate calls this after the daily
        // resource check.
        U2GS_FinalBattleMatch msg = new U2GS_FinalBattleMatch();

        Network.Networker.Instance.SendMessage(msg);
    }

    /// <summary>
    /// 取消匹配
    /// </summary>
    public void CancelMatch()
    {
        // Called from the prepare panel's close dialog and from CancelEnterMapCallBack.
        U2GS_FinalBattleMatchCancel msg = new U2GS_FinalBattleMatchCancel();

        Network.Networker.Instance.SendMessage(msg);
    }

    /// <summary>
    /// 发送邀请组队消息
    /// </summary>
    /// <param name="id"></param>
    public void FinalBattleInvite(ulong id)
    {
        // id is the invited role; friend rows in the prepare panel pass their m_friendID here.
        U2GS_FinalBattleInvite msg = new U2GS_FinalBattleInvite();
        msg.m_inviteRoleID = id;

        Network.Networker.Instance.SendMessage(msg);
    }

    /// <summary>
    /// 邀请回复
    /// </summary>
    /// <param name="status"></param>
    private void InviteStatus(byte status)
    {
        // Only the invite dialog calls this, with FLAG_ONE or FLAG_ZERO.
        U2GS_FinalBattleInviteAck msg = new U2GS_FinalBattleInviteAck();
        msg.m_flag = status;

        Network.Networker.Instance.SendMessage(msg);
    }

    /// <summary>
    /// 开启回复
    /// </summary>
    public void FinalBattleStartStatus(byte status)
    {
        // Public reply to the start notice; the status byte is sent unchanged.
        U2GS_FinalBattleStartAck msg = new U2GS_FinalBattleStartAck();
        msg.m_flag = status;

        Network.Networker.Instance.SendMessage(msg);
    }

    /// <summary>
    /// 请求竞拍
    /// </summary>
    /// <param name="price"></param>
    public void RequestAuction(uint price)
    {
        // The bid price is sent as given, with no range check on the client.
        U2GS_FinalBattleAuc msg = new U2GS_FinalBattleAuc();
        msg.m_price = price;

        Network.Networker.Instance.SendMessage(msg);
    }


    /// <summary>
    /// Passed as the tip-panel callback by the start handler, so invoking it cancels matching.
    /// </summary>
    private void CancelEnterMapCallBack()
    {
        CancelMatch();
    }

    //客户端本地退出地图
    private void CancelEnterNextLevelCallBack()
    {
        // Clears the local player's combat and auto-attack state and its controller before asking
        // the server to leave the map; the leave request is sent even when there is no local
        // player or controller.
        Scene scene = WorldState.activeScene;
        LocalPlayer localPlayer = scene.GetLocalPlayer();
        PlayerController playerController;
        PlayerBT.Blackboard blackboard;
        if (localPlayer != null)
        {
            playerController = localPlayer.actionCmdController as PlayerController;
            if (playerController != null)
            {
                if (playerController.blackboard != null)
                {
                    blackboard = playerController.blackboard;
                    blackboard.EraseCombat();
                    blackboard.Erase_AutoAttack();
                }
                playerController.Clear();
            }
        }
        U2GS_LeaveCopyMap msg = new U2GS_LeaveCopyMap();
        Network.Networker.Instance.SendMessage(msg);
    }

    //退出地图
    private void ClickSureCallBack()
    {
        // Asks for confirmation first: only the confirm button leaves the map through
        // CancelEnterNextLevelCallBack, and the cancel button has no delegate attached.
        ButtonInformation buttonInfo_confirm = new ButtonInformation();
        ButtonInformation buttonInfo_cancel = new ButtonInformation();

        buttonInfo_confirm.buttonName = TextManager.Instance.GetText(TextDef.Fun_ReturnTownName);

        buttonInfo_confirm.buttonDelegate = delegate (GameObject a)
        {
            CancelEnterNextLevelCallBack();
        };

        buttonInfo_cancel.buttonName = TextManager.Instance.GetText(TextDef.MessageBoxPanel_CancelText);

        Singleton<SinglePanelMgr>.Instance.MessagePanel(
            MsgType.SystemMsg,
            TextManager.GetText_S(TextDef.FB_ExitMap),
            buttonInfo_confirm,
            buttonInfo_cancel
            );
    }


    /// <summary>
    /// 显示提示面板
    /// </summary>
    public void ShowTipPanel()
    {
        // The win flag passes false and the confirmation dialog, while 0 and every other value
        // pass true and the direct leave callback; all three use the enter_count setup value.
        if (m_Flag == FLAG_ONE)//胜利
        {
            Game.Sig.FinalBattle.emit_InitFinalBattleTipPanel(TextManager.GetText_S(TextDef.FinalBattle_Win_Tip),Database.GlobalSetup.Get("enter_count").setpara.Get<int>(0), false, ClickSureCallBack);
        }
        else if (m_Flag == FLAG_ZERO)//失败--回城
        {
            Game.Sig.FinalBattle.emit_InitFinalBattleTipPanel(TextManager.GetText_S(TextDef.FinalBattle_Lose_Tip1), Database.GlobalSetup.Get("enter_count").setpara.Get<int>(0), true, CancelEnterNextLevelCallBack);
        }
        else//继续
        {
            Game.Sig.FinalBattle.emit_InitFinalBattleTipPanel(TextManager.GetText_S(TextDef.FinalBattle_Lose_Tip2),Database.GlobalSetup.Get("enter_count").setpara.Get<int>(0), true, CancelEnterNextLevelCallBack);
        }
    }
}
