/*
 * Builds the level-select grid and runs its three-page carousel. Start creates one cell per level
 * and marks it finished with its stored time, open, or closed, using the star total and the
 * highest finished level. Paging works by buttons, which play page animations, or by drag.
 * OnBeginDrag turns off the row animator and the level buttons, OnDrag moves the row by the
 * pointer's movement, and OnEndDrag picks a page and locks dragging. Update then slides the row to
 * page × -850 and unlocks it. Timer, IsDrag and isCanDrag are the state these steps share.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Panel_SelectLevel : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Text PageText;
    public Text NeedStarText;

    public Text StarCountText;
    public Image PanelBG;

    /// <summary>
    /// Set in Start rather than Awake, so it stays null until this object's Start runs.
    /// </summary>
    public static Panel_SelectLevel Instance = null;

    public Button btnBackPage;

    public SelectLevelCell cellLevelPrefab;

    public Transform cellLevelPrefabParent_1;
    public Transform cellLevelPrefabParent_2;
    public Transform cellLevelPrefabParent_3;




    public int levelStart = 1;
    public int levelMedian = 20;
    public int levelThree = 10;

    public int levelEnd = 40;

    List<SelectLevelCell> levelList = new List<SelectLevelCell>();

    // 解锁的关卡
    public List<int> unlockedLevel = new List<int>();

    public Animator m_pageAnimator;
    public GameObject LevelObj;
    public GameObject NeedStaObj;
    public GameObject m_QieChangObj;
    public Transform m_PageTran;

    /// <summary>
    /// The current page. AddPage and DownPage keep it between 0 and 2, and it also chooses the
    /// animation state name and the page labels.
    /// </summary>
    public int Level_Page = 0; //0,1,2

    /// <summary>
    /// False while the row slides to a page after a drag. LerpRowPosition sets it back to true once
    /// the row is within 1 unit of the page.
    /// </summary>
    public bool isCanDrag = true;

    /// <summary>
    /// Last pointer x in screen pixels. It is updated every drag frame, so OnDrag works with
    /// per-frame movement.
    /// </summary>
    public float DownPoint;

    /// <summary>
    /// True when the latest drag frame moved left or did not move. OnEndDrag reads that as a
    /// request for the next page.
    /// </summary>
    public bool isRight = false;

    public Transform RowBgTransform;



    /// <summary>
    /// Maps level number to stored time from PlayerLevelTimeDB. CurrentTime indexes it directly.
    /// </summary>
    public Dictionary<int, int> LevelCurrentTimeDic;

    public UIText_Language uIText_Language;

    public Animator m_unlockAnimator;


    // Use this for initialization
    void Start()
    {

        Instance = this;
        StarCountText.text = PlayerAccountDB.StarCount.ToString() + " / 75";
        SetPageNum();
        // Must be loaded before FillLevel, which reads the times of finished levels.
        LevelCurrentTimeDic = PlayerLevelTimeDB.Instance.GetDict();

        FillLevel();


        // Passing 0 resets every cell whose levelID is not 0 to its default image.
        SetBgUnselected(0);
    }

    /// <summary>
    /// Resets every cell except the one whose levelID equals currentID, so only that cell keeps its
    /// current image.
    /// </summary>
    public void SetBgUnselected(int currentID)
    {
        for (int i = 0; i < levelList.Count; i++)
        {
            SelectLevelCell cell = levelList[i];
            if(cell != null)
            {
                if(currentID == cell.levelID)
                {
                    continue;

                }
                cell.ImagePassedGODefault();
            }
        }
    }

    /// <summary>
    /// 返回地图页面
    /// </summary>
    public void OnClick_BackMainPage()
    {
        VoiceContorller.Instence.PlayDiJi();
        // Invoke finds LoadScene by name, so renaming that method stops this call without a
        // compile error.
        Invoke("LoadScene", 0.2f);
    }

    public void LoadScene()
    {
        SceneManager.LoadScene("Level_Shop");
    }

    /// <summary>
    /// 切换场景
    /// </summary>
    public void SetQieChang()
    {
        Debug.Log("chuangjian");
        // Spawns the transition effect under m_PageTran and resets its local position, scale and
        // rotation so it sits at the parent's origin wherever it spawned. MainScene then loads
        // asynchronously after 0.6 s.
        GameObject texiao = Instantiate(m_QieChangObj, this.transform.position, Quaternion.identity);
        Debug.Log(texiao.name);
        texiao.transform.SetParent(m_PageTran);
        texiao.transform.localPosition = Vector3.zero;
        texiao.transform.localScale = Vector3.one;
        texiao.transform.localEulerAngles = Vector3.zero;

        Invoke("LoadMainScene", 0.6f);
    }

    public void LoadMainScene()
    {
        SceneManager.LoadSceneAsync("MainScene");

    }


    /// <summary>
    /// 填满关卡
    /// </summary>
    public void FillLevel()
    {
        // Destroys the cells from any earlier fill before creating new ones.
        DeleteAll();
        for (int i = levelStart; i <= levelEnd; i++)
        {
            SelectLevelCell cell = Instantiate(cellLevelPrefab);
            cell.gameObject.SetActive(true);
            // Cells go to the first parent while i ≤ levelMedian, to the second while i ≤
            // levelThree, and otherwise to the third. With the defaults 20 and 10, levels 1–20 go
            // to parent 1 and 21–40 to parent 3.
            if (i <= levelMedian)
            {
                cell.transform.SetParent(cellLevelPrefabParent_1);
            }
            else if( i <= levelThree)
            {
                cell.transform.SetParent(cellLevelPrefabParent_2);
            }
            else
            {
                cell.transform.SetParent(cellLevelPrefabParent_3);
            }

            cell.transform.localScale = Vector3.one;
            cell.name = string.Format("cell_{0}", i);
            // Gives the cell its level number and a reference back to this panel.
            cell.SetLevelText(this, i);

            levelList.Add(cell);

            // 如果解锁
            if (LoadGameConfigDB.Instance.LoadLevel(i).UnlockLevelNeedStar <= PlayerAccountDB.StarCount)
            {

                // 如果完成过
                if (i <= PlayerAccountDB.CurrentMaxLevel)
                {
                    // Open levels up to CurrentMaxLevel count as finished. For example, with
                    // CurrentMaxLevel 5, levels 1–5 show their times and level 6 is open if its
                    // star need is met.
                    cell.On_Finish(CurrentTime(i));
                }
                // 如果没有完成
                else
                {
                    // 解锁未完成
                    cell.On_Open();
                }
            }
            // 没有解锁
            else
            {
                // A level with too few stars is closed, whatever CurrentMaxLevel says.
                cell.On_Close();

            }
        }
    }

    /// <summary>
    /// 需要星星
    /// </summary>
    public void SetText(int id)
    {
        uIText_Language.LanguageID = id;
        uIText_Language.gameObject.SetActive(true);
        uIText_Language.RefreshLaunguage();

        uIText_Language.GetComponent<Animator>().Play("Tishi");
        // Cancelling the pending hide first restarts the 1.5 s timer, so repeated calls keep the
        // hint visible until 1.5 s after the last call.
        CancelInvoke("SetTextNotShow");
        Invoke("SetTextNotShow", 1.5f);

        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.PlayNotCanUse();
        }
    }

    public void SetTextNotShow()
    {
        uIText_Language.gameObject.SetActive(false);
    }

    public void PlayUnlockAnimator()
    {
        m_unlockAnimator.Play("unlock");
        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.PlayNotCanUse();
        }
    }


    /// <summary>
    /// 读取当前关卡的时间
    /// </summary>
    /// <returns></returns>
    public int CurrentTime(int level)
    {
        // 设置加载最小的时间
        int t = 0;
        // Returns the stored time when it is positive, else 0; for example, a stored -1 shows as
        // 0. A level with no entry throws KeyNotFoundException, so every finished level needs a
        // stored time.
        if(LevelCurrentTimeDic[level] > t)
        {
            return LevelCurrentTimeDic[level];
        }

        return t;

        

    }


    /// <summary>
    /// 删除全部的关卡
    /// </summary>
    void DeleteAll()
    {

        for (int i = 0; i < levelList.Count; i++)
        {
            SelectLevelCell cell = levelList[i];
            if (cell != null)
            {
                Destroy(cell.gameObject);
            }
        }
    }

    public void ClickForward()
    {
        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.PlayDiJi();
        }
        // Turns the row animator back on after OnBeginDrag turned it off, so the page animation
        // can move the row again.
        RowBgTransform.GetComponent<Animator>().enabled = true;
        AddPage();
        // The state name comes from the page index after the change. Forward clicks play
        // Select_Page1 or Select_Page2, and back clicks play Back_0 or Back_1.
        m_pageAnimator.Play("Select_Page" + Level_Page.ToString());
        SetPageNum();
    }

    public void AddPage()
    {
        Level_Page++;
        // Stops at 2, so a forward click on the last page replays that page's animation.
        if (Level_Page > 2)
        {
            Level_Page = 2;
        }
        ShowPageText();
    }

    public void ClickBack()
    {
        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.PlayDiJi();
        }
        RowBgTransform.GetComponent<Animator>().enabled = true;
        DownPage();
        m_pageAnimator.Play("Back_" + Level_Page.ToString());

    }

    public void DownPage()
    {
        Level_Page--;
        if (Level_Page < 0)
        {
            Level_Page = 0;
        }
        ShowPageText();
    }

    public void ShowPageText()
    {
        // Pages 1 and 2 show the level grid only with at least 22 and 48 stars. Otherwise the
        // need-stars notice replaces it. Page 0 always shows the levels.
        if (Level_Page == 1)
        {
            if(PlayerAccountDB.StarCount>=22)
            {
                LevelObj.SetActive(true);
                NeedStaObj.SetActive(false);
            }
            else
            {
                LevelObj.SetActive(false);
                NeedStaObj.SetActive(true);
            }
        }
        else if(Level_Page == 2)
        {
            if(PlayerAccountDB.StarCount>=48)
            {
                LevelObj.SetActive(true);
                NeedStaObj.SetActive(false);
            }
            else
            {
                LevelObj.SetActive(false);
                NeedStaObj.SetActive(true);
            }
        }
        else
        {
            LevelObj.SetActive(true);
            NeedStaObj.SetActive(false);
        }
        SetPageNum();
    }

    public void SetPageNum()
    {
        string s_1;
        string need = string.Empty;
        // Page 0 is labelled 1-9 with no star need, page 1 10-18 with 22, and page 2 19-25 with
        // 48.
        if(Level_Page == 0)
        {
            s_1 = "1-9";
        }
        else if (Level_Page == 1)
        {
            s_1 = "10-18";
            need = "22";
        }
        else
        {
            s_1 = "19-25";
            need = "48";
        }
        PageText.text = s_1;
        NeedStarText.text = need;

    }

    

    /// <summary>
    /// Turning off the Button components during a drag keeps the swipe from also clicking a level.
    /// </summary>
    public void LevelButtonClose()
    {
        for (int i = 0; i < levelList.Count; i++)
        {
            levelList[i].m_Button.enabled = false;
        }
    }
    public void LevelButtonOpen()
    {
        for (int i = 0; i < levelList.Count; i++)
        {
            levelList[i].m_Button.enabled = true;
        }
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (isCanDrag)
        {
            // Reads Input.mousePosition rather than eventData, so the drag follows the mouse or
            // primary pointer position.
            DownPoint = Input.mousePosition.x;
            // Turns off the row animator so it does not overwrite the position that OnDrag sets.
            RowBgTransform.GetComponent<Animator>().enabled = false;
            LevelButtonClose();
            IsDrag = true;
        }
    }
    public void OnDrag(PointerEventData eventData)
    {
        if (isCanDrag)
        {
            // For example, the pointer moves from x 500 to 480, so t is -20 and isRight becomes
            // true. The target is 40 units left of the current x, and the row moves 20·deltaTime
            // of the way there, about a third at 60 fps.
            float t = (Input.mousePosition.x - DownPoint);
            if (t > 0)
            {
                isRight = false;
            }
            else
            {
                isRight = true;

            }
            float last = RowBgTransform.localPosition.x + (t * 2);
            RowBgTransform.localPosition = Vector3.Lerp(RowBgTransform.localPosition, new Vector3(last, RowBgTransform.localPosition.y, RowBgTransform.localPosition.z), 20 * Time.deltaTime);

            DownPoint = Input.mousePosition.x;
        }
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        if (isCanDrag)
        {
            // Timer measures how long IsDrag has been true. A drag shorter than 0.2 s counts as a
            // flick and moves one page in the last frame's direction; for example, a quick left
            // swipe on page 0 goes to page 1.
            if (Timer < 0.2f)
            {
                if (isRight)
                {
                    AddPage();
                }
                else
                {
                    DownPage();
                }
            }
            else
            {
                // Longer drags snap to the nearest page, 850 units apart: x ≥ -425 is page 0, down
                // to -1275 is page 1, and beyond is page 2. For example, x = -900 gives page 1.
                if (RowBgTransform.localPosition.x >= -425)
                {
                    Level_Page = 0;
                }
                else if (RowBgTransform.localPosition.x >= -1275)
                {
                    Level_Page = 1;
                }
                else
                {
                    Level_Page = 2;
                }
                ShowPageText();
            }

            IsDrag = false;
            LevelButtonOpen();
            // Dragging stays locked until LerpRowPosition finishes the slide, so drags started
            // meanwhile are ignored.
            isCanDrag = false;
        }
    }
    public bool IsDrag = false;

    public void LerpRowPosition()
    {
        if (!isCanDrag)
        {
            // Moves x toward Level_Page × -850 by 10·deltaTime of the gap each frame. Within 1
            // unit it sets x to the page exactly and re-enables dragging.
            RowBgTransform.localPosition = Vector3.Lerp(RowBgTransform.localPosition, new Vector3(Level_Page * -850, RowBgTransform.localPosition.y, RowBgTransform.localPosition.z), Time.deltaTime * 10);
            if (Mathf.Abs(RowBgTransform.localPosition.x - (Level_Page * -850)) <= 1)
            {
                RowBgTransform.localPosition = new Vector3(Level_Page * -850, RowBgTransform.localPosition.y, RowBgTransform.localPosition.z);
                isCanDrag = true;
            }
        }

        // Timer grows only while dragging and goes back to 0 otherwise.
        if (IsDrag)
        {
            Timer += Time.deltaTime;
        }
        else
        {
            Timer = 0;
        }
    }

    public float Timer = 0;

    private void Update()
    {
        LerpRowPosition();
    }
}
