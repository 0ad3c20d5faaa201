/*
 * Two static singletons form a one-to-many event hub. SystemCommonEvent holds one UnityEvent per
 * topic: log, fight, egg lottery, UI, ad and settings. SendCommonEvent wraps each Invoke in a
 * typed helper. Because both instances are created by static initializers, listeners outlive scene
 * loads unless their owners remove them.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Advertisements;

/// 系统通用事件机（ 一对多分发）。
public class SendCommonEvent
{
    public static SendCommonEvent Instance = new SendCommonEvent();

    /// 记录日志
    public void SendEvent_GameLog(string log)
    {
        // Each call wraps the string in a fresh parameter object before dispatch.
        SystemCommonEventParameterInfo info = new SystemCommonEventParameterInfo();
        info.GameLog = log;
        SystemCommonEvent.Instance.UEvent_GameLog.Invoke(info);
    }

    ///  准备更改在设置界面的显示
    public void Send_UpdateUILanguageEvent(OpenCloseSettign cmd)
    {
        SystemCommonEvent.Instance.UpdateUILanguageEvent.Invoke(cmd);
    }
    public void SendEvent_GameFight(EventFightInfo info)
    {
        SystemCommonEvent.Instance.GameFightUnityEvent.Invoke(info);
    }

    /// <summary>
    /// 广告类型事件
    /// </summary>
    /// <param name="show">TYPE:ShowResult</param>
    public void SendEvent_AD(ShowResult show)
    {
        // UnityEvent.Invoke runs every listener synchronously before this returns.
        SystemCommonEvent.Instance.GameUnityADEvent.Invoke(show);
    }

    /// 下达UI事件
    public void Send_GameUIEvent(UIParameterInfo msg)
    {
        SystemCommonEvent.Instance.GameUIEvent.Invoke(msg);
    }


}

/// 系统通用事件中心（一对多分发）。
public class SystemCommonEvent
{
    /// <summary>
    /// Created once by the static initializer and never replaced, so every script shares the same
    /// event fields.
    /// </summary>
    public static SystemCommonEvent Instance = new SystemCommonEvent();

    /// 记录游戏日志事件.
    public GameLog UEvent_GameLog = new GameLog();
    ///  游戏核心逻辑事件.
    public GameFightEvent GameFightUnityEvent = new GameFightEvent();
    /// 蛋蛋抽取彩蛋事件.
    public GameEggLottery GameEggLotteryEvent = new GameEggLottery();
    /// 游戏UI事件
    public GameUI GameUIEvent = new GameUI();
    /// 游戏广告事件
    public GameAD GameUnityADEvent = new GameAD();

    /// 准备更改在设置界面的显示
    public UpdateUILanguage UpdateUILanguageEvent = new UpdateUILanguage();
}
