/*
 * Preparation screen for the battle match that shows team slots, a list of online friends who can
 * be invited, and a match countdown. Awake caches the child widgets, builds the slots and the
 * friend list, starts loading the background, subscribes to friend and battle signals and starts a
 * one-second CountDown; OnPreDestroy undoes the subscriptions and stops the repeat. Members are
 * tracked in m_teamInfoDict by role ID, which blocks duplicate adds and lets friend buttons refuse
 * invites to players already in the team. Friend rows are kept sorted by level and laid out again
 * after every change.
 */
using UnityEngine;
using System;
using Common;
using System.Collections.Generic;
using Network.Messages;
using Network;
using Locale;
using Game;
using GwScene;

/// <summary>
/// 修罗战场准备界面
/// </summary>
public class FinalBattlePreparePanel : UIScene
{
    #region [静态链接]
    #endregion

    #region [成员变量]
    private const string m_bgPath = "Textures/UI/tianti_bak";

    /// <summary>
    /// Member status value that adds a player; any other value removes one.
    /// </summary>
    private const byte ADD_MEMBER = 1;

    //好友最低等级（读表）
    private int m_minFriendLv = 0;
    /// <summary>
    /// Friend rows in display order once SortFriendItem has run.
    /// </summary>
    private List<FriendItemInfo> m_allFriendInfo = new List<FriendItemInfo>();
    /// <summary>
    /// One entry per TeamList child, in child order, fixed for the panel's lifetime.
    /// </summary>
    private List<TeamItemInfo> m_allTeamInfo = new List<TeamItemInfo>();

    /// <summary>
    /// Maps a role ID to the slot showing that player; only occupied slots appear here.
    /// </summary>
    private Dictionary<ulong, TeamItemInfo> m_teamInfoDict = new Dictionary<ulong, TeamItemInfo>();

    private GameObject m_friendPrefab;
    private GameObject m_friendParent;

    private UILabel m_countDown;
    /// <summary>
    /// Seconds left. It starts at 0 and is set by UpdateCD, so if no value has arrived by the first
    /// tick, one second after Awake, the panel closes.
    /// </summary>
    private ushort CD = 0;
    #endregion

    #region [内部变量]
    #endregion

    #region [属性]
    #endregion

    #region [公开方法]
    /// <summary>
    /// Reuses and reactivates an existing instance instead of opening a second one.
    /// </summary>
    public static FinalBattlePreparePanel Open()
    {
        FinalBattlePreparePanel panel = UIManager.Instance.FindUISceneByType<FinalBattlePreparePanel>();

        if (panel == null)
        {
            panel = UIManager.Instance.OpenScene<FinalBattlePreparePanel>("UI/Panel/FinalBattle/FinalBattlePreparePanel", true, true);
        }
        else
        {
            panel.gameObject.SetActive(true);
        }

        return panel;
    }

    /// <summary>
    /// Does nothing if no panel is open.
    /// </summary>
    public static void Close()
    {
        FinalBattlePreparePanel panel = UIManager.Instance.FindUISceneByType<FinalBattlePreparePanel>();
        if (panel != null)
        {
            UIManager.Instance.CloseScene(panel);
        }
    }
    #endregion

    #region [内部方法]

