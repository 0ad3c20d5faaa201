/*
 * One cell of the level-select grid. SetLevelText assigns the level number and the owning panel.
 * On_Close, On_Open or On_Finish then sets the state (0 locked, 1 open, 2 finished) along with its
 * background, stars and spine animation. Start copies level, state and panel into the spine
 * component. OnClick_Level loads the main scene for a playable level, shows a message for an open
 * level still out of reach, and asks the panel for its unlock animation on a locked level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SelectLevelCell : MonoBehaviour
{
    public GameObject MuBanObj;
    [TooltipAttribute("关卡数据")]
    public GameLevelDataTableInfo info = new GameLevelDataTableInfo();
    [TooltipAttribute("示例")]
    public List<Image> ExpAllImageLst = new List<Image>();
    public Color color_1, color_2, color_3, color_4, color_5;
    public int levelID;

    /// <summary>
    /// 完成关卡显示的底板sprite
    /// </summary>
    public Sprite m_ImageFinishBg;
    /// <summary>
    /// 解开关卡显示的底板sprite
    /// </summary>
    public Sprite m_ImageUnlockBg;

    public Image m_Bg;

    /// <summary>
    /// 每关的底板
    /// </summary>
    public Image m_Button;
    public UIText_Language uIText_Language;
    /// <summary>
    /// 关卡文本
    /// </summary>
    public Text m_TextLevel;
    /// <summary>
    /// 强行开启动画
    /// </summary>
    public Transform open;

    /// <summary>
    /// 关闭动画
    /// </summary>
    public Transform close;
    /// <summary>
    /// 状态；0关闭状态,1开启状态,2完成状态
    /// </summary>
    public int m_StateOpen = 0;
    public bool IsStartGame = false;
    Panel_SelectLevel bo;
    public Sprite m_ImageStar;
    public UI_SelectSpine m_UI_SelectSpine;

    public List<Image> starList = new List<Image>();

    public Text NeedStarText;

    public PlayAnimRabbit m_PlayAnimRabbit;
    void Start()
    {
        // Copied only once here; this class does not push later state changes to the spine
        // component.
        m_UI_SelectSpine.ButtonID = levelID;
        m_UI_SelectSpine.m_state = m_StateOpen;
        m_UI_SelectSpine.m_bo = bo;
        
    }
    public void ImagePassedGODefault()
    {

    }
    public void LoadColor()
    {
        info = LoadGameConfigDB.Instance.LoadLevel(levelID);
        // colorIdList needs at least one entry per sample image. IDs 1 to 5 pick color_1 to
        // color_5, and any other value leaves that image's color unchanged.
        for (int a = 0; a < ExpAllImageLst.Count; a++)
        {
            if (info.colorIdList[a] == 1)
            {
                ExpAllImageLst[a].color = color_1;
            }
            else if (info.colorIdList[a] == 2)
            {
                ExpAllImageLst[a].color = color_2;
            }
            else if (info.colorIdList[a] == 3)
            {
                ExpAllImageLst[a].color = color_3;
            }
            else if (info.colorIdList[a] == 4)
            {
                ExpAllImageLst[a].color = color_4;
            }
            else if (info.colorIdList[a] == 5)
            {
                ExpAllImageLst[a].color = color_5;
            }
        }
    }
    public void OnClick_Level()
    {

        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.PlayDiJi();
        }
        // IsStartGame stays true once loading begins, so repeated clicks can't start a second
        // scene load.
        if (IsStartGame == false)
        {
            if (m_StateOpen > 0)
            {
                // Finished levels can always be replayed; open ones only up to one past the best
                // level. With CurrentMaxLevel 4, levels up to 5 start and level 6 shows text 30.
                if (m_StateOpen>1 || levelID <= PlayerAccountDB.CurrentMaxLevel + 1)
                {
                    Debug.Log(666);
                    IsStartGame = true;
                    PlayerAccountDB.SetCurrentLevel(levelID);
                    SceneManager.LoadSceneAsync("MainScene");
                }
                else
                {
                    bo.SetText(30);
                }

            }
            else
            {
                bo.PlayUnlockAnimator();
            }
        }
    }

    public void SetLevelText(Panel_SelectLevel pbo, int level)
    {
        this.levelID = level;
        if (m_TextLevel != null)
        {
            m_TextLevel.text = level.ToString();
        }
        this.bo = pbo;
    }


    public void On_Finish(int star)
    {
        m_StateOpen = 2;
        MuBanObj.SetActive(true);
        m_Bg.gameObject.SetActive(true);
        m_Bg.sprite = m_ImageFinishBg;
        m_UI_SelectSpine.ShowSpine(5);
        // Only the first star entries get the star sprite and the rest keep theirs; a result of 2
        // fills two stars.
        for (int i = 0; i < starList.Count; i++)
        {
            if (i < star)
            {
                starList[i].sprite = m_ImageStar;
            }
        }
        LoadColor();
    }

    public void On_Open()
    {
        m_StateOpen = 1;
        MuBanObj.SetActive(false);
        // Expects starList to hold at least three entries.
        for (int i = 0; i < 3; i++)
        {
            starList[i].gameObject.SetActive(true);
        }
        NeedStarText.gameObject.SetActive(false);
        m_UI_SelectSpine.ShowSpine(3);
        m_Bg.gameObject.SetActive(false);
        // For the next level to play, spine 0 replaces the one shown just above.
        if (levelID == PlayerAccountDB.CurrentMaxLevel + 1)
        {
            m_UI_SelectSpine.ShowSpine(0);
        }


    }
    public void On_Close()
    {
        m_StateOpen = 0;
        m_Bg.gameObject.SetActive(true);
        MuBanObj.SetActive(false);
       m_Bg.sprite = m_ImageUnlockBg;
        m_UI_SelectSpine.ShowSpine(5);
    }
}
