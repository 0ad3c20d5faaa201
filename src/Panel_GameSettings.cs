/*
 * Drives the settings panel. On start it syncs the language dropdown with the stored setting. Each
 * click handler plays the click sound and then toggles the language, shows or hides the team
 * panel, closes the panel by animation or opens a store page. A language change updates the main
 * page logo and is broadcast through SendCommonEvent so other UI can refresh its text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_GameSettings : MonoBehaviour
{
    public Dropdown dropdownLan;
    public Transform teamInfo;
    public bool IsShowTeamInfo;

    // 团队
    public GameObject TeamPan;

    public Animator m_SetAninator;


    // Use this for initialization
    void Start()
    {
        if (dropdownLan != null)
        {
            // The dropdown index is used directly as the language value, so option 0 must be the
            // language that Panel_Level01.SetLogo treats as English (0).
            dropdownLan.value = PlayerAccountDB.SettingLaunguage;
        }


    }

    /// <summary>
    /// 显示团队信息
    /// </summary>
    void ShowTeamInfo()
    {
        if (teamInfo != null)
        {
            teamInfo.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// 隐藏团队信息
    /// </summary>
    void HideTeamInfo()
    {
        if (teamInfo != null)
        {
            teamInfo.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 关闭设置按钮
    /// </summary>
    public void ClickCloseSetting()
    {
        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.PlayDiJi();
        }
        

        // Closing is left to the "Set" animation state; this method does not deactivate anything
        // itself.
        m_SetAninator.Play("Set");
    }

    public void OnClickChangeLuang()
    {
        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.PlayDiJi();
        }
        // Flips between 0 and 1. Any stored value other than 0 becomes 0.
        if (PlayerAccountDB.SettingLaunguage == 0)
        {
            PlayerAccountDB.SetSettingLaunguage(1);
        }
        else
        {
            PlayerAccountDB.SetSettingLaunguage(0);
        }
        // Panel_Level01.Instence is used without a check, so this handler relies on the main page
        // panel existing in the scene.
        Panel_Level01.Instence.SetLogo();
        SendCommonEvent.Instance.Send_UpdateUILanguageEvent(OpenCloseSettign.UILanguage);
    }

    public void SetTeamActive()
    {
        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.PlayDiJi();
        }
        // Flips TeamPan's own active flag, so repeated clicks alternate between showing and hiding
        // it.
        if (TeamPan.activeSelf)
        {
            TeamPan.SetActive(false);
        }
        else
        {
            TeamPan.SetActive(true);
        }
    }

    public void OnClick_AppStore()
    {
        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.PlayDiJi();
        }
        Application.OpenURL("https://itunes.apple.com/cn/app/%E5%A5%B6%E6%B2%B9%E6%B6%82%E8%89%B2/id1417096383?mt=8");
    }


}
