/*
 * A daily challenge entry that replaces the challenge button with an Enter Map button. Clicking it
 * passes the Nian map id and a KillMonsterNian button action to DailyManager.NeedUpdateResource.
 */
using UnityEngine;
using Daily;
using System;
using Network.Messages;
using Network;
using Common;
using Database;
using GwScene;
using Goods;

public class MonsterNianTemplate : ChallengePanelTemplate
{
    void Awake()
    {
        base.Awake();
        base.transform.Find("ButtonChallenge").gameObject.SetActive(false);
        UIEventListener.Get(base.transform.Find("EnterMap").gameObject).onClick += EnterMap;
        base.transform.Find("EnterMap/Label").GetComponent<UILabel>().text = Locale.TextManager.GetText_S((Locale.TextDef)242246);
    }

    private void EnterMap(GameObject go)
    {     
        System.Action action = () => {
            DailyManager.Instance.OnPanelButtonClick(DailyType.KillMonsterNian);
        };
        DailyManager.Instance.NeedUpdateResource((int)DailyManager.Instance.m_NianMapID, action);
    }
}
