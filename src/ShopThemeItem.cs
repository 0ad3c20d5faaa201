/*
 * A shop tile for one theme that shows whether the theme is unlocked, in use or locked, and
 * selects it on click. Start reads the saved press color and calls ShowState. ShowState checks the
 * saved unlock list, sets the tile state and writes the localized status text; the status text and
 * mask are shown and hidden together. Clicking an unlocked tile stores it as the current theme and
 * asks the shop panel to refresh; press and release tint the tile and its sub-images.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopThemeItem : MonoBehaviour
{
    public enum EnumItemState
    {
        Close = 1,
        Open = 2,
        CurrentUse = 3,
    }
    public EnumItemState m_EnumItemState = EnumItemState.Close;
    /// <summary>
    /// 主题ID
    /// </summary>
    public int ThemeID = 0;

    public Transform StateTrans;
    public Text StateText;

    public Transform MaskImg;

    public Color ColorOnDown = Color.green;
    public Color ColorOnUp = Color.white;

    public List<Image> SubImgList = new List<Image>();
    private Image CurrentImg = null;
    List<int> UnlockList = new List<int>();
    // Use this for initialization
    void Start()
    {
        CurrentImg = this.GetComponent<Image>();
        // The saved setting replaces the press color set in the inspector.
        ColorOnDown = PlayerAccountDB.GetButtonOnDownColor();
        ShowState();
    }

    void ShowMaskImg()
    {
        if (MaskImg != null)
        {
            MaskImg.gameObject.SetActive(true);
        }
    }

    void HideMaskImg()
    {
        if (MaskImg != null)
        {
            MaskImg.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 隐藏状态文本
    /// </summary>
    public void HideStateText()
    {
        if (StateTrans != null)
        {
            StateTrans.gameObject.SetActive(false);
        }
        HideMaskImg();
    }


    /// <summary>
    /// 显示状态文本
    /// </summary>
    public void ShowStateText()
    {
        if (StateTrans != null)
        {
            StateTrans.gameObject.SetActive(true);
        }
        ShowMaskImg();
    }

    public void ShowSuccessUnlock()
    {
        ShowStateText();
        GameTextDataTableInfo ginfo = LoadGameConfigDB.Instance.GetLanguageInfo(3);
        if (PlayerAccountDB.SettingLaunguage == 0)
        {
            ShowStateText(ginfo.LaunguageEN);
        }
        else
        {
            ShowStateText(ginfo.LaunguageCH);
        }
    }

    void ShowState()
    {
        UnlockList = PlayerAccountDB.GetShopThemeUnlockList();
        //如果已经解锁
        if (UnlockList.Contains(ThemeID) == true)
        {
            m_EnumItemState = EnumItemState.Open;
            ShowSuccessUnlock();
            if (PlayerAccountDB.CurrentTheme == ThemeID)
            {
                HideStateText();
            }
        }
        else//未解锁
        {
            m_EnumItemState = EnumItemState.Close;
            ThemeInfo spInfo = PlayerAccountDB.GetThemeInfoByID(ThemeID);

            // Language entry 4 is joined with the unlock level. For level 5 this gives the text
            // then 5 in English, and 5 then the text otherwise.
            GameTextDataTableInfo ginfo = LoadGameConfigDB.Instance.GetLanguageInfo(4);
            if (PlayerAccountDB.SettingLaunguage == 0)
            {
                string msg = string.Format("{0} {1}", ginfo.LaunguageEN, spInfo.UnlockLevel);
                ShowStateText(msg);
            }
            else
            {
                string msg = string.Format("{0} {1}", spInfo.UnlockLevel, ginfo.LaunguageCH);
                ShowStateText(msg);
            }
        }
    }

    /// <summary>
    /// 显示状态文本
    /// </summary>
    /// <param name="txt"></param>
    void ShowStateText(string txt)
    {
        if (StateText != null)
        {
            StateText.text = txt;
        }
    }

    public void Btn_OnClick()
    {
        // Locked tiles ignore clicks; only the Open state selects the theme.
        if (m_EnumItemState == EnumItemState.Open)
        {
            PlayerAccountDB.SetCurrentTheme(ThemeID);
            if (Panel_Shop.Instance != null)
            {
                Panel_Shop.Instance.RefreshState();
            }
            Debug.LogFormat("{0} >id: {1}", Time.time, this.ThemeID);
        }
    }

    public void Btn_OnDown()
    {

        // The pressed tint goes on the tile and on each non-null sub-image, and Btn_OnUp restores
        // ColorOnUp on the same set.
        if (CurrentImg != null)
        {
            CurrentImg.color = ColorOnDown;
        }

        foreach (var item in SubImgList)
        {
            if (item!=null)
            {
                item.color = ColorOnDown;
            }
        }
        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.PlayDiJi();
        }
    }

    public void Btn_OnUp()
    {
        if (CurrentImg != null)
        {
            CurrentImg.color = ColorOnUp;
        }
        foreach (var item in SubImgList)
        {
            if (item != null)
            {
                item.color = ColorOnUp;
            }
        }
    }
}
