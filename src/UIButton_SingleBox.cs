/*
 * A toggle for sound effects (ID 1) or music (ID 2). Start loads the saved setting (0 off,
 * anything else on) into btnSoundState and sets the sprite and color. Each click plays the click
 * sound, flips the state, updates the look, saves 1 or 0 and broadcasts a Sound or Music settings
 * event.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIButton_SingleBox : MonoBehaviour
{
    /// <summary>
    /// 音效按钮背景颜色
    /// </summary>
    public Image btnSoundBG;
    /// <summary>
    /// 1=sound,2=music
    /// </summary>
    [TooltipAttribute("1=sound,2=music")]
    public int ID = 1;

    public Sprite m_spriteOpen;
    public Sprite m_spriteClose;

    /// <summary>
    /// 音效按钮状态;false 是 Close ，true 是 open 
    /// </summary>
    private bool btnSoundState;
    private Color Color_gray = Color.gray;

    public Color Color_Open = Color.green;
    public Color Color_Close = Color.gray;
    /// <summary>
    /// 音效按钮 X位置
    /// </summary>
    public float btnSoundPosRight = 48f;
    public float btnSoundPosLeft = -48f;
    // Use this for initialization
    void Start()
    {
        Color_gray = btnSoundBG.color;
        // Any ID other than 1 reads the music setting here.
        if (ID == 1)
        {
            if (PlayerAccountDB.SettingSound == 0)
            {
                btnSoundState = false;
                btnSoundBG.sprite = m_spriteClose;
            }
            else
            {
                btnSoundState = true;
                btnSoundBG.sprite = m_spriteOpen;
            }
            Refresh_ShowState();
        }
        else
        {
            if (PlayerAccountDB.SettingMusic == 0)
            {
                btnSoundState = false;
                btnSoundBG.sprite = m_spriteClose;
            }
            else
            {
                btnSoundState = true;
                btnSoundBG.sprite = m_spriteOpen;
            }
            Refresh_ShowState();
        }


    }

    void Refresh_ShowState()
    {


        // The on and off colors come from the inspector fields Color_Open and Color_Close.
        if (btnSoundState == true)
        {
            btnSoundBG.color = Color_Open;
        }
        else
        {
            btnSoundBG.color = Color_Close;
        }
    }


    public void OnClick_btnSound()
    {

        if (VoiceContorller.Instence != null)
        {
            Debug.Log(999);
            VoiceContorller.Instence.PlayDiJi();
        }
        OnClick_btnSound2();
    }


    void OnClick_btnSound2()
    {


        // The flip and the visual update happen together, and the saved value then follows the new
        // state.
        if (btnSoundState == true)
        {
            //开启状态;关闭它
            btnSoundState = !btnSoundState;
            btnSoundBG.color = Color_Close;
            btnSoundBG.sprite = m_spriteClose;
        }
        else
        {
            btnSoundState = !btnSoundState;
            btnSoundBG.color = Color_Open;
            btnSoundBG.sprite = m_spriteOpen;
        }

        SaveState(btnSoundState);
        // Listeners learn which setting changed: Sound for ID 1, Music for any other ID.
        SendCommonEvent.Instance.Send_UpdateUILanguageEvent(ID == 1 ? OpenCloseSettign.Sound : OpenCloseSettign.Music);
    }

    void SaveState(bool btnSoundState)
    {
        // Only IDs 1 and 2 are saved; any other ID changes the look but stores nothing.
        if (ID == 1)
        {
            if (btnSoundState == true)
            {
                PlayerAccountDB.SetSettingSound( 1);
                Debug.LogFormat("{0} sound btnSound state:{1}", Time.time, 1);
            }
            else
            {
                PlayerAccountDB.SetSettingSound( 0);
                Debug.LogFormat("{0} sound btnSound state:{1}", Time.time, 0);
            }
        }else if (ID == 2)
        {
            if (btnSoundState == true)
            {
                PlayerAccountDB.SetSettingMusic( 1);
                Debug.LogFormat("{0} btnSound state:{1}", Time.time, 1);
            }
            else
            {
                PlayerAccountDB.SetSettingMusic(0);
                Debug.LogFormat("{0} btnSound state:{1}", Time.time, 0);
            }
        }
    }
}
