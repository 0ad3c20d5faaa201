/*
 * An asset that stores a list of game items. Each item entry holds Chinese and English names,
 * descriptions and sprites, an integer id, and the level at which the item is first hinted, which
 * defaults to 2.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameElementTable : ScriptableObject
{
    // 道具信息
    public List<GameElementDataTableInfo> ElementDataTable = new List<GameElementDataTableInfo>();
}

/// <summary>
/// 道具信息
/// </summary>
[System.Serializable]
public class GameElementDataTableInfo
{
    /// 道具名称中文
    [Tooltip("道具名称中文")]
    public string ElementNameCh;

    /// 道具名称英文
    [Tooltip("道具名称英文")]
    public string ElementNameEn;

    /// 道及描述中文
    [Tooltip("道及描述中文")]
    public string DirctionCh;

    /// 道及描述英文
    [Tooltip("道具描述英文")]
    public string DirctionEn;

    /// 道具图片英文
    [Tooltip("道具图片英文")]
    public Sprite ElementSpriteCh;

    /// 道具图片英文
    [Tooltip("道具图片英文")]
    public Sprite ElementSpriteEn;

    // 测试ID
    [Tooltip("Id")]
    public int GameElementId = 1;


    /// <summary>
    /// 道具提示关卡
    /// </summary>
    [Tooltip("道具提示关卡")]
    public int FirstShowLevel = 2;
}
