/// <summary>
/// The keys of the game's saved settings (GameDataManager).
/// </summary>
public enum G_DataType
{
    /// <summary>
    /// Read as text and put after "-v". When no table of that name exists, the shipped one stays in
    /// use.
    /// </summary>
    serverdataVersion,//version of the charge tables: "chargeItems-v<version>" and "item_charge-v<version>" replace the shipped ones
    pay_config_version,//version of the price table: "pay_config-v<version>" replaces the shipped one
    ChannelId,//the store channel the game was published through
    CfgType,//1: Food and Wood are bought with cash only after the player confirms
    Dis,//the run's distance score
    UI_INFO_UIMAIN_NUMBER,//where the player is: 0 on the role screen, 1 in a game, 2 on the activity screen
    PET_SKILL_HIDE,//1: the pet's skill may not be used in a run
    角色金币,//the player's coins (the coin item's count), which catches (river fish) add to
    CULL,//the coins a fish bonus round counts against its lowest (FishAwardLevelManager.awardGold); nothing sets it
}
