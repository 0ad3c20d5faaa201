/*
 * Controls the main page. Start subscribes a handler to the shared GameUIEvent and OnDestroy
 * removes it. The handler maps each AppConfig ButtonCMD value to an action: loading the shop
 * scene, opening settings, showing or closing the other-games panel, sharing, opening the
 * leaderboard, or opening a store page. The store flag copied from LoadGameConfigDB in Start
 * decides which ranking button is visible and which store each link opens. Start also sets the
 * logo sprite from the language setting and shows the player's star count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Panel_Level01 : MonoBehaviour
{

    /// <summary>
    /// 自己
    /// </summary>
    public static Panel_Level01 Instence = null;

    public Image m_Logo;

    public Sprite LogoEn;
    public Sprite LogoCh;

    public Text CoinText;

    public Transform m_UI_Setting;
    public Transform m_MainPageEffect;

    public Animator m_OurGameAn;

    public GameObject m_PaiHangBnagHave;
    public GameObject m_PaiHangBnagNot;

    private List<GameObject> m_UIGOList = new List<GameObject>();

    // 是否是在google  play上
    public bool isGooglePlay = true;

    private void Awake()
    {
        Instence = this;
    }

    // Use this for initialization
    void Start()
    {
        if (LoadGameConfigDB.Instance != null)
        {
            // This copy must happen before SetHavePaiHangBang, which reads the flag. It stays true
            // when no config object exists.
            isGooglePlay = LoadGameConfigDB.Instance.isGooglePlay;
        }
        SetHavePaiHangBang();
        // Subscribed here and removed in OnDestroy, so the handler lives as long as this panel
        // does.
        SystemCommonEvent.Instance.GameUIEvent.AddListener(OnEvent_Click);
        SetLogo();
        if (CoinText != null)
        {
            CoinText.text = PlayerAccountDB.StarCount.ToString();
        }
    }

    

    /// <summary>
    /// 设置有没有排行榜的
    /// </summary>
    void SetHavePaiHangBang()
    {
        // Exactly one of the two ranking buttons is active: the first when the flag is true, the
        // second otherwise.
        if(isGooglePlay)
        {
            m_PaiHangBnagHave.SetActive(true);
            m_PaiHangBnagNot.SetActive(false);
        }
        else
        {
            m_PaiHangBnagHave.SetActive(false);
            m_PaiHangBnagNot.SetActive(true);
        }
    }

    public void SetLogo()
    {
        // Language 0 shows LogoEn, and every other value shows LogoCh.
        if(PlayerAccountDB.SettingLaunguage == 0)
        {
            if(m_Logo != null)
            {
                m_Logo.sprite = LogoEn;
            }
            
        }
        else
        {
            if(m_Logo != null)
            {
                m_Logo.sprite = LogoCh;
            }
            
        }
    }
    private void OnDestroy()
    {
        // Uses SystemCommonEvent.Instance directly, so that object must still exist when this
        // panel is destroyed.
        SystemCommonEvent.Instance.GameUIEvent.RemoveListener(OnEvent_Click);
    }

    void ShowMainPageEffect()
    {
        if (m_MainPageEffect != null)
        {
            m_MainPageEffect.gameObject.SetActive(true);
        }
    }

    void HideMainPageEffect()
    {
        if (m_MainPageEffect != null)
        {
            m_MainPageEffect.gameObject.SetActive(false);
        }
    }

    void OnEvent_Click(UIParameterInfo arg0)
    {
        Debug.LogFormat("ButtonCMD={0} t:{1}", arg0.ButtonCMD, Time.time);
        // 1开始游戏
        if (arg0.ButtonCMD == AppConfig.Button_1_StartGame)
        {
            // Both the start-game command and the shop command load the Level_Shop scene.
            SceneManager.LoadScene("Level_Shop");

        }
        // 2游戏设置
        else if (arg0.ButtonCMD == AppConfig.Button_2_GameSetting)
        {

            // Opening settings also hides the main page effect. The go-home command shows it
            // again.
            m_UI_Setting.gameObject.SetActive(true);

            HideMainPageEffect();
        }
        // 进入商店
        else if (arg0.ButtonCMD == AppConfig.Button_3_Shop)
        {
            SceneManager.LoadScene("Level_Shop");


        }
        // 其他游戏
        else if (arg0.ButtonCMD == AppConfig.Button_4_OtherGame)
        {
            m_OurGameAn.gameObject.SetActive(true);

        }


        // 回到主页
        else if (arg0.ButtonCMD == AppConfig.Button_5_GoMainPage)
        {
            // Destroys each tracked object and skips entries Unity already reports as destroyed.
            // It then clears the list so no object is destroyed twice.
            for (int i = 0; i < m_UIGOList.Count; i++)
            {
                GameObject t = m_UIGOList[i];
                if (t != null)
                {
                    Destroy(t);
                }
            }
            m_UIGOList.Clear();
            ShowMainPageEffect();
        }
        // 分享游戏
        else if (arg0.ButtonCMD == AppConfig.Button_6_Share)
        {

            string sayWord;
            string loName;
            // Language 1 picks the Chinese share text and title. Any other value uses the English
            // text.
            if (PlayerAccountDB.SettingLaunguage == 1)
            {
                sayWord = "趣味益智，奇思妙想，尽在《奶油涂色》！";
                loName = "奶油涂色";
            }
            else
            {
                sayWord = "Interesting combinations are in 《Color Cream》.";
                loName = "Color Cream";
            }
            // Both the Demo singleton and the analytics singleton are used without null checks.
            Demo.Instence.SharLocalIamgeOnclick(sayWord, loName);
            UmengAnalytics.Instence.AnalyticsEvent("ShareGame");
        }

        // 打开排行榜
        else if (arg0.ButtonCMD == AppConfig.Button_7_OpenRank)
        {
            // Opens Unity's Social leaderboard UI. What appears depends on the active social
            // platform.
            Social.ShowLeaderboardUI();
        }

        else if(arg0.ButtonCMD == AppConfig.Button_8_CloseOurGame)
        {
            // Closing plays the "OurGame" state on the same animator whose object the other-games
            // command activated.
            m_OurGameAn.Play("OurGame");
        }
        else if(arg0.ButtonCMD == AppConfig.Button_9_OpenTheEggs)
        {
            // Each external-game command picks a store page by the flag and then records its own
            // named analytics event.
            if(isGooglePlay)
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.almeza.moreeggs");
            }
            else
            {
                Application.OpenURL("https://www.taptap.com/app/141926");
            }
            
            UmengAnalytics.Instence.AnalyticsEvent("Click_TheEggs");
        }

        else if (arg0.ButtonCMD == AppConfig.Button_10_OpenSuShi)
        {
            if (isGooglePlay)
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.jalmenex.sushimaster");
            }
            else
            {
                Application.OpenURL("https://www.taptap.com/app/130231");
            }
            UmengAnalytics.Instence.AnalyticsEvent("Click_SuShi");
        }

        else if(arg0.ButtonCMD == AppConfig.Button_11_OpenFish)
        {
            if (isGooglePlay)
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.almeza.pathpursuit2");
            }
            else
            {
                Application.OpenURL("https://www.taptap.com/app/140693");
            }
            UmengAnalytics.Instence.AnalyticsEvent("Click_Fish");
        }

        else if(arg0.ButtonCMD == AppConfig.Button_12_OpenPath)
        {
            if (isGooglePlay)
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.ralnotec.colorcream");
            }
            else
            {
                Application.OpenURL("https://www.taptap.com/app/140702");
            }
            UmengAnalytics.Instence.AnalyticsEvent("Click_Path");
        }

    }


    

}
