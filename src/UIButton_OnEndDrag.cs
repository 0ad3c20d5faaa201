/*
 * Tracks the horizontal drag direction over this object. Each drag event compares the pointer X
 * with the X from the previous event and stores the result in m_IsRightToLeft.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIButton_OnEndDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// 鼠标按下时的X位置
    /// </summary>
    public float m_BeginMousePosX = 0;

    /// <summary>
    /// 鼠标向左向右状态；false 为向左
    /// </summary>
    public bool m_IsRightToLeft;

    // Use this for initialization
    void Start()
    {

    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        m_BeginMousePosX = Input.mousePosition.x;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // A zero or leftward delta sets right-to-left; the reference X then moves to the current
        // position.
        float dis = Input.mousePosition.x - m_BeginMousePosX;
        if (dis > 0)
        {
            m_IsRightToLeft = false;
        }
        else
        {
            m_IsRightToLeft = true;

        }
        if (Panel_SelectLevel.Instance != null)
        {
        }
        m_BeginMousePosX = Input.mousePosition.x;
    }

    

    public void OnEndDrag(PointerEventData eventData)
    {
        if (Panel_SelectLevel.Instance != null)
        {
        }
    }
}
