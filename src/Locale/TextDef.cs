namespace Locale
{
    /// <summary>
    /// 文本 id: Resources/Data/Text.json 按数值给出文字; 其余 id 以数值强制转换使用
    /// </summary>
    public enum TextDef
    {
        AddBlacklist_14 = 900001,
        CrossCheck_MailForbidden = 900002,
        Error_Feedback = 900003,
        FB_ExitMap = 900004,
        Feedback_Submit_Tip = 900005,
        FinalBattle_AuctionInfoPlayer = 900006,
        FinalBattle_AuctionInfoPlayerBindDia = 900007,
        FinalBattle_AuctionInfoPlayerBindGold = 900008,
        FinalBattle_AuctionInfoPlayerDia = 900009,
        FinalBattle_Cancel_Tip = 900010,
        FinalBattle_Invite_Time = 900011,
        FinalBattle_Lose_Tip1 = 900012,
        FinalBattle_Lose_Tip2 = 900013,
        FinalBattle_MapCD = 900014,
        FinalBattle_Match_Tip = 900015,
        FinalBattle_SourceExchangeSucessed = 900016,
        FinalBattle_Tip_1 = 900017,
        FinalBattle_Tip_2 = 900018,
        FinalBattle_Win_Tip = 900019,
        FinalBattle_auctionWhose = 900020,
        Fun_FinalBattleName = 900021,
        Fun_ReturnTownName = 900022,
        MessageBoxPanel_CancelText = 900023,
        MessageBoxPanel_ConfirmText = 900024,
        PowerSave_Desc = 900025,
        RequestRelived_TeamInvite_confirm = 900026,
        WingStarUpgradingPanel_Tip_ItemNotEnough = 900027,
        WingStarUpgradingPanel_Tip_MaxStarLevel = 900028,
        WingStarUpgradingPanel_Tip_MoneyNotEnough = 900029,
        群雄逐鹿_BuffTips = 900030,
        TextDefText66628 = 66628,
        TextDefText146245 = 146245,
        TextDefText162519 = 162519,
        TextDefText317518 = 317518,
        TextDefText318991 = 318991,
        TextDefText357936 = 357936,
        TextDefText370090 = 370090,
        TextDefText435090 = 435090,
        TextDefText471776 = 471776,
    }
}
