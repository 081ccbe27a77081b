/*
 * Runs on start to build the player's session. It creates the Avatar and Space entities from the
 * account's stored database ids and stores the entities' ids back on the account. It saves the
 * account, sets the avatar as Player, then loads the loading scene with main as the target.
 */
using UnityEngine;

/// <summary>
/// 登录：开始按钮打开本组件后，读出 (新玩家则新建) 账号的猫和地图，再经 loading 场景进入主场景
/// </summary>
public class loginPanel : MonoBehaviour
{
    void Start()
    {
        Account account = GameManager.account.GetComponent<Account>();
        EntityManager entityManager = GameManager.entityManager;

        // 没有的实体 (id为0) 用默认值新建
        Avatar avatar = (Avatar)entityManager.createEntity("Avatar", account.avatarDBID);
        // The inventory is set up before the avatar becomes Player, so other code never sees a
        // Player without one.
        avatar.initInventory();
        entityManager.Player = avatar;
        entityManager.Space = (Space)entityManager.createEntity("Space", account.spaceDBID);

        // Writing the ids back and saving means a newly created cat and map are loaded by the same
        // ids next time.
        account.avatarDBID = avatar.databaseID;
        account.spaceDBID = entityManager.Space.databaseID;
        account.save_all();

        // 主场景的地图管理器加载完后调用 LoadendAction
        GameManager.LoadSceneName = "main";
        GameManager.LoadendAction = entityManager.Space.addSpaceGeometryMapping;
        // Both GameManager fields are set before the scene change, so the loading scene can read
        // them.
        UnityEngine.SceneManagement.SceneManager.LoadScene("loading");
    }
}
