/*
 * Logs the scroll rect's velocity with a timestamp whenever its value-changed handler fires. The
 * scrollbar handler does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_RoleHeadIcon : MonoBehaviour
{

    // Use this for initialization
    public ScrollRect CurrentScrollRect;
    public Scrollbar CurrentScrollbar;
    void Start()
    {

    }

    public void OnValueChanged_Click()
    {
        if (CurrentScrollRect != null)
        {
            Debug.LogFormat("{0} > {1}", Time.time, CurrentScrollRect.velocity);
        }
    }


    public void OnValueChanged_ScrollbarClick()
    {

    }
}
