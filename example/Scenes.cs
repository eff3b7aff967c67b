// The two scenes that Unity would load, built in code as plainly as the scripts allow.
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Layer numbers; masks are built from them as bits, so ObjectLayer 7 gives 1 &lt;&lt; 7 = 128,
    /// and the mouse's mask of objects and buttons is 128 + 1024 = 1152.
    /// </summary>
    public const int PlayerLayer = 6, ObjectLayer = 7, LidPosLayer = 8, BubbleLayer = 9, ButtonLayer = 10;

    // What DrinkCombiner orders, by the same names: one machine each.
    public static readonly (string name, Color color)[] Teas =
    {
        ("Yeşil Çay", new Color(.5f, .8f, .3f)), ("Siyah Çay", new Color(.4f, .2f, .1f)),
        ("Hibiscus Çayı", new Color(.8f, .1f, .3f)), ("Kelebek Çayı", new Color(.2f, .3f, .9f)),
    };
    /// <summary>
    /// Shop places the machines in the order teas, syrups, bubbles with one running count, so the
    /// teas take stations 1 to 4, the syrups 5 to 7 and the bubbles 8 to 11.
    /// </summary>
    public static readonly (string name, Color color)[] Syrups =
    {
        ("Vanilya", new Color(1, .95f, .8f)), ("Karpuz", new Color(1, .3f, .4f)), ("Ananas", new Color(1, .85f, .2f)),
    };
    public static readonly (string name, Color color)[] Bubbles =
    {
        ("Yaban Mersini", new Color(.3f, .2f, .7f)), ("Çilek", new Color(.9f, .1f, .2f)),
        ("Kivi", new Color(.5f, .8f, .2f)), ("Muz", new Color(1, .9f, .4f)),
    };

    /// <summary>Stations stand 2.5 apart along the counter: the trash, the machines, then the bell.
    /// The first six can be reached with the camera at its min, the rest with it at its max.</summary>
    public static float Station(int k) => -6.75f + 2.5f * k;

    /// <summary>
    /// The height at which cups stand and at which each machine's trigger box is centred.
    /// </summary>
    public const float Counter = -3;

    public static void Register()
    {
        Engine.Register(0, Menu);
        Engine.Register(1, Shop);
    }

    static void Menu()
    {
        var menu = Obj("Menu", 0, 0);
        menu.AddComponent<MainMenu>();
        menu.AddComponent<Animator>();
    }

    /// <summary>
    /// Engine.Load runs this with Awake held back, so every field set below is in place before any
    /// script wakes; for example, the music's clip is set before its AudioSource checks it in
    /// Awake.
    /// </summary>
    static void Shop()
    {
        var cam = Obj("Main Camera", 0, 0);
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        var view = cam.AddComponent<Camera>();
        view.orthographic = true;
        // With the fixed screen height of 1080 pixels, size 8 shows 16 units high and 16 × 1920 /
        // 1080 ≈ 28.4 units wide.
        view.orthographicSize = 8;
        cam.AddComponent<Animator>();
        // The inner calls run first: Canvas is made under the camera, Defter under Canvas at (-10,
        // 5), and the TMP_Text object under Defter, so the text moves with the camera.
        Obj("Text", 0, 0, 0, Obj("Defter", -10, 5, 0, Obj("Canvas", 0, 0, 0, cam))).AddComponent<TMP_Text>();

        var mouse = Obj("mouse", 0, 0, PlayerLayer);
        Box(mouse, .5f, .5f);
        Obj("sprite", 0, 0, 0, mouse).AddComponent<SpriteRenderer>();
        mouse.AddComponent<mouseCont>().objectMask = 1 << ObjectLayer | 1 << ButtonLayer;
        var follow = cam.AddComponent<CameraFollow>();
        follow.mouse = mouse.transform;
        follow.min = 0;
        follow.max = 16;
        follow.speed = 10;

        var trash = Obj("Trash", Station(0), Counter);
        trash.tag = "Destroy";
        Box(trash, 2, 2, true);

        var hints = new List<helpText>();
        int k = 1;
        foreach (var (name, color) in Teas)
        {
            // k++ passes the current station, so the first tea stands at Station(1) = -4.25;
            // Machine adds the tea hint only for this first tea.
            var pourer = Machine(name, k++, true, hints, "Çay: bardağı altına koy, düğmeye basılı tut").AddComponent<Pourer>();
            pourer.fillName = name;
            pourer.color = color;
            pourer.mybutton = Button(name, pourer.transform.position.x, true);
            pourer.cup = 1 << ObjectLayer;
            pourer.pouringEffect = pourer.gameObject.AddComponent<ParticleSystem>();
            pourer.sound = pourer.gameObject.AddComponent<AudioSource>();
            pourer.sound.clip = Resources.Load<AudioClip>("pour");
            pourer.sound.loop = true;
        }
        foreach (var (name, color) in Syrups)
        {
            var syrup = Machine(name, k++, true, hints, "Şurup: bardağı altına koy, düğmeye bas").AddComponent<surup>();
            syrup.surupName = name;
            syrup.color = color;
            syrup.mybutton = Button(name, syrup.transform.position.x, true);
            syrup.cup = 1 << ObjectLayer;
            syrup.pouringEffect = syrup.gameObject.AddComponent<ParticleSystem>();
        }
        // The template stays inactive, out of sight at y -20, so it never runs; spawners get it as
        // pref, and Instantiate here returns an active copy with its components.
        var bubble = Obj("bubble", 0, -20, BubbleLayer);
        bubble.AddComponent<bubble>();
        bubble.AddComponent<SpriteRenderer>();
        bubble.AddComponent<Rigidbody2D>();
        Box(bubble, .3f, .3f);
        bubble.SetActive(false);
        foreach (var (name, color) in Bubbles)
        {
            // Spawns at the height of a cup standing under it: the stand-in has no gravity.
            var spawner = Machine(name, k++, false, hints, "Bubble: bardağı altına koy, düğmeye basılı tut").AddComponent<spawner>();
            spawner.transform.position = new Vector3(spawner.transform.position.x, Counter, 0);
            spawner.type = name;
            spawner.color = color;
            spawner.button = Button(name, spawner.transform.position.x, false);
            spawner.pref = bubble;
            spawner.timeDist = .3f;
            spawner.gameObject.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("pop");
        }

        // Station 12 is x 23.25; the check area, the bell and every customer share that x, and the
        // check box is centred on the counter.
        Box(Obj("CheckPos", Station(12), Counter), 3, 5, true);
        var bell = Obj("Bell", Station(12), 4, ButtonLayer);
        Box(bell, 1, 1);
        bell.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("bell");
        bell.AddComponent<SpriteToggle>().OnSprite = Resources.Load<Sprite>("bell on");

        Cup("cup 1", Station(1));
        Cup("cup 2", Station(2));
        Lid("lid 1", Station(0), 3);
        Lid("lid 2", Station(0), 5);

        var main = Obj("Main Code", 0, 0);
        var music = main.AddComponent<AudioSource>();
        music.clip = Resources.Load<AudioClip>("music");
        music.loop = true;
        var code = main.AddComponent<mainCode>();
        code.targetScene = 0;
        // Customers are listed Ayşe, Mehmet, then Patron; the flag passed as setOrder is false
        // only for Mehmet.
        code.npcs.Add(Customer("Ayşe", true, "Merhaba! Bugün hava çok sıcak, değil mi?", "Serin bir şeyler içmek istiyorum."));
        code.npcs.Add(Customer("Mehmet", false, "Selam, sadece bakmaya geldim.", "Dükkan çok güzel olmuş, kolay gelsin!"));
        var boss = Customer("Patron", true, "Demek dükkanı sen işletiyorsun...", "Bakalım ne kadar iyisin.");
        var bossMusic = boss.AddComponent<allahinbelasiCod>();
        bossMusic.main = music;
        bossMusic.boss = boss.AddComponent<AudioSource>();
        bossMusic.boss.clip = Resources.Load<AudioClip>("boss");
        // With playOnAwake off, the boss track stays silent when the customer wakes; the shop
        // music, which keeps playOnAwake on, starts once the scene has been built.
        bossMusic.boss.playOnAwake = false;
        bossMusic.boss.loop = true;
        code.npcs.Add(boss);

        var help = Obj("Help", 0, 6);
        var texts = help.AddComponent<helpTexts>();
        texts.text = help.AddComponent<TMP_Text>();
        texts.playerLayer = 1 << PlayerLayer;
        // By now the machine loops have put one hint per distinct text into the list, three in
        // all: the tea hint at station 1, the syrup hint at station 5 and the bubble hint at
        // station 8.
        texts.texts = hints;
    }

    /// <summary>A cup standing on the counter, with the children that TeaCup looks up.</summary>
    public static GameObject Cup(string name, float x)
    {
        var cup = Obj(name, x, Counter, ObjectLayer);
        cup.AddComponent<TeaCup>().bubble = 1 << BubbleLayer;
        cup.AddComponent<objCode>();
        cup.AddComponent<Rigidbody2D>();
        Box(cup, 2, 2.5f);
        // The lid's target is a small trigger 1.8 above the cup's centre, on the layer that
        // matches the mask 1 << 8 = 256 which Lid gives CupLid.
        Box(Obj("lidPos", 0, 1.8f, LidPosLayer, cup), .2f, .2f, true);
        // Transform.Find here also returns inactive children, so surup and closed can start hidden
        // and still be found by name.
        Obj("surup", 0, 0, 0, cup).AddComponent<SpriteRenderer>().gameObject.SetActive(false);
        Obj("wave", 0, 0, 0, cup);
        Obj("closed", 0, 1.8f, 0, cup).SetActive(false);
        Obj("fill", 0, -1, 0, cup).AddComponent<SpriteRenderer>();
        return cup;
    }

    static void Lid(string name, float x, float y)
    {
        var lid = Obj(name, x, y, ObjectLayer);
        lid.AddComponent<CupLid>().lidPos = 1 << LidPosLayer;
        lid.AddComponent<objCode>();
        lid.AddComponent<Rigidbody2D>();
        Box(lid, 2.2f, .6f);
    }

    /// <summary>A machine at station k, with a trigger box over the cup standing under it and, if asked, a hint.</summary>
    static GameObject Machine(string name, int k, bool box, List<helpText> hints, string hint)
    {
        var machine = Obj(name, Station(k), 1);
        // The box is offset by Counter - 1 = -4 from the machine's y of 1, so its centre sits at
        // -3, over a cup standing on the counter.
        if (box) Box(machine, 2, 2, true, Counter - 1);
        // Only the first machine with a given hint text adds that hint, placed at its transform;
        // later machines of the same kind add nothing.
        if (!hints.Any(h => h.text == hint)) hints.Add(new helpText { text = hint, pos = machine.transform });
        return machine;
    }

    /// <summary>A machine's button; without an on-sprite SpriteToggle takes the Bubble machine's.</summary>
    static SpriteToggle Button(string machine, float x, bool onSprite)
    {
        var button = Obj(machine + " button", x, 4, ButtonLayer);
        Box(button, 1, 1);
        button.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("button");
        var toggle = button.AddComponent<SpriteToggle>();
        if (onSprite) toggle.OnSprite = Resources.Load<Sprite>("button on");
        return toggle;
    }

    /// <summary>A customer, inactive until mainCode calls it in, with its own dialogue canvas.</summary>
    static GameObject Customer(string name, bool order, params string[] lines)
    {
        var npc = Obj(name, Station(12), 2);
        // The dialogue canvas is a child 3 units above the customer, so it sits at world (23.25,
        // 5) and moves with the customer.
        var canvas = Obj(name + " dialogue", 0, 3, 0, npc);
        var customer = npc.AddComponent<Customer>();
        customer.npcName = name;
        customer.setOrder = order;
        customer.canvas = canvas;
        customer.cupLayer = 1 << ObjectLayer;
        customer.dialogs.AddRange(lines);
        npc.AddComponent<newDia>().text = canvas.AddComponent<TMP_Text>();
        // Deactivated last; an inactive object gets no Awake, so its scripts wait until the object
        // is set active.
        npc.SetActive(false);
        return npc;
    }

    static GameObject Obj(string name, float x, float y, int layer = 0, GameObject parent = null)
    {
        var g = new GameObject(name) { layer = layer };
        // The parent is set before localPosition, so x and y are relative to the parent; in the
        // other order, the parent setter would keep the world position instead.
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    static void Box(GameObject g, float width, float height, bool trigger = false, float y = 0)
    {
        var box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        box.offset = new Vector2(0, y);
    }
}
