/*
 * Shows the shop page. Awake publishes Instance, and Start sets the background from the current
 * theme's image and the coin label from CoinCount. RefreshState goes through the theme items: the
 * open item that is the current theme hides its status text, other open items show the unlock
 * marker, and then the background refreshes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Panel_Shop : MonoBehaviour
{
    public static Panel_Shop Instance = null;

    /// <summary>
    /// 主题图片
    /// </summary>
    public Image ThemeBg;

    public List<ShopThemeItem> ThemeItemList = new List<ShopThemeItem>();

    public Text GoldRMBCount;

    


    // Use this for initialization
    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        RefreshBg();
        RefreshGoldRMB();
    }

    public void RefreshGoldRMB()
    {
        if(GoldRMBCount != null)
        {
            GoldRMBCount.text = PlayerAccountDB.CoinCount.ToString();
        }
    }

    void RefreshBg()
    {
        ThemeInfo t = PlayerAccountDB.GetThemeInfo();
        if(ThemeBg != null)
        {
            ThemeBg.sprite = t.BgImage;
        }
    }

    /// <summary>
    /// 刷新每个主题的状态
    /// </summary>
    public void RefreshState()
    {
        int _theme = PlayerAccountDB.CurrentTheme;
        for (int i = 0; i < ThemeItemList.Count; i++)
        {
            ShopThemeItem item = ThemeItemList[i];

            if (item != null)
            {
                // Only items in the Open state change here. Items in other states keep whatever
                // state text they already show.
                if(item.m_EnumItemState == ShopThemeItem.EnumItemState.Open)
                {
                    // 如果是当前的主题那么就屏蔽成功解锁的标示
                    if (item.ThemeID == _theme)
                    {
                        item.HideStateText();
                    }
                    // 不是当前就显示解锁成功标示
                    else
                    {
                        item.ShowSuccessUnlock();
                    }
                }
            }
        }
        RefreshBg();
    }


}
