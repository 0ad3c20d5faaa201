/*
 * Declares serializable UnityEvent subclasses, one per payload type, and the small payload classes
 * they pass. The events carry a settings choice, a UI button command, a log entry, fight info, a
 * lottery int or an ad result, and can be set up in the Inspector.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Advertisements;

[System.Serializable]
public class UpdateUILanguage : UnityEvent<OpenCloseSettign>
{

}

[System.Serializable]
public class GameUI : UnityEvent<UIParameterInfo>
{

}

[System.Serializable]
public class GameLog : UnityEvent<SystemCommonEventParameterInfo>
{

}

[System.Serializable]
public class GameFightEvent : UnityEvent<EventFightInfo>
{
}

[System.Serializable]
public class GameEggLottery : UnityEvent<int>
{

}

[System.Serializable]
public class GameAD : UnityEvent<ShowResult>
{

}




/// <summary>
/// Payload for the log event: a command number paired with its log text.
/// </summary>
public class SystemCommonEventParameterInfo
{
    public int CMD { get; set; }

    public string GameLog { get; set; }
}
public class UIParameterInfo
{

    /// <summary>
    /// 指令类型
    /// </summary>
    public int ButtonCMD { get; set; }
}


public class EventFightInfo
{
    /// <summary>
    /// A new payload already names PlayEggAnimation with EggID 0, so a sender that sets neither
    /// field still sends a valid command.
    /// </summary>
    public EnumFightCMD CMD = EnumFightCMD.PlayEggAnimation;
    public int EggID = 0;



}
