/*
 * Plays the shop carousel timelines on request. PlayShopRoleList parses the numeric key sent by
 * the role window and stores it as CurrentCmd. It shows the key in an optional on-screen log and
 * plays every configured director whose ID equals it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Playables;//引用PlayableDirector

[System.Serializable]

public class AnimPlayableInfo
{
    public PlayableDirector Cur_PlayableDirector;
    /// <summary>
    /// Compared with the parsed key; every entry sharing an ID plays together.
    /// </summary>
    public int ID = 12;

}
public class PlayableDirectorBO : MonoBehaviour
{
    /// <summary>
    /// 命令回传值
    /// </summary>
    public int CurrentCmd = 0;
    public static PlayableDirectorBO Instance = null;
    public Text Log;
    public bool IsShowLog = true;
    public List<AnimPlayableInfo> AnimList = new List<AnimPlayableInfo>();
    void Awake()
    {
        // The component that runs Awake last becomes the global instance.
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        if (Log != null)
        {
            Log.gameObject.SetActive(IsShowLog);
        }
    }



    public void PlayShopRoleList(bool isRight, string animID,int currentCenterID)
    {
        int id = 0;
        // An unparsable key leaves id at 0, which matches only entries whose ID is 0.
        int.TryParse(animID, out id);
        CurrentCmd = id;
        string msg = string.Format("{0}-{1}", id, currentCenterID);
        ShowLog(msg);
        for (int i = 0; i < AnimList.Count; i++)
        {
            AnimPlayableInfo cur_anim = AnimList[i];
            if (cur_anim!=null && cur_anim.ID == id)
            {
                if (cur_anim.Cur_PlayableDirector != null)
                {
                    cur_anim.Cur_PlayableDirector.Play();
                }
                else
                {
                    Debug.LogWarningFormat("{0} cmd:{1}",Time.time, id);
                }
            }
        }
    }

    private void ShowLog(string msg)
    {
        if (Log != null)
        {
            Log.text = msg;
        }
    }
}
