/*
 * Drives a `Client` with scripted server messages and checks how the wing panel and its star page
 * react. `Winged` is the shared setup: a client already at wing level 2 with 150 star exp, plus
 * any extra messages. Each test then sends more messages, clicks UI paths and reads labels.
 * Labels, sprites and requests sent back to the server are the only things checked.
 */
using UnityEngine;
using Xunit;

public class WingTests
{
    /// <summary>
    /// Path prefix for the star page; `TrimEnd` strips the final slash to reach the page object
    /// itself.
    /// </summary>
    private const string Star = "WingPanel/Star/";

    /// <summary>
    /// Sends the base wing state before `more`, so extra messages can override it. The caller owns
    /// the returned client and disposes it with `using`.
    /// </summary>
    private static Client Winged(params string[] more)
    {
        Client client = new Client();
        client.Send("GS2U_RoleProp {\"m_type\":\"WingLevel\",\"m_value\":2}", "GS2U_RoleProp {\"m_type\":\"PriProp_WingStarExp\",\"m_value\":150}");
        client.Send(more);
        return client;
    }

    [Fact]
    public void WingPropsUpdateTheOpenPanel()
    {
        using (Client client = Winged("GS2U_AddNormalItemToBag {\"m_item\":{\"m_uid\":9,\"m_id\":4305,\"m_count\":3}}"))
        {
            client.Send("GS2U_RoleProp {\"m_type\":\"WingLevel\",\"m_value\":1}", "GS2U_RoleProp {\"m_type\":\"PriProp_WingExp\",\"m_value\":7}");
            Assert.True(client.Click("MainPanel/TopRight/ActivityOffset/MenuTwo/Wing"));
            Assert.Equal("1", client.Text("WingPanel/Level"));
            Assert.Equal("3", client.Text("WingPanel/ItemNum"));
            client.Send("GS2U_RoleProp {\"m_type\":\"WingLevel\",\"m_value\":2}", "GS2U_RoleProp {\"m_type\":\"PriProp_WingExp\",\"m_value\":120}",
                "GS2U_RoleProp {\"m_type\":\"Gold\",\"m_value\":2000}");
            Assert.Equal("2", client.Text("WingPanel/Level"));
            // After level 2 and 120 exp arrive, the label reads "120/300".
            Assert.Equal("120/300", client.Text("WingPanel/Exp"));
            Assert.Equal("[FF0000]2000[-]/3000", client.Text("WingPanel/Money"));
            client.Send("GS2U_RoleProp {\"m_type\":\"BindGold\",\"m_value\":1500}");
            // The money label adds `Gold` and `BindGold` together: 2000 alone shows red against
            // 3000, while 2000+1500=3500 shows green.
            Assert.Equal("[00FF00]3500[-]/3000", client.Text("WingPanel/Money"));

            // Overwrites the label by hand so the next step can show that re-sending an unchanged
            // level 2 does not rewrite it.
            client.Find("WingPanel/Level").GetComponent<UILabel>().text = "x";
            client.Send("GS2U_RoleProp {\"m_type\":\"WingLevel\",\"m_value\":2}");
            Assert.Equal("x", client.Text("WingPanel/Level"));

            // Re-adding uid 9 with count 8 replaces the shown count rather than adding to the
            // earlier 3.
            client.Send("GS2U_AddNormalItemToBag {\"m_item\":{\"m_uid\":9,\"m_id\":4305,\"m_count\":8}}");
            client.Send("GS2U_WingExpChange {\"m_num\":5}");
            Assert.Equal("8", client.Text("WingPanel/ItemNum"));
            Assert.Equal("+5", client.Text("WingPanel/ExpChange"));
            // The "+5" gain label must be hidden once 1.6 seconds have passed.
            client.Wait(1.6f);
            Assert.False(client.Find("WingPanel/ExpChange").activeSelf);

            // Once the panel is closed, level updates still reach `wingPanelLogic.nowLevel`.
            client.Click("WingPanel/Close");
            client.Send("GS2U_RoleProp {\"m_type\":\"WingLevel\",\"m_value\":3}", "GS2U_RoleProp {\"m_type\":\"Gold\",\"m_value\":1}");
            client.Send("GS2U_WingExpChange {\"m_num\":5}");
            Assert.Equal(3, GameMain.wingPanelLogic.nowLevel);
        }
    }

