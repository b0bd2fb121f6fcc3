/*
 * Keeps the client's mount state: the mount info, the owned appearance ids and the skills unlocked
 * so far. It derives ranks and model ids from level numbers through Database.Mount and
 * GlobalSetup. The OnRecvMessage overloads update that state from server messages and emit
 * Game.Sig.Mount signals. A lazily created static instance is exposed through datas; release drops
 * it, and the next access starts from empty lists.
 */
using System;
using System.Collections.Generic;
using Common;

class MountDatas
{
    private static MountDatas s_datas = new MountDatas();
    public static MountDatas datas {
        get {
            if( s_datas == null )
                s_datas = new MountDatas();
            return s_datas;
        }
    }
    public static void release() {
        s_datas = null;
    }

    public Network.Messages.MountInfo info {
        get {
            return m_info;
        }
    }
    public List<ushort> modelList {
        get {
            return m_modelList;
        }
    }

    public Database.Mount config(int lv) {
        return Database.Mount.Get(lv);
    }

    public Database.Mount GetNextLevelConfig(int lv)
    {
        return config(lv + 1);
    }

    /// <summary>
    /// For lv &gt; 0 it reads the config at rank * levels per rank, the first level of the next
    /// rank. With 5 per rank, lv 12 is rank 3 and reads level 15. A missing config gives an empty
    /// name and 0, and lv &lt;= 0 gives an empty name and 1.
    /// </summary>
    public int GetNextRankModelID(int lv,out string name)
    {
        if (lv > 0)
        {
            int rank = GetRank(lv);
            int level = rank * GetLevelsPerRank();
            Database.Mount m = config(level);
            name = m != null ? m.MountName : string.Empty;
            return m != null ? m.MountModelID : 0;
        }
        name = string.Empty;
        return 1;
    }

    /// <summary>
    /// Rank 1 reads level 1, and rank r reads level (r - 1) * levels per rank. With 5 per rank, lv
    /// 3 reads level 1 and lv 12 (rank 3) reads level 10.
    /// </summary>
    public int GetModelID(int lv) {
        int rank = GetRank(lv);
        int level = rank == 1 ? 1 : (rank - 1) * GetLevelsPerRank();
        Database.Mount m = config(level);
        return m != null ? m.MountModelID : 0;
    }

    /// <summary>
    /// Integer division, so with 5 per rank, levels 1-4 are rank 1 and 5-9 are rank 2; lv &lt;= 0
    /// is rank 1.
    /// </summary>
    public int GetRank(int lv) {
        if( lv > 0 ) {
            int rpl = GetLevelsPerRank();
            return lv / rpl + 1;
        }
        return 1;
    }

    /// <summary>
    /// The value comes from GlobalSetup, and the constant applies only when the entry is missing.
    /// </summary>
    public float GetMinDistanceForMountUp() {
        Database.GlobalSetup d = Database.GlobalSetup.Get("mount_up_distance");
        if( d != null ) {
            return d.setpara.Get<float>(0);
        }
        return 20.0f;
    }

    public int GetMinLevelForMountUp() {
        Database.GlobalSetup d = Database.GlobalSetup.Get("mountup_min_level");
        if( d != null ) {
            return d.setpara.Get<int>(0);
        }
        return 8;
    }

    public int GetLevelsPerRank() {
        Database.GlobalSetup d = Database.GlobalSetup.Get("mount_level_per_rank");
        if( d != null ) {
            return d.setpara.Get<int>(0);
        }
        return 5;
    }

    /// <summary>
    /// Max level means there is no Mount config for the next level.
    /// </summary>
    public bool IsMaxLevel() {
        Database.Mount c = GetNextLevelConfig(m_info.m_level); 
        return c == null;
    }

    public bool IsGeted(int model) {
        for( int i = 0; i < m_modelList.Count; i ++ ) {
            if( model == m_modelList[i] ) {
                return true;
            }
        }
        return false;
    }

    public bool IsGetedSkill(int id) {
        return m_getedSkill.Exists(i=> { return i == id; });
    }

