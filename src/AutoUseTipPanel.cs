/*
 * Shows a dialog with three toggles, one per banger item, using item ids copied from
 * MonsterNianPanel.Instance. On confirm it rebuilds that panel's AutoUseList. Each toggle flips a
 * bool and the visibility of its tick mark. ClickSure reads the tick marks, keeps only items still
 * in the bag, and sets MonsterNianManager.IsSelect when at least one item remains. Awake clears
 * IsSelect first, so while the dialog is open the panel's Update does no auto-use until the player
 * confirms a non-empty choice.
 */
using Common;
using Database;
using UnityEngine;
using System.Collections.Generic;
using Goods;
using Locale;
using Network.Messages;
using Network;

/// <summary>
/// Dialog where the player ticks which of the three bangers to use automatically. Confirming
/// rewrites MonsterNianPanel.AutoUseList.
/// </summary>
public class AutoUseTipPanel : UIScene
{
    /// <summary>
    /// Toggle state per item. ClickSure reads the tick objects instead, and the Choose handlers
    /// keep the two in step.
    /// </summary>
    private bool m_useSmall = false;
    private bool m_useBig = false;
    private bool m_useZT = false;
    private GameObject m_useSmallGo;
    private GameObject m_useBigGo;
    private GameObject m_useZTGo;
       
    /// <summary>
    /// Item ids in fixed order: index 0 is small, 1 is big and 2 is ZT, matching the indexes
    /// checked in ClickSure.
    /// </summary>
    private List<int> m_IDS = new List<int>();

    

    /// <summary>
    /// Reuses an existing instance by reactivating it rather than opening a second one.
    /// </summary>
    public static AutoUseTipPanel Open()
    {
        AutoUseTipPanel panel = UIManager.Instance.FindUISceneByType<AutoUseTipPanel>();
        if (panel == null)
        {
            panel = UIManager.Instance.OpenScene<AutoUseTipPanel>("UI/Panel/MonsterNian/AutoUseBangerTipPanel", true, true, true);
        }
        else
        {
            panel.gameObject.SetActive(true);
        }
        return panel;
    }

    public static void Close()
    {
        AutoUseTipPanel panel = UIManager.Instance.FindUISceneByType<AutoUseTipPanel>();
        if (panel != null)
        {
            UIManager.Instance.CloseScene(panel, true);
        }
    }

    /// <summary>
    /// Tick marks start hidden, so every toggle begins unticked whatever the current AutoUseList
    /// holds.
    /// </summary>
    void Awake()
    {
        this.m_useSmallGo = base.transform.Find("Anchor/Offset/Item1/Choose/Select").gameObject;
        this.m_useSmallGo.SetActive(false);

        this.m_useBigGo = base.transform.Find("Anchor/Offset/Item2/Choose/Select").gameObject;
        this.m_useBigGo.SetActive(false);

        this.m_useZTGo = base.transform.Find("Anchor/Offset/Item3/Choose/Select").gameObject;
        this.m_useZTGo.SetActive(false);

        base.transform.Find("Anchor/Offset/Item1/Label").GetComponent<UILabel>().text = TextManager.GetText_S((TextDef)207377);

        base.transform.Find("Anchor/Offset/Item2/Label").GetComponent<UILabel>().text = TextManager.GetText_S((TextDef)367677);

        base.transform.Find("Anchor/Offset/Item3/Label").GetComponent<UILabel>().text = TextManager.GetText_S((TextDef)456371);

       

        InitList();
        Init();

        MonsterNianManager.Instance.IsSelect = false;

    }

    /// <summary>
    /// Init banger IDs list
    /// </summary>
    void InitList()
    {
        // Reads MonsterNianPanel.Instance, so that panel must already have run its Awake. The ids
        // are copied once and not refreshed while the dialog exists.
        m_IDS.Add(MonsterNianPanel.Instance.m_smallID);
        m_IDS.Add(MonsterNianPanel.Instance.m_bigID);
        m_IDS.Add(MonsterNianPanel.Instance.m_ztID);
    }

    /// <summary>
    /// item's event
    /// </summary>
    private void Init()
    {
        // Handlers are added with +=, and Init runs only from Awake, so each button gets one
        // subscription per instance.
        UIEventListener.Get(base.transform.Find("Anchor/Offset/Item1/Choose").gameObject).onClick += ChooseSmall;
        UIEventListener.Get(base.transform.Find("Anchor/Offset/Item2/Choose").gameObject).onClick += ChooseBig;
        UIEventListener.Get(base.transform.Find("Anchor/Offset/Item3/Choose").gameObject).onClick += ChooseZT;

        UIEventListener.Get(base.transform.Find("Anchor/Offset/Sure").gameObject).onClick += ClickSure;
    }

    /// <summary>
    /// Choose Small Banger
    /// </summary>
    void ChooseSmall(GameObject go)
    {
        if (m_useSmall)
        {
            m_useSmallGo.SetActive(false);
            m_useSmall = false;
        }
        else
        {
            m_useSmallGo.SetActive(true);
            m_useSmall = true;
        }
    }
    /// <summary>
    /// Choose Big Banger
    /// </summary>
    void ChooseBig(GameObject go)
    {
        if (m_useBig)
        {
            m_useBigGo.SetActive(false);
            m_useBig = false;
        }
        else
        {
            m_useBigGo.SetActive(true);
            m_useBig = true;
        }
    }
    /// <summary>
    /// Choose ZT Banger
    /// </summary>
    void ChooseZT(GameObject go)
    {
        if (m_useZT)
        {
            m_useZTGo.SetActive(false);
            m_useZT = false;
        }
        else
        {
            m_useZTGo.SetActive(true);
            m_useZT = true;
        }
    }

    /// <summary>
    /// Click Sure Button
    /// </summary>
    void ClickSure(GameObject go)
    {
        // The list is cleared before refilling, so an item left unticked here leaves auto-use even
        // if it was chosen before.
        MonsterNianPanel.Instance.AutoUseList.Clear();
        // A ticked item with none in the bag is dropped. For example, if small and ZT are ticked
        // but no ZT is left, the list holds only the small id.
        if (m_useSmallGo.activeSelf && BackpackInfoManager.Instance.GetItemCountInBag(m_IDS[0]) > 0)
        {
            MonsterNianPanel.Instance.AutoUseList.Add(m_IDS[0]);
        }
        if (m_useBigGo.activeSelf && BackpackInfoManager.Instance.GetItemCountInBag(m_IDS[1]) > 0)
        {
            MonsterNianPanel.Instance.AutoUseList.Add(m_IDS[1]);
        }
        if (m_useZTGo.activeSelf && BackpackInfoManager.Instance.GetItemCountInBag(m_IDS[2]) > 0)
        {
            MonsterNianPanel.Instance.AutoUseList.Add(m_IDS[2]);
        }
        // With an empty list IsSelect keeps the false set in Awake, so nothing is auto-used.
        if (MonsterNianPanel.Instance.AutoUseList.Count > 0)
        {
            MonsterNianManager.Instance.IsSelect = true;
        }
        // The dialog closes whether or not anything was chosen.
        Close();
    }

}
