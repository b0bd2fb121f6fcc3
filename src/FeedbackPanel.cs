/*
 * Lets the player pick a feedback category, type a message and send it to the server, with a
 * client-side limit on how often messages go out. Open reuses a panel the UI manager already holds
 * or loads the prefab, but returns null without opening anything when a server boolean setting is
 * true. Awake wires the child widgets first and then fills the category list, so InitTypes relies
 * on the popup that InitEvent found. OnSubmit combines the category index set by OnOption, the
 * input text and the static submit counters to decide whether to build and send a message and
 * close the panel. The counters are static, so the limit carries over when the panel is closed and
 * reopened.
 */
using UnityEngine;
using Common;
using Game.Setting;

internal class FeedbackPanel : UIScene
{
    /// <summary>
    /// Category descriptions in the order Database.UserFeedbackType.GetKeys returns them; a popup
    /// index maps straight into this list.
    /// </summary>
    private System.Collections.Generic.List<string> m_types = new System.Collections.Generic.List<string>();
    private PopupList m_popList;
    private UILabel m_typeLabel;

    /// <summary>
    /// -1 means no category chosen yet, and OnSubmit ignores the click until OnOption sets a valid
    /// index.
    /// </summary>
    private int m_curTypeIndex = -1;
    private UILabel m_wordNum;
    private UIInput m_input;
    /// <summary>
    /// Each window is k_maxTimeInterval long, measured in Time.time seconds.
    /// </summary>
    private const int k_maxSubmitIn30Min = 3;
    /// <summary>
    /// Shared by every panel instance; OnSubmit resets it once more than k_maxTimeInterval seconds
    /// have passed since s_lastSubmitTime.
    /// </summary>
    private static int s_submitCountIn30Min = 0;
    /// <summary>
    /// Stamped only by the first send of a window, so the window is measured from that first send
    /// and not from the latest one.
    /// </summary>
    private static float s_lastSubmitTime = 0.0f;
    private const float k_maxTimeInterval = 30.0f;
    /// <summary>
    /// Upper bound on message length, shown in the counter label and checked in OnSubmit; the lower
    /// bound there is 10 characters.
    /// </summary>
    private const int k_maxWord = 255;

    public static FeedbackPanel Open()
    {
        // When this server setting is true the panel is not opened and callers get null; InitEvent
        // uses the same flag to hide the Log button.
        if (Singleton<GameSettingData>.Instance.TryGetEnumIndexedServerDataFromDict_Bool(1673606u))
            return null;
        // An existing panel is only reactivated, so no second copy is loaded.
        FeedbackPanel panel = Singleton<Common.UIManager>.Instance.FindUISceneByType <FeedbackPanel> ();
        if (panel == null) {
            panel = Singleton<Common.UIManager>.Instance.OpenScene<FeedbackPanel> ("UI/Panel/Feedback/FeedbackPanel", true, true);
        } else {
            panel.gameObject.SetActive(true);
        }

        return panel;
    }

    public static void Close()
    {
        FeedbackPanel panel = Singleton<Common.UIManager>.Instance.FindUISceneByType <FeedbackPanel> ();
        if (panel != null)
            panel.OnClose(null);
    }

    void Awake()
    {
        InitEvent();
        InitTypes();
    }

    private void InitEvent()
    {
        // Each child lookup is checked before use, so a missing widget leaves only that control
        // unwired.
        Transform closeButton = transform.FindChild("Anchor/Close");
        if (closeButton != null)
        {
            UIEventListener.Get(closeButton.gameObject).onClick += OnClose;
        }

        Transform logTransform = transform.FindChild("Anchor/Log");
        if (logTransform)
        {
            UIEventListener.Get(logTransform.gameObject).onClick += OnClickLogPanel;
            // The Log button stays visible only while the server flag is false.
            bool reportLog = Singleton<GameSettingData>.Instance.TryGetEnumIndexedServerDataFromDict_Bool(1673606u);
            logTransform.gameObject.SetActive(!reportLog);
        }

        Transform submitTransform = transform.FindChild("Anchor/Submit");
        if (submitTransform)
        {
            UIEventListener.Get(submitTransform.gameObject).onClick += OnSubmit;
        }

        Transform inputTransform = transform.FindChild("Anchor/Content/Input");
        if (inputTransform)
        {
            m_input = inputTransform.GetComponent<UIInput>();
            if (m_input != null)
            {
                // Keeps the character counter in step with every edit.
                EventDelegate.Add(m_input.onChange, OnInputChanged);
            }
        }

        Transform wordTransform = transform.FindChild("Anchor/Content/Word");
        if (wordTransform)
        {
            m_wordNum = wordTransform.GetComponent<UILabel>();
            if (m_wordNum)
            {
                // The counter starts at zero out of the maximum, e.g. "0/255".
                m_wordNum.text = "0/" + k_maxWord;
            }
        }

        Transform descTransform = transform.FindChild("Anchor/Content/Desc");
        if (descTransform)
        {
            UILabel desc = descTransform.GetComponent<UILabel>();
            if (desc)
            {
                desc.text = Locale.TextManager.GetText_S(Locale.TextDef.Feedback_Submit_Tip);
            }
        }

        Transform optionTransform = transform.FindChild("Anchor/Type/Option");
        if (optionTransform)
        {
            m_popList = optionTransform.GetComponent<PopupList>();
            m_popList.changed += OnOption;
        }

        Transform labelTransform = transform.FindChild("Anchor/Type/Label");
        if (labelTransform)
        {
            m_typeLabel = labelTransform.GetComponent<UILabel>();
        }
    }

