/// <summary>
/// Tracks the local player's wing level and pushes attribute changes to the wing panel while it is
/// open. EnterGameCreateMsg subscribes WingLevelChange to integer attribute changes and
/// QuitGameDestroyMsg removes it. The handler updates the cached level on WingLevel changes and
/// refreshes level, experience or money on the panel, which it looks up through SinglePanelMgr each
/// time. BackToLoginClearData resets the cached level so the next read fetches it again from the
/// player's properties.
/// </summary>
public class WingPanelLogic
{
    /// <summary>
    /// Zero means not loaded yet, so the getter reads WingLevel from the persistent properties; a
    /// real level of 0 is re-read on every access.
    /// </summary>
    public int nowLevel
    {        
        get
        {
            if(m_nowLevel==0)
            {
                m_nowLevel= GwScene.LPersistentData.props.GetBaseProp<int>(RolebaseAttribute.WingLevel);
            }

            return m_nowLevel;
        }
        set
        {
            m_nowLevel = value;
        }
    }

    private int m_nowLevel=0;

    public  void Initialize()
    {
    }
    public  void Uninitialize()
    {
    }
  
    public void EnterGameCreateMsg()
    {
        // Every EnterGameCreateMsg must be paired with QuitGameDestroyMsg, or the handler runs
        // twice per attribute change.
        Game.Sig.property.slot_AttributeChange_int += WingLevelChange;
    }

    public void QuitGameDestroyMsg()
    {
        Game.Sig.property.slot_AttributeChange_int -= WingLevelChange;
    }


    public void EnterToLoginInitData()
    {

    }
    /// <summary>
    /// Resets the cache so the next login's player level is read fresh instead of carrying over.
    /// </summary>
    public void BackToLoginClearData()
    {
        nowLevel = 0;
    }

    /// <summary>
    /// Only local-player events are handled; one event can match at most one of the three attribute
    /// checks below.
    /// </summary>
    private void WingLevelChange(GwScene.Character character, RolebaseAttribute type, int value, bool relativeValue)
    {
        if (character.IsLocalPlayer())
        {
            if (type == RolebaseAttribute.WingLevel )
            {
                // An unchanged level is ignored, so the panel is not redrawn for repeated values.
                if (value == nowLevel)
                {
                    return;
                }
                nowLevel = value;

                WingPanel wingPanel = Singleton<SinglePanelMgr>.Instance.TryGetWingPanel();
                if (wingPanel != null)
                {
                    wingPanel.UpdateLevel( value,false );
                }
             }

            if (type == RolebaseAttribute.PriProp_WingExp)
            {
                WingPanel wingPanel = Singleton<SinglePanelMgr>.Instance.TryGetWingPanel();
                if (wingPanel != null)
                {
                    wingPanel.UpdateExp(value,nowLevel);
                }
            }

            if (type == RolebaseAttribute.Gold || type == RolebaseAttribute.BindGold)
            {
                WingPanel wingPanel = Singleton<SinglePanelMgr>.Instance.TryGetWingPanel();
                if (wingPanel != null)
                {
                    wingPanel.UpdateMoney(nowLevel);
                }
            }
        }
    }

    /// <summary>
    /// Refreshes the selected item count and shows the experience gain only when the wing panel
    /// exists.
    /// </summary>
    public void WingExpChangeShow(int num)
    {
        WingPanel wingPanel = Singleton<SinglePanelMgr>.Instance.TryGetWingPanel();
        if(wingPanel!=null)
        {
            wingPanel.UpdateSelectItemNum();
            wingPanel.ShowExpChange( num);
        }
       
    }

    public void Tick(float deltaTime)
    {

    }    
}
