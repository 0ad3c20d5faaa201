using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI asset holding the panel prefabs, every theme, the button-pressed and shop-locked tint
/// colours, and the roles the shop sells.
/// </summary>
public class GameUIDataTable : ScriptableObject
{
    /// <summary>
    /// The settings, shop and other-game panels are built from these prefabs.
    /// </summary>
    [Tooltip("Setting")]
    public GameObject UISetting_Prefab;

    [Tooltip("Shop")]
    public GameObject UIShop_Prefab;

    [Tooltip("Other Game")]
    public GameObject UIOtherGame_Prefab;

    /// 主题包装所有信息
    public List<ThemeInfo> ThemeList = new List<ThemeInfo>();

    // UI 按钮按下去的颜色
    public Color ButtonOnDown = Color.gray;

    // 商店锁住的角色颜色
    public Color ShopLockMaskColor = Color.gray;
	
	/// <summary>
	/// Each entry links a display prefab to the role ID used for saving. Price defaults to 200,
	/// matching AppConfig.BuyRolePrice, but the two values are set separately.
	/// </summary>
	public List<ShopBuyRoleInfo> ShopRoleList = new List<ShopBuyRoleInfo>();
}

/// <summary>
/// 商店显示的角色数据
/// </summary>
[System.Serializable]
public class ShopBuyRoleInfo
{
    // 角色预制体，用于显示
    [Tooltip("Role Prefab")]
    public GameObject RolePrefab;

    // 角色ID，用于存储关联
    public int ID = 1;

    // 购买需要的价格
    [Tooltip("价钱")]
    public int Price = 200;

}

/// <summary>
///  主题包所有信息
/// </summary>
[System.Serializable]
public class ThemeInfo
{
    /// <summary>
    /// 主题Id
    /// </summary>
    public int ID = 1;

    /// <summary>
    /// 主题名称
    /// </summary>
    [Tooltip("主题名")]
    public string Name = "春天";

    /// <summary>
    /// 解锁的关卡
    /// </summary>
    [Tooltip("解锁的关卡")]
    public int UnlockLevel = 1;

    /// <summary>
    /// 主题背景
    /// </summary>
    [Tooltip("主题背景")]
    public Sprite BgImage;

    /// <summary>
    /// 主题背景遮罩
    /// </summary>
    [Tooltip("主题背景遮罩")]
    public Sprite BgzhezhaoImage;

    /// <summary>
    /// 主题背景动画
    /// </summary>
    [Tooltip("主题背景动画")]
    public GameObject AnimPrefab;

    /// <summary>
    /// 地图背景
    /// </summary>
    [Tooltip("地图背景")]
    public Sprite MapBgImage;

    /// <summary>
    ///  格子图片
    /// </summary>
    [Tooltip("格子图片")]
    public Sprite GeZiImage;

    /// <summary>
    /// 显示路径图片
    /// </summary>
    [Tooltip("显示路径图片")]
    public Sprite ShowPathImage;

    /// <summary>
    /// 提示路径图片
    /// </summary>
    [Tooltip("提示路径图片")]
    public Sprite TiShiImage;

    /// <summary>
    /// 特殊背景
    /// </summary>
    [Tooltip("特殊背景")]
    public Sprite SpecialBgImage;

    /// <summary>
    /// 路标图片
    /// </summary>
    [Tooltip("路标图片")]
    public Sprite LuBiaoImage;


    /// <summary>
    /// 盖子图片
    /// </summary>
    [Tooltip("盖子图片")]
    public Sprite GaiziImage;

    /// <summary>
    /// 特效预制体
    /// </summary>
    [Tooltip("特效预制体")]
    public GameObject EffextPrefab;
}
