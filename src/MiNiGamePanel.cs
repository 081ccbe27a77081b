/*
 * Opens minigames from a picker. Each button in gameBtns is paired by index with gamePaths, so
 * gamePaths needs at least as many entries. A click loads "panel/" plus that path under the UI
 * manager's transform and destroys this picker, so only one minigame is open from it.
 */
using UnityEngine;

/// <summary>
/// 小游戏选择界面：点哪个按钮打开哪个小游戏
/// </summary>
public class MiNiGamePanel : MonoBehaviour
{
    public Transform[] gameBtns;//小游戏按钮
    public string[] gamePaths;//按钮对应的小游戏界面（panel/下）
    public Transform closeBtn;

    void Start()
    {
        for (int i = 0; i < gameBtns.Length; i++)
        {
            // Copied into a local so each handler keeps its own path. The for-loop variable i is
            // shared by all lambdas, and by click time it would equal gameBtns.Length.
            string path = gamePaths[i];
            EventInterface.AddOnEvent(gameBtns[i], (tr) =>
            {
                audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
                GameManager.GetInstance().loadMiNiGame("panel/" + path, uiManager.instance.transform);
                Destroy(gameObject);
            });
        }
        EventInterface.AddOnEvent(closeBtn, Close);
    }

    void Close(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        Destroy(gameObject);
    }
}
