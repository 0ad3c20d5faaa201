using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each level's saved result, which the play scene writes and the level select shows as the
/// finished cell's stars.
/// </summary>
public class PlayerLevelTimeDB
{
    public static PlayerLevelTimeDB Instance = new PlayerLevelTimeDB();

    /// <summary>
    /// Level number to its saved result, for every level of the level table; 0 where nothing is saved.
    /// </summary>
    public Dictionary<int, int> GetDict()
    {
        Dictionary<int, int> dict = new Dictionary<int, int>();
        foreach (GameLevelDataTableInfo info in LoadGameConfigDB.Instance.m_GameLevelDataTable.LevelDataTable)
        {
            dict[info.GameLevel] = PlayerPrefs.GetInt("LevelTime_" + info.GameLevel, 0);
        }
        return dict;
    }
}