    private void Awake()
    {
        // Friends below this invite_lv level get no row.
        m_minFriendLv = Database.GlobalSetup.Get("invite_lv").setpara.Get<int>(0);

        Transform anchor = base.transform.FindChild("Anchor");

        m_friendParent = anchor.Find("Friends/List").gameObject;
        m_friendPrefab = m_friendParent.transform.Find("FriendItem").gameObject;
        // The template row stays hidden; SetFriendItemInfo activates each copy.
        m_friendPrefab.SetActive(false);

        m_countDown = anchor.Find("TeamPrepare/MatchingSign").GetComponent<UILabel>();

        anchor.Find("Tittle/Name").GetComponent<UILabel>().text = TextManager.GetText_S(TextDef.Fun_FinalBattleName);

        UIEventListener.Get(anchor.FindChild("ButtonClose").gameObject).onClick += OnClick_Close;

        // Slots and friend rows are built before the signal handlers are attached, because those
        // handlers write to them.
        InitTeamsInfo();
        InitFriendsInfo();

        InitBgTexture();

        Game.Sig.Friend.slot_OnFriendInfoChanged += OnFriendChange;
        Game.Sig.FinalBattle.slot_UpdateMemberStatus += UpdateMemberStatus;
        Game.Sig.FinalBattle.slot_AddSelf += AddSelf;
        Game.Sig.FinalBattle.slot_UpdateCD += UpdateCD;
        // CountDown first runs one second after Awake and then every second until it is cancelled.
        InvokeRepeating("CountDown", 1, 1);

    }

    protected override void OnPreDestroy()
    {
        Game.Sig.Friend.slot_OnFriendInfoChanged -= OnFriendChange;
        Game.Sig.FinalBattle.slot_UpdateMemberStatus -= UpdateMemberStatus;
        Game.Sig.FinalBattle.slot_UpdateCD -= UpdateCD;
        Game.Sig.FinalBattle.slot_AddSelf -= AddSelf;

        // Closes any open message box, such as the leave confirmation from OnClick_Close.
        MessageBoxPanel _panel = UIManager.Instance.FindUISceneByType<MessageBoxPanel>();
        if (_panel != null)
            UIManager.Instance.CloseScene(_panel);

        if (IsInvoking("CountDown"))
            CancelInvoke("CountDown");
    }

    /// <summary>
    /// Decrements, then shows the value, so after UpdateCD(3) the next three ticks show 2, 1 and 0
    /// and the fourth tick closes the panel.
    /// </summary>
    void CountDown()
    {
        if (CD > 0)
        {
            CD--;
            m_countDown.text = string.Format(TextManager.GetText_S(TextDef.FinalBattle_Match_Tip), CD);
        }
        else
        {
            Close();
        }
    }

    /// <summary>
    /// Replaces the remaining time; the next tick continues from this value.
    /// </summary>
    void UpdateCD(ushort cd)
    {
        CD = cd;
    }

    private void InitBgTexture()
    {
        // The callback may run after the panel is destroyed, which this != null detects through
        // Unity's destroyed-object comparison; in that case the loaded texture is unloaded instead
        // of being recorded in m_dynaUsedTextures.
        TextureLoader.AsyncLoadTexture(m_bgPath, (UnityEngine.Object retObject) =>
        {
            Texture2D abTexture = retObject as Texture2D;
            if (this != null)
            {
                UITexture texture = base.transform.FindChild("Anchor/TeamPrepare/BG/Texture").GetComponent<UITexture>();
                if (null != texture && null != abTexture)
                {
                    texture.mainTexture = abTexture;
                }
                m_dynaUsedTextures.Add(abTexture);
            }
            else
            {
                TextureLoader.UnloadTexture(ref abTexture);
            }
        });
    }

    /// <summary>
    /// 初始化队伍信息
    /// </summary>
    private void InitTeamsInfo()
    {
        // The number of team slots equals the number of children under TeamList.
        Transform team = base.transform.Find("Anchor/TeamPrepare/TeamList");

        for (int i = 0; i < team.childCount; i++)
        {
            m_allTeamInfo.Add(new TeamItemInfo(team.GetChild(i).transform));
        }
    }

    /// <summary>
    /// 添加成员
    /// </summary>
    /// <param name="info"></param>
    private void AddMember(FB_PlayerInfo info)
    {
        // Puts the player in the first free slot; if that role ID is already present, or no slot
        // is free, nothing changes.
        for (int i = 0; i < m_allTeamInfo.Count; i++)
        {
            if (m_allTeamInfo[i].CanInit)
            {
                if (m_teamInfoDict.ContainsKey(info.m_roleID)) break;
                m_allTeamInfo[i].InitInfo(info);
                m_teamInfoDict.Add(info.m_roleID, m_allTeamInfo[i]);
                break;
            }
        }
    }

