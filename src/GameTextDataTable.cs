using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Offline text table asset with one row per GameTextGUID.
/// </summary>
public class GameTextDataTable : ScriptableObject
{
    /// <summary>
    /// Each row's GameTextLst is indexed by language: entry 0 is English and entry 1 is Chinese.
    /// </summary>
    public List<GameTextDataTableInfo> TextDataTable = new List<GameTextDataTableInfo>();
}

/// <summary>
/// 所有文本离线配置表
/// </summary>
[System.Serializable]
public class GameTextDataTableInfo
{
    /// <summary>
    /// 文本Id
    /// </summary>
    [Tooltip("文本Id")]
    public int GameTextGUID;

    /// <summary>
    /// 美国识别字符
    /// </summary>
    public string LaunguageEN = string.Empty;

    /// <summary>
    /// 中国识别字符
    /// </summary>
    public string LaunguageCH = string.Empty;

    /// <summary>
    /// 文本内容0=en 1=ch
    /// </summary>
    [Tooltip("文本内容0=en 1=ch")]
    public List<string> GameTextLst = new List<string>();

}
