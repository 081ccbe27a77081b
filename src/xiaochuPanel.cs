/*
 * Runs a block-placing puzzle on a square board of fkCount by fkCount cells, where fangkuaiList
 * holds the occupancy state and xcGrids holds the matching on-screen cells in row-major order.
 * While a piece is dragged, CheckItem lights up the cells it would cover. DownItem writes the
 * piece into fangkuaiList, and CheckXC then clears every full row and column and adds the score
 * from GetScore. CheckDie reports whether any offered piece still fits. Over pays coins, oil and
 * happiness for the score not yet paid, saves the best score with PlayerPrefs and may offer an
 * ad-based revive. FuHuo resumes play after a revive, and Pause, PauseHide, ResGame and GoHome
 * switch panels and Time.timeScale.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Needs its inspector references wired before Start. xcGrids must hold at least fkCount * fkCount
/// cells because Init indexes that far. selectXCItem must point at the dragged piece before
/// DownItem runs. Only DoubleBtn and timeGo are null-checked; every other Text, panel and root
/// field is used directly.
/// </summary>
public class xiaochuPanel : MonoBehaviour
{
    /// <summary>
    /// Prefix for the PlayerPrefs key: the best score lives under saveKey + "hightscore", which
    /// Init, Over and Pause all read, so changing this string loses any best score already saved.
    /// </summary>
    string saveKey = "xiaochusave";
    public Text gameScoreText;
    public Text gamehightScoreText;
    public Text getGoldText;
    public Text getOilText;
    public Text hightScoreText;
    public Text nowSocreText;
    public GameObject jsroot;
    public GameObject pausePanel;
    public GameObject overPanel;
    /// <summary>
    /// Record marker that Over turns on only when the new score beats the stored best, and turns
    /// off otherwise.
    /// </summary>
    public GameObject updateHightScore;
    public Button goHomeBtn;
    public Button ResBtn;
    public Button DoubleBtn;
    public GameObject daoJiShi;
    public GameObject timeGo;
    public catAnimShow catAni;
    /// <summary>
    /// Board side length, used for the size of fangkuaiList, for turning an index into x and y, and
    /// as the index offset between a cell and the one above or below it. The per-shape bounds
    /// checks compare against the literal 7, which is the last row and column index when fkCount is
    /// 8.
    /// </summary>
    public int fkCount = 8;//框的尺寸
    public bool isOver = false;
    /// <summary>
    /// Lines of the reward text asset, filled once in Start; only entry 6 is read, by GetGoldCount
    /// and GetOilCount.
    /// </summary>
    public string[] pipiboxlist;

    Avatar avatar;

    /// <summary>
    /// Occupancy grid indexed as fangkuaiList[y][x], with y as the row. 0 means empty, and a placed
    /// cell holds the shape number of the piece that filled it. Every test only compares against 0,
    /// so any nonzero value counts as filled.
    /// </summary>
    public List<List<int>> fangkuaiList;//方框列表
    public xiaochuItem[] xcItems;//方框颜色集
    public xiaochuItem selectXCItem;//选择拖动的颜色
    /// <summary>
    /// Visual cells in row-major order: cell (x, y) is xcGrids[y * fkCount + x]. With fkCount 8,
    /// the cell above index 19 is 11 and the one to its right is 20. Init stores each position in
    /// the cell's index field.
    /// </summary>
    public xiaochuGird[] xcGrids;//格子集
    /// <summary>
    /// Shape number of the piece being dragged, 1 to 15, which selects a case in CheckItem and
    /// DownItem; any other value matches no case, so nothing is previewed or placed.
    /// </summary>
    public int nowItemType;//当前拖动的类型
    /// <summary>
    /// Grid index the dragged piece is anchored on; DownItem computes x and y from it and places
    /// the piece around it.
    /// </summary>
    public int nowIndex = 0;//当前拖动格子坐标
    public int nowscore = 0;//当前分数
    public int hightscore = 0;//最高分
    /// <summary>
    /// Part of nowscore already paid out by an earlier Over. The payouts and the happiness bonus
    /// use nowscore - paidScore. Init resets this to 0, and FuHuo raises it to nowscore.
    /// </summary>
    int paidScore = 0;//复活前已结算的分数
    public bool b1 = false, b2 = false, b3 = false;
    public GameObject xctx;
    /// <summary>
    /// Two alternative button sets on the game-over screen; each branch in Over turns one of them
    /// on and the other off.
    /// </summary>
    public GameObject btns1root, btns2root;
    /// <summary>
    /// Whether Over may show the revive buttons. FuHuoBtn sets it to false, and neither Init nor
    /// ResGame sets it back.
    /// </summary>
    public bool isCanFuHuo = true;
    // Use this for initialization
    void Start()
    {
        // Passes TDGManager's OnBegin the same label that OnDestroy passes to OnCompleted, so
        // change both strings together.
        TDGManager.GetInstance().OnBegin("小游戏1010");
        // Makes sure timeGo exists so GoHome has an object to destroy; a new empty GameObject is
        // created when none was assigned in the inspector.
        if (timeGo == null)
        {
            timeGo = new GameObject();
        }

        // Loads the reward table. Resources.Load returns null for a missing asset, so a wrong path
        // fails here with a NullReferenceException before Init runs.
        string pipiBox = Resources.Load<TextAsset>("Data/cqpipiminigamejiangli").text;
        // This is an explicit cast, so a Player that is not an Avatar throws InvalidCastException.
        // avatar receives the happy, coin and oil rewards in Over and DoubleGold.
        avatar = (Avatar)GameManager.entityManager.Player;

        // Produces one entry per line of the asset. Splitting on '\n' leaves any '\r' at line
        // ends, and int.Parse accepts that as trailing white space when it ends a parsed column.
        pipiboxlist = pipiBox.Split('\n');

        Init();
    }

    private void OnDestroy()
    {
        // Closes the span opened in Start; it runs whenever this object is destroyed, including
        // through GoHome.
        TDGManager.GetInstance().OnCompleted("小游戏1010");
    }

    // Update is called once per frame
    void Update()
    {

    }

    void Init()
    {
        // PlayerPrefs.GetInt returns 0 when the key was never written, so a first run shows a best
        // score of 0.
        hightscore = PlayerPrefs.GetInt(saveKey + "hightscore");
        nowscore = 0;
        // Resetting paidScore here means a restarted game pays out from zero again.
        paidScore = 0;
        UpdateScoreUI();
        // Rebuilds the grid from scratch as fkCount rows of fkCount zeros, so every call empties
        // the board; with fkCount 8 that is 64 zero cells.
        fangkuaiList = new List<List<int>>();
        //格子初始化
        for (int i = 0; i < fkCount; i++)
        {
            List<int> row = new List<int>();
            for (int j = 0; j < fkCount; j++)
            {
                row.Add(0);
            }
            fangkuaiList.Add(row);
        }
        //格子初始化
        for (int i = 0; i < fkCount * fkCount; i++)
        {
            // Calls Init on each visual cell and gives it its row-major index. This throws
            // IndexOutOfRangeException if xcGrids has fewer than fkCount * fkCount entries.
            xcGrids[i].Init();
            xcGrids[i].index = i;
        }
        for (int i = 0; i < xcItems.Length; i++)
        {
            // Calls Init on every piece slot, which is the same call DownItem makes on a piece
            // after placing it.
            xcItems[i].Init();
        }
    }
    void UpdateScoreUI()
    {

        // Refreshes only the in-game labels; Pause and Over fill the pause and game-over labels
        // separately.
        gameScoreText.text = nowscore.ToString();
        gamehightScoreText.text = hightscore.ToString();
    }
    /// <summary>
    /// 拖动类型和索引
    /// </summary>
    /// <param name="index"></param>
    public void CheckItem(int index)
    {
        // Converts the row-major index to column x and row y. With fkCount 8, index 19 gives x 3
        // and y 2, so fangkuaiList[2][3] is the anchor cell tested.
        int x = index % fkCount;
        int y = index / fkCount;
        // Each case checks that the piece's cells are on the board and empty, and if so switches
        // on the preview at those cells. Nothing is switched off here, so earlier previews stay
        // lit until HideItemShadow runs. The number passed to ShowShadow groups the shapes: 5 for
        // the single cell, 1 for straight pieces, 2 for three-cell corners, 3 for squares and 4
        // for five-cell corners. These match the numbers DownItem passes to ShowType.
        switch (nowItemType)
        {

            // Single cell: only the anchor has to be empty, and no bounds test is needed because
            // index is already on the board.
            case 1: //1
                if (fangkuaiList[y][x] == 0)
                {
                    xcGrids[index].ShowShadow(5);
                }
                break;
            // Vertical pair. Away from the top and bottom rows, it first tries the anchor with the
            // cell above, and only if that fails the anchor with the cell below. DownItem uses the
            // same order, so for the same anchor the drop covers the cells shown here.
            case 2://2 上
                if ((y - 1 >= 0 && y + 1 <= 7))
                {
                    if (fangkuaiList[y][x] == 0 && fangkuaiList[y - 1][x] == 0)
                    {
                        xcGrids[index].ShowShadow(1);
                        xcGrids[index - fkCount].ShowShadow(1);
                    }
                    else if (fangkuaiList[y][x] == 0 && fangkuaiList[y + 1][x] == 0)
                    {
                        xcGrids[index].ShowShadow(1);
                        xcGrids[index + fkCount].ShowShadow(1);
                    }
                }
                else if (y - 1 < 0)//左边出界
                {
                    // An anchor on row 0 has no row above, so only the downward pair is tried; for
                    // index 3 that is cells 3 and 11.
                    if (fangkuaiList[y][x] == 0 && fangkuaiList[y + 1][x] == 0)
                    {
                        xcGrids[index].ShowShadow(1);
                        xcGrids[index + fkCount].ShowShadow(1);
                    }
                }
                else if (y + 1 > 7)//右边出界
                {
                    // An anchor on row 7 has no row below, so only the upward pair is tried; for
                    // index 59 that is cells 59 and 51.
                    if (fangkuaiList[y][x] == 0 && fangkuaiList[y - 1][x] == 0)
                    {
                        xcGrids[index].ShowShadow(1);
                        xcGrids[index - fkCount].ShowShadow(1);
                    }
                }
                break;
            // Vertical line of three with the anchor in the middle, so both the row above and the
            // row below must exist; an anchor on row 0 or 7 shows nothing.
            case 3://3
                if ((y - 1 >= 0 && y + 1 <= 7))//判断左右越界
                {
                    if (fangkuaiList[y][x] == 0 && fangkuaiList[y - 1][x] == 0 && fangkuaiList[y + 1][x] == 0)
                    {
                        print(nowIndex);
                        xcGrids[nowIndex].ShowShadow(1);
                        xcGrids[nowIndex - fkCount].ShowShadow(1);
                        xcGrids[nowIndex + fkCount].ShowShadow(1);
                    }
                }
                break;
            // Horizontal pair, the row-wise counterpart of case 2: the left neighbour is tried
            // first, then the right. An anchor in column 0 can only pair rightward, and one in
            // column 7 only leftward.
            case 4://4
                if ((x - 1 >= 0 && x + 1 <= 7))
                {
                    if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x - 1] == 0)
                    {
                        xcGrids[index].ShowShadow(1);
                        xcGrids[index - 1].ShowShadow(1);
                    }
                    else if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x + 1] == 0)
                    {
                        xcGrids[index].ShowShadow(1);
                        xcGrids[index + 1].ShowShadow(1);
                    }
                }
                else if (x - 1 < 0)
                {
                    if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x + 1] == 0)
                    {
                        xcGrids[index].ShowShadow(1);
                        xcGrids[index + 1].ShowShadow(1);
                    }
                }
                else if (x + 1 > 7)
                {
                    if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x - 1] == 0)
                    {
                        xcGrids[index].ShowShadow(1);
                        xcGrids[index - 1].ShowShadow(1);
                    }
                }
                break;
            // Horizontal line of three centred on the anchor, so an anchor in column 0 or 7 shows
            // nothing.
            case 5://5
                if ((x - 1 >= 0 && x + 1 <= 7))
                {
                    if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x - 1] == 0 && fangkuaiList[y][x + 1] == 0)
                    {
                        print(nowIndex);

                        xcGrids[nowIndex].ShowShadow(1);
                        xcGrids[nowIndex - 1].ShowShadow(1);
                        xcGrids[nowIndex + 1].ShowShadow(1);
                    }
                }
                break;
            // Cases 6 to 9 are three-cell corners made of the anchor plus one horizontal and one
            // vertical neighbour. Case 6 uses right and above, 7 right and below, 8 left and
            // below, and 9 left and above. Each bounds test covers only the two directions that
            // shape reaches; for case 6 at index 27 the cells are 19, 27 and 28.
            case 6://6
                if (y - 1 >= 0 && x + 1 <= 7)
                {
                    if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x + 1] == 0 && fangkuaiList[y - 1][x] == 0)
                    {
                        xcGrids[index - fkCount].ShowShadow(2);
                        xcGrids[index].ShowShadow(2);
                        xcGrids[index + 1].ShowShadow(2);
                    }
                }
                break;
            case 7://7
                if (y + 1 <= 7 && x + 1 <= 7)
                {
                    if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x + 1] == 0 && fangkuaiList[y + 1][x] == 0)
                    {
                        xcGrids[nowIndex + fkCount].ShowShadow(2);
                        xcGrids[nowIndex].ShowShadow(2);
                        xcGrids[nowIndex + 1].ShowShadow(2);
                    }
                }
                break;
            case 8://8
                if (y + 1 <= 7 && x - 1 >= 0)
                {
                    if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x - 1] == 0 && fangkuaiList[y + 1][x] == 0)
                    {
                        xcGrids[nowIndex + fkCount].ShowShadow(2);
                        xcGrids[nowIndex].ShowShadow(2);
                        xcGrids[nowIndex - 1].ShowShadow(2);
                    }
                }
                break;
            case 9://9
                if (y - 1 >= 0 && x - 1 >= 0)
                {
                    if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x - 1] == 0 && fangkuaiList[y - 1][x] == 0)
                    {
                        xcGrids[nowIndex - fkCount].ShowShadow(2);
                        xcGrids[nowIndex].ShowShadow(2);
                        xcGrids[nowIndex - 1].ShowShadow(2);
                    }
                }
                break;
            // Two-by-two square with the anchor as its lower-right cell, so it needs a row above
            // and a column to the left; at index 27 it covers 18, 19, 26 and 27.
            case 10://10
                if (y - 1 >= 0 && x - 1 >= 0)
                {
                    if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x - 1] == 0 && fangkuaiList[y - 1][x] == 0 && fangkuaiList[y - 1][x - 1] == 0)
                    {
                        xcGrids[nowIndex - fkCount].ShowShadow(3);
                        xcGrids[nowIndex].ShowShadow(3);
                        xcGrids[nowIndex - 1].ShowShadow(3);
                        xcGrids[nowIndex - 1 - fkCount].ShowShadow(3);
                    }
                }
                break;
            // Three-by-three block centred on the anchor. All nine cells must be empty and the
            // anchor must be away from every edge, so only rows and columns 1 to 6 can be anchors.
            case 11://11
                if (y - 1 >= 0 && x - 1 >= 0 && y + 1 <= 7 && x + 1 <= 7)
                {
                    if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x - 1] == 0 && fangkuaiList[y][x + 1] == 0 && fangkuaiList[y - 1][x] == 0 && fangkuaiList[y - 1][x - 1] == 0 && fangkuaiList[y - 1][x + 1] == 0 && fangkuaiList[y + 1][x] == 0 && fangkuaiList[y + 1][x - 1] == 0 && fangkuaiList[y + 1][x + 1] == 0)
                    {
                        xcGrids[nowIndex + 1].ShowShadow(3);
                        xcGrids[nowIndex].ShowShadow(3);
                        xcGrids[nowIndex - 1].ShowShadow(3);

                        xcGrids[nowIndex + 1 + fkCount].ShowShadow(3);
                        xcGrids[nowIndex + fkCount].ShowShadow(3);
                        xcGrids[nowIndex - 1 + fkCount].ShowShadow(3);

                        xcGrids[nowIndex + 1 - fkCount].ShowShadow(3);
                        xcGrids[nowIndex - fkCount].ShowShadow(3);
                        xcGrids[nowIndex - 1 - fkCount].ShowShadow(3);
                    }
                }
                break;
            // Cases 12 to 15 are five-cell corners inside the 3x3 box around the anchor. The
            // anchor itself is left out of the test because the piece does not cover it. Case 12
            // is the left column plus the bottom row: at index 27 (x 3, y 3) it uses 18, 26, 34,
            // 35 and 36.
            case 12://12
                if (y - 1 >= 0 && x + 1 <= 7 && y + 1 <= 7 && x - 1 >= 0)
                {
                    if (fangkuaiList[y + 1][x] == 0 && fangkuaiList[y + 1][x + 1] == 0 && fangkuaiList[y + 1][x - 1] == 0 && fangkuaiList[y][x - 1] == 0 && fangkuaiList[y - 1][x - 1] == 0)
                    {
                        xcGrids[nowIndex + fkCount].ShowShadow(4);
                        xcGrids[nowIndex + fkCount + 1].ShowShadow(4);
                        xcGrids[nowIndex + fkCount - 1].ShowShadow(4);
                        xcGrids[nowIndex - 1].ShowShadow(4);
                        xcGrids[nowIndex - fkCount - 1].ShowShadow(4);
                    }
                }
                break;
            // Left column plus top row: at index 27 it uses 18, 19, 20, 26 and 34.
            case 13://13
                if (y - 1 >= 0 && x - 1 >= 0 && y + 1 <= 7 && x + 1 <= 7)
                {
                    if (fangkuaiList[y][x - 1] == 0 && fangkuaiList[y - 1][x] == 0 && fangkuaiList[y - 1][x - 1] == 0 && fangkuaiList[y - 1][x + 1] == 0 && fangkuaiList[y + 1][x - 1] == 0)
                    {
                        xcGrids[nowIndex - 1].ShowShadow(4);
                        xcGrids[nowIndex - 1 + fkCount].ShowShadow(4);
                        xcGrids[nowIndex + 1 - fkCount].ShowShadow(4);
                        xcGrids[nowIndex - fkCount].ShowShadow(4);
                        xcGrids[nowIndex - 1 - fkCount].ShowShadow(4);
                    }
                }
                break;
            // Right column plus top row: at index 27 it uses 18, 19, 20, 28 and 36.
            case 14://14
                if (y - 1 >= 0 && x - 1 >= 0 && y + 1 <= 7 && x + 1 <= 7)
                {
                    if (fangkuaiList[y][x + 1] == 0 && fangkuaiList[y - 1][x] == 0 && fangkuaiList[y - 1][x - 1] == 0 && fangkuaiList[y - 1][x + 1] == 0 && fangkuaiList[y + 1][x + 1] == 0)
                    {
                        xcGrids[nowIndex + 1].ShowShadow(4);
                        xcGrids[nowIndex + 1 + fkCount].ShowShadow(4);
                        xcGrids[nowIndex + 1 - fkCount].ShowShadow(4);
                        xcGrids[nowIndex - fkCount].ShowShadow(4);
                        xcGrids[nowIndex - 1 - fkCount].ShowShadow(4);
                    }
                }
                break;
            // Right column plus bottom row: at index 27 it uses 20, 28, 34, 35 and 36.
            case 15://15
                if (y - 1 >= 0 && x - 1 >= 0 && y + 1 <= 7 && x + 1 <= 7)
                {
                    if (fangkuaiList[y][x + 1] == 0 && fangkuaiList[y - 1][x + 1] == 0 && fangkuaiList[y + 1][x] == 0 && fangkuaiList[y + 1][x - 1] == 0 && fangkuaiList[y + 1][x + 1] == 0)
                    {
                        xcGrids[nowIndex + 1].ShowShadow(4);
                        xcGrids[nowIndex + 1 + fkCount].ShowShadow(4);
                        xcGrids[nowIndex + fkCount].ShowShadow(4);
                        xcGrids[nowIndex - 1 + fkCount].ShowShadow(4);
                        xcGrids[nowIndex + 1 - fkCount].ShowShadow(4);
                    }
                }
                break;



        }
    }
    /// <summary>
    /// 计算分数
    /// </summary>
    /// <returns></returns>
    public int GetScore(int count)
    {
        int score = 0;
        // Multiplies the cleared cell count by count / (fkCount - 1). With fkCount 8, one line
        // clears 8 cells for a multiplier of 1 and a score of 8. A crossing row and column clear
        // 15 distinct cells: 15 / 7 = 2, so the score is 30. Two parallel rows clear 16 cells for
        // 32. Three rows clear 24 cells: 24 / 7 = 3, so the score is 72.
        int rowCount = count / (fkCount - 1);
        if (rowCount == 0)
        {
            // Counts below fkCount - 1 would otherwise get a multiplier of 0. With 1, they score
            // the count itself, and a count of 0 still scores 0.
            rowCount = 1;
        }
        score = count * rowCount;
        return score;
    }
    /// <summary>
    /// 关闭预放置拖影
    /// </summary>
    public void HideItemShadow()
    {
        // Switches the preview off on every cell, since CheckItem only ever switches previews on.
        for (int i = 0; i < xcGrids.Length; i++)
        {
            xcGrids[i].ShowShadow(0);
        }
    }
    public void DownItem()
    {
        // Same index-to-cell conversion as CheckItem, applied to nowIndex; with nowIndex 19 and
        // fkCount 8 the anchor is fangkuaiList[2][3].
        int x = nowIndex % fkCount;
        int y = nowIndex / fkCount;
        // Each case repeats CheckItem's tests for the same shape. On success it writes nowItemType
        // into every covered cell, switches those xcGrids to the group's display number and calls
        // Init on selectXCItem. When the cells are taken, it calls Back on selectXCItem instead.
        // Changing a shape means editing its cell list here, in CheckItem and in CheckDie
        // together.
        switch (nowItemType)
        {

            case 1: //1
                if (fangkuaiList[y][x] == 0)
                {
                    // The stored value is 1 while the visual group is 5, the same number
                    // CheckItem's preview uses for this shape.
                    fangkuaiList[y][x] = nowItemType;
                    xcGrids[nowIndex].ShowType(5);
                    selectXCItem.Init();
                    print(5);
                }
                else
                {
                    selectXCItem.Back();
                }
                break;
            // Falls back from the upward pair to the downward pair in the same order as CheckItem,
            // and both covered cells store the value 2.
            case 2://2
                if ((y - 1 >= 0 && y + 1 <= 7))
                {
                    if (fangkuaiList[y][x] == 0 && fangkuaiList[y - 1][x] == 0)
                    {
                        fangkuaiList[y][x] = nowItemType;
                        fangkuaiList[y - 1][x] = nowItemType;
                        xcGrids[nowIndex].ShowType(1);
                        xcGrids[nowIndex - fkCount].ShowType(1);
                        selectXCItem.Init();
                    }
                    else if (fangkuaiList[y][x] == 0 && fangkuaiList[y + 1][x] == 0)
                    {
                        fangkuaiList[y][x] = nowItemType;
                        fangkuaiList[y + 1][x] = nowItemType;
                        xcGrids[nowIndex].ShowType(1);
                        xcGrids[nowIndex + fkCount].ShowType(1);
                        selectXCItem.Init();
                    }
                    else
                    {
                        selectXCItem.Back();
                    }
                }
                else if (y - 1 < 0)//左边出界
                {
                    if (fangkuaiList[y][x] == 0 && fangkuaiList[y + 1][x] == 0)
                    {
                        fangkuaiList[y][x] = nowItemType;
                        fangkuaiList[y + 1][x] = nowItemType;
                        xcGrids[nowIndex].ShowType(1);
                        xcGrids[nowIndex + fkCount].ShowType(1);
                        selectXCItem.Init();
                    }
                    else
                    {
                        selectXCItem.Back();
                    }
                }
                else if (y + 1 > 7)//右边出界
                {
                    if (fangkuaiList[y][x] == 0 && fangkuaiList[y - 1][x] == 0)
                    {
                        fangkuaiList[y][x] = nowItemType;
                        fangkuaiList[y - 1][x] = nowItemType;
                        xcGrids[nowIndex].ShowType(1);
                        xcGrids[nowIndex - fkCount].ShowType(1);
                        selectXCItem.Init();
                    }
                    else
                    {
                        selectXCItem.Back();
                    }
                }
                break;
            case 3://3
                if ((y - 1 >= 0 && y + 1 <= 7))//判断左右越界
                {
                    if (fangkuaiList[y][x] == 0 && fangkuaiList[y - 1][x] == 0 && fangkuaiList[y + 1][x] == 0)
                    {
                        fangkuaiList[y][x] = nowItemType;
                        fangkuaiList[y - 1][x] = nowItemType;
                        fangkuaiList[y + 1][x] = nowItemType;
                        xcGrids[nowIndex].ShowType(1);
                        xcGrids[nowIndex - fkCount].ShowType(1);
                        xcGrids[nowIndex + fkCount].ShowType(1);
                        selectXCItem.Init();
                    }
                    else
                    {
                        selectXCItem.Back();
                    }
                }
                break;
            // Row-wise version of case 2 using x: the left pair is tried first, then the right,
            // and column 0 and column 7 are each limited to one side.
            case 4://4
                if ((x - 1 >= 0 && x + 1 <= 7))
                {
                    if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x - 1] == 0)
                    {
                        fangkuaiList[y][x] = nowItemType;
                        fangkuaiList[y][x - 1] = nowItemType;
                        xcGrids[nowIndex].ShowType(1);
                        xcGrids[nowIndex - 1].ShowType(1);
                        selectXCItem.Init();
                    }
                    else if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x + 1] == 0)
                    {
                        fangkuaiList[y][x] = nowItemType;
                        fangkuaiList[y][x + 1] = nowItemType;
                        xcGrids[nowIndex].ShowType(1);
                        xcGrids[nowIndex + 1].ShowType(1);
                        selectXCItem.Init();
                    }
                    else
                    {
                        selectXCItem.Back();
                    }
                }
                else if (x - 1 < 0)//左边出界
                {
                    if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x + 1] == 0)
                    {
                        fangkuaiList[y][x] = nowItemType;
                        fangkuaiList[y][x + 1] = nowItemType;
                        xcGrids[nowIndex].ShowType(1);
                        xcGrids[nowIndex + 1].ShowType(1);
                        selectXCItem.Init();
                    }
                    else
                    {
                        selectXCItem.Back();
                    }
                }
                else if (x + 1 > 7)//右边出界
                {
                    if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x - 1] == 0)
                    {
                        fangkuaiList[y][x] = nowItemType;
                        fangkuaiList[y][x - 1] = nowItemType;
                        xcGrids[nowIndex].ShowType(1);
                        xcGrids[nowIndex - 1].ShowType(1);
                        selectXCItem.Init();
                    }
                    else
                    {
                        selectXCItem.Back();
                    }
                }
                break;
            case 5://5
                if ((x - 1 >= 0 && x + 1 <= 7))
                {
                    if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x - 1] == 0 && fangkuaiList[y][x + 1] == 0)
                    {
                        fangkuaiList[y][x] = nowItemType;
                        fangkuaiList[y][x - 1] = nowItemType;
                        fangkuaiList[y][x + 1] = nowItemType;
                        xcGrids[nowIndex].ShowType(1);
                        xcGrids[nowIndex - 1].ShowType(1);
                        xcGrids[nowIndex + 1].ShowType(1);
                        selectXCItem.Init();
                    }
                    else
                    {
                        selectXCItem.Back();
                    }
                }
                break;
            case 6://6
                if (y - 1 >= 0 && x + 1 <= 7)
                {

                    if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x + 1] == 0 && fangkuaiList[y - 1][x] == 0)
                    {
                        // Three-cell corners store the shape number in each covered cell; the
                        // order of these writes does not matter because all three cells were
                        // tested empty first.
                        fangkuaiList[y][x] = nowItemType;
                        fangkuaiList[y - 1][x] = nowItemType;
                        fangkuaiList[y][x + 1] = nowItemType;
                        xcGrids[nowIndex - fkCount].ShowType(2);
                        xcGrids[nowIndex].ShowType(2);
                        xcGrids[nowIndex + 1].ShowType(2);
                        selectXCItem.Init();
                    }
                    else
                    {
                        selectXCItem.Back();
                    }
                }
                break;
            case 7://7

                if (y + 1 <= 7 && x + 1 <= 7)
                {

                    if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x + 1] == 0 && fangkuaiList[y + 1][x] == 0)
                    {
                        fangkuaiList[y][x] = nowItemType;
                        fangkuaiList[y + 1][x] = nowItemType;
                        fangkuaiList[y][x + 1] = nowItemType;
                        xcGrids[nowIndex + fkCount].ShowType(2);
                        xcGrids[nowIndex].ShowType(2);
                        xcGrids[nowIndex + 1].ShowType(2);
                        selectXCItem.Init();
                    }
                    else
                    {
                        selectXCItem.Back();
                    }
                }
                break;
            case 8://8

                if (y + 1 <= 7 && x - 1 >= 0)
                {
                    if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x - 1] == 0 && fangkuaiList[y + 1][x] == 0)
                    {
                        fangkuaiList[y][x] = nowItemType;
                        fangkuaiList[y + 1][x] = nowItemType;
                        fangkuaiList[y][x - 1] = nowItemType;
                        xcGrids[nowIndex + fkCount].ShowType(2);
                        xcGrids[nowIndex].ShowType(2);
                        xcGrids[nowIndex - 1].ShowType(2);
                        selectXCItem.Init();
                    }
                    else
                    {
                        selectXCItem.Back();
                    }
                }
                break;
            case 9://9

                if (y - 1 >= 0 && x - 1 >= 0)
                {
                    if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x - 1] == 0 && fangkuaiList[y - 1][x] == 0)
                    {
                        fangkuaiList[y][x] = nowItemType;
                        fangkuaiList[y - 1][x] = nowItemType;
                        fangkuaiList[y][x - 1] = nowItemType;
                        xcGrids[nowIndex - fkCount].ShowType(2);
                        xcGrids[nowIndex].ShowType(2);
                        xcGrids[nowIndex - 1].ShowType(2);
                        selectXCItem.Init();
                    }
                    else
                    {
                        selectXCItem.Back();
                    }
                }
                break;
            case 10://10
                if (y - 1 >= 0 && x - 1 >= 0)
                {
                    if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x - 1] == 0 && fangkuaiList[y - 1][x] == 0 && fangkuaiList[y - 1][x - 1] == 0)
                    {
                        fangkuaiList[y][x] = nowItemType;
                        fangkuaiList[y - 1][x] = nowItemType;
                        fangkuaiList[y][x - 1] = nowItemType;
                        fangkuaiList[y - 1][x - 1] = nowItemType;
                        xcGrids[nowIndex - fkCount].ShowType(3);
                        xcGrids[nowIndex].ShowType(3);
                        xcGrids[nowIndex - 1].ShowType(3);
                        xcGrids[nowIndex - 1 - fkCount].ShowType(3);
                        selectXCItem.Init();
                    }
                    else
                    {
                        selectXCItem.Back();
                    }
                }
                break;
            // All nine cells of the block are written with 11 and shown with group 3, the same
            // display group as the 2x2 square.
            case 11://11
                if (y - 1 >= 0 && x - 1 >= 0 && y + 1 <= 7 && x + 1 <= 7)
                {
                    if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x - 1] == 0 && fangkuaiList[y][x + 1] == 0 && fangkuaiList[y - 1][x] == 0 && fangkuaiList[y - 1][x - 1] == 0 && fangkuaiList[y - 1][x + 1] == 0 && fangkuaiList[y + 1][x] == 0 && fangkuaiList[y + 1][x - 1] == 0 && fangkuaiList[y + 1][x + 1] == 0)
                    {
                        fangkuaiList[y][x] = nowItemType;
                        fangkuaiList[y][x + 1] = nowItemType;
                        fangkuaiList[y][x - 1] = nowItemType;
                        fangkuaiList[y + 1][x] = nowItemType;
                        fangkuaiList[y + 1][x + 1] = nowItemType;
                        fangkuaiList[y + 1][x - 1] = nowItemType;
                        fangkuaiList[y - 1][x] = nowItemType;
                        fangkuaiList[y - 1][x + 1] = nowItemType;
                        fangkuaiList[y - 1][x - 1] = nowItemType;
                        xcGrids[nowIndex + 1].ShowType(3);
                        xcGrids[nowIndex].ShowType(3);
                        xcGrids[nowIndex - 1].ShowType(3);

                        xcGrids[nowIndex + 1 + fkCount].ShowType(3);
                        xcGrids[nowIndex + fkCount].ShowType(3);
                        xcGrids[nowIndex - 1 + fkCount].ShowType(3);

                        xcGrids[nowIndex + 1 - fkCount].ShowType(3);
                        xcGrids[nowIndex - fkCount].ShowType(3);
                        xcGrids[nowIndex - 1 - fkCount].ShowType(3);
                        selectXCItem.Init();
                    }
                    else
                    {
                        selectXCItem.Back();
                    }
                }
                break;
            case 12://12
                if (y - 1 >= 0 && x - 1 >= 0 && y + 1 <= 7 && x + 1 <= 7)
                {
                    if (fangkuaiList[y + 1][x] == 0 && fangkuaiList[y + 1][x + 1] == 0 && fangkuaiList[y + 1][x - 1] == 0 && fangkuaiList[y][x - 1] == 0 && fangkuaiList[y - 1][x - 1] == 0)
                    {
                        // The anchor cell stays 0 because the five-cell corners do not cover it,
                        // so a later piece can still fill the centre of the 3x3 box.
                        fangkuaiList[y + 1][x] = nowItemType;
                        fangkuaiList[y + 1][x + 1] = nowItemType;
                        fangkuaiList[y + 1][x - 1] = nowItemType;
                        fangkuaiList[y][x - 1] = nowItemType;
                        fangkuaiList[y - 1][x - 1] = nowItemType;

                        xcGrids[nowIndex + fkCount].ShowType(4);
                        xcGrids[nowIndex + fkCount + 1].ShowType(4);
                        xcGrids[nowIndex + fkCount - 1].ShowType(4);
                        xcGrids[nowIndex - 1].ShowType(4);
                        xcGrids[nowIndex - fkCount - 1].ShowType(4);
                        selectXCItem.Init();
                    }
                    else
                    {
                        selectXCItem.Back();
                    }
                }
                break;
            case 13://13
                if (y - 1 >= 0 && x - 1 >= 0 && y + 1 <= 7 && x + 1 <= 7)
                {
                    if (fangkuaiList[y][x - 1] == 0 && fangkuaiList[y - 1][x] == 0 && fangkuaiList[y - 1][x - 1] == 0 && fangkuaiList[y - 1][x + 1] == 0 && fangkuaiList[y + 1][x - 1] == 0)
                    {
                        fangkuaiList[y][x - 1] = nowItemType;
                        fangkuaiList[y + 1][x - 1] = nowItemType;
                        fangkuaiList[y - 1][x] = nowItemType;
                        fangkuaiList[y - 1][x + 1] = nowItemType;
                        fangkuaiList[y - 1][x - 1] = nowItemType;

                        xcGrids[nowIndex - 1].ShowType(4);
                        xcGrids[nowIndex - 1 + fkCount].ShowType(4);
                        xcGrids[nowIndex + 1 - fkCount].ShowType(4);
                        xcGrids[nowIndex - fkCount].ShowType(4);
                        xcGrids[nowIndex - 1 - fkCount].ShowType(4);
                        selectXCItem.Init();
                    }
                    else
                    {
                        selectXCItem.Back();
                    }
                }
                break;
            case 14://14
                if (y - 1 >= 0 && x - 1 >= 0 && y + 1 <= 7 && x + 1 <= 7)
                {
                    if (fangkuaiList[y][x + 1] == 0 && fangkuaiList[y - 1][x] == 0 && fangkuaiList[y - 1][x - 1] == 0 && fangkuaiList[y - 1][x + 1] == 0 && fangkuaiList[y + 1][x + 1] == 0)
                    {
                        fangkuaiList[y][x + 1] = nowItemType;
                        fangkuaiList[y + 1][x + 1] = nowItemType;
                        fangkuaiList[y - 1][x] = nowItemType;
                        fangkuaiList[y - 1][x + 1] = nowItemType;
                        fangkuaiList[y - 1][x - 1] = nowItemType;

                        xcGrids[nowIndex + 1].ShowType(4);
                        xcGrids[nowIndex + 1 + fkCount].ShowType(4);
                        xcGrids[nowIndex + 1 - fkCount].ShowType(4);
                        xcGrids[nowIndex - fkCount].ShowType(4);
                        xcGrids[nowIndex - 1 - fkCount].ShowType(4);
                        selectXCItem.Init();
                    }
                    else
                    {
                        selectXCItem.Back();
                    }
                }
                break;
            case 15://15
                if (y - 1 >= 0 && x - 1 >= 0 && y + 1 <= 7 && x + 1 <= 7)
                {
                    if (fangkuaiList[y][x + 1] == 0 && fangkuaiList[y - 1][x + 1] == 0 && fangkuaiList[y + 1][x] == 0 && fangkuaiList[y + 1][x - 1] == 0 && fangkuaiList[y + 1][x + 1] == 0)
                    {
                        fangkuaiList[y][x + 1] = nowItemType;
                        fangkuaiList[y + 1][x] = nowItemType;
                        fangkuaiList[y + 1][x + 1] = nowItemType;
                        fangkuaiList[y + 1][x - 1] = nowItemType;
                        fangkuaiList[y - 1][x + 1] = nowItemType;

                        xcGrids[nowIndex + 1].ShowType(4);
                        xcGrids[nowIndex + 1 + fkCount].ShowType(4);
                        xcGrids[nowIndex + fkCount].ShowType(4);
                        xcGrids[nowIndex - 1 + fkCount].ShowType(4);
                        xcGrids[nowIndex + 1 - fkCount].ShowType(4);
                        selectXCItem.Init();
                    }
                    else
                    {
                        selectXCItem.Back();
                    }
                }
                break;



        }
        // Runs whether or not the piece was placed. If nothing was newly filled, it finds no full
        // line and adds 0 to the score.
        CheckXC();
    }

    public void CheckXC()
    {
        // Finds all full rows and columns first and clears them afterwards. Clearing a row before
        // checking columns would empty cells that a full column needs, so a move completing a row
        // and a column together would clear only one of them.
        List<int> linelist = new List<int>();//存放竖列
        List<int> rowlist = new List<int>();//存放横列
        //检测横排
        for (int i = 0; i < fkCount; i++)
        {
            // A row is full only if none of its fkCount cells is 0; the scan reads the whole row
            // rather than stopping at the first empty cell.
            bool isok = true;
            for (int j = 0; j < fkCount; j++)
            {
                if (fangkuaiList[i][j] == 0)
                {
                    isok = false;
                }
            }
            if (isok)
            {
                rowlist.Add(i);
            }
        }
        //检测竖列
        for (int i = 0; i < fkCount; i++)
        {
            bool isok = true;
            for (int j = 0; j < fkCount; j++)
            {
                // Same test down a column; reading fangkuaiList[j][i] makes i the column.
                if (fangkuaiList[j][i] == 0)
                {
                    isok = false;
                }
            }
            if (isok)
            {
                linelist.Add(i);
            }
        }
        // Collects each cleared visual cell once. Where a full row meets a full column, the
        // Contains check skips the cell the second time. A row plus a column therefore yields 15
        // cells rather than 16, and GetScore sees 15.
        List<xiaochuGird> xcgirdLt = new List<xiaochuGird>();
        for (int i = 0; i < linelist.Count; i++)
        {
            for (int j = 0; j < fkCount; j++)
            {//竖线各点置零
                // Zeroes the column in the grid state; the row pass below may zero some of the
                // same cells again, which changes nothing.
                fangkuaiList[j][linelist[i]] = 0;
                if (!xcgirdLt.Contains(xcGrids[j * fkCount + linelist[i]]))
                {
                    xcgirdLt.Add(xcGrids[j * fkCount + linelist[i]]);
                }
            }
        }
        for (int i = 0; i < rowlist.Count; i++)
        {
            for (int j = 0; j < fkCount; j++)
            {//横线各点置零
                fangkuaiList[rowlist[i]][j] = 0;
                if (!xcgirdLt.Contains(xcGrids[rowlist[i] * fkCount + j]))
                {
                    xcgirdLt.Add(xcGrids[rowlist[i] * fkCount + j]);
                }
            }
        }
        for (int i = 0; i < xcgirdLt.Count; i++)
        {
            xcgirdLt[i].OkAni();
            // Each cleared cell plays OkAni and gets its own copy of the xctx prefab at the cell's
            // world position; nothing here destroys those copies.
            Instantiate(xctx).transform.position = xcgirdLt[i].transform.position;
        }
        if (xcgirdLt.Count > 0)
        {
            audioManager.GetInstance().PlaySoundEffect("music/eff/俄罗斯消除");
        }
        // Adds the score for the distinct cleared cells. With no full line this adds 0, but the
        // label still refreshes and animates.
        nowscore = nowscore + GetScore(xcgirdLt.Count);
        UpdateScoreUI();
        //计算得分
        Util.DoBtnAnim(gameScoreText.transform, 0.15f);
    }
    /// <summary>
    /// Returns false as soon as any piece in xcItems fits somewhere on the board, and true when
    /// none fits. For each piece it walks all fkCount * fkCount anchors, which is 64 with fkCount
    /// 8, and repeats DownItem's per-shape tests at each one.
    /// </summary>
    public bool CheckDie()
    {
        int index = 0;
        bool isok = true;

        for (int i = 0; i < xcItems.Length; i++)
        {
            for (int j = 0; j < fkCount * fkCount; j++)
            {
                index = j;
                int x = index % fkCount;
                int y = index / fkCount;
                print(index);
                // Switches on each piece's own iType rather than nowItemType, so every offered
                // piece is tested, not just the dragged one. An iType outside 1 to 15 matches no
                // case and never counts as fitting.
                switch (xcItems[i].iType)
                {

                    case 1: //1
                        if (fangkuaiList[y][x] == 0)
                        {
                            print(xcItems[i].iType + "可以放这" + (index));
                            return false;
                        }

                        break;
                    case 2://2
                        if ((y - 1 >= 0 && y + 1 <= 7))
                        {
                            if (fangkuaiList[y][x] == 0 && fangkuaiList[y - 1][x] == 0)
                            {
                                print(xcItems[i].iType + "可以放这" + (index));
                                return false;

                            }
                            else if (fangkuaiList[y][x] == 0 && fangkuaiList[y + 1][x] == 0)
                            {
                                print(xcItems[i].iType + "可以放这" + (index));
                                return false;
                            }
                        }
                        else if (y - 1 < 0)//左边出界
                        {
                            if (fangkuaiList[y][x] == 0 && fangkuaiList[y + 1][x] == 0)
                            {
                                print(xcItems[i].iType + "可以放这" + (index));
                                return false;
                            }
                        }
                        else if (y + 1 > 7)//右边出界
                        {
                            if (fangkuaiList[y][x] == 0 && fangkuaiList[y - 1][x] == 0)
                            {
                                print(xcItems[i].iType + "可以放这" + (index));
                                return false;
                            }
                        }
                        break;
                    case 3://3
                        if ((y - 1 >= 0 && y + 1 <= 7))//判断左右越界
                        {
                            if (fangkuaiList[y][x] == 0 && fangkuaiList[y - 1][x] == 0 && fangkuaiList[y + 1][x] == 0)
                            {
                                print(xcItems[i].iType + "可以放这" + (index));
                                return false;
                            }
                        }
                        break;
                    case 4://4
                        if ((x - 1 >= 0 && x + 1 <= 7))
                        {
                            if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x - 1] == 0)
                            {
                                print(xcItems[i].iType + "可以放这" + (index));
                                return false;
                            }
                            else if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x + 1] == 0)
                            {
                                print(xcItems[i].iType + "可以放这" + (index));
                                return false;
                            }
                        }
                        else if (x - 1 < 0)
                        {
                            if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x + 1] == 0)
                            {
                                print(xcItems[i].iType + "可以放这" + (index));
                                return false;
                            }
                        }
                        else if (x + 1 > 7)
                        {
                            if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x - 1] == 0)
                            {
                                print(xcItems[i].iType + "可以放这" + (index));
                                return false;
                            }
                        }
                        break;
                    case 5://5
                        if ((x - 1 >= 0 && x + 1 <= 7))
                        {
                            if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x - 1] == 0 && fangkuaiList[y][x + 1] == 0)
                            {
                                print(xcItems[i].iType + "可以放这" + (index));
                                return false;
                            }
                        }
                        break;
                    case 6://6
                        if (y - 1 >= 0 && x + 1 <= 7)
                        {
                            if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x + 1] == 0 && fangkuaiList[y - 1][x] == 0)
                            {
                                print(xcItems[i].iType + "可以放这" + (index));
                                return false;
                            }
                        }
                        break;
                    case 7://7
                        if (y + 1 <= 7 && x + 1 <= 7)
                        {
                            if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x + 1] == 0 && fangkuaiList[y + 1][x] == 0)
                            {
                                print(xcItems[i].iType + "可以放这" + (index));
                                return false;
                            }
                        }
                        break;
                    case 8://8
                        if (y + 1 <= 7 && x - 1 >= 0)
                        {
                            if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x - 1] == 0 && fangkuaiList[y + 1][x] == 0)
                            {
                                print(xcItems[i].iType + "可以放这" + (index));
                                return false;
                            }
                        }
                        break;
                    case 9://9
                        if (y - 1 >= 0 && x - 1 >= 0)
                        {
                            if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x - 1] == 0 && fangkuaiList[y - 1][x] == 0)
                            {
                                print(xcItems[i].iType + "可以放这" + (index));
                                return false;
                            }
                        }
                        break;
                    case 10://10
                        if (y - 1 >= 0 && x - 1 >= 0)
                        {
                            if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x - 1] == 0 && fangkuaiList[y - 1][x] == 0 && fangkuaiList[y - 1][x - 1] == 0)
                            {
                                print(xcItems[i].iType + "可以放这" + (index));
                                return false;
                            }
                        }
                        break;
                    case 11://11
                        if (y - 1 >= 0 && x - 1 >= 0 && y + 1 <= 7 && x + 1 <= 7)
                        {
                            if (fangkuaiList[y][x] == 0 && fangkuaiList[y][x - 1] == 0 && fangkuaiList[y][x + 1] == 0 && fangkuaiList[y - 1][x] == 0 && fangkuaiList[y - 1][x - 1] == 0 && fangkuaiList[y - 1][x + 1] == 0 && fangkuaiList[y + 1][x] == 0 && fangkuaiList[y + 1][x - 1] == 0 && fangkuaiList[y + 1][x + 1] == 0)
                            {
                                print(xcItems[i].iType + "可以放这" + (index));
                                return false;
                            }
                        }
                        break;
                    case 12://12
                        if (y - 1 >= 0 && x + 1 <= 7 && y + 1 <= 7 && x - 1 >= 0)
                        {
                            if (fangkuaiList[y + 1][x] == 0 && fangkuaiList[y + 1][x + 1] == 0 && fangkuaiList[y + 1][x - 1] == 0 && fangkuaiList[y][x - 1] == 0 && fangkuaiList[y - 1][x - 1] == 0)
                            {
                                print(xcItems[i].iType + "可以放这" + (index));
                                return false;
                            }
                        }
                        break;
                    case 13://13
                        if (y - 1 >= 0 && x - 1 >= 0 && y + 1 <= 7 && x + 1 <= 7)
                        {
                            if (fangkuaiList[y][x - 1] == 0 && fangkuaiList[y - 1][x] == 0 && fangkuaiList[y - 1][x - 1] == 0 && fangkuaiList[y - 1][x + 1] == 0 && fangkuaiList[y + 1][x - 1] == 0)
                            {
                                print(xcItems[i].iType + "可以放这" + (index));
                                return false;
                            }
                        }
                        break;
                    case 14://14
                        if (y - 1 >= 0 && x - 1 >= 0 && y + 1 <= 7 && x + 1 <= 7)
                        {
                            if (fangkuaiList[y][x + 1] == 0 && fangkuaiList[y - 1][x] == 0 && fangkuaiList[y - 1][x - 1] == 0 && fangkuaiList[y - 1][x + 1] == 0 && fangkuaiList[y + 1][x + 1] == 0)
                            {
                                print(xcItems[i].iType + "可以放这" + (index));
                                return false;
                            }
                        }
                        break;
                    case 15://15
                        if (y - 1 >= 0 && x - 1 >= 0 && y + 1 <= 7 && x + 1 <= 7)
                        {
                            if (fangkuaiList[y][x + 1] == 0 && fangkuaiList[y - 1][x + 1] == 0 && fangkuaiList[y + 1][x] == 0 && fangkuaiList[y + 1][x - 1] == 0 && fangkuaiList[y + 1][x + 1] == 0)
                            {
                                print(xcItems[i].iType + "可以放这" + (index));
                                return false;
                            }
                        }
                        break;



                }
            }
        }
        // isok is never changed above, so reaching this line means no anchor fitted any piece.
        return isok;
    }

    /// <summary>
    /// Coin payout is the score not yet paid (all of it, or what was scored since a revive) divided
    /// by column 1 of line 6 of the reward table. Integer division, so a score of 250 with a
    /// divisor of 100 pays 2. A divisor of 0 throws
    /// DivideByZeroException, and a short or non-numeric line throws from the index or from
    /// int.Parse.
    /// </summary>
    public int GetGoldCount()
    {
        int count = 0;

        // Index 6 is the seventh line of the asset because the split array is zero-based; column 0
        // of that line is not read.
        string[] cats = pipiboxlist[6].Split('\t');

        //金币       农药       钢板
        int coin = int.Parse(cats[1]);

        count = (nowscore - paidScore) / coin;
        return count;
    }
    /// <summary>
    /// Mirrors GetGoldCount but uses column 2 of the same line as the divisor, with the same
    /// rounding-down integer division and the same failures on a zero, short or non-numeric entry.
    /// </summary>
    public int GetOilCount()
    {
        int count = 0;

        string[] cats = pipiboxlist[6].Split('\t');

        //金币       农药       钢板
        int oil = int.Parse(cats[2]);

        count = (nowscore - paidScore) / oil;
        return count;
    }

    //游戏结束
    public void Over()
    {

        // Happiness grows by a tenth of the unpaid score, rounded down. 87 unpaid points give 8,
        // and after a revive at 80, a final score of 95 gives 1.
        avatar.happy += (nowscore - paidScore) / 10;

        //游戏结束时广告复活
        try
        {
            // Shows the revive button set only when a rewarded video is ready and no revive has
            // been used yet.
            if (GetInstance<ADManager>.Instance().RewardedVideoReady() && isCanFuHuo)
            {
                btns2root.SetActive(true);
                btns1root.SetActive(false);

            }
            else
            {
                btns2root.SetActive(false);
                btns1root.SetActive(true);
            }
        }
        catch (Exception)
        {
            // Any exception from the ad manager falls back to the set without the revive option,
            // so the game-over screen still appears.
            btns2root.SetActive(false);
            btns1root.SetActive(true);
        }

        if (DoubleBtn != null)
        {
            try
            {

                // Shows the double-reward button and attaches DoubleGold only when a rewarded
                // video is ready. An exception here leaves the button in whatever state it was
                // already in.
                if (GetInstance<ADManager>.Instance().RewardedVideoReady())
                {
                    DoubleBtn.gameObject.SetActive(true);
                    DoubleBtn.transform.AddOnEvent(DoubleGold);
                }
                else
                {
                    DoubleBtn.gameObject.SetActive(false);
                }
            }
            catch (Exception)
            {
            }

        }
        // Hides the pause panel and shows the game-over panel under jsroot, the same root that
        // Pause and PauseHide toggle.
        pausePanel.SetActive(false);
        overPanel.SetActive(true);
        jsroot.SetActive(true);
        // This local hides the field of the same name, so the field keeps the value read at Init.
        // The local is re-read after saving so the label below shows the new best.
        int hightscore = PlayerPrefs.GetInt(saveKey + "hightscore");
        // Only a strictly higher score replaces the stored best; tying it shows no record marker.
        if (nowscore > hightscore)
        {
            updateHightScore.SetActive(true);
            PlayerPrefs.SetInt(saveKey + "hightscore", nowscore);
            hightscore = PlayerPrefs.GetInt(saveKey + "hightscore");
        }
        else
        {
            updateHightScore.SetActive(false);
        }

        nowSocreText.text = nowscore.ToString();
        hightScoreText.text = hightscore.ToString();

        // Payouts are computed twice, once for the labels and once for the Avatar. Both calls see
        // the same nowscore and paidScore, so the shown and credited amounts match.
        getGoldText.text = GetGoldCount().ToString();
        getOilText.text = GetOilCount().ToString();

        avatar.coin += GetGoldCount();
        avatar.oil += GetOilCount();

        // Saves coin, oil and happy together after all three have changed.
        avatar.writeToDB();

        // An interstitial is shown after the rewards are saved whenever the ad manager reports one
        // ready.
        if (GetInstance<ADManager>.Instance().InterstitialReady())
        {
            GetInstance<ADManager>.Instance().showInter();
        }
    }
    /// <summary>
    /// 翻倍按钮
    /// </summary>
    /// <param name="go"></param>
    public void DoubleGold(Transform go)
    {
        // Credits the payout a second time, but only inside the rewarded-video callback, so the
        // player ends with twice what Over added. The amounts are recomputed from nowscore -
        // paidScore when the callback runs, and they match Over's figures as long as those values
        // have not changed since.
        GetInstance<ADManager>.Instance().PlayRewardedVideo(delegate ()
        {
            TDGManager.GetInstance().AddEvent("小游戏奖励翻倍");
            // Hiding the button here removes it from the game-over screen once the doubled reward
            // has been credited.
            DoubleBtn.gameObject.SetActive(false);

            avatar.coin += GetGoldCount();
            avatar.oil += GetOilCount();

            avatar.writeToDB();
        });
    }

    public void Pause()
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // Time.timeScale 0 halts time-scaled motion until PauseHide, ResGame, GoHome or FuHuo sets
        // it back to 1.
        Time.timeScale = 0;
        // Looks up children named curScore and maxScore under pausePanel on every call. If either
        // is renamed, Transform.Find returns null and this line throws.
        pausePanel.transform.Find("curScore").GetComponent<Text>().text = nowscore.ToString();
        // The best score is read from PlayerPrefs rather than the field, so it includes any record
        // that Over saved.
        pausePanel.transform.Find("maxScore").GetComponent<Text>().text = PlayerPrefs.GetInt(saveKey + "hightscore").ToString();
        pausePanel.SetActive(true);
        overPanel.SetActive(false);
        jsroot.SetActive(true);
    }
    public void PauseHide()
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // Restores normal time and hides all three panels, undoing what Pause switched on.
        Time.timeScale = 1;
        pausePanel.SetActive(false);
        overPanel.SetActive(false);
        jsroot.SetActive(false);
    }
    public void GoHome()
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        Time.timeScale = 1;
        // timeGo needs its own Destroy because, when Start creates it, it is a separate root
        // object rather than a child of this one.
        if (timeGo != null)
        {
            Destroy(timeGo);
        }
        print("GoHome");
        // Destroying this object triggers OnDestroy, which calls OnCompleted on TDGManager.
        Destroy(gameObject);
    }
    public void ResGame()
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        Time.timeScale = 1;
        print("Res");
        // Init empties the board, zeroes nowscore and paidScore and reloads the best score.
        // timeScale is set back to 1 first in case Pause had set it to 0.
        Init();
        pausePanel.SetActive(false);
        overPanel.SetActive(false);
        jsroot.SetActive(false);
    }

    /// <summary>
    /// 点击广告复活
    /// </summary>
    public void FuHuoBtn()
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // isCanFuHuo is set to false before the video is requested, so it is already false
        // whatever the video's outcome.
        isCanFuHuo = false;
        GetInstance<ADManager>.Instance().PlayRewardedVideo(delegate ()
        {
            TDGManager.GetInstance().AddEvent("小游戏广告复活");
            // FuHuo runs only from inside the rewarded-video callback.
            FuHuo();

        });
    }
    public void FuHuo()
    {
        // The score so far was paid at the game over, so a later game over pays only the rest.
        paidScore = nowscore;
        // Restores normal time and hides the pause and game-over panels before play resumes.
        Time.timeScale = 1;
        pausePanel.SetActive(false);
        overPanel.SetActive(false);
        jsroot.SetActive(false);

        // The rows and columns collected below are cleared with the same steps as CheckXC. Grid
        // cells are zeroed, each distinct visual cell is animated with an xctx copy, and the sound
        // plays when anything was cleared.
        List<int> linelist = new List<int>();//存放竖列
        List<int> rowlist = new List<int>();//存放横列
                                            //检测横排
        for (int i = 1; i < fkCount - 1; i++)
        {
            bool isok = true;
            for (int j = 0; j < fkCount; j++)
            {
            }
            if (isok)
            {
                rowlist.Add(i);
            }
        }
        //检测竖列
        for (int i = 0; i < fkCount; i++)
        {
            bool isok = true;
            for (int j = 1; j < fkCount - 1; j++)
            {
            }
            if (isok)
            {
                linelist.Add(i);
            }
        }
        List<xiaochuGird> xcgirdLt = new List<xiaochuGird>();
        for (int i = 0; i < linelist.Count; i++)
        {
            for (int j = 0; j < fkCount; j++)
            {//竖线各点置零
                fangkuaiList[j][linelist[i]] = 0;
                if (!xcgirdLt.Contains(xcGrids[j * fkCount + linelist[i]]))
                {
                    xcgirdLt.Add(xcGrids[j * fkCount + linelist[i]]);
                }
            }
        }
        for (int i = 0; i < rowlist.Count; i++)
        {
            for (int j = 0; j < fkCount; j++)
            {//横线各点置零
                fangkuaiList[rowlist[i]][j] = 0;
                if (!xcgirdLt.Contains(xcGrids[rowlist[i] * fkCount + j]))
                {
                    xcgirdLt.Add(xcGrids[rowlist[i] * fkCount + j]);
                }
            }
        }
        for (int i = 0; i < xcgirdLt.Count; i++)
        {
            xcgirdLt[i].OkAni();
            Instantiate(xctx).transform.position = xcgirdLt[i].transform.position;
        }
        if (xcgirdLt.Count > 0)
        {
            audioManager.GetInstance().PlaySoundEffect("music/eff/俄罗斯消除");
        }
        // These points are added after paidScore was set, so they count toward the next game
        // over's payout. Reviving at 120 and clearing 15 cells (30 points) leaves 30 unpaid before
        // any further play.
        nowscore = nowscore + GetScore(xcgirdLt.Count);
        UpdateScoreUI();
        //计算得分
        Util.DoBtnAnim(gameScoreText.transform, 0.15f);
    }
}