    /// <summary>
    /// A null mount info is stored as is and skips the rest. Otherwise skills are merged, the
    /// current appearance is added to the owned list, and GetNewModel is emitted with 0.
    /// </summary>
    public void OnRecvMessage(Network.Messages.GS2U_LookMountInfo msg) {
        m_info = msg.m_mountInfo;
        if( m_info != null ) {
            UpdateGetedSkill();
            Game.Sig.Mount.emit_InfoChanged();

            AddModel(m_info.m_shape_id);
            Game.Sig.Mount.emit_GetNewModel(0);
        }
    }

    public void OnRecvMessage(Network.Messages.GS2U_MountShapeList msg) {
        // Replaces the owned list wholesale, then sorts it.
        m_modelList.Clear();
        for( int i = 0; i < msg.m_shape_list.Count; i++ ) {
            m_modelList.Add(msg.m_shape_list[i]);
        }
        SortModelByID();
    }

    public void OnRecvMessage(Network.Messages.GS2U_NewMountShape msg) {
        AddModel(msg.m_new_shape_id);		//  把新获得的坐骑形象加入列表

        Game.Sig.Mount.emit_GetNewModel(msg.m_new_shape_id);

        // 获得新坐骑后提示
        Database.MountSkin cfg = Database.MountSkin.Get(msg.m_new_shape_id);
        if( cfg != null ) {
            EventSound.play(EventSound.TEvent.GetNewMount, false);
            SinglePanelMgr.Instance.MessagePanel(MsgType.SystemPrompt, Locale.TextManager.GetText_S((Locale.TextDef)389114) + "[" + cfg.Name + "]", null, null, 0, MsgPriority.Low, true);
        }
    }

    /// <summary>
    /// The prompt shows even without mount info; only the shape id update and ModelChanged depend
    /// on it.
    /// </summary>
    public void OnRecvMessage(Network.Messages.MountShapeShift msg) {
        SinglePanelMgr.Instance.MessagePanel(MsgType.SystemPrompt, Locale.TextManager.GetText_S((Locale.TextDef)461310), null, null, 0, MsgPriority.Low, true);
        if( m_info != null ) {
            m_info.m_shape_id = msg.m_new_shape_id;
            Game.Sig.Mount.emit_ModelChanged(m_info.m_shape_id);
        }
    }

    /// <summary>
    /// Skips ids already present, so this path adds no duplicates; the list is re-sorted after each
    /// add.
    /// </summary>
    private void AddModel(ushort id) {
        for( int i = 0; i < m_modelList.Count; ++i ) {
            if( m_modelList[i] == id ) {
                return;
            }
        }
        m_modelList.Add(id);
        SortModelByID();
    }

    /// <summary>
    /// Puts smaller ids first.
    /// </summary>
    private void SortModelByID() {
        m_modelList.Sort((a,b)=> {
            if (a < b) return -1;
            if (a == 0) return 0;
            return 1;
        });
    }

    /// <summary>
    /// Walks every level from 1 to the current one and adds each non-zero skill id not yet held.
    /// Nothing is removed, so skills accumulate. For example, level 2 with skills {7, 0} and {7, 9}
    /// yields {7, 9}.
    /// </summary>
    private void UpdateGetedSkill() {
        if( m_info != null ) {
            for( int i = 1; i <= m_info.m_level; ++i ) {
                Database.Mount c = Database.Mount.Get(i);
                if( c != null && c.skills != null ) {
                    for( int j = 0; j < c.skills.Length; ++j ) {
                        if( c.skills[j] != 0 && !m_getedSkill.Exists(o=>c.skills[j] == o) ) {
                            m_getedSkill.Add(c.skills[j]);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// These start as empty lists and a new MountInfo, so the accessors return non-null values
    /// before any message arrives.
    /// </summary>
    protected List<int> m_getedSkill = new List<int>();
    protected Network.Messages.MountInfo m_info = new Network.Messages.MountInfo();
    protected List<ushort> m_modelList = new List<ushort>();
}