    /// <summary>
    /// 添加自己
    /// </summary>
    private void AddSelf()
    {
        // Builds the local player's entry from persistent properties; force is player force plus
        // pet force, and career and level are truncated to byte.
        ulong roleID = LPersistentData.props.GetBaseProp<ulong>(RolebaseAttribute.RoleID);

        if (!m_teamInfoDict.ContainsKey(roleID))
        {
            FB_PlayerInfo info = new FB_PlayerInfo();
            info.m_force = LPersistentData.props.GetBaseProp<ulong>(RolebaseAttribute.PriProp_PlayerForce) + LPersistentData.props.GetBaseProp<ulong>(RolebaseAttribute.PriProp_PetForce);
            info.m_career = (byte)LPersistentData.props.GetBaseProp<int>(RolebaseAttribute.Career);
            info.m_level = (byte)LPersistentData.props.GetBaseProp<int>(RolebaseAttribute.Level);
            info.m_name = LPersistentData.props.GetBaseProp<string>(RolebaseAttribute.Name);
            info.m_roleID = LPersistentData.props.GetBaseProp<ulong>(RolebaseAttribute.RoleID);
            AddMember(info);
        }
    }

    /// <summary>
    /// 删除成员
    /// </summary>
    /// <param name="info"></param>
    private void DelMember(FB_PlayerInfo info)
    {
        ulong id;
        // The loop stops right after the dictionary is changed, so enumeration never continues
        // over the modified collection; an unknown role ID changes nothing.
        foreach (var item in m_teamInfoDict.Keys)
        {
            id = item;
            if (info.m_roleID == id)
            {
                m_teamInfoDict[id].ClearInfo();
                m_teamInfoDict[id] = null;
                m_teamInfoDict.Remove(id);
                break;
            }
        }
    }

    /// <summary>
    /// 成员状态更新
    /// </summary>
    /// <param name="status"></param>
    /// <param name="info"></param>
    private void UpdateMemberStatus(byte status, FB_PlayerInfo info)
    {
        // Slot choice and duplicates are handled in AddMember, and unknown IDs in DelMember.
        if (status == ADD_MEMBER)
        {
            AddMember(info);
        }
        else
        {
            DelMember(info);
        }
    }

    /// <summary>
    /// 初始化所有可邀请好友数据
    /// </summary>
    private void InitFriendsInfo()
    {
        // Only online friends at or above m_minFriendLv get a row; a null friend dictionary leaves
        // the list empty.
        int index = 0;
        Dictionary<UInt64, FriendInfo> data = FriendsManager.Instance.friendDict;

        if (data != null)
        {
            foreach (FriendInfo friendInfo in data.Values)
            {
                if (friendInfo != null && friendInfo.m_friendOnline != 0 && friendInfo.m_friendLevel >= m_minFriendLv)
                {
                    SetFriendItemInfo(friendInfo, index);
                    ++index;
                }
            }
        }

        // Sorting also sets the final position of every row.
        SortFriendItem();
    }

    /// <summary>
    /// 设置单个好友信息
    /// </summary>
    /// <param name="friendInfo"></param>
    private void SetFriendItemInfo(FriendInfo friendInfo, int i)
    {
        if (friendInfo != null)
        {
            // Copies the hidden template under the list; the y set here is temporary until
            // SortFriendItem lays out all rows.
            GameObject friendObj = GameObject.Instantiate(m_friendPrefab) as GameObject;

            friendObj.SetActive(true);
            friendObj.transform.parent = m_friendParent.transform;
            friendObj.transform.localPosition = new Vector3(0f, 210 * m_allFriendInfo.Count, 0f);
            friendObj.transform.localScale = Vector3.one;

            FriendItemInfo singleFriendInfo = new FriendItemInfo(friendObj.transform, friendInfo);

            m_allFriendInfo.Add(singleFriendInfo);
        }
    }