    [Fact]
    public void StarPageShowsCostsPropsAndSendsUses()
    {
        using (Client client = Winged())
        {
            WingPanel.Open();
            Assert.Equal("二星", client.Text(Star + "StarTransition/Upgrading/CurrentStar"));
            Assert.Equal("三星", client.Text(Star + "StarTransition/Upgrading/NextStar"));
            Assert.Equal("[FF0000]0[-]/1", client.Text(Star + "Cost/Items/Num"));
            Assert.Equal("14305", client.Find(Star + "Cost/Items/TipsItem").GetComponent<UISprite>().spriteName);
            Assert.Equal("[FF0000]0[-]/200", client.Text(Star + "Cost/Coin/Num"));
            Assert.Equal(" 400[00FF00]+(10%->15%)[-]", client.Text(Star + "PropList/Panel/1/Value"));
            Assert.Equal(" 15%[00FF00]+(10%->15%)[-]", client.Text(Star + "PropList/Panel/2/Value"));
            Assert.Equal("防御", client.Text(Star + "PropList/Panel/3/Desc"));
            // Star exp 150 is shown as 50/200, and the slider fill is 50/200 = 0.25.
            Assert.Equal("50/200", client.Text(Star + "ExpProgressBar/Text"));
            Assert.Equal(0.25f, client.Find(Star + "ExpProgressBar/Slider").GetComponent<UISprite>().fillAmount);
            Transform model = client.Find(Star + "WingModel/wing_2(Clone)").transform;
            Assert.Equal("run", model.GetComponent<Animation>().playing);
            Assert.Equal(WrapMode.Loop, model.GetComponent<Animation>().wrapMode);

            // With no items, the click only raises a prompt and sends no request.
            client.Click(Star + "UseBtn");
            Assert.Equal("材料不足", client.Text("PromptPanel/Text"));
            client.Send("GS2U_AddNormalItemToBag {\"m_item\":{\"m_uid\":9,\"m_id\":4305,\"m_count\":30}}");
            // Items now suffice but gold does not, so this click also sends nothing.
            client.Click(Star + "UseMoreBtn");
            Assert.Equal("金币不足", client.Text("PromptPanel/Text"));
            client.Send("GS2U_RoleProp {\"m_type\":\"Gold\",\"m_value\":500}", "GS2U_RoleProp {\"m_type\":\"BindGold\",\"m_value\":100}");
            // With 500+100 gold, UseBtn sends 1 item and UseMoreBtn sends 3. At 100000 gold,
            // UseMoreBtn sends 15, so the batch size depends on money held.
            client.Click(Star + "UseBtn");
            client.Click(Star + "UseMoreBtn");
            client.Send("GS2U_RoleProp {\"m_type\":\"Gold\",\"m_value\":100000}");
            client.Click(Star + "UseMoreBtn");
            Assert.Equal(new[] { "U2GS_WingStarRise {\"m_itemID\":4305,\"m_itemNum\":1,\"m_firstBind\":0}",
                "U2GS_WingStarRise {\"m_itemID\":4305,\"m_itemNum\":3,\"m_firstBind\":0}",
                "U2GS_WingStarRise {\"m_itemID\":4305,\"m_itemNum\":15,\"m_firstBind\":0}" }, client.Sent(3));

            // Exp 650 puts the page into its max-star layout, and cost and progress labels become
            // placeholders.
            client.Send("GS2U_WingStarRise {\"m_exp\":650}");
            Assert.True(client.Find(Star + "StarTransition/MaxStarLevel").activeSelf);
            Assert.Equal("四星", client.Text(Star + "StarTransition/MaxStarLevel/CurrentStar"));
            Assert.Equal("MAX", client.Text(Star + "ExpProgressBar/Text"));
            Assert.Equal("-/-", client.Text(Star + "Cost/Coin/Num"));
            Assert.Equal(" 400[00FF00]+(20%)[-]", client.Text(Star + "PropList/Panel/1/Value"));
            client.Click(Star + "UseBtn");
            Assert.Equal("已达到最高星级", client.Text("PromptPanel/Text"));
            // The click at max star only prompts, so the three earlier requests are still all the
            // server has.
            Assert.Equal(3, client.server.Received.Length);
        }
        // Edits a shared database row, so it is set back to 2 inside the second client block.
        Database.Wing wing = Database.Wing.Get(2);
        wing.model = 9;
        using (Client client = Winged())
        {
            WingPanel.Open();
            // The exp update arrives while the star page is inactive. After the page is
            // reactivated it must still show "MAX".
            client.Find(Star.TrimEnd('/')).SetActive(false);
            client.Send("GS2U_RoleProp {\"m_type\":\"PriProp_WingStarExp\",\"m_value\":650}");
            client.Find(Star.TrimEnd('/')).SetActive(true);
            wing.model = 2;
            Assert.Equal("MAX", client.Text(Star + "ExpProgressBar/Text"));
        }
    }
}