    private void InitTypes()
    {
        System.Collections.Generic.List<int> keys = Database.UserFeedbackType.GetKeys();
        for (int i = 0; i < keys.Count; ++i)
        {
            m_types.Add(Database.UserFeedbackType.Get(keys[i]).Desc);
        }

        m_popList.SetOptions(m_types, PopupList.Expanding.Down, null);
    }

    private void OnOption(int index, GameObject option)
    {
        // The popup position is used directly as the index into m_types, which matches because the
        // popup options were built from that list.
        m_curTypeIndex = index;
        if (m_typeLabel)
        {
            m_typeLabel.text = m_types[index];
        }
    }

    private void OnSubmit(GameObject go)
    {
        // Window expiry, e.g. a window started at time 100; a submit at 131 resets the count to 0
        // because 31 > 30.
        if (Time.time - s_lastSubmitTime > FeedbackPanel.k_maxTimeInterval)
        {
            s_submitCountIn30Min = 0;
        }

        // Once the limit is reached inside the window, an error is shown and nothing is sent: with
        // sends at 100, 105 and 110, a fourth at 120 is refused and one at 131 goes through after
        // the reset.
        if (s_submitCountIn30Min >= FeedbackPanel.k_maxSubmitIn30Min)
        {
            Singleton<SinglePanelMgr>.Instance.MessagePanel(MsgType.SystemPrompt, Locale.TextManager.GetText_S(Locale.TextDef.Error_Feedback));
            return;
        }
        else if (m_curTypeIndex >= 0 && m_curTypeIndex < m_types.Count
            && m_input != null)
        {
            // This branch runs only with a chosen category and an input widget, otherwise the
            // click does nothing; text shorter than 10 or longer than k_maxWord characters brings
            // up the tip text instead of sending.
            if (m_input.value.Length < 10 || m_input.value.Length > FeedbackPanel.k_maxWord)
            {
                Singleton<SinglePanelMgr>.Instance.MessagePanel(MsgType.SystemPrompt, Locale.TextManager.GetText_S(Locale.TextDef.Feedback_Submit_Tip));
            }
            else
            {
                Network.Messages.U2GS_PlayerCoupleBack msg = new Network.Messages.U2GS_PlayerCoupleBack();
                // Server category ids are one-based, so the first popup entry, index 0, is sent as
                // 1.
                msg.m_cbType = (uint)(m_curTypeIndex + 1);
                msg.m_cbContent = m_input.value;
                Network.Networker.Instance.SendMessage(msg);
                // The input is cleared and the send counted only after the message is handed to
                // the networker.
                m_input.value = string.Empty;
                ++s_submitCountIn30Min;
                // Only the first send of a window stamps the time, which opens a new window.
                if (s_submitCountIn30Min == 1)
                {
                    s_lastSubmitTime = Time.time;
                }

                // Only a successful send closes the panel; refused or too short messages leave it
                // open for editing.
                OnClose(null);
            }
        }
    }

    private void OnInputChanged()
    {
        if (m_wordNum)
        {
            // Shows the current length against the maximum, e.g. "42/255".
            m_wordNum.text = m_input.value.Length + "/" + k_maxWord;
        }
    }

    private void OnClose(GameObject go)
    {
        Singleton<Common.UIManager>.Instance.CloseScene(this, true);
    }

    private void OnClickLogPanel(GameObject go)
    {
        LogReportPanel.Open();
    }
}
