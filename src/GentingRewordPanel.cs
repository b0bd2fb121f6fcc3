/*
 * Shows the rewards earned during a Genting match as rows of items that slide into view, plus a
 * bar showing progress toward the next reward. Start caches the label, the scroll parent, the
 * slider and a hidden template row. ProduceNowReword then records the reward id with
 * GentingManager, fills a row with that reward's items, slides it in and pushes the previous row
 * out. Rows are kept in m_haveClone and reused once two exist, so only two copies are ever
 * instantiated. UpdateRefreshSlider is driven from outside with the remaining time.
 */
using System.Collections.Generic;
using Database;
using Daily;
using Locale;
using UnityEngine;

public class GentingRewordPanel : MonoBehaviour
{
    public static GentingRewordPanel Instance;

    private Transform m_nowRewordParent;
    private GameObject m_nowRewordCloneItem;
    private UILabel m_nowRewordLabel;
    private UISprite m_slider;
    private bool m_hasPro;

	/// <summary>
	/// Rows start below view at y = -80, tween up to y = 19, and are pushed to y = 80 when a newer
	/// row replaces them.
	/// </summary>
	private Vector3 m_nowRewordInitPos = new Vector3(127 , -80 , 0);
	private Vector3 m_targetPos = new Vector3(127 , 19 , 0);
	private Vector3 m_hidePos = new Vector3(127 , 80 , 0);

    private List<GameObject> m_haveClone = new List<GameObject>();

	/// <summary>
	/// Length of the refresh interval, in the same units as the remainTime passed to
	/// UpdateRefreshSlider; set from outside.
	/// </summary>
	public int m_nextRewordRefreshTime;

    private int m_currRewordNum = 1;

    void Start()
    {
        Instance = this;

        transform.Find("parent/NowReword/Label").GetComponent<UILabel>().text =
            TextManager.GetText_S(TextDef.TextDefText66628);
        m_nowRewordLabel = transform.Find("parent/NowReword/Label").GetComponent<UILabel>();
        m_nowRewordLabel.text = string.Format(TextManager.GetText_S(TextDef.TextDefText66628), 0);
		
        m_nowRewordParent = transform.Find("parent/NowReword/Scroll View");
        m_slider = transform.Find("parent/Slider/Fore").GetComponent<UISprite>();
        m_nowRewordCloneItem = transform.Find("parent/NowReword/Scroll View/Reword1").gameObject;
        m_nowRewordCloneItem.SetActive(false);
    }

    //取得可复用克隆。
    private GameObject Get()
    {
        // Reuse starts only once two rows exist: the oldest row (index 0) is taken out of the list
        // and filled again. On the first and second calls the list holds 0 and then 1 rows, so a
        // new copy is made each time.
        if (m_haveClone.Count >= 2)
        {
            GameObject go = m_haveClone[0];
            m_haveClone.Remove(go);
            return go;
        }
        return null;
    }

    //产生新奖励的克隆。
    public void ProduceNowReword(int id)
    {
		Singleton<GentingManager>.Instance.HaveGetRewordIDS.Add(id);
		// The label shows id - 1, so reward id 3 is displayed as 2.
		m_nowRewordLabel.text = string.Format(TextManager.GetText_S(TextDef.TextDefText66628) , id-1);
        //产生奖励弹出的系统提示。
		Singleton<SinglePanelMgr>.Instance.MessagePanel (MsgType.SystemPrompt,TextManager.GetText_S (TextDef.TextDefText317518), null, null, 200, MsgPriority.Low,true);

        GameObject go = Get();
        if (go == null)
        {
            go = Instantiate(m_nowRewordCloneItem) as GameObject;
        }
        // i picks slots Item0, Item1, and so on in the order the Reword keys are enumerated, so
        // the template needs one slot per item in the reward.
        int i = 0;
        GentingReward gentRew = GentingReward.Get(id);

        foreach (int k in gentRew.Reword.Keys)
        {
            Transform item = go.transform.Find("Item" + i);
            Database.Item itemdb = Database.Item.Get(k);
            UIResourPath.SetAllIcon(ResourceType.Item, item.Find("Icon").GetComponent<UISprite>(), itemdb.iconPath.ToString());
            UIResourPath.SetAllIcon(ResourceType.Public, item.Find("Que").GetComponent<UISprite>(), "Gridbak_" + itemdb.quality);
            item.Find("Num").GetComponent<UILabel>().text = gentRew.Reword[k].ToString();
            UIEventListener listener = item.Find("Icon").GetComponent<UIEventListener>();
            listener.onClick = OnClick;
            // The item id is kept on the listener so that OnClick can show the tip for this item.
            listener.parameter = itemdb.id;
            i++;
        }
        go.transform.parent = m_nowRewordParent;
		go.transform.localPosition = m_nowRewordInitPos;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);
        // Each call adds a TweenPosition that slides the row from the start position to the
        // visible one in one second.
        TweenPosition tween = go.AddComponent<TweenPosition>();
        tween.enabled = false;
		tween.from = m_nowRewordInitPos;
        tween.to = m_targetPos;
        tween.duration = 1;
        tween.enabled = true;
        tween.Play();

        // The row that was newest before this call (the last in the list) has its tween replaced
        // by one that slides it to the hide position. This runs before go is added, so the new row
        // is never the one hidden.
        if (m_haveClone.Count > 0)
        {
            GameObject lastClone = m_haveClone[m_haveClone.Count - 1];
            TweenPosition tweenDestroy = lastClone.GetComponent<TweenPosition>();
            if (tweenDestroy != null)
            {
                Destroy(tweenDestroy);
            }
			
            TweenPosition hideTween = lastClone.AddComponent<TweenPosition>();
            hideTween.from = m_targetPos;
			hideTween.to = m_hidePos;
            hideTween.duration = 1;
            hideTween.enabled = true;
            hideTween.Play();
        }

        m_haveClone.Add(go);
    }

    //长按点击，查看奖励物品tip
    private void OnClick(GameObject go)
    {
        // parameter holds the item id stored by ProduceNowReword.
        int id = (int)go.GetComponent<UIEventListener>().parameter;

        Singleton<UICommon.BaseTips>.Instance.TipsPanelShow(id, go);
    }

    #region 更新进度条的时间
    public void UpdateRefreshSlider(uint remainTime)
    {
		// The fill is the fraction of the interval already used: an interval of 60 with 15
		// remaining gives 45 / 60 = 0.75.
		m_slider.fillAmount = (float)(m_nextRewordRefreshTime-(long)remainTime)/m_nextRewordRefreshTime;
    }
    #endregion
}
