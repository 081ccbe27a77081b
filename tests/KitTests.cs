// The kit no scene of the game holds: the 3D controller and the scroll-view items, placed as example/try-kit.txt does.
using OneP.Samples;
using UnityEngine;
using UnityHost;
using Xunit;

/// <summary>
/// Each test builds its scene from command lines, because no scene of the game contains these
/// components.
/// </summary>
public class KitTests
{
    static void Add(params string[] lines)
    {
        World.Reset();
        // Each command goes through Engine.Apply in order, and one Step after the last command
        // lets the new components start up.
        foreach (string line in lines) Engine.Apply(null, line);
        Engine.Step();
    }

    [Fact]
    public void ThePlayerRunsForwardWhileWIsHeld()
    {
        // The player is made inactive before its components are added, so Unity holds back their
        // Awake until the last command reactivates it, after headTransform is set. The ground box
        // is 1 high and centred at y = −0.5, so its top lies at y = 0.
        Add("add ground BoxCollider", "set ground BoxCollider.size 40,1,40", "set ground Transform.localPosition 0,-0.5,0",
            "add eye Camera", "set eye GameObject.tag MainCamera",
            "add player", "set player GameObject.active false", "add player CharacterController UPlayerController",
            "set player CharacterController.center 0,1,0", "add player/head",
            "set player UPlayerController.headTransform @/player/head", "set player GameObject.active true");
        Engine.Key(KeyCode.W, 1f);
        // runSpeed 6 for a second, straight ahead, on the ground
        Vector3 p = Engine.Find("player").transform.position;
        Assert.InRange(p.z, 5.5f, 6.5f);
        Assert.Equal(0f, p.x, 2);
        // Here y = 0 means the controller rests on the ground's top surface. An x of 0 means it
        // moved straight along z.
        Assert.Equal(0f, p.y, 2);
    }

    [Fact]
    public void TheScrollViewGivesItsItemsTheirIndexes()
    {
        // The item template is made inactive before its parts are added. The itemCount of 3 is set
        // last, after the template is assigned.
        Add("add Canvas Canvas GraphicRaycaster RectTransform", "add EventSystem EventSystem", "add Sample2 Sample2",
            "add Canvas/scroll RectTransform InfinityScrollView", "add Canvas/scroll/item RectTransform",
            "set Canvas/scroll/item GameObject.active false", "add Canvas/scroll/item Image Button ItemHorizontal2",
            "set Canvas/scroll/item RectTransform.sizeDelta 100,100", "add Canvas/scroll/item/text RectTransform Text",
            "set Canvas/scroll/item ItemHorizontal2.text @/Canvas/scroll/item/text",
            "set Canvas/scroll/item Button.onClick @/Canvas/scroll/item ItemHorizontal2.OnClick",
            "set Canvas/scroll InfinityScrollView.itemTemplate @/Canvas/scroll/item", "set Canvas/scroll InfinityScrollView.itemCount 3");
        for (int i = 0; i < 3; i++)
        {
            // The copies are expected to be named 0, 1 and 2 under the scroll view. Each one
            // carries its own index and shows that index plus one as its text.
            Assert.Equal(i, Engine.Find("Canvas/scroll/" + i).GetComponent<ItemHorizontal2>().Index);
            Assert.Equal((i + 1).ToString(), Engine.Find("Canvas/scroll/" + i + "/text").GetComponent<UnityEngine.UI.Text>().text);
        }
        Engine.Tap(Engine.Find("Canvas/scroll/1"));
        // Tapping the item at index 1 is expected to leave lastClickItem at 2, the same number its
        // text shows.
        Assert.Equal(2, SingletonMono<Sample2>.Instance.lastClickItem);
    }
}
