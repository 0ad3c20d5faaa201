using UnityEngine;

/// <summary>
/// The animation on a level cell. SelectLevelCell sets its level, state and panel; ShowSpine
/// switches it: 0 the next level to play, 3 open, 5 finished or locked.
/// </summary>
public class UI_SelectSpine : MonoBehaviour
{
    public int ButtonID;
    public int m_state;
    public Panel_SelectLevel m_bo;

    public Animator m_Animator;

    public void ShowSpine(int index)
    {
        m_Animator.Play(index.ToString());
    }
}
