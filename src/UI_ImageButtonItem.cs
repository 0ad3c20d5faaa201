/*
 * A generic image button that reports its ButtonID as a game UI command through SendCommonEvent.
 * Press plays the "Down" animator state. Release plays "Up" and the click sound and sends the
 * command, and Btn_OnClick sends the same command and plays the sound.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_ImageButtonItem : MonoBehaviour
{
    public int ButtonID = 0;

    public Color ColorOnDown = Color.green;
    public Color ColorOnUp = Color.white;

    public List<Image> SubImgList = new List<Image>();
    private Image CurrentImg = null;
    public Animator m_anmator;
    // Use this for initialization
    void Start()
    {
        CurrentImg = this.GetComponent<Image>();
        // The saved press color replaces the value set in the inspector.
        ColorOnDown = PlayerAccountDB.GetButtonOnDownColor();
    }

    public void Btn_OnClick()
    {
        UIParameterInfo info = new UIParameterInfo();
        info.ButtonCMD = ButtonID;
        SendCommonEvent.Instance.Send_GameUIEvent(info);
        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.PlayDiJi();
        }
    }

    public void Btn_OnDown()
    {
        if (m_anmator!=null)
        {
            m_anmator.Play("Down");
        }
    }

    public void Btn_OnUp()
    {
        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.PlayDiJi();
        }
        if (m_anmator != null)
        {
            m_anmator.Play("Up");
        }
        UIParameterInfo info = new UIParameterInfo();
        info.ButtonCMD = ButtonID;
        SendCommonEvent.Instance.Send_GameUIEvent(info);
    }

}
