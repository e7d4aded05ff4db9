using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code the way the engine's scene files hold them: objects, the scripts'
/// fields and the wiring of their events. Status tells what the screen of the loaded scene shows.
/// </summary>
public static class Scenes
{
    private static System.Func<string> status = () => "";

    public static void Start()
    {
        SceneManager.Register(("menu", Menu), ("main", Level), ("win", Outro), ("credits", Outro));
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    public static string Status()
    {
        return SceneManager.GetActiveScene().name + " | " + status();
    }

    private static void Menu()
    {
        var scenes = Add<SceneController>("Scenes");
        var menu = Add<MenuSelect>("Menu");
        Animator[] entries = Entries(menu, "Start", "Credits");
        foreach (Animator entry in entries)
        {
            Set(entry.gameObject.AddComponent<AlphaThresholdController>(), ("value", 0.5f), ("image", entry.gameObject.AddComponent<Image>()));
        }
        GameObject[] panels = new[] { "background", "story1", "story2", "story3" }.Select(n => new GameObject(n)).ToArray();
        var story = Set(scenes.gameObject.AddComponent<MainMenuScript>(), ("background", panels[0]), ("story1", panels[1]), ("story2", panels[2]), ("story3", panels[3]),
            ("button", entries[0].gameObject), ("creditsButton", entries[1].gameObject), ("fade", Add<Animator>("Fade")));
        menu.onMenuEntered = new[] { Event(story.StartButton), Event(() => scenes.ChangeScene("credits")) };
        status = () => Highlighted(entries) + " | panel " + (panels.FirstOrDefault(p => p.activeSelf)?.name ?? "none");
    }

    private static void Outro()
    {
        var scenes = Add<SceneController>("Scenes");
        var menu = Add<MenuSelect>("Menu");
        Animator[] entries = Entries(menu, "Play", "Menu");
        menu.onMenuEntered = new[] { Event(() => scenes.LoadSceneAsync("main"), scenes.ActivateSceneAsyncLoaded), Event(() => scenes.ChangeScene("menu")) };
        status = () => Highlighted(entries);
    }

    private static void Level()
    {
        List<Sprite> sprites = Enumerable.Range(0, 6).Select(i => new Sprite { name = i.ToString() }).ToList();

        var ship = Add<CircleCollider2D>("Ship");
        ship.isTrigger = true;
        ship.radius = 3;
        GameObject icon = Child("QuestIcon", ship), key = Child("EKey", ship);
        var interactiveShip = Set(ship.gameObject.AddComponent<InteractiveShip>(), ("newQuestIcon", icon), ("Ekey", key));
        var collector = ship.gameObject.AddComponent<AlienCollector>();

        var ctrl = new GameObject("Ctrl");
        var player = Set(Add<PlayerMovement>("Player"), ("ctrl", ctrl));
        player.speed = 10;
        player.gameObject.tag = "Player";
        player.gameObject.AddComponent<CircleCollider2D>();
        Set(player.gameObject.AddComponent<PlayerAnimation>(), ("playerMovement", player));
        var oxygen = player.gameObject.AddComponent<PlayerOxygen>();
        var copy = player.gameObject.AddComponent<CopyPosition>();
        copy.target = ship.transform;

        var arm = new GameObject("Arm");
        arm.transform.localPosition = new Vector3(-600, 0, 0);
        var o2 = Add<Image>("O2", arm.transform);
        var o2Text = o2.gameObject.AddComponent<TextMeshProUGUI>();
        o2Text.text = "100";
        var display = Set(o2.gameObject.AddComponent<O2Display>(), ("o2display", o2));
        var number = Set(o2.gameObject.AddComponent<NumberToText>(), ("text", o2Text));
        GameObject monster = Child("Monster", arm.transform);
        Image[] look = new[] { "head", "body", "arm1", "arm2" }.Select(n => Add<Image>(n, monster.transform)).ToArray();
        Set(Add<MonsterRandomizer>("Randomizer"), ("heads", sprites), ("bodies", sprites), ("arms", sprites),
            ("head", look[0]), ("body", look[1]), ("arm1", look[2]), ("arm2", look[3]));

        var box = Add<TextMeshProUGUI>("Dialogue");
        box.transform.localPosition = new Vector3(-800, 0, 0);
        var messages = Set(box.gameObject.AddComponent<Messages>(), ("text", box), ("images", sprites), ("theSprite", box.gameObject.AddComponent<Image>()),
            ("messagesOnDeath", Lines("I passed out out there. One of them wandered off.", "Too far from the ship. I lost one.")));
        var counterText = Add<TextMeshProUGUI>("Counter");
        var counter = Set(counterText.gameObject.AddComponent<MonsterCounterGUI>(), ("text", counterText), ("alienCollector", collector));

        var alien = new GameObject("Alien") { tag = "Alien" };
        var reach = alien.AddComponent<CircleCollider2D>();
        reach.isTrigger = true;
        reach.radius = 1.5f;
        Set(alien.AddComponent<InteractiveAlien>(), ("ps", Add<ParticleSystem>("Particles", alien.transform)), ("head", Add<SpriteRenderer>("Head", alien.transform)),
            ("body", Add<SpriteRenderer>("Body", alien.transform)), ("arm1", Add<SpriteRenderer>("Arm1", alien.transform)), ("arm2", Add<SpriteRenderer>("Arm2", alien.transform))).speed = 10;
        Engine.Prefab(alien);
        var quest = Set(Add<QuestManager>("Quest"), ("Alien", alien), ("theArm", arm), ("o2", o2.gameObject), ("monster", monster),
            ("messagesNewQuest", Lines("Scans say it went ", "The tracks lead ", "Someone saw it wander off to the ")));

        var colors = Add<ColorController>("PostProcess");
        colors.GetComponent<PostProcessVolume>().profile.AddSettings<ColorGrading>();
        Set(colors, ("player", player.transform), ("ship", ship.transform),
            ("colorOverDistance", new Gradient { colorKeys = new[] { new GradientColorKey(Color.white, 0), new GradientColorKey(new Color(0.6f, 0.2f, 0.2f), 1) } }));

        interactiveShip.onTriggerEnter.AddListener(oxygen.Regenerate);
        interactiveShip.onTriggerExit.AddListener(oxygen.StopRegeneration);
        collector.onAlienCollected.AddListener(n => counter.MonsterCollected());
        collector.onAlienCollected.AddListener(n => interactiveShip.CompleteCurrentQuest());
        collector.onAlienLost.AddListener(n => counter.MonsterLost());
        oxygen.onOxygenValueChanged.AddListener(display.UpdateO2);
        oxygen.onOxygenValueChanged.AddListener(number.FloatToText);
        oxygen.onOxygenOut.AddListener(messages.CallOnDeath);
        oxygen.onOxygenOut.AddListener(() => colors.BlackOut(1));
        oxygen.onOxygenOut.AddListener(collector.LossAlien);
        colors.onBlackOut.AddListener(copy.Copy);

        status = () =>
        {
            Vector3 at = player.transform.position;
            InteractiveAlien nearest = Engine.objects.Select(o => o.GetComponent<InteractiveAlien>()).Where(a => a)
                .OrderBy(a => Vector3.Distance(a.transform.position, at)).FirstOrDefault();
            return "player " + Position(at) + " | O2 " + o2Text.text + " | quest " + quest.GetCurrentQuest() + " | aliens " + counterText.text
                + " | says \"" + (box.transform.localPosition.x > -800 ? box.text : "") + "\" | arm " + (arm.transform.localPosition.x > -599 ? "up" : "down")
                + " | panel " + (monster.activeSelf ? "monster" : "O2") + " | nearest alien "
                + (nearest ? Position(nearest.transform.position) + " look " + string.Concat(nearest.GetComponentsInChildren<SpriteRenderer>().Select(s => s.sprite.name)) : "none");
        };
    }

    private static string Position(Vector3 v)
    {
        return "(" + v.x.ToString("0.0") + ", " + v.y.ToString("0.0") + ")";
    }

    private static Animator[] Entries(MenuSelect menu, params string[] names)
    {
        return names.Select(n => Add<Animator>(n, menu.transform)).ToArray();
    }

    private static string Highlighted(Animator[] entries)
    {
        return "entry " + (entries.LastOrDefault(a => a.triggers.LastOrDefault() == "On") ?? entries[0]).gameObject.name;
    }

    private static GameObject Child(string name, Component parent)
    {
        var obj = new GameObject(name);
        obj.transform.SetParent(parent.transform);
        return obj;
    }

    private static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return (parent ? Child(name, parent) : new GameObject(name)).AddComponent<T>();
    }

    private static UnityEvent Event(params UnityAction[] calls)
    {
        var e = new UnityEvent();
        foreach (UnityAction call in calls)
        {
            e.AddListener(call);
        }
        return e;
    }

    private static MessagesList Lines(params string[] messages)
    {
        return new MessagesList { messages = messages };
    }

    private static T Set<T>(T target, params (string name, object value)[] fields)
    {
        foreach (var (name, value) in fields)
        {
            typeof(T).GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }
        return target;
    }
}
