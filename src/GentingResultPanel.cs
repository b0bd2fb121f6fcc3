/*
 * Shows the end-of-match ranking for the Genting event from a GS2U_CrosGentingEnd message, and
 * leaves the copy map when the player dismisses it. Open reuses a panel that is already open or
 * loads the prefab, then rebuilds the rank rows from the message, so reopening with a new message
 * refreshes the list. Awake wires the close button and clears the local player's auto-attack
 * entry. Closing clears combat state on the player controller and sends U2GS_LeaveCopyMap to the
 * server.
 */
using UnityEngine;
using Network;
using Locale;
using System;
using System.Text;
using GwScene;
using Common;
using Object = UnityEngine.Object;

public class GentingResultPanel : UIScene
{
    /// <summary>
    /// InitResultList runs whether the panel was just created or only reactivated, so every call
    /// replaces the rows with the ones in msg.
    /// </summary>
    public static GentingResultPanel Open(Network.Messages.GS2U_CrosGentingEnd msg)
    {
        var panel = Singleton<Common.UIManager>.Instance.FindUISceneByType<GentingResultPanel>();
        if (panel == null)
        {
			panel = Singleton<Common.UIManager>.Instance.OpenScene<GentingResultPanel>("UI/Panel/Genting/GentingResultPanel", true, true, true);
		}
		else
        {
			panel.gameObject.SetActive(true);
		}
        panel.InitResultList(msg);
        return panel;
	}

	/// <summary>
	/// Static, so other code can dismiss the panel without holding a reference; it does nothing
	/// when no instance is open.
	/// </summary>
	public static void Close ()
	{
	    var panel = Singleton<Common.UIManager>.Instance.FindUISceneByType<GentingResultPanel>();
        if (panel != null)
	        Singleton<Common.UIManager>.Instance.CloseScene(panel, true);
	}

	void Awake()
	{
	    UIEventListener.Get(transform.Find("Anchor/ButtonClose").gameObject).onClick = CloseBtnClick;
        transform.Find("Anchor/GentingRank/Info/Value").GetComponent<UILabel>().text = TextManager.GetText_S(TextDef.TextDefText370090);//排行榜：前十名

		// Auto-attack is cleared as soon as the panel loads, but combat state is cleared only when
		// the player presses close.
		GwScene.PlayerController playerController = WorldState.activeScene.GetLocalPlayer().actionCmdController as GwScene.PlayerController;
		GwScene.PlayerBT.Blackboard blackboard = playerController.blackboard;
		if (blackboard != null)
		{
			blackboard.Erase_AutoAttack();
		}
	}

    /// <summary>
    /// Steps run in order: the panel closes, the local player's combat and auto-attack entries are
    /// erased, the controller is cleared, and the leave request is sent; the request goes out even
    /// when no local player or controller is found.
    /// </summary>
    private void CloseBtnClick(GameObject obj)
    {
		Close();
        Scene scene = WorldState.activeScene;
        LocalPlayer localPlayer = scene.GetLocalPlayer();
        if (localPlayer != null)
        {
            PlayerController playerController = localPlayer.actionCmdController as PlayerController;
            if (playerController != null)
            {
				PlayerBT.Blackboard blackboard = playerController.blackboard;
				if (blackboard != null)
                {
					blackboard.EraseCombat();
					blackboard.Erase_AutoAttack();
				}
				playerController.Clear();
			}
		}
        Network.Messages.U2GS_LeaveCopyMap applyMsg = new Network.Messages.U2GS_LeaveCopyMap();
        Network.Networker.Instance.SendMessage(applyMsg);
    }

    private void InitResultList(Network.Messages.GS2U_CrosGentingEnd msg)
    {
        // The template row stays hidden in the panel and is only copied; each real row is created
        // under the grid.
        GameObject cloneItem = transform.Find("Anchor/GentingRank/RankItemClone").gameObject;
        cloneItem.SetActive(false);

        Transform tra = transform.Find("Anchor/GentingRank/List/Grid");
        // Unity defers Destroy to the end of the frame, so no child leaves the hierarchy during
        // this loop and indexing by childCount reaches every old row.
        for (int i = 0; i < tra.childCount; i++)
        {
			UnityEngine.Object.Destroy(tra.GetChild(i).gameObject);
        }
        // Ranks are walked from the last entry to the first, so rows are added in reverse of
        // message order before the grid lays them out.
        for (int i = msg.m_ranks.Count - 1; i >= 0; i--)
        {
            GameObject clone = NGUITools.AddChild(tra.gameObject, cloneItem);
            clone.SetActive(true);
            UISprite sprite = clone.transform.Find("Icon").GetComponent<UISprite>();
            //排名
            if (msg.m_ranks[i].m_rankID <= 3)//由金银铜图标来表示
            {
                // Any rankID of 3 or below shows an icon and an empty number; a value that is
                // neither 1 nor 2, including 0, gets the third icon.
                clone.transform.Find("0").GetComponent<UILabel>().text = string.Empty;
                if (msg.m_ranks[i].m_rankID == 1)
                {
                    sprite.spriteName = "rank_rich"; //金
                }
                else if (msg.m_ranks[i].m_rankID == 2)
                {
                    sprite.spriteName = "rank_white"; //银
                }
                else
                {
                    sprite.spriteName = "rank_black"; //铜
                }
            }
            else
            {
                clone.transform.Find("0").GetComponent<UILabel>().text = msg.m_ranks[i].m_rankID.ToString();
                // Ranks above 3 show the number as text and hide the icon.
                sprite.gameObject.SetActive(false);
            }
            //玩家名字
            clone.transform.Find("1").GetComponent<UILabel>().text = msg.m_ranks[i].m_name;
            //杀死NPC分数
            clone.transform.Find("2").GetComponent<UILabel>().text = msg.m_ranks[i].m_killMonster.ToString();
            //杀死玩家分数
            clone.transform.Find("3").GetComponent<UILabel>().text = msg.m_ranks[i].m_killed.ToString();
            //存活时间分数
            clone.transform.Find("4").GetComponent<UILabel>().text = msg.m_ranks[i].m_surviveTime.ToString();
            //存活时间
            uint surviveTime = msg.m_ranks[i].m_surviveTime;
            StringBuilder sb = new StringBuilder();
            // The seconds are split into minutes and seconds, each padded to two digits: 125 gives
            // 2 and 5, shown as "02:05". Minutes are not capped, so 3600 shows "60:00".
            uint minute = surviveTime / 60;
            uint second = surviveTime % 60;
            sb.Remove(0, sb.Length);
            sb.Append(minute.ToString("00"));
            sb.Append(":");
            sb.Append(second.ToString("00"));
            clone.transform.Find("5").GetComponent<UILabel>().text = sb.ToString();
        }
        // Asks the grid to lay out the newly added rows on its next update.
        tra.GetComponent<UIGrid>().repositionNow = true;
    }
}
