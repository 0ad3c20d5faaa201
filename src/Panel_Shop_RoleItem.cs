/*
 * Shows one shop role icon as locked or unlocked. Start finds the Button and the lock image, wires
 * the click handler, then calls ShowState, which checks whether RoleID is in the player's unlocked
 * role list. A locked item shows the lock and tints both lock and icon with the shop mask color.
 * An unlocked item hides the lock and resets both to white.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Panel_Shop_RoleItem : MonoBehaviour
{

    public Image m_Icon;
    public int RoleID = 1;

    private Button m_BtnBuy;


    private Image m_Lock;

    List<int> UnlockList = new List<int>();

    // Use this for initialization
    void Start()
    {
        m_BtnBuy = GetComponent<Button>();

        // Keeps the last Image whose name contains "lock", case-sensitive; GetComponentsInChildren
        // also includes this object's own Image. If none matches, m_Lock stays null and the lock
        // steps are skipped.
        foreach (var item in GetComponentsInChildren<Image>())
        {
            if(item != null && item.name.Contains("lock"))
            {
                m_Lock = item;
            }
        }

        if(m_BtnBuy!=null)
        {
            // Clearing the listeners first keeps On_BtnClick from being registered twice on the
            // same Button.
            m_BtnBuy.onClick.RemoveAllListeners();
            m_BtnBuy.onClick.AddListener(On_BtnClick);
        }
        ShowState();


    }

    /// <summary>
    /// 显示状态
    /// </summary>
    public void ShowState()
    {
        // Fetches the list again on each call, so calling ShowState later picks up roles unlocked
        // since Start.
        UnlockList = PlayerAccountDB.GetShopRoleUnlockList();
        if(UnlockList.Contains(RoleID))
        {
            HideLock();
        }
        else
        {
            ShowLock();
        }
    }

    /// <summary>
    /// 如果没解锁那么就显示锁
    /// </summary>
    void ShowLock()
    {
        if (m_Lock != null)
        {
            m_Lock.gameObject.SetActive(true);
            m_Lock.color = PlayerAccountDB.GetShopLockMaskColor();
        }

        if (m_Icon != null)
        {
            m_Icon.color = PlayerAccountDB.GetShopLockMaskColor();
        }
    }

    /// <summary>
    /// 已解锁
    /// </summary>
    void HideLock()
    {
        if (m_Lock != null)
        {
            m_Lock.gameObject.SetActive(false);
            m_Lock.color = Color.white;
        }

        if (m_Icon != null)
        {
            m_Icon.color = Color.white;
        }
    }

    public void On_BtnClick()
    {


    }

    private void OnDestroy()
    {
        if(m_BtnBuy != null)
        {
            m_BtnBuy.onClick.RemoveAllListeners();
        }
    }
}
