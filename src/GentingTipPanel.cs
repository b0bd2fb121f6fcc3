/*
 * Asks the player to join Genting with a ten-second countdown shown on the cancel button. Awake
 * wires both buttons, builds the cancel text format and starts the countdown. Confirming calls
 * JoinImmediately and closes. Cancelling, or letting the countdown reach zero, shows the
 * not-joined prompt and closes.
 */
using System.Collections;
using Common;
using UnityEngine;
/// <summary>
/// 倒计时面板。
/// </summary>
public class GentingTipPanel : UIScene
{
	/// <summary>
	/// Seconds left: the label shows 10 down to 1, one second apart, and the panel closes after the
	/// tenth wait.
	/// </summary>
	int m_allTime = 10;
	UILabel m_countDown;

	public static GentingTipPanel Open()
    {
		GentingTipPanel panel = Singleton<UIManager>.Instance.FindUISceneByType<GentingTipPanel>();
        if (panel == null)
        {
			panel = Singleton<UIManager>.Instance.OpenScene<GentingTipPanel>("UI/Panel/Genting/GentingTipPanel", true, true, true);
		}
		else
        {
			panel.gameObject.SetActive(true);
		}
		return panel;
	}

	void Awake()
	{
		UIEventListener.Get(transform.Find("Anchor/Offset/Sure").gameObject).onClick += Sure;
        UIEventListener.Get(transform.Find("Anchor/Offset/Cancel").gameObject).onClick += Cancel;
		m_countDown = transform.Find("Anchor/Offset/Cancel/Label").GetComponent<UILabel>();
        transform.Find("Anchor/Offset/info").GetComponent<UILabel>().text = Locale.TextManager.GetText_S(Locale.TextDef.TextDefText146245);//强烈建议你报名名
		// {0} receives the remaining seconds from CountDown.
		m_cancelFormat = Locale.TextManager.GetText_S(Locale.TextDef.TextDefText471776) + "({0})";//取消报名
		StartCoroutine(CountDown());
	}

    private string m_cancelFormat;

	private IEnumerator CountDown()
	{
		while (m_allTime > 0)
		{
			m_countDown.text = string.Format(m_cancelFormat, m_allTime.ToString());
			yield return new WaitForSeconds(1);
			m_allTime--;
		}
		Close();
        Singleton<SinglePanelMgr>.Instance.MessagePanel(MsgType.SystemPrompt, Locale.TextManager.GetText_S(Locale.TextDef.TextDefText357936), null, null, 200, MsgPriority.Low, true);//你没有报名参加
	}

	private void Sure(GameObject go)
	{
		Singleton<GentingManager>.Instance.JoinImmediately();
		Close();
	}

	private void Cancel(GameObject go)
	{
		Singleton<SinglePanelMgr>.Instance.MessagePanel(MsgType.SystemPrompt, Locale.TextManager.GetText_S(Locale.TextDef.TextDefText357936), null, null, 200, MsgPriority.Low, true);//你没有报名参加
		Close();
	}

	private void Close()
	{
		GentingTipPanel panel = Singleton<UIManager>.Instance.FindUISceneByType<GentingTipPanel>();
		// The close request goes through only while a panel of this type is still registered with
		// the UI manager.
		if (panel)
			Singleton<UIManager>.Instance.CloseScene(this, true);
	}
}
