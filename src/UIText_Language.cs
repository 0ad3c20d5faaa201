/*
 * Keeps a Text component showing language entry LanguageID in the current UI language. It
 * refreshes once at Start and again on each UILanguage settings event until the object is
 * destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIText_Language : MonoBehaviour
{
    private Text m_Txt;
    public int LanguageID = 1;
    // Use this for initialization
    void Start()
    {
        SystemCommonEvent.Instance.UpdateUILanguageEvent.AddListener(OnLanguageEvent_Click);
        RefreshLaunguage();
    }


    private void OnLanguageEvent_Click(OpenCloseSettign arg0)
    {
        if (arg0 == OpenCloseSettign.UILanguage)
        {
            RefreshLaunguage();
        }
    }

    public void RefreshLaunguage()
    {
        // Fetched lazily so RefreshLaunguage works even before Start; a missing Text or entry
        // leaves the text unchanged.
        if (m_Txt == null)
        {
            m_Txt = this.GetComponent<Text>();
        }
        var lginfo = LoadGameConfigDB.Instance.GetLanguageInfo(LanguageID);

        if (m_Txt != null && lginfo != null)
        {
            if (PlayerAccountDB.SettingLaunguage == 0)
            {
                m_Txt.text = lginfo.LaunguageEN;
            }
            else
            {
                m_Txt.text = lginfo.LaunguageCH;
            }
        }
    }

    private void OnDestroy()
    {
        SystemCommonEvent.Instance.UpdateUILanguageEvent.RemoveListener(OnLanguageEvent_Click);
    }
}
