// One test a job of the game, played with the example's commands.
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// Each test loads a fresh scene, drives it with Play's command strings and then checks the named
/// objects. The engine state these tests read is static and shared.
/// </summary>
public class JobTests
{
    [Fact]
    public void MenuPlayLoadsTheShopThreeSecondsLaterAndQuitQuits()
    {
        // Scenes must be registered before Engine.Load. The asserts show index 0 as the menu and 1
        // as the scene that play leads to.
        Scenes.Register();
        Engine.Load(0);
        Do("call Menu play");
        Assert.True(Get<Animator>("Menu").parameters["start"]);
        // Waits of 2.9 and then 0.1 bracket the three-second delay: at 2.9 seconds scene 0 is
        // still loaded, and a tenth later scene 1 is.
        Do("wait 2.9");
        Assert.Equal(0, Engine.scene);
        Do("wait 0.1");
        Assert.Equal(1, Engine.scene);

        // The menu is reloaded so that quit acts on a fresh menu, not on the one already left for
        // scene 1.
        Engine.Load(0);
        Do("call Menu quit");
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void HandFollowsTiltsFlipsReddensAndParksWhileACustomerTalks()
    {
        Shop();
        var hand = Get("mouse").transform;
        var sprite = hand.Find("sprite").GetComponent<SpriteRenderer>();
        // After 0.1 seconds at x = 4 the hand sits between 1 and 3, so it trails the pointer
        // rather than jumping to it. A pull to the right also tilts its z angle below -10.
        Do("mouse 4 0", "wait 0.1");
        Assert.InRange(hand.position.x, 1, 3);
        Assert.True(hand.rotation.eulerAngles.z < -10);
        Assert.Equal(1, hand.localScale.x);
        Do("mouse -4 0", "wait 0.1");
        Assert.Equal(-1, hand.localScale.x);

        // The short waits let the press and the release reach the sprite colour: red while held,
        // green once up.
        Do("down", "wait 0.02");
        Assert.Equal(Color.red, sprite.color);
        Do("up", "wait 0.02");
        Assert.Equal(Color.green, sprite.color);

        // Four more seconds pass the first customer's arrival, which comes at about three seconds.
        // While she talks the hand is stunned and parked within 0.01 of (12, 8, 0).
        Do("wait 4");
        Assert.True(Get<mouseCont>("mouse").stun);
        Assert.True(Vector3.Distance(hand.position, new Vector3(12, 8, 0)) < .01f);
    }

    [Fact]
    public void GrabbedCupIsPulledTowardTheHandAndLetGoOnRelease()
    {
        Shop();
        var cup = Get<objCode>("cup 1");
        // The pointer goes to x = -4.25 and waits a second for the hand, then presses and moves up
        // to y = 0. After 1.5 seconds the held cup has been pulled within half a unit of y = 0.
        Do("mouse -4.25 -3", "wait 1", "down", "mouse -4.25 0", "wait 1.5");
        Assert.True(cup.holded);
        Assert.InRange(cup.transform.position.y, -.5f, .5f);
        Do("up", "wait 0.02");
        Assert.False(cup.holded);
    }

    [Fact]
    public void CameraPansWhileTheHandIsPastItsSizeAndStaysBetweenMinAndMax()
    {
        Shop();
        var follow = Get<CameraFollow>("Main Camera");
        // At x = -12 the hand is past the left edge, yet posX stays 0 because it is already at its
        // minimum.
        Do("mouse -12 0", "wait 0.5");
        Assert.Equal(0, follow.posX);
        Do("mouse 12 0", "wait 1");
        Assert.InRange(follow.posX, 1, 15);
        Do("wait 1");
        // After two seconds of pushing right, posX has stopped between 16 and 16.2, and the camera
        // itself stands between 10 and 16.2.
        Assert.InRange(follow.posX, 16, 16.2f);
        Assert.InRange(Camera.main.transform.position.x, 10, 16.2f);
    }

    [Fact]
    public void ButtonShowsItsOnSpriteWhileHeldAndItsOwnAfter()
    {
        Shop();
        var sprite = Get<SpriteRenderer>("Yeşil Çay button");
        // The button's own sprite instance is saved so the release can be checked to restore that
        // same object.
        var own = sprite.sprite;
        Do("mouse -4.25 4", "wait 1", "down", "wait 0.04");
        Assert.Same(Get<SpriteToggle>("Yeşil Çay button").OnSprite, sprite.sprite);
        Do("up", "wait 0.04");
        Assert.Same(own, sprite.sprite);
    }

    [Fact]
    public void HeldTeaButtonFillsTheCupBelowToExactlyOneWithThatTea()
    {
        Ordered();
        var cup = Get<TeaCup>("cup 1");
        // The button is held for five seconds and the cup is then given one more second. Fill
        // still ends at exactly 1, and the cup carries the name and colour of Scenes.Teas[0].
        Do("mouse -4.25 4", "wait 1", "down", "wait 5", "up", "wait 1");
        Assert.Equal(1f, cup.fill);
        Assert.Equal("Yeşil Çay", cup.fillName);
        Assert.Equal(Scenes.Teas[0].color, cup.fillColor);
    }

    [Fact]
    public void SyrupButtonGivesTheCupBelowItsSyrupAndShowsTheLayer()
    {
        Ordered();
        var cup = Get<TeaCup>("cup 1");
        Assert.False(cup.transform.Find("surup").gameObject.activeSelf);
        // Cup 1 is moved to station 5 at counter height, under the syrup button the pointer
        // reaches at x = 5.75.
        cup.transform.position = new Vector3(Scenes.Station(5), Scenes.Counter, 0);
        Do("mouse 5.75 4", "wait 1", "down", "wait 1.2", "up", "wait 0.1");
        Assert.Equal("Vanilya", cup.surupName);
        Assert.Equal(Scenes.Syrups[0].color, cup.surupColor);
        Assert.True(cup.transform.Find("surup").gameObject.activeSelf);
    }

    [Fact]
    public void BubbleButtonSpawnsNamedBubblesThatTheCupBelowCountsAndCarries()
    {
        Ordered();
        var cup = Get<TeaCup>("cup 1");
        cup.transform.position = new Vector3(Scenes.Station(8), Scenes.Counter, 0);
        // Station 8 needs the camera panned to its max before the pointer goes to x = 13.25.
        PanRight();
        Do("mouse 13.25 4", "wait 1", "down", "wait 1", "up", "wait 0.1");
        var counted = Assert.Single(cup.myBubbles);
        Assert.Equal("Yaban Mersini", counted.type);
        // A single entry counts all bubbles of one type. One second of holding yields a count of 3
        // or 4.
        Assert.InRange(counted.count, 3, 4);

        // Lifting the cup three units leaves the count unchanged. Every active object on the
        // bubble layer must then be parented to the cup, so the bubbles move with it.
        cup.transform.position += new Vector3(0, 3, 0);
        Do("wait 0.02");
        Assert.Equal(counted.count, Assert.Single(cup.myBubbles).count);
        Assert.All(Engine.objects.Where(o => o.layer == Scenes.BubbleLayer && o.activeSelf), b => Assert.Same(cup.transform, b.transform.parent));
    }

    [Fact]
    public void LidLetGoNearACupSnapsOnAndClosesItAndLiftingItReopens()
    {
        Ordered();
        var cup = Get<TeaCup>("cup 1");
        var lid = Get("lid 1").transform;
        // The lid is dragged from x = -6.75 to just above cup 1 and let go. It becomes the cup's
        // child and lands exactly on the lidPos position.
        Do("mouse -6.75 3", "wait 1", "down", "mouse -4.25 -0.9", "wait 1.5", "up", "wait 0.1");
        Assert.True(cup.closed);
        Assert.Same(cup.transform, lid.parent);
        Assert.Equal(cup.transform.Find("lidPos").position, lid.position);

        // Pressing on the lid again, at y = -1.2, reopens the cup within 0.04 seconds.
        Do("mouse -4.25 -1.2", "wait 0.5", "down", "wait 0.04");
        Assert.False(cup.closed);
    }

    [Fact]
    public void CustomerComesAfterTheDoorTalksAndLeavesTheOrderInTheNotebook()
    {
        Shop();
        var ayse = Get<Customer>("Ayşe");
        var said = Said("Ayşe");
        // Ayşe is hidden at 2.9 seconds and shown by 3.1. The test takes every AudioSource on Main
        // Code after the first to be a door sound that must be playing.
        Do("wait 2.9");
        Assert.False(ayse.gameObject.activeSelf);
        Do("wait 0.2");
        Assert.True(ayse.gameObject.activeSelf);
        Assert.All(Get("Main Code").GetComponents<AudioSource>().Skip(1), door => Assert.True(door.isPlaying));
        // Just after arrival the text is only a leading part of line one, so it is typed out over
        // time. A click completes it, and the next click starts typing line two.
        Assert.StartsWith(said.text, ayse.dialogs[0]);
        Assert.NotEqual(ayse.dialogs[0], said.text);

        Click();
        Assert.Equal(ayse.dialogs[0], said.text);
        Click();
        Assert.StartsWith(said.text, ayse.dialogs[1]);
        Assert.NotEqual(ayse.dialogs[1], said.text);

        Talk("Ayşe");
        var notebook = Camera.main.transform.Find("Canvas").Find("Defter").Find("Text").GetComponent<TMP_Text>();
        // The notebook text starts with "-", the tea, then " \n -", which is the tea's length plus
        // 5 characters; for "Siyah Çay" that is 14.
        Assert.Equal($"-{ayse.order.tea} \n -", notebook.text.Substring(0, ayse.order.tea.Length + 5));
        Assert.Contains(ayse.order.syrup + " şurup", notebook.text);
        Assert.True(Camera.main.GetComponent<Animator>().parameters["order"]);
    }

    [Fact]
    public void BellJudgesTheCupAtCheckPosOnceTypesTheFeedbackAndRemovesTheCup()
    {
        // Cup 2 was never filled, so at CheckPos the bell draws the empty-cup line and removes the
        // cup from Engine.objects. The reply is typed over the next 1.5 seconds.
        var ayse = Ordered();
        var cup = Get("cup 2");
        cup.transform.position = CheckPos;
        PanRight();
        Do("mouse 23.25 4", "wait 1", "down", "wait 0.04");
        Assert.Equal("BOMBOŞ BARDAK MI ? ", ayse.dialogs.Last());
        Assert.DoesNotContain(cup, Engine.objects);
        Assert.NotEqual(ayse.dialogs.Last(), Said("Ayşe").text);
        Do("up", "wait 1.5");
        Assert.Equal(ayse.dialogs.Last(), Said("Ayşe").text);

        // A second ring with cup 1 at CheckPos adds no line, since the bell judges only once, and
        // cup 1 stays in the scene.
        int lines = ayse.dialogs.Count;
        Get("cup 1").transform.position = CheckPos;
        Do("wait 0.04");
        Bell();
        Assert.Equal(lines, ayse.dialogs.Count);
        Assert.NotNull(Get("cup 1"));
    }

    [Fact]
    public void NextCustomerComesOnceAConversationEnds()
    {
        Ordered();
        Get("cup 1").transform.position = CheckPos;
        Do("wait 0.04");
        Bell();
        // Once a conversation ends that customer is hidden, and the next one in the order Ayşe,
        // Mehmet, Patron shows within 3.1 seconds.
        Talk("Ayşe");
        Assert.False(Get("Ayşe").activeSelf);
        Do("wait 3.1");
        Assert.True(Get("Mehmet").activeSelf);
        Talk("Mehmet");
        Assert.False(Get("Mehmet").activeSelf);
        Do("wait 3.1");
        Assert.True(Get("Patron").activeSelf);
    }

    [Fact]
    public void HintShowsWhileTheHandIsWithinOneUnitOfItsPlace()
    {
        Shop();
        var help = Get<helpTexts>("Help");
        // At (-4.25, 1) the hand is near the first hint's place, so texts[0] is shown. At (0, -6)
        // no hint is near and the text is empty.
        Do("mouse -4.25 1", "wait 1");
        Assert.Equal(help.texts[0].text, help.text.text);
        Do("mouse 0 -6", "wait 1");
        Assert.Equal("", help.text.text);
    }

    [Fact]
    public void BossTrackPlaysWhileTheLastCustomerIsInThenTheMainTrack()
    {
        Shop();
        var boss = Get("Patron");
        var music = boss.GetComponent<allahinbelasiCod>();
        Assert.True(music.main.isPlaying);
        boss.SetActive(true);
        Do("wait 0.04");
        Assert.True(music.boss.isPlaying);

        // main is stopped by hand so the check proves that hiding Patron restarts it. The switch
        // back happens at once, with no wait.
        music.main.Stop();
        boss.SetActive(false);
        Assert.False(music.boss.isPlaying);
        Assert.True(music.main.isPlaying);
    }

    [Fact]
    public void CupDraggedIntoTheTrashIsRemovedAndTheHandCanGrabAgain()
    {
        Ordered();
        // Holding cup 1 at x = -6.75 for 1.5 seconds drops it in the trash, which removes it.
        // After the release the hand can still grab cup 2 at x = -1.75.
        Do("mouse -4.25 -3", "wait 1", "down", "mouse -6.75 -3", "wait 1.5");
        Assert.Null(Get("cup 1"));
        Do("up", "mouse -1.75 -3", "wait 1", "down", "wait 0.04");
        Assert.True(Get<objCode>("cup 2").holded);
    }
}
