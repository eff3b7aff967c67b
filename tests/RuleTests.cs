// The rules and branches that the jobs rest on.
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class RuleTests
{
    [Fact]
    public void OrderTakesEachPartFromItsListAndASecondBubbleOnlyIfItDiffers()
    {
        var bubbles = Scenes.Bubbles.Select(b => b.name).ToArray();
        // Two hundred draws give the random choices room to reach each branch. The string "null",
        // not a null reference, marks an order with no second bubble.
        for (int i = 0; i < 200; i++)
        {
            var o = DrinkCombiner.GenerateCombination();
            Assert.Contains(o.tea, Scenes.Teas.Select(t => t.name));
            Assert.Contains(o.bubble1, bubbles);
            Assert.Contains(o.syrup, Scenes.Syrups.Select(s => s.name));
            if (o.bubble2 != "null")
            {
                Assert.Contains(o.bubble2, bubbles);
                Assert.NotEqual(o.bubble1, o.bubble2);
            }
        }
    }

    // The order is always Siyah Çay with Kivi (and bubble2) and Karpuz syrup.
    [Theory]
    [InlineData(1f, "Siyah Çay", "Kivi", "Karpuz", "null", "Teşekkürler kolay gelsin")]
    [InlineData(1.01f, "Siyah Çay", "Kivi", "Karpuz", "null", "Teşekkürler kolay gelsin")]
    [InlineData(1f, "Yeşil Çay", "Kivi", "Karpuz", "null", "Bu çayı istememiştim ")]
    [InlineData(1f, "Siyah Çay", "Kivi", "Karpuz", "Muz", "Bubble'ı eksik koymuşsun ")]
    [InlineData(1f, "Siyah Çay", "Çilek", "Karpuz", "Muz", "Bubble'ı yanlış koymuşsun ")]
    [InlineData(1f, "Siyah Çay", "Çilek", "Karpuz", "null", "Bubble'ı yanlış Koymuşsun ")]
    [InlineData(1f, "Siyah Çay", "Kivi", "Vanilya", "null", "Şurubu yanlış Koymuşsun ")]
    [InlineData(.5f, "Yeşil Çay", "", "", "null", "Tam Doldurmamışsın ")]
    [InlineData(0f, "", "", "", "null", "BOMBOŞ BARDAK MI ? ")]
    public void CheckOrderSaysWhatIsWrongWithTheCup(float fill, string tea, string inCup, string syrup, string bubble2, string said)
    {
        // Each row sets cup 1 by hand and calls checkOrder directly. The rows show that fill 1.01
        // still counts as full, and that a wrong first bubble gives "koymuşsun" when a second
        // bubble is ordered but "Koymuşsun" when none is.
        Shop();
        var customer = Get<Customer>("Ayşe");
        customer.order = new order("Siyah Çay", "Kivi", bubble2, "Karpuz");
        var cup = Get<TeaCup>("cup 1");
        cup.fill = fill;
        cup.fillName = tea;
        cup.surupName = syrup;
        // An empty inCup adds nothing, so myBubbles stays empty; that gives row one's thanks even
        // though Kivi was ordered.
        if (inCup != "") cup.myBubbles.Add(new bubbles(inCup));
        customer.myCup = cup;
        customer.checkOrder();
        Assert.Equal(said, customer.dialogs.Last());
    }

    [Theory]
    [InlineData("Siyah Çay", false, 0f, 0f)]
    [InlineData("", true, 0f, 0f)]
    [InlineData("Yeşil Çay", false, 1.2f, 1f)]
    public void PourerRefusesAnotherTeaAClosedCupAndPinsAFullOneToOne(string tea, bool closed, float fill, float after)
    {
        Shop();
        var cup = Get<TeaCup>("cup 1");
        cup.fillName = tea;
        cup.closed = closed;
        cup.fill = fill;
        // The Yeşil Çay button is pressed directly for 1.5 seconds. A cup holding Siyah Çay or a
        // closed cup gets nothing, and a cup at 1.2 is set back to 1. The sound named Yeşil Çay
        // ends disabled in every row.
        Get<SpriteToggle>("Yeşil Çay button").active = true;
        Do("wait 1.5");
        Assert.Equal(after, cup.fill);
        Assert.Equal(tea, cup.fillName);
        Assert.False(Get<AudioSource>("Yeşil Çay").enabled);
    }

    [Fact]
    public void AfterTheLastCustomerTheEndTriggerFiresAndTargetSceneLoads()
    {
        Shop();
        var code = Get<mainCode>("Main Code");
        // Setting count to the last index makes next() the call after the final customer. It hides
        // that customer, sets the camera's end trigger, and scene 0 loads between 0.98 and 1.02
        // seconds later.
        code.count = code.npcs.Count - 1;
        code.npcs[code.count].SetActive(true);
        code.next();
        Assert.False(code.npcs[code.count].activeSelf);
        Assert.True(Camera.main.GetComponent<Animator>().parameters["end"]);
        Do("wait 0.98");
        Assert.Equal(1, Engine.scene);
        Do("wait 0.04");
        Assert.Equal(0, Engine.scene);
    }
}

public class ServingTests
{
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void RightClosedCupAtCheckPosIsJudgedWhateverTheOrderOfLidAndCup(bool cupAfterLid)
    {
        var customer = Ordered();
        customer.order = new order("Siyah Çay", "Kivi", "null", "Karpuz");
        // When cupAfterLid is true, a new cup 3 is made after lid 1 already exists; otherwise cup
        // 1 is used. In both cases the lid placed at lidPos closes the cup within 0.1 seconds.
        var cup = (cupAfterLid ? Scenes.Cup("cup 3", 0) : Get("cup 1")).GetComponent<TeaCup>();
        // A copy of the bubble named Kivi is put at CheckPos with the cup to supply the bubble the
        // order asks for.
        var bubble = Object.Instantiate(Get("bubble"));
        bubble.name = "Kivi";
        cup.transform.position = bubble.transform.position = CheckPos;
        Get("lid 1").transform.position = cup.transform.Find("lidPos").position;
        Do("wait 0.1");
        // Tea, fill and syrup are set to match the order exactly, so the bell must answer with the
        // thanks line.
        cup.fill = 1;
        cup.fillName = "Siyah Çay";
        cup.surupName = "Karpuz";
        Assert.True(cup.closed);
        Bell();
        Assert.Equal("Teşekkürler kolay gelsin", customer.dialogs.Last());
    }
}
