/*
 * Popup listing the round's ranking. Awake wires the close button and builds the list once from
 * GentingManager.GentingRank, cloning a hidden template row for each entry. It matches the local
 * player's name against the entries to fill the "my rank" footer. Open reuses an existing
 * instance, and Awake runs once per object, so reopening shows the list as first built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using GwScene;
using Network;
using Network.Messages;
using Common.Collections.Generic;
using Goods;
using Locale;
using Common;

public class GentingRankPanel : UIScene
{
    public static GentingRankPanel Open()
    {
        GentingRankPanel uiScene = Singleton<UIManager>.Instance.FindUISceneByType<GentingRankPanel>();
        if (uiScene == null)
        {
            uiScene = Singleton<UIManager>.Instance.OpenScene<GentingRankPanel>("UI/Panel/Genting/GentingRankPanel", false, true, true);
        }
        else
        {
            uiScene.gameObject.SetActive(true);
        }

        return uiScene;
    }

    /// <summary>
    /// Static close used by other panels; the private overload below serves the button.
    /// </summary>
    public static void Close()
    {
        GentingRankPanel uiScene = Singleton<UIManager>.Instance.FindUISceneByType<GentingRankPanel>();
        if (uiScene != null)
        {
            Singleton<UIManager>.Instance.CloseScene(uiScene, true);
        }
    }

    
    private void Awake()
    {
        // The GameObject-parameter Close overload is chosen here, since it matches the onClick
        // delegate.
        UIEventListener.Get(transform.Find("Anchor/ButtonClose").gameObject).onClick += Close;
        InitList();
    }

    private void Close(GameObject go)
    {
        Singleton<UIManager>.Instance.CloseScene(this, true);
    }

    /// <summary>
    /// Clears old rows, builds one row per rank entry, then writes the footer with the player's
    /// rank or the fallback text.
    /// </summary>
    private void InitList()
    {
        //清空
        GameObject grid = transform.Find("Anchor/Content/List/Grid").gameObject;
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            // Destroy is deferred until the end of the frame, so childCount stays stable and the
            // index loop visits every row.
            Destroy(grid.transform.GetChild(i).gameObject);
        }

        //排名
        GameObject cloneItem = transform.Find("Anchor/Content/RankItemClone").gameObject;
        // The template stays inactive, so only the clones appear in the grid.
        cloneItem.SetActive(false);

        string myRankAsString = string.Empty;
        string mineName = string.Empty;
        // Without player data the name stays empty, and the Length check below then matches no
        // entry.
        if (GwScene.LPersistentData.props != null)
        {
            mineName = LPersistentData.props.GetBaseProp<string>(RolebaseAttribute.Name);
        }



        Common.Collections.Generic.List<CrosGentingRanks> rankList = Singleton<GentingManager>.Instance.GentingRank;
        for (int i = 0; i < rankList.Count; ++i)
        {
            // Matches by display name; if several entries share the name, the last one wins.
            if (mineName.Length>0 && mineName.Equals(rankList[i].m_name))
            {
                myRankAsString = string.Format(TextManager.GetText_S((TextDef)18886), rankList[i].m_rankID.ToString());
            }

            GameObject go = Instantiate(cloneItem) as GameObject;
            go.SetActive(true);
            go.transform.parent = grid.transform;

            UISprite stateIcon = go.transform.Find("Icon").GetComponent<UISprite>();
            // Ranks 1 to 3 get a medal sprite and a blank number; other ranks show the number and
            // hide the icon.
            if (rankList[i].m_rankID <= 3)
            {
                go.transform.Find("0").GetComponent<UILabel>().text = string.Empty;
                if (rankList[i].m_rankID == 1)
                {
                    stateIcon.spriteName = "rank_rich";
                }
                else if (rankList[i].m_rankID == 2)
                {
                    stateIcon.spriteName = "rank_white";
                }
                else
                {
                    stateIcon.spriteName = "rank_black";
                }
            }
            else
            {
                go.transform.Find("0").GetComponent<UILabel>().text = rankList[i].m_rankID.ToString();
                stateIcon.gameObject.SetActive(false);
            }
            
            go.transform.Find("1").GetComponent<UILabel>().text = rankList[i].m_name;
            go.transform.Find("2").GetComponent<UILabel>().text = Database.ServerStrings.ParseNotice(rankList[i].m_servername);
            go.transform.Find("3").GetComponent<UILabel>().text = Goods.GoodsValue.GetEquipCareer(rankList[i].m_carrer);
            // Same mm:ss format as the survival timer, so 75 seconds shows as "01:15".
            uint time = rankList[i].m_surviveTime;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            uint min = time / 60;
            uint sec = time % 60;

            sb.Remove(0, sb.Length);

            sb.Append(min.ToString("00"));
            sb.Append(":");
            sb.Append(sec.ToString("00"));

            go.transform.Find("4").GetComponent<UILabel>().text = sb.ToString(); 
        }

        transform.Find("Anchor/Content/Info/Tip").GetComponent<UILabel>().text = TextManager.GetText_S((TextDef)347260);//"我的排名"
        // The fallback text is used when no entry matched the player's name.
        transform.Find("Anchor/Content/Info/Value").GetComponent<UILabel>().text = !string.IsNullOrEmpty(myRankAsString) ? myRankAsString : TextManager.GetText_S((TextDef)55447);//未上榜
    }
}