    /// <summary>
    /// 添加好友列表
    /// </summary>
    /// <param name="friendInfo"></param>
    private void AddFriendItem(FriendInfo friendInfo)
    {
        SetFriendItemInfo(friendInfo, m_allFriendInfo.Count);
        SortFriendItem();
    }

    /// <summary>
    /// 删除好友列表
    /// </summary>
    /// <param name="friendID"></param>
    private void DeleteFriendItem(ulong friendID)
    {
        // Rows are matched by friend ID; an ID with no row is ignored.
        FriendItemInfo fii = m_allFriendInfo.Find((FriendItemInfo t) => { return t.info != null && t.info.m_friendID == friendID; });

        if (fii != null)
        {
            if (fii.transform != null)
            {
                // The row object is destroyed and dropped from the list, then the remaining rows
                // are laid out again to close the gap.
                GameObject.DestroyImmediate(fii.transform.gameObject);
            }

            m_allFriendInfo.Remove(fii);

            fii = null;

            SortFriendItem();
        }
    }

    private void SortFriendItem()
    {
        // Orders rows by level, highest first, and by friend ID, lowest first, when levels are
        // equal.
        m_allFriendInfo.Sort(delegate (FriendItemInfo a, FriendItemInfo b)
        {
            if (a.info.m_friendLevel == b.info.m_friendLevel)
            {
                return a.info.m_friendID < b.info.m_friendID ? -1 : 1;
            }
            else
            {
                return b.info.m_friendLevel - a.info.m_friendLevel;
            }
        });

        // Rows sit 60 units apart going down from 210: the first at 210, the second at 150, the
        // third at 90.
        for (int i = 0; i < m_allFriendInfo.Count; i++)
        {
            m_allFriendInfo[i].transform.localPosition = new Vector3(0f, 210 - i * 60f, 0f);
        }
    }

    /// <summary>
    /// 好友信息改变
    /// </summary>
    /// <param name="id"></param>
    private void OnFriendChange(UInt64 id)
    {
        //好友上线--添加
        //好友下线--删除
        FriendInfo friendInfo = FriendsManager.Instance.GetFriendInfo(id);
        // A friend who is gone or offline loses their row; one who is online, meets the level
        // limit and is not yet listed gains one. Rows already listed are left unchanged.
        if (friendInfo == null || friendInfo.m_friendOnline == 0)
        {
            DeleteFriendItem(id);
        }
        else
        {
            if (friendInfo.m_friendLevel >= m_minFriendLv && !HasInFriendsList(friendInfo.m_friendID))
            {
                AddFriendItem(friendInfo);
            }
        }
    }

