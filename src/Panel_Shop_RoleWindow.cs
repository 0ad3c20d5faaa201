/*
 * Drives a swipeable shop carousel of roles and its single buy button. Drag callbacks record the
 * direction of the latest pointer movement. On drag end the centred role index moves by one within
 * 1..AppConfig.ShopMaxRoleCount, and an animation key built from the previous and new index goes
 * to PlayableDirectorBO. RefreshStateBuyBtn picks one of four button states from ownership, the
 * role in use and the coin count, and ShowBtnBuyText applies the matching text, clickability and
 * coin icon. A click equips an owned role, buys an affordable one, or only logs, and then
 * refreshes the button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Timeline;
using UnityEngine.Playables;
using System.Text;
public class Panel_Shop_RoleWindow : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public TimeControlPlayable aa;
    /// <summary>
    /// 鼠标按下时的X位置
    /// </summary>
    public float m_BeginMousePosX = 0;

    /// <summary>
    /// 鼠标向左向右状态；false 为向左
    /// </summary>
    public bool m_IsRightToLeft = false;
    /// <summary>
    /// 角色列表根节点
    /// </summary>
    public Transform m_ContentTable;

    public List<Panel_Shop_RoleItem> m_RoleItemList = new List<Panel_Shop_RoleItem>();

    public List<Transform> RoleAnimLeftList = new List<Transform>();
    public List<Transform> TargetPosList_Goleft = new List<Transform>();
    /// <summary>
    /// 1-based index of the centred role, also used as the role ID for every PlayerAccountDB
    /// lookup; OnEndDrag keeps it within 1..AppConfig.ShopMaxRoleCount.
    /// </summary>
    private int CurrentCenterID = 1;
    /// <summary>
    /// Index before the latest swipe, used only to build the animation key.
    /// </summary>
    private int CurrentCenterIDLast = 1;
    StringBuilder animID = new StringBuilder();
    public Button m_BtnBuy;
    public Button m_BtnDefaultBig;

    public Text m_BtnBuyText;
    /// <summary>
    /// States chosen by RefreshStateBuyBtn: Using and AlreadyPurchased show a localized label
    /// without the coin icon, while the other two show the role price beside it.
    /// </summary>
    public enum ShowBtnBuyTextEnum
    {
        Using = 1,//正在使用
        NotEnoughMoney = 2,//金币不足
        CanBePurchased = 3,//可以购买
        AlreadyPurchased = 4//已经购买
    }

    public Image m_GoldRMBIcon;
    public float m_GoldRMBIconPosX1 = 94f;
    public float m_GoldRMBIconPosX2;
    // Use this for initialization
    void Start()
    {
        if (m_BtnBuy != null)
        {
            // Clearing first leaves exactly one purchase handler on the button, even if listeners
            // were also wired in the scene.
            m_BtnBuy.onClick.RemoveAllListeners();
            m_BtnBuy.onClick.AddListener(On_BtnClick);
        }

        // The button is first drawn for role 1, the initial CurrentCenterID.
        DefaultRoleListState();
        RefreshStateBuyBtn();
    }
    /// <summary>
    /// 购买按钮调用可以点击调用这个方法
    /// </summary>
    void BuyButtonEnabled_True()
    {
        if (m_BtnBuy != null)
        {
            m_BtnBuy.enabled = true;
            // Clickability is switched through the component's enabled flag, and the tint mirrors
            // it: white when usable, gray when not.
            m_BtnBuy.GetComponent<Image>().color = Color.white;
        }
    }

    /// <summary>
    /// 购买按钮调用不可以点击调用这个方法
    /// </summary>
    void BuyButtonEnabled_False()
    {
        if (m_BtnBuy != null)
        {
            m_BtnBuy.enabled = false;
            m_BtnBuy.GetComponent<Image>().color = Color.gray;
        }
    }

    /// <summary>
    /// 显示购买按钮上的文字
    /// </summary>
    /// <param name="state"></param>
    void ShowBtnBuyText(ShowBtnBuyTextEnum state)
    {
        if (state == ShowBtnBuyTextEnum.Using)
        {
            //正在使用
            BuyButtonEnabled_True();
            // Language entry 14 supplies the label; SettingLaunguage 0 picks the English field and
            // any other value the Chinese field.
            GameTextDataTableInfo ginfo = LoadGameConfigDB.Instance.GetLanguageInfo(14);
            if (PlayerAccountDB.SettingLaunguage == 0)
            {
                if (m_BtnBuyText != null)
                {
                    m_BtnBuyText.text = ginfo.LaunguageEN;
                }
            }
            else
            {
                if (m_BtnBuyText != null)
                {
                    m_BtnBuyText.text = ginfo.LaunguageCH;
                }
            }


            ShowGoldRMBIcon(false);
        }
        else if (state == ShowBtnBuyTextEnum.NotEnoughMoney)
        {
            //金币不足
            BuyButtonEnabled_False();
            ShowGoldRMBIcon(true);
            ShopBuyRoleInfo rolesInfo = PlayerAccountDB.GetRoleInfo(CurrentCenterID);
            if (m_BtnBuyText != null)
            {
                m_BtnBuyText.text = rolesInfo.Price.ToString();
            }
        }
        else if (state == ShowBtnBuyTextEnum.CanBePurchased)
        {
            //可以购买
            BuyButtonEnabled_True();
            ShowGoldRMBIcon(true);
            ShopBuyRoleInfo rolesInfo = PlayerAccountDB.GetRoleInfo(CurrentCenterID);
            if (m_BtnBuyText != null)
            {
                m_BtnBuyText.text = rolesInfo.Price.ToString();
            }
        }
        else if (state == ShowBtnBuyTextEnum.AlreadyPurchased)
        {
            //已经购买
            BuyButtonEnabled_True();
            ShowGoldRMBIcon(false);
            GameTextDataTableInfo ginfo = LoadGameConfigDB.Instance.GetLanguageInfo(5);
            if (PlayerAccountDB.SettingLaunguage == 0)
            {
                if (m_BtnBuyText != null)
                {
                    m_BtnBuyText.text = ginfo.LaunguageEN;
                }
            }
            else
            {
                if (m_BtnBuyText != null)
                {
                    m_BtnBuyText.text = ginfo.LaunguageCH;
                }
            }
        }
    }



    public void OnDown_BtnBuy()
    {
        // Press feedback only: logs the time and plays the click sound, while the purchase itself
        // runs in On_BtnClick.
        Debug.LogFormat("{0} on down", Time.time);
        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.PlayDiJi();
        }
    }


    /// <summary>
    /// 角色列表状态为默认值
    /// </summary>
    void DefaultRoleListState()
    {
        if (m_BtnDefaultBig != null)
        {
            RectTransform curRe = m_BtnDefaultBig.GetComponent<RectTransform>();

            // Enlarges the default role's button to 1.5 times as its initial highlighted look.
            curRe.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        }
        
    }

    void RefreshState()
    {
        // Asks each role item to redraw after a purchase; null entries are skipped.
        for (int i = 0; i < m_RoleItemList.Count; i++)
        {
            Panel_Shop_RoleItem item = m_RoleItemList[i];
            if (item != null)
            {
                item.ShowState();
            }
        }
    }

    /// <summary>
    /// 购买
    /// </summary>
    public void On_BtnClick(  )
    {
        int currentAmont = PlayerAccountDB.CoinCount;
        // Falls back to the global role price when the role has no shop entry.
        int needBuyPrice = AppConfig.BuyRolePrice;
        ShopBuyRoleInfo shopInfo = PlayerAccountDB.GetRoleInfo(CurrentCenterID);
        if (shopInfo != null)
        {
            needBuyPrice = shopInfo.Price;
        }

        string msg = string.Empty;
        bool isAlreadyPurchased = PlayerAccountDB.IsEverBought(CurrentCenterID);
        // Owned roles are equipped, not bought again, so clicking an owned role never spends
        // coins.
        if (isAlreadyPurchased == true)
        {
            PlayerAccountDB.SaveCurrentUseRoleID(CurrentCenterID);
            msg = "use:" + PlayerAccountDB.CurrentUseRoleID;
        }
        else if (currentAmont >= needBuyPrice)
        {
            //刷新UI
            PlayerAccountDB.BuyShopRole(CurrentCenterID);
            RefreshState();
            UmengAnalytics.Instence.AnalyticsBuy(CurrentCenterID.ToString(), needBuyPrice);
            if (Panel_Shop.Instance != null)
            {
                Panel_Shop.Instance.RefreshGoldRMB();
            }
            msg = "buy success!";
        }
        else
        {
            msg = "Gold coins are not enough!!!";
        }

        // Runs in every branch so the button matches the new ownership, the role in use or the
        // coin count.
        RefreshStateBuyBtn();
        Debug.LogFormat("{0} curID={1} msg:{2}",Time.time,CurrentCenterID, msg);
    }

    /// <summary>
    /// 刷新购买按钮状态
    /// </summary>
    void RefreshStateBuyBtn()
    {
        // Uses the same price fallback and comparison as On_BtnClick, so the state shown matches
        // what a click would do.
        bool isBought = PlayerAccountDB.IsEverBought(CurrentCenterID);
        if (isBought == true)
        {
            //当前状态是正在使用，还是已经购买状态
            if (PlayerAccountDB.CurrentUseRoleID == CurrentCenterID)
            {
                ShowBtnBuyText(ShowBtnBuyTextEnum.Using);
            }
            else
            {
                ShowBtnBuyText(ShowBtnBuyTextEnum.AlreadyPurchased);
            }

        }
        else
        {
            //当前状态是金币买得起，还是金币不足
            int currentAmont = PlayerAccountDB.CoinCount;
            int needBuyPrice = AppConfig.BuyRolePrice;
            ShopBuyRoleInfo shopInfo = PlayerAccountDB.GetRoleInfo(CurrentCenterID);
            if (shopInfo != null)
            {
                needBuyPrice = shopInfo.Price;
            }
            if (currentAmont >= needBuyPrice)
            {
                ShowBtnBuyText(ShowBtnBuyTextEnum.CanBePurchased);
            }
            else
            {
                ShowBtnBuyText(ShowBtnBuyTextEnum.NotEnoughMoney);
            }
        }
    }


    void ShowGoldRMBIcon(bool v)
    {
        // Showing the icon pushes the text's left edge to m_GoldRMBIconPosX1 (94 by default) to
        // make room for it; hiding it resets the edge to 0. Nothing changes when no icon is
        // assigned.
        if (m_GoldRMBIcon!=null)
        {
            if (v == true)
            {
                this.m_GoldRMBIcon.gameObject.SetActive(v);
                RectTransform curt = this.m_BtnBuyText.GetComponent<RectTransform>();
                curt.offsetMin = new Vector2( m_GoldRMBIconPosX1, 0);
            }
            else
            {
                this.m_GoldRMBIcon.gameObject.SetActive(v);
                RectTransform curt = this.m_BtnBuyText.GetComponent<RectTransform>();
                curt.offsetMin = new Vector2(0, 0);
            }

        }
    }

    void HideBuyBtn()
    {
    }

    /// <summary>
    /// 显示购买按钮
    /// </summary>
    void ShowBuyBtn()
    {
        if (m_BtnBuy != null)
        {
            m_BtnBuy.gameObject.SetActive(true);
        }
    }



    public void OnBeginDrag(PointerEventData eventData)
    {
        m_BeginMousePosX = Input.mousePosition.x;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Any non-positive delta, including no movement at all, counts as right-to-left.
        float dis = Input.mousePosition.x - m_BeginMousePosX;
        if (dis > 0)
        {
            m_IsRightToLeft = false;
        }
        else
        {
            m_IsRightToLeft = true;

        }
        // Resetting the reference on each event makes the direction follow only the most recent
        // movement.
        m_BeginMousePosX = Input.mousePosition.x;
    }

    public void OnEndDrag(PointerEventData eventData)
    {

        // Both directions clamp at the ends, so a swipe past the last or first role keeps the same
        // index.
        if (m_IsRightToLeft)
        {
            CurrentCenterID++;
            if (CurrentCenterID > AppConfig.ShopMaxRoleCount)
            {
                CurrentCenterID = AppConfig.ShopMaxRoleCount;
            }
        }
        else
        {
            CurrentCenterID--;
            if (CurrentCenterID < 1)
            {
                CurrentCenterID = 1;
            }

        }
        // The key joins the old and new indices as digits. Moving from 1 to 2 gives "12", and a
        // clamped swipe at role 1 gives "11"; PlayableDirectorBO parses the key to choose its
        // timelines.
        animID = new StringBuilder();
        animID.Append(CurrentCenterIDLast);
        animID.Append(CurrentCenterID);
        CurrentCenterIDLast = CurrentCenterID;
        if (PlayableDirectorBO.Instance != null)
        {
            PlayableDirectorBO.Instance.PlayShopRoleList(m_IsRightToLeft, animID.ToString(), CurrentCenterID);
        }

        // The button now reflects the newly centred role.
        RefreshStateBuyBtn();
    }
}
