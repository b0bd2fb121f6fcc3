using Common;
using GwScene;
using Locale;
using UnityEngine;

/// <summary>
/// 翅膀: 等级、经验、升级花费、培养道具数量; 升星页为 WingStarUpgradingPanel
/// </summary>
public class WingPanel : UIScene
{
    private const float ExpChangeSeconds = 1.5f;

    public static WingPanel Open()
    {
        WingPanel panel = UIManager.Instance.FindUISceneByType<WingPanel>();
        if (panel == null)
        {
            panel = UIManager.Instance.OpenScene<WingPanel>("UI/Panel/wing/WingPanel");
        }
        return panel;
    }

    void Awake()
    {
        UIEventListener.Get(transform.Find("Close").gameObject).onClick = go => UIManager.Instance.CloseScene(this);
        transform.Find("ExpChange").gameObject.SetActive(false);
        int level = LPersistentData.props.GetBaseProp<int>(RolebaseAttribute.WingLevel);
        UpdateLevel(level, false);
        UpdateExp(LPersistentData.props.GetBaseProp<int>(RolebaseAttribute.PriProp_WingExp), level);
        UpdateMoney(level);
        UpdateSelectItemNum();
    }

    /// <summary>
    /// Shows the wing level. The flag is the client's level-up effect, which the UI here does not play.
    /// </summary>
    public void UpdateLevel(int level, bool flag)
    {
        transform.Find("Level").GetComponent<UILabel>().text = level.ToString();
    }

    /// <summary>
    /// Shows the exp against the level's need.
    /// </summary>
    public void UpdateExp(int exp, int level)
    {
        Database.Wing wing = Database.Wing.Get(level);
        transform.Find("Exp").GetComponent<UILabel>().text = exp + "/" + (wing != null ? wing.exp : 0);
    }

    /// <summary>
    /// Shows the level's cost against the player's gold and bound gold.
    /// </summary>
    public void UpdateMoney(int level)
    {
        Database.Wing wing = Database.Wing.Get(level);
        UILabelTool.SetMaterial(transform.Find("Money").GetComponent<UILabel>(), UILabelTool.Gold, wing != null ? wing.cost_money : 0);
    }

    /// <summary>
    /// Shows how many of the level's feed item the bag holds.
    /// </summary>
    public void UpdateSelectItemNum()
    {
        Database.Wing wing = Database.Wing.Get(LPersistentData.props.GetBaseProp<int>(RolebaseAttribute.WingLevel));
        int count = wing != null ? Goods.BackpackInfoManager.Instance.GetItemCountInBag(wing.feed_item) : 0;
        transform.Find("ItemNum").GetComponent<UILabel>().text = count.ToString();
    }

    /// <summary>
    /// Shows "+num" for a moment.
    /// </summary>
    public void ShowExpChange(int num)
    {
        GameObject change = transform.Find("ExpChange").gameObject;
        change.GetComponent<UILabel>().text = "+" + num;
        change.SetActive(true);
        CancelInvoke("HideExpChange");
        Invoke("HideExpChange", ExpChangeSeconds);
    }

    void HideExpChange()
    {
        transform.Find("ExpChange").gameObject.SetActive(false);
    }
}
