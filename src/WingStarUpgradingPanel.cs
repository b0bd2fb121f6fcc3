/*
 * Drives the wing star-upgrade panel. It reads the wing rank level and total star experience from
 * the player's properties, maps the experience to a star row in the wingstar table, and fills the
 * star labels, cost, property list and progress bar. The two buttons check item and gold stock and
 * send U2GS_WingStarRise; the server's GS2U_WingStarRise reply carries the new experience back
 * into SetData. SetData sets the current and next star rows that IsMaxStarLevel, InitPropItem and
 * the button handlers read, so it runs before any of them.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;

public class WingStarUpgradingPanel : MonoBehaviour
{
    /// <summary>
    /// Animation clip looped on the wing model when the model has it.
    /// </summary>
    const string m_wingModelAniName = "run";
    const string propPath = "UI/Panel/wing/PropItem";

    private Network.NetMessageReg msgReg;

    private int m_currentRankLevel;
    private int m_currentStarLevel = 1;
    private int m_currentStarExp;

    private Vector3 m_wingModelPos = Vector3.zero;
    /// <summary>
    /// Fixed local rotation applied to each loaded wing model.
    /// </summary>
    private Vector3 m_wingModelAngles = new Vector3(-0.82f, 85.9f, -101.5f);

    private int m_wingModelIndex;
    private Transform m_wingModel;
    private Transform m_wingModelPoint;
    
    private Database.Wing m_wingDb;
    private Database.wingstar m_wingStarDb;
    private Database.wingstar m_nextWingStarDb;

    /// <summary>
    /// Placeholder item id; SetCost replaces it with the current star row's cost item before either
    /// button can use it.
    /// </summary>
    private int CostItemId = 4305;
    private int CostCoinId = UILabelTool.Gold;
    
    private Transform m_propList;
    /// <summary>
    /// Layout for new property rows: row i sits at m_propInitPos - m_propDisPos * i, so row 2 is at
    /// (0, -116, 0).
    /// </summary>
    private Vector3 m_propInitPos = new Vector3(0, -26, 0);
    private Vector3 m_propDisPos = new Vector3(0, 45, 0);

    void Awake()
    {
        m_wingModelPoint = transform.FindChild("WingModel");
        m_propList = transform.FindChild("PropList/Panel");
        
        UIEventListener.Get(transform.FindChild("UseBtn").gameObject).onClick = IncreaseWingStarExp;
        UIEventListener.Get(transform.FindChild("UseMoreBtn").gameObject).onClick = IncreaseWingStarExp_OneKey;

        // Routes GS2U_WingStarRise to OnNetMessage for this panel's lifetime; OnDestroy disposes
        // the registration.
        msgReg = new Network.NetMessageReg(new KeyValuePair
            <Network.Messages.MessageType, Network.NetMessageHandler>[]
            {
                Network.NetMessageReg.Bind<Network.Messages.GS2U_WingStarRise>(OnNetMessage),
            }
        );

        InitData();
    }

    /// <summary>
    /// Runs each time the panel is shown. It re-reads rank and experience, but does not update
    /// m_currentRankLevel in the other path, so rank changes reach the property list only through
    /// here.
    /// </summary>
    void OnEnable()
    {
        m_currentRankLevel = GwScene.LPersistentData.props.GetBaseProp<int>(RolebaseAttribute.WingLevel);
        Database.Wing wing = Database.Wing.Get(m_currentRankLevel);
        UpdateWingModel(wing);

        m_currentStarExp = GwScene.LPersistentData.props.GetBaseProp<int>(RolebaseAttribute.PriProp_WingStarExp);
        SetData(m_currentStarExp);
    }

    void OnDestroy()
    {
        msgReg.Dispose();
        msgReg = null;
    }
    
    void OnNetMessage(Network.Messages.GS2U_WingStarRise msg)
    {
        SetData(msg.m_exp);
    }

    /// <summary>
    /// Reuses the loaded model when its model id matches, only restarting the animation. Otherwise
    /// it detaches and unloads the old model and loads the new one. A model id of 0 counts as
    /// nothing loaded.
    /// </summary>
    void UpdateWingModel(Database.Wing wing)
    {
        if (wing != null)
        {
            if (m_wingModelIndex != 0 && m_wingModelIndex == wing.model && m_wingModel != null)
            {
                Animation animation = m_wingModel.GetComponent<Animation>();
                if (animation != null && animation.GetClip(m_wingModelAniName) != null)
                {
                    animation.Play(m_wingModelAniName);
                    animation.wrapMode = WrapMode.Loop;
                }

                return;
            }

            m_wingModelIndex = wing.model;

            if (m_wingModel != null)
            {
                // Detached before unloading so the panel's hierarchy no longer holds it.
                m_wingModel.parent = null;
                UniScene.GameAssetsLoader.Unload(ref m_wingModel);
            }

            string path = GwScene.RoleLoader.EntityInfo.GetWingResourcePath(m_wingModelIndex);

            if (ResourcesUtils.ExistAsset(path, ".prefab"))
            {
                UniScene.ResHolder res = UniScene.GameAssetsLoader.LoadModelFromFile(path);
                if (res)
                {
                    Transform wingT = (UnityEngine.Transform)res;
                    m_wingModel = wingT;
                    wingT.parent = m_wingModelPoint;
                    // The model is loaded at scene scale, so it is enlarged and posed for display
                    // under the UI anchor.
                    wingT.localScale = new Vector3(300f, 300f, 300f);
                    wingT.localPosition = m_wingModelPos;
                    wingT.localEulerAngles = m_wingModelAngles;
                    // NGUITools.SetLayer applies the layer to the whole model hierarchy.
                    NGUITools.SetLayer(wingT.gameObject, UniScene.LayerUtils.UIRole);

                    Animation animation = wingT.GetComponent<Animation>();
                    if (animation != null && animation.GetClip(m_wingModelAniName) != null)
                    {
                        animation.Play(m_wingModelAniName);
                        animation.wrapMode = WrapMode.Loop;
                    }
                }
            }
        }
    }

    void InitData()
    {
        m_currentRankLevel = GwScene.LPersistentData.props.GetBaseProp<int>(RolebaseAttribute.WingLevel);
        m_currentStarExp = GwScene.LPersistentData.props.GetBaseProp<int>(RolebaseAttribute.PriProp_WingStarExp);

        SetData(m_currentStarExp);
    }

    /// <summary>
    /// The star level becomes the id of the last table entry, in key order, whose exp threshold
    /// starExp reaches. For example, keys 1, 2 and 3 with exp 0, 100 and 250 and starExp 120 give
    /// level 2. If no entry matches, the previous level is kept, starting from 1. The next row is
    /// id + 1, and its absence marks max level.
    /// </summary>
    void SetData(int starExp)
    {
        this.m_currentStarExp = starExp;

        List<int> wingStarKeys = Database.wingstar.GetKeys();
        for (int i = 0; i < wingStarKeys.Count; i++)
        {
            Database.wingstar tempWingStarDb = Database.wingstar.Get(wingStarKeys[i]);
            if (starExp >= tempWingStarDb.exp)
            {
                m_currentStarLevel = tempWingStarDb.id;
            }
        }

        m_wingDb = Database.Wing.Get(m_currentRankLevel);
        m_wingStarDb = Database.wingstar.Get(m_currentStarLevel);
        m_nextWingStarDb = Database.wingstar.Get(m_currentStarLevel + 1);

        // These setters read m_wingStarDb and m_nextWingStarDb through IsMaxStarLevel and
        // InitPropItem, so the rows must be assigned above first.
        SetWingStarLabel(m_wingStarDb, m_nextWingStarDb);
        SetCost(m_wingStarDb);
        SetPropList(m_wingDb);
        SetWingStarExp(starExp, m_wingStarDb, m_nextWingStarDb);
    }

    void SetWingStarLabel(Database.wingstar curWingStarDb, Database.wingstar nextWingStarDb)
    {
        if (!IsMaxStarLevel())
        {
            transform.FindChild("StarTransition/Upgrading").gameObject.SetActive(true);
            transform.FindChild("StarTransition/MaxStarLevel").gameObject.SetActive(false);

            transform.FindChild("StarTransition/Upgrading/CurrentStar").GetComponent<UILabel>().text = curWingStarDb.desc;
            transform.FindChild("StarTransition/Upgrading/NextStar").GetComponent<UILabel>().text = nextWingStarDb.desc;
        }
        else
        {
            transform.FindChild("StarTransition/Upgrading").gameObject.SetActive(false);
            transform.FindChild("StarTransition/MaxStarLevel").gameObject.SetActive(true);

            transform.FindChild("StarTransition/MaxStarLevel/CurrentStar").GetComponent<UILabel>().text = curWingStarDb.desc;
        }
    }

    void SetCost(Database.wingstar wingStarDb)
    {
        // Takes the first id in the current row's cost_item list; the buttons then check and spend
        // that item.
        CostItemId= wingStarDb.cost_item.Get<int>(0);
       

        if (!IsMaxStarLevel())
        {
            if (wingStarDb != null)
            {
                GameObject itemContainer = transform.FindChild("Cost/Items").gameObject;
                GameObject costItemObject = ItemSet.SetTipsItem(itemContainer, CostItemId,0,false,true);

                uint existItemNum = (uint)Singleton<Goods.BackpackInfoManager>.Instance.GetItemCountInBag(CostItemId);
                // Each use consumes one item, matching m_itemNum = 1 in IncreaseWingStarExp. With
                // 0 in the bag the label reads 0/1 in red, and with 1 or more it shows in green.
                uint costItemNum = 1;
                UILabel itemNumLabel = transform.FindChild("Cost/Items/Num").GetComponent<UILabel>();
                itemNumLabel.text = string.Format(existItemNum < costItemNum ? "[FF0000]{0}[-]/{1}" : "[00FF00]{0}[-]/{1}", existItemNum, costItemNum);

                UILabel coinLabel = transform.FindChild("Cost/Coin/Num").GetComponent<UILabel>();
                // Gold cost comes from the current star row; UILabelTool formats it for the gold
                // currency id.
                UILabelTool.SetMaterial(coinLabel, CostCoinId, wingStarDb.cost_money);
            }
        }
        else
        {
            // At max level the item icon is still shown but both counters read -/-.
            GameObject itemContainer = transform.FindChild("Cost/Items").gameObject;
            GameObject costItemObject = ItemSet.SetTipsItem(itemContainer, CostItemId, 0, false,true);

            transform.FindChild("Cost/Items/Num").GetComponent<UILabel>().text = "-/-";
            transform.FindChild("Cost/Coin/Num").GetComponent<UILabel>().text = "-/-";
        }
    }

    /// <summary>
    /// Reuses existing child rows and creates new ones only when there are more properties than
    /// rows; surplus rows are hidden. For example, 3 properties and 5 rows fill rows 0–2 and hide
    /// 3–4, while 5 properties and 3 rows reuse rows 0–2 and instantiate rows 3–4.
    /// </summary>
    void SetPropList(Database.Wing wing)
    {
        if (wing != null && wing.addProperty != null)
        {
            int propCount = wing.addProperty.GetArrayCount();

            int childCount = m_propList.childCount;
            DataTable propItemTable;
            if (propCount > childCount)
            {
                for (int i = 0; i < propCount; i++)
                {
                    // An entry that does not read as a DataTable is skipped, so its slot is
                    // neither filled nor, for an existing row, activated.
                    if (wing.addProperty.TryGet<DataTable>(i, out propItemTable))
                    {
                        if (i < childCount)
                        {
                            Transform propItemTransform = m_propList.GetChild(i);
                            propItemTransform.gameObject.SetActive(true);
                            InitPropItem(propItemTransform.gameObject, propItemTable);
                        }
                        else
                        {
                            GameObject propItemObject = null;
                            Object resourceItem = ResourcesManager.sharedInstance.SyncLoadUIAsset<Object>(propPath);
                            if (resourceItem != null)
                            {
                                propItemObject = Instantiate(resourceItem) as GameObject;
                                Transform propItemTransform = propItemObject.transform;
                                propItemTransform.parent = m_propList;
                                // New rows are stacked downward from m_propInitPos by the row
                                // spacing.
                                propItemTransform.localPosition = m_propInitPos -m_propDisPos * i;
                                propItemTransform.localScale = Vector3.one;
                                InitPropItem(propItemObject, propItemTable);
                            }
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < childCount; i++)
                {
                    if (i < propCount)
                    {
                        Transform propItemTransform = m_propList.GetChild(i);
                        propItemTransform.gameObject.SetActive(true);
                        if (wing.addProperty.TryGet<DataTable>(i, out propItemTable))
                        {
                            InitPropItem(propItemTransform.gameObject, propItemTable);
                        }
                    }
                    else
                    {
                        m_propList.GetChild(i).gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows progress within the current star only. For example, current exp 100, next exp 250 and
    /// starExp 160 give 60/150 and a fill of 0.4. At max level the bar is full and reads MAX.
    /// </summary>
    void SetWingStarExp(int starExp, Database.wingstar wingStarDb, Database.wingstar nextWingStarDb)
    {
        if (!IsMaxStarLevel())
        {
            float percent = (float)(starExp - wingStarDb.exp) / (nextWingStarDb.exp - wingStarDb.exp);
            transform.FindChild("ExpProgressBar/Slider").GetComponent<UISprite>().fillAmount = percent;
            transform.FindChild("ExpProgressBar/Text").GetComponent<UILabel>().text = string.Format("{0}/{1}", starExp - wingStarDb.exp, nextWingStarDb.exp - wingStarDb.exp);
        }
        else
        {
            transform.FindChild("ExpProgressBar/Slider").GetComponent<UISprite>().fillAmount = 1;
            transform.FindChild("ExpProgressBar/Text").GetComponent<UILabel>().text = "MAX";
        }
    }

    /// <summary>
    /// Each property row is [property id, value, isPercent]. The row object is renamed to the id
    /// and put on the list's layer. The suffix shows the current star's prop_ratio and, below max,
    /// the next one, as whole percentages: a ratio of 0.15 shows 15%.
    /// </summary>
    void InitPropItem(GameObject go, DataTable item)
    {
        int tableId = 0;
        int value = 0;
        int isPercent = 0;

        if (go != null && item != null && item.TryGet<int>(0, out tableId) && item.TryGet<int>(1, out value) && item.TryGet<int>(2, out isPercent))
        {
            go.name = tableId.ToString();
            go.transform.localScale = Vector3.one;
            go.layer = m_propList.gameObject.layer;


            Database.BattlePropInfo propInfo = Database.BattlePropInfo.Get(tableId);
            if (propInfo != null)
            {
                NGUITools.FindChildComponent<UILabel>(go.transform, "Desc").text = propInfo.desc;

                UILabel descValueLabel = NGUITools.FindChildComponent<UILabel>(go.transform, "Value");
                if (isPercent == 0)
                {
                    if (!IsMaxStarLevel())
                    {
                        descValueLabel.text = string.Format(" {0}[00FF00]+({1:N0}%->{2:N0}%)[-]", value, m_wingStarDb.prop_ratio * 100f, m_nextWingStarDb.prop_ratio * 100f);
                    }
                    else
                    {
                        descValueLabel.text = string.Format(" {0}[00FF00]+({1:N0}%)[-]", value, m_wingStarDb.prop_ratio * 100f);
                    }
                }
                else
                {
                    // Percentage properties store hundredths, so a value of 1250 displays as
                    // 12.5%.
                    if (!IsMaxStarLevel())
                    {
                        descValueLabel.text = string.Format(" {0}%[00FF00]+({1:N0}%->{2:N0}%)[-]", value / 100f, m_wingStarDb.prop_ratio * 100f, m_nextWingStarDb.prop_ratio * 100f);
                    }
                    else
                    {
                        descValueLabel.text = string.Format(" {0}%[00FF00]+({1:N0}%)[-]", value / 100f, m_wingStarDb.prop_ratio * 100f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Single use: stops with a prompt at max level, with no item in the bag, or when gold plus
    /// bind gold is below the current row's cost_money, and otherwise requests one item's worth of
    /// experience.
    /// </summary>
    void IncreaseWingStarExp(GameObject go)
    {
        if (IsMaxStarLevel())
        {
            Singleton<SinglePanelMgr>.Instance.MessagePanel(MsgType.SystemPrompt, Locale.TextManager.GetText_S(Locale.TextDef.WingStarUpgradingPanel_Tip_MaxStarLevel));
            return;
        }

        //有道具  数量足够   
        int itemNum = Singleton<Goods.BackpackInfoManager>.Instance.GetItemCountInBag(CostItemId);
        if (itemNum < 1)
        {
            Singleton<SinglePanelMgr>.Instance.MessagePanel(MsgType.SystemPrompt, Locale.TextManager.GetText_S(Locale.TextDef.WingStarUpgradingPanel_Tip_ItemNotEnough));
            return;
        }


        //货币数量足够
        int haveMoney = GwScene.LPersistentData.props.GetBaseProp<int>(RolebaseAttribute.Gold);
        // Bound and unbound gold are pooled for the cost check.
        haveMoney += GwScene.LPersistentData.props.GetBaseProp<int>(RolebaseAttribute.BindGold);
        if (haveMoney < m_wingStarDb.cost_money)
        {
            Singleton<SinglePanelMgr>.Instance.MessagePanel(MsgType.SystemPrompt, Locale.TextManager.GetText_S(Locale.TextDef.WingStarUpgradingPanel_Tip_MoneyNotEnough));
            return;
        }
      
        Network.Messages.U2GS_WingStarRise msg = new Network.Messages.U2GS_WingStarRise();
        msg.m_itemID = (uint)CostItemId;
        msg.m_itemNum = 1;//每次使用一个物品
        msg.m_firstBind = 0;
        Network.Networker.sharedInstance.SendMessage(msg);
    }

    /// <summary>
    /// Bulk use: asks for just enough items to reach the next star, capped by items in the bag and
    /// by how many uses the pooled gold pays for. For example, next exp 250, current 160 and
    /// itemExp 40 give 90 / 40 = 2 remainder 10, so 3 items are needed. itemExp must be non-zero,
    /// because integer division by zero throws.
    /// </summary>
    void IncreaseWingStarExp_OneKey(GameObject go)
    {
        if (IsMaxStarLevel())
        {
            Singleton<SinglePanelMgr>.Instance.MessagePanel(MsgType.SystemPrompt, Locale.TextManager.GetText_S(Locale.TextDef.WingStarUpgradingPanel_Tip_MaxStarLevel));
            return;
        }

        //升下级需要物品数量计算
        int itemExp = Database.Item.Get(CostItemId).useParam1;
        int needItemNum = 0;
        if (m_nextWingStarDb != null)
        {
            needItemNum = (m_nextWingStarDb.exp - m_currentStarExp) / itemExp;
            if ((m_nextWingStarDb.exp - m_currentStarExp) % itemExp > 0)
            {
                needItemNum++;
            }
        }

        //可以升星几级需要计算
        int canUseItemNum = 0;  //可以使用的物品数量
        if (m_wingStarDb != null)
        {
            int haveItemNum = Singleton<Goods.BackpackInfoManager>.Instance.GetItemCountInBag(CostItemId);
            // One item per use, so every item in the bag is one possible use.
            canUseItemNum = haveItemNum / 1;

            if (canUseItemNum <= 0)
            {
                Singleton<SinglePanelMgr>.Instance.MessagePanel(MsgType.SystemPrompt, Locale.TextManager.GetText_S(Locale.TextDef.WingStarUpgradingPanel_Tip_ItemNotEnough));
                return;
            }

            int haveMoney = GwScene.LPersistentData.props.GetBaseProp<int>(RolebaseAttribute.Gold);
            haveMoney += GwScene.LPersistentData.props.GetBaseProp<int>(RolebaseAttribute.BindGold);

            int canUseGold = 0; //可用的货币数量
            // With a zero cost, gold does not limit the count, so a large cap is used instead of
            // dividing by zero.
            if (m_wingStarDb.cost_money > 0)
            {
                canUseGold = haveMoney / m_wingStarDb.cost_money;
            }
            else
            {
                canUseGold = 99999999;
            }

            if (canUseGold < canUseItemNum)
            {
                canUseItemNum = canUseGold;
            }

            if (canUseItemNum <= 0)
            {
                Singleton<SinglePanelMgr>.Instance.MessagePanel(MsgType.SystemPrompt, Locale.TextManager.GetText_S(Locale.TextDef.WingStarUpgradingPanel_Tip_MoneyNotEnough));
                return;
            }
        }

        Network.Messages.U2GS_WingStarRise msg = new Network.Messages.U2GS_WingStarRise();
        msg.m_itemID = (uint)CostItemId;
        // Sends the smaller of needed and affordable. For example, needing 3 with 5 affordable
        // sends 3, so one click never goes past the next star.
        msg.m_itemNum = (uint)Mathf.Min(needItemNum, canUseItemNum);
        msg.m_firstBind = 0;
        Network.Networker.sharedInstance.SendMessage(msg);
    }

    /// <summary>
    /// Max level means the table has no row for the current star id + 1.
    /// </summary>
    bool IsMaxStarLevel()
    {
        if (m_nextWingStarDb == null)
            return true;
        else
            return false;
    }
}
