/*
 * Opens or reactivates the Genting matching panel and closes it by type. The class has no other
 * behavior; the panel opens with false as its first flag, unlike the other Genting panels.
 */
using UnityEngine;
using Locale;
using Common;

public class MatchPanel : UIScene {
	public static MatchPanel Open()
	{
		MatchPanel panel = Singleton<Common.UIManager>.Instance.FindUISceneByType<MatchPanel>();
		if (panel == null)
		{
			panel = Singleton<Common.UIManager>.Instance.OpenScene<MatchPanel>("UI/Panel/Genting/MatchPanel", false, true, true);
		}
		else
		{
			panel.gameObject.SetActive(true);
		}
				
		return panel;
	}

	public static void Close ()
	{
		MatchPanel panel = Singleton<Common.UIManager>.Instance.FindUISceneByType<MatchPanel>();
		if (panel != null)
			Singleton<Common.UIManager>.Instance.CloseScene(panel, true);
	}
}
