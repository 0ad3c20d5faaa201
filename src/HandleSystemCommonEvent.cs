/*
 * Applies the saved music and sound flags to two AudioSources at startup, and again whenever the
 * settings event names sound or music. It also reacts to UI button commands from the event hub,
 * loading the "Level_01" scene for the go-main-page button. Update maps keys F1 to F4 to themes 1
 * to 4, F5 to one extra coin plus a shop gold refresh, and F7 to clearing all PlayerPrefs. Start
 * also calls PlayerAccountDB.GetShopRoleUnlockList once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 控制 BGM & 音效开关
/// </summary>
public class HandleSystemCommonEvent : MonoBehaviour
{
    /// 背景音乐
    public AudioSource AudioSourceMusic;
    /// 特效声音
    public AudioSource AudioSourceSound;

    private void Start()
    {
        // 通用按键按钮触发
        SystemCommonEvent.Instance.GameUIEvent.AddListener(OnEvent_Click);
        SystemCommonEvent.Instance.UpdateUILanguageEvent.AddListener(OnSettingEvent_Click);

        // 底部脚本有控制音乐开关代码
        Open_AudioSourceMusic();
        Open_AudioSourceSound();
        PlayerAccountDB.GetShopRoleUnlockList();
    }

    private void OnDestroy()
    {
        // Removes the UI and setting listeners, because the static event hub outlives this object.
        SystemCommonEvent.Instance.GameUIEvent.RemoveListener(OnEvent_Click);
        SystemCommonEvent.Instance.UpdateUILanguageEvent.RemoveListener(OnSettingEvent_Click);
    }

    private void OnEvent_Click(UIParameterInfo arg0)
    {
        // Commands 1 to 3 match but change nothing here. Command 5 loads Level_01, 101 only logs a
        // timestamp, and any other value is ignored.
        if (arg0.ButtonCMD == AppConfig.Button_1_StartGame)
        {

        }
        else if (arg0.ButtonCMD == AppConfig.Button_2_GameSetting)
        {

        }
        else if (arg0.ButtonCMD == AppConfig.Button_3_Shop)
        {

        }
        else if (arg0.ButtonCMD == AppConfig.Button_5_GoMainPage)
        {
            SceneManager.LoadScene("Level_01");
        }
        else if (arg0.ButtonCMD == AppConfig.Button_101_OpenADforShop)
        {
            Debug.LogFormat("{0} open ad", Time.time);
        }
    }

    /// <summary>
    /// 开启 & 关闭音效
    /// </summary>
    private void Open_AudioSourceMusic()
    {
        if (AudioSourceMusic != null)
        {
            // A saved flag of 0 means off, and any other value turns the source on. Checking
            // enabled first means the property is assigned only when it actually changes. A
            // missing source is skipped.
            if (PlayerAccountDB.SettingMusic == 0)
            {
                if (AudioSourceMusic.enabled) AudioSourceMusic.enabled = false;
            }
            else
            {
                if (!AudioSourceMusic.enabled) AudioSourceMusic.enabled = true;
            }
        }
    }

    private void Open_AudioSourceSound()
    {
        // Same rule as the music flag, applied to the effects source.
        if (AudioSourceSound != null)
        {
            if (PlayerAccountDB.SettingSound == 0)
            {
                if (AudioSourceSound.enabled) AudioSourceSound.enabled = false;
            }
            else
            {
                if (!AudioSourceSound.enabled) AudioSourceSound.enabled = true;
            }
        }
    }

    /// 切换音效 & 音乐开关
    private void OnSettingEvent_Click(OpenCloseSettign arg0)
    {
        // Re-reads the saved flag for whichever of sound or music was toggled.
        if (arg0 == OpenCloseSettign.Sound) Open_AudioSourceSound();
        else if (arg0 == OpenCloseSettign.Music) Open_AudioSourceMusic();
    }

    /// 切换主题
    void Update()
    {
        // Keys F1 to F4 store theme ids 1 to 4 through PlayerAccountDB.
        if (Input.GetKeyDown(KeyCode.F1))
        {
            PlayerAccountDB.SetCurrentTheme(1);
        }

        if (Input.GetKeyDown(KeyCode.F2))
        {
            PlayerAccountDB.SetCurrentTheme(2);
        }

        if (Input.GetKeyDown(KeyCode.F3))
        {
            PlayerAccountDB.SetCurrentTheme(3);
        }

        if (Input.GetKeyDown(KeyCode.F4))
        {
            PlayerAccountDB.SetCurrentTheme(4);
        }

        if (Input.GetKeyDown(KeyCode.F5))
        {
            PlayerAccountDB.AddCoin(1);
            // Refreshes the shop's gold display right after adding the coin, so the new total
            // shows without reopening the shop.
            Panel_Shop.Instance.RefreshGoldRMB();
        }

        if (Input.GetKeyDown(KeyCode.F7))
        {
            // Removes every PlayerPrefs key for the whole app, not just this script's settings.
            PlayerPrefs.DeleteAll();
            Debug.LogFormat("{0} Delete All PlayerPrefs!", Time.time);
        }
    }
}
