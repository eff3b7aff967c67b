// Plays the game as the example does: the scenes that it builds, its commands and the stand-in's frames.
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static void Do(params string[] commands)
    {
        foreach (var c in commands) Commands.Do(c);
    }

    public static GameObject Get(string name) => Engine.objects.Find(o => o.name == name);
    public static T Get<T>(string name) => Get(name).GetComponent<T>();
    public static TMP_Text Said(string customer) => Get<TMP_Text>(customer + " dialogue");

    /// <summary>The shop as it starts, the button up and the mouse at the middle of the view.</summary>
    public static void Shop()
    {
        Scenes.Register();
        Input.SetButton(false);
        Engine.Load(1);
        Do("mouse 0 0", "wait 0.02");
    }

    /// <summary>The shop once Ayşe has come in and given her order, and the hand is back.</summary>
    public static Customer Ordered()
    {
        Shop();
        Do("wait 3.1");
        Talk("Ayşe");
        Do("wait 1");
        return Get<Customer>("Ayşe");
    }

    public static void Click() => Do("down", "wait 0.02", "up", "wait 0.02");

    /// <summary>Clicks through what the customer says until the conversation ends.</summary>
    public static void Talk(string customer)
    {
        var dialogue = Get<newDia>(customer);
        for (int i = 0; i < 20 && dialogue.enabled; i++) Click();
        Assert.False(dialogue.enabled);
    }

    public static void Bell()
    {
        var bell = Get<SpriteToggle>("Bell");
        bell.active = true;
        Do("wait 0.02");
        bell.active = false;
    }

    /// <summary>Edge-scrolls until the camera stands at its max.</summary>
    public static void PanRight() => Do("mouse 12 0", "wait 3");

    public static Vector3 CheckPos => Get("CheckPos").transform.position;
}
