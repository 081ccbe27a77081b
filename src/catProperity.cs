/*
 * Changes the player avatar's stats after furniture actions. DoShitOver sets shit to full and
 * saves. bathe adds batheAdd to healthy only while the cat is in 洗澡 and not yet full, and calls
 * batheOverCB once it reaches maxValue.
 */
using UnityEngine;

/// <summary>
/// 猫咪属性的变化：拉完屎、洗干净
/// </summary>
public class catProperity : MonoBehaviour
{
    //属性的满值
    public const int maxValue = 100;
    //每个肥皂泡增加的清洁值
    public int batheAdd = 10;

    //洗干净了的回调
    public System.Action batheOverCB;

    /// <summary>
    /// 拉完屎了，拉屎值满了并存档
    /// </summary>
    public void DoShitOver()
    {
        Avatar avatar = (Avatar)GameManager.entityManager.Player;
        avatar.shit = maxValue;
        avatar.writeToDB();
    }

    /// <summary>
    /// 洗澡时肥皂泡把猫洗干净一点，洗干净了就回调
    /// </summary>
    public void bathe()
    {
        Avatar avatar = (Avatar)GameManager.entityManager.Player;
        // Calls outside a bath, or after the cat is already clean, change nothing and do not save.
        if (GetComponent<AI>().curOPName != OPName.洗澡 || avatar.healthy >= maxValue)
        {
            return;
        }
        // The value is not clamped: with batheAdd 10, healthy 95 becomes 105, which reaches the
        // limit and fires the callback once.
        avatar.healthy += batheAdd;
        avatar.writeToDB();
        if (avatar.healthy >= maxValue)
        {
            batheOverCB?.Invoke();
        }
    }
}