    /// <summary>
    /// 是否已在好友列表中
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private bool HasInFriendsList(UInt64 id)
    {
        for (int i = 0; i < m_allFriendInfo.Count; i++)
        {
            if (m_allFriendInfo[i].info.m_friendID == id)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 检测是否已在组队
    /// </summary>
    /// <param name="roleID"></param>
    /// <returns></returns>
    public bool CheckIsInTeam(ulong roleID)
    {
        // True when the role occupies a team slot; friend invite buttons check this before
        // inviting.
        if (m_teamInfoDict.ContainsKey(roleID))
        {
            return true;
        }

        return false;
    }

    private void OnClick_Close(GameObject go)
    {
        // Confirming cancels the match and closes the panel; the cancel button has no delegate.
        ButtonInformation buttonInfo_confirm = new ButtonInformation();
        ButtonInformation buttonInfo_cancel = new ButtonInformation();

        buttonInfo_confirm.buttonName = TextManager.Instance.GetTextConfirm();

        buttonInfo_confirm.buttonDelegate = delegate (GameObject _go)
        {
            //离开队伍
            FinalBattleManager.Instance.CancelMatch();
            UIManager.Instance.CloseScene(this);
        };

        buttonInfo_cancel.buttonName = TextManager.Instance.GetTextCancel();

        Singleton<SinglePanelMgr>.Instance.MessagePanel(MsgType.SystemMsg,
            TextManager.GetText_S(TextDef.FinalBattle_Cancel_Tip),
            buttonInfo_confirm, buttonInfo_cancel);
    }
    #endregion

    #region [内部类]
    //战场队伍类
    class TeamItemInfo
    {
        private UILabel m_nameLab;
        private UILabel m_levelLab;
        private UISprite m_headSpr;
        private UILabel m_forceLab;

        /// <summary>
        /// True while the slot is empty; AddMember fills only slots where it is true.
        /// </summary>
        public bool CanInit;

        public TeamItemInfo(Transform trs)
        {
            CanInit = true;
            m_nameLab = trs.FindChild("Name").GetComponent<UILabel>();
            m_levelLab = trs.FindChild("Level").GetComponent<UILabel>();
            m_headSpr = trs.FindChild("Head").GetComponent<UISprite>();
            m_forceLab = trs.FindChild("Force").GetComponent<UILabel>();

            // Clearing in the constructor starts every slot blank and free.
            ClearInfo();
        }

        /// <summary>
        /// Marks the slot as taken and shows the player's name, level, career head and force.
        /// </summary>
        public void InitInfo(FB_PlayerInfo data)
        {
            CanInit = false;

            m_nameLab.text = data.m_name;
            m_levelLab.text = data.m_level.ToString();
            UIResourPath.GetHeadByCareer(m_headSpr, data.m_career);
            m_forceLab.text = data.m_force.ToString();
        }

        public void ClearInfo()
        {
            CanInit = true;

            m_nameLab.text = string.Empty;
            m_levelLab.text = string.Empty;
            m_headSpr.spriteName = string.Empty;
            m_forceLab.text = string.Empty;
        }
    }

    /// <summary>
    /// One invite row bound to a FriendInfo, with its own invite cooldown.
    /// </summary>
    class FriendItemInfo
    {
        public Transform transform;
        /// <summary>
        /// Earliest Time.time after which this row may invite again; 0 lets the first click
        /// through.
        /// </summary>
        private float m_inviteTime = 0f;
        public FriendInfo info;
        public UILabel nameLab;
        public UISprite careerSpr;
        public GameObject buttonObj;

        public FriendItemInfo(Transform trs, FriendInfo info)
        {
            transform = trs;
            nameLab = trs.FindChild("Name").GetComponent<UILabel>();
            careerSpr = trs.FindChild("Career").GetComponent<UISprite>();
            buttonObj = trs.FindChild("Button").gameObject;

            nameLab.text = info.m_friendName;
            UIResourPath.SetAllSprite(ResourceType.Public, careerSpr, PlayerCareer.GetCareerHeadIcon(info.m_friendCareer));

            this.info = info;

            // The handler uses the info passed to the constructor; a friend already in the team
            // gets a prompt instead of an invite.
            UIEventListener.Get(buttonObj).onClick = delegate (GameObject _go)
            {
                FinalBattlePreparePanel _panel = UIManager.Instance.FindUISceneByType<FinalBattlePreparePanel>();
                if (!_panel.CheckIsInTeam(info.m_friendID))
                {
                    // Each row sends at most one invite per 30 seconds: a click at time 100 sends
                    // one and sets 130, and clicks up to 130 show the wait prompt instead.
                    if (Time.time > m_inviteTime)
                    {
                        m_inviteTime = Time.time + 30f;

                        FinalBattleManager.Instance.FinalBattleInvite(info.m_friendID);
                    }
                    else
                    {
                        Singleton<SinglePanelMgr>.Instance.MessagePanel(MsgType.SystemPrompt,
                            TextManager.GetText_S(TextDef.FinalBattle_Invite_Time),
                            null, null);
                    }
                }
                else
                {
                    Singleton<SinglePanelMgr>.Instance.MessagePanel(MsgType.SystemPrompt,
                                TextManager.GetText_S(TextDef.AddBlacklist_14),
                                null, null);
                }
            };
        }
    }
    #endregion
}
