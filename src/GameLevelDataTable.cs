using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Level table asset. Each row holds the hearts needed to unlock the level, the step counts for one
/// to three stars, colour ids (1 red to 5 black) and the ids of items that appear.
/// </summary>
public class GameLevelDataTable : ScriptableObject
{
    // 关卡数据
    public List<GameLevelDataTableInfo> LevelDataTable = new List<GameLevelDataTableInfo>();
}

/// <summary>
/// 关卡配置表信息
/// </summary>
[System.Serializable]
public class GameLevelDataTableInfo
{
    /// <summary>
    /// 关数Id
    /// </summary>
    [Tooltip("关数Id")]
    public int GameLevel;

    /// <summary>
    /// 解锁当前关卡需要多少心
    /// </summary>
    [Tooltip("解锁当前关卡需要多少心")]
    public int UnlockLevelNeedStar;

    /// <summary>
    /// 最佳步数
    /// </summary>
    [Tooltip("最佳步数")]
    public int BestCount;

    /// <summary>
    /// 一星步数
    /// </summary>
    [Tooltip("一星步数")]
    public int OneStarCount;

    /// <summary>
    /// 二星步数
    /// </summary>
    [Tooltip("二星步数")]
    public int TwoStarCount;

    /// <summary>
    /// 三星步数
    /// </summary>
    [Tooltip("三星步数")]
    public int ThreeStarCount;

    /// 颜色Id,1红色，2蓝色，3绿色，4白色，5黑色
    [Tooltip("颜色Id,1红色，2蓝色，3绿色，4白色，5黑色")]
    public List<int> colorIdList = new List<int>();



    /// <summary>
    /// 本关出现道具的ID
    /// </summary>
    [Tooltip("本关出现道具的ID")]
    public List<int> HaveProIdpList = new List<int>();


}
