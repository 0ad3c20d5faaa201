using UnityEngine;

/// <summary>
/// 配置
/// </summary>
public class AppConfig
{
    /// 购买操作彩虹皮肤价格
    public static int BuyRolePrice = 200;

    /// 视频广告-距离下次可看的时间(秒为单位)
    public static int LookADDistTotalSeconds = 1200;

    /// 一天总秒数
    public static int OneDayTotalSeconds = 86400;

    /// iOS 的游戏帧率
    public static int TargetFrameRateIOS = 30;

    /// 传送门开始出现数值
    public static float GamePortal_Start = 0.33f;
    // 传送门结束运行
    public static float GamePortal_End = 0.6f;

    /// 奖励中，本场游戏中送的角色ID
    public static int DefaultGiftRoleID = 1;

    /// 奖励中，本场游戏中送的皮肤ID
    public static int DefaultGiftThemeID = 4;

    /// 开始玩游戏
    public static int Button_1_StartGame = 1;

    /// 设置按钮
    public static int Button_2_GameSetting = 2;

    /// 商店
    public static int Button_3_Shop = 3;

    /// 打开另一个游戏
    public static int Button_4_OtherGame = 4;

    /// 设置界面-返回首页
    public static int Button_5_GoMainPage = 5;

    /// 设置界面-分享
    public static int Button_6_Share = 6;

    /// 设置界面-排行榜
    public static int Button_7_OpenRank = 7;

    /// 设置界面-关闭 logo
    public static int Button_8_CloseOurGame = 8;

    /// 彩蛋界面，开一个
    public static int Button_9_OpenTheEggs = 9;

    /// 彩蛋界面，打开寿司
    public static int Button_10_OpenSuShi = 10;

    /// 彩蛋界面，打开木鱼
    public static int Button_11_OpenFish = 11;

    /// 彩蛋界面，打开路
    public static int Button_12_OpenPath = 12;

    /// 彩蛋界面，通过看广告的机会
    public static int Button_101_OpenADforShop = 101;

    /// 商店界面中值显示角色的数量
    public static int ShopMaxRoleCount = 6;
}
