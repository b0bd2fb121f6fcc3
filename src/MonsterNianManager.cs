/*
 * Singleton holding three flags for the Nian event, with NianIsSurvival kept in step with server
 * messages: an appear message sets it and a next-appear-time message clears it. Initialize
 * registers the handlers and Uninitialize disposes them. IsSelect and HasSelectMonster are written
 * by the Nian panels.
 */
using Common;
using Network;
using Network.Messages;
using Goods;
using GwScene;

public class MonsterNianManager : Singleton<MonsterNianManager>
{
    private NetMessageReg m_msgReg;
    public bool HasSelectMonster = false;
    public bool NianIsSurvival = false;
    /// <summary>
    /// Gates auto-use in MonsterNianPanel.Update. AutoUseTipPanel sets it true when its confirmed
    /// list is non-empty.
    /// </summary>
    public bool IsSelect = false;

    public override void Initialize()
    {
        m_msgReg = new NetMessageReg(
              NetMessageReg.Bind<GS2U_NianAppear>(OnNetMessage),
              NetMessageReg.Bind<GS2U_NianEnterSuc>(OnNetMessage),
              NetMessageReg.Bind<GS2U_NianNextAppearT>(OnNetMessage)

            );
    }

    public override void Uninitialize()
    {
        // The null check and reset make a second Uninitialize call do nothing.
        if (m_msgReg != null)
        {
            m_msgReg.Dispose();
            m_msgReg = null;
        }
    }

    /// <summary>
    /// Request enter the Nian monster map
    /// </summary>
    public void RequestEnterNianMap()
    {
        Network.Messages.U2GS_NianRequestEnter msg = new Network.Messages.U2GS_NianRequestEnter();
        Network.Networker.Instance.SendMessage(msg);
    }

    /// <summary>
    /// receive server feedback for entering the monster nian map
    /// </summary>
    private void OnNetMessage(GS2U_NianEnterSuc msg)
    {

    }

    /// <summary>
    /// GS2U_NianAppear message
    /// </summary>
    private void OnNetMessage(GS2U_NianAppear msg)
    {
        NianIsSurvival = true;
    }

    /// <summary>
    /// GS2U_NianNextAppearT message
    /// </summary>
    private void OnNetMessage(GS2U_NianNextAppearT msg)
    {
        NianIsSurvival = false;
    }
}
