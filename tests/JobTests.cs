/*
 * Xunit tests that drive the game frame by frame through the static Input, Engine and Scenes
 * helpers, so they run one at a time. Each test calls Load to reset the axes and start a scene. It
 * then feeds input with Press, Tap or Input.SetAxis and advances time with Run. Results are
 * checked against the Scenes.Status() summary string and against component state. The quest's
 * private chosen alien is read by reflection, and that alien is left out of every alien list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Times in these tests are seconds of game time, which Run turns into a count of Engine.Frame
/// calls.
/// </summary>
public class JobTests
{
    [Fact]
    public void J1_VerticalMovesTheHighlightWrappingAtBothEndsAndSubmitStartsTheStory()
    {
        Load(0);
        Animator[] entries = Object.FindObjectOfType<MenuSelect>().GetComponentsInChildren<Animator>();
        // Each menu entry image must ignore clicks on pixels below half opacity.
        Assert.All(entries, e => Assert.Equal(0.5f, e.GetComponent<Image>().alphaHitTestMinimumThreshold));

        // From Start, one step down sends Off to the first entry and On to the second.
        Tap("Vertical", -1);
        Assert.Equal(new[] { "Off" }, entries[0].triggers);
        Assert.Equal(new[] { "On" }, entries[1].triggers);
        // A second step down wraps back to Start, so the menu holds two entries, and a step up
        // from Start wraps to Credits.
        Tap("Vertical", -1);
        Assert.Contains("entry Start", Scenes.Status());
        Tap("Vertical", 1);
        Assert.Contains("entry Credits", Scenes.Status());
        Tap("Vertical", 1);
        Assert.Contains("entry Start", Scenes.Status());

        Press("Submit");
        // The first story panel appears only after about two seconds.
        Run(2);
        Assert.Contains("panel story1", Scenes.Status());
    }

    [Fact]
    public void J2_TheStoryPanelsFadeOneByOneThenMainLoads()
    {
        Load(0);
        Animator fade = Named("Fade").GetComponent<Animator>();
        Press("Submit");
        Run(2);
        // Once the story starts, both menu entries are hidden and one FadeIn has fired.
        Assert.False(Named("Start").activeSelf || Named("Credits").activeSelf);
        Assert.Equal("menu | entry Start | panel story1", Scenes.Status());
        Assert.Equal(new[] { "FadeIn" }, fade.triggers);
        // Panels change at 2, 9 and 23 seconds, and main loads after 30.1 seconds, with four
        // FadeIn/FadeOut pairs in all.
        Run(7);
        Assert.Contains("panel story2", Scenes.Status());
        Run(14);
        Assert.Contains("panel none", Scenes.Status());
        Assert.StartsWith("menu", Scenes.Status());
        Run(7.1f);
        Assert.Equal(string.Join(",", Enumerable.Repeat("FadeIn,FadeOut", 4)), string.Join(",", fade.triggers));
        // Main starts with the player at the origin, full oxygen, no quest and no aliens
        // delivered.
        Assert.StartsWith("main | player (0.0, 0.0) | O2 100 | quest  | aliens 0/5", Scenes.Status());
    }

    [Fact]
    public void J3_ScenesChangeFromEntriesAndAnAsyncLoadWaitsForActivation()
    {
        // Scene 2 is the win scene.
        Load(2);
        var scenes = Object.FindObjectOfType<SceneController>();
        scenes.LoadSceneAsync("menu");
        // An async load stays inactive until ActivateSceneAsyncLoaded, even after a full second.
        Run(1);
        Assert.StartsWith("win", Scenes.Status());
        scenes.ActivateSceneAsyncLoaded();
        Run(0);
        Assert.StartsWith("menu", Scenes.Status());

        Tap("Vertical", -1);
        Press("Submit");
        // Submitting Credits opens the credits scene, and submitting its Play entry opens main.
        Assert.StartsWith("credits | entry Play", Scenes.Status());
        Press("Submit");
        Assert.StartsWith("main", Scenes.Status());
    }

    [Fact]
    public void J4_ThePlayerWalksAtSpeedCapsDiagonalsAndStaysWhileTheArmIsUp()
    {
        Load(1);
        var player = Object.FindObjectOfType<PlayerMovement>();
        var animator = player.GetComponent<Animator>();
        Input.SetAxis("Horizontal", 1);
        Run(1);
        // Full horizontal input moves the player 10 units in one second.
        Assert.Equal(10, player.transform.position.x, 1);
        // With both axes held, the animator reports (0, 1), so vertical input wins over
        // horizontal.
        Assert.Equal((1f, 0f), (animator.GetFloat("xSpeed"), animator.GetFloat("ySpeed")));

        Input.SetAxis("Vertical", 1);
        Run(1);
        // Diagonal movement also covers 10 units in a second, not about 14.1, so speed is capped.
        Assert.Equal(10, Vector3.Distance(player.transform.position, new Vector3(10, 0, 0)), 1);
        Assert.Equal((0f, 1f), (animator.GetFloat("xSpeed"), animator.GetFloat("ySpeed")));

        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        Run(0);
        Vector3 stopped = player.transform.position;
        // While the arm is raised, input is ignored and the Ctrl transform is tweening.
        Press("PipBoy");
        Input.SetAxis("Horizontal", -1);
        Run(0.25f);
        Assert.Equal(0, Vector3.Distance(player.transform.position, stopped), 2);
        Assert.True(DOTween.IsTweening(Named("Ctrl").transform));
    }

    [Fact]
    public void J5_OxygenDrainsAwayFromTheShipAndRefillsInsideToBelowTheTotal()
    {
        Load(1);
        ColorGrading grading = Object.FindObjectOfType<PostProcessVolume>().profile.GetSetting<ColorGrading>();
        Player().position = new Vector3(10, 0, 0);
        // Ten units from the ship, oxygen falls 1 per second: 100 to 90 in 10 s, a 0.9 fill and
        // saturation -10.
        Run(10);
        Assert.Equal(90, Oxygen(), 0);
        Assert.Equal(0.9f, Named("O2").GetComponent<Image>().fillAmount, 2);
        Assert.Equal(-10, grading.saturation.value, 0);

        Player().position = Vector3.zero;
        Run(20);
        // Back at the ship, oxygen refills but stays within one frame's worth of 100.
        Assert.InRange(Oxygen(), 100 - Time.deltaTime, 100);
        Run(1);
        Assert.InRange(Oxygen(), 100 - Time.deltaTime, 100);
    }

    [Fact]
    public void J6_RunningOutBlacksOutSaysADeathLineLosesOneAlienAndPutsThePlayerBack()
    {
        Load(1);
        // One alien is delivered first so there is something to lose.
        Deliver();
        Assert.Contains("aliens 1/5", Scenes.Status());
        var collector = Object.FindObjectOfType<AlienCollector>();
        int outs = 0, losses = 0;
        Object.FindObjectOfType<PlayerOxygen>().onOxygenOut.AddListener(() => outs++);
        collector.onAlienLost.AddListener(n => losses++);
        ColorGrading grading = Object.FindObjectOfType<PostProcessVolume>().profile.GetSetting<ColorGrading>();
        // The arm is raised so the test can check that running out lowers it.
        Press("PipBoy");
        Player().position = new Vector3(0, 20, 0);
        // Stepping single frames after the long run stops on the exact frame that onOxygenOut
        // fires.
        Run(99);
        while (outs == 0)
        {
            Run(0);
        }
        Assert.Equal(0, Oxygen());
        Assert.False(Object.FindObjectOfType<QuestManager>().showingArm);
        Assert.Contains("aliens 0/5", Scenes.Status());
        // Blackout sequence: black filter after 1 s, player back at the origin with a spoken line
        // after 2 s, white filter after 3 s.
        Run(1);
        Assert.Equal(Color.black, grading.colorFilter.value);
        Run(1);
        Assert.Contains("player (0.0, 0.0)", Scenes.Status());
        Assert.Matches("says \"(I passed out|Too far)", Scenes.Status());
        Run(1);
        Assert.Equal(Color.white, grading.colorFilter.value);

        // LossAlien at zero aliens neither lowers the count nor raises onAlienLost again, so both
        // counters stay at 1.
        collector.LossAlien();
        Run(1);
        Assert.Equal((1, 1), (outs, losses));
        Assert.Contains("aliens 0/5", Scenes.Status());
    }

    [Fact]
    public void J7_TheColourFilterFollowsTheGradientByDistanceClampedAtMaxDistance()
    {
        Load(1);
        ColorGrading grading = Object.FindObjectOfType<PostProcessVolume>().profile.GetSetting<ColorGrading>();
        Player().position = new Vector3(0, 10, 0);
        Run(0);
        // The filter colour comes from a gradient by distance: green 0.6 at 10 units, and 0.2 at
        // 40.
        Assert.Equal(0.6f, grading.colorFilter.value.g, 2);
        Player().position = new Vector3(0, 40, 0);
        Run(0);
        Assert.Equal(0.2f, grading.colorFilter.value.g, 2);
    }

    [Fact]
    public void J8_JumpAtTheShipGivesAQuestOnTheArmAndHintsTheRegionOfItsAlien()
    {
        Load(0);
        // The first Jump happens 20 units from the ship after arriving through the menu, and gives
        // no quest.
        SceneManager.LoadScene(1);
        Run(0);
        Player().position = new Vector3(0, 20, 0);
        Press("Jump");
        Assert.Equal("", Object.FindObjectOfType<QuestManager>().GetCurrentQuest());

        Load(1);
        Press("Jump");
        string id = Object.FindObjectOfType<QuestManager>().GetCurrentQuest();
        // A quest id is four digits from 0 to 5, matching the sprite names of the Monster panel
        // images and the chosen alien's look.
        Assert.Matches("^[0-5]{4}$", id);
        Assert.Equal(id, string.Concat(Named("Monster").transform.GetComponentsInChildren<Image>().Select(i => i.sprite.name)));
        Assert.True(Named("Monster").activeSelf && !Named("O2").activeSelf);
        GameObject chosen = Chosen();
        Assert.Equal(id, Look(chosen.GetComponent<InteractiveAlien>()));
        Transform box = Object.FindObjectOfType<Messages>().transform;
        // The dialogue box names the chosen alien's region.
        Assert.EndsWith(Region(chosen.GetComponent<InteractiveAlien>()), box.GetComponent<TextMeshProUGUI>().text);

        // The hint has finished tweening after 3.1 s, and another Jump keeps the same quest and
        // shows the hint again.
        Run(3.1f);
        Assert.False(DOTween.IsTweening(box));
        Press("Jump");
        Assert.Equal(id, Object.FindObjectOfType<QuestManager>().GetCurrentQuest());
        Assert.True(DOTween.IsTweening(box));
        Assert.EndsWith(Region(chosen.GetComponent<InteractiveAlien>()), box.GetComponent<TextMeshProUGUI>().text);
    }

    [Fact]
    public void J9_SixtyAliensStandFifteenInEachRegionWithRandomLooks()
    {
        Load(1);
        List<InteractiveAlien> aliens = Aliens();
        // Sixty aliens remain besides the chosen one.
        Assert.Equal(60, aliens.Count);
        Assert.All(new[] { "north", "south", "east", "west" }, r => Assert.Equal(15, aliens.Count(a => Region(a) == r)));
        Assert.All(aliens, a => Assert.Matches("^[0-5]{4}$", Look(a)));
        // Looks must vary, with more than ten distinct ids among the sixty.
        Assert.True(aliens.Select(Look).Distinct().Count() > 10);
    }

    [Fact]
    public void J10_PipBoyMovesTheArmAndPipBoyModeSwapsPanelsOnlyWithAQuest()
    {
        Load(1);
        Transform arm = Named("Arm").transform;
        Press("PipBoy");
        Run(0.5f);
        // The arm slides to x -250 when raised and back to -600 when lowered, within half a
        // second.
        Assert.Equal(-250, arm.localPosition.x, 1);
        Press("PipBoy");
        Run(0.5f);
        Assert.Equal(-600, arm.localPosition.x, 1);

        // Without a quest, PipBoyMode keeps the O2 panel. With one, each press toggles between
        // Monster and O2.
        Press("PipBoyMode");
        Assert.True(Named("O2").activeSelf && !Named("Monster").activeSelf);
        Press("Jump");
        Press("PipBoyMode");
        Assert.True(Named("O2").activeSelf && !Named("Monster").activeSelf);
        Press("PipBoyMode");
        Assert.True(Named("Monster").activeSelf && !Named("O2").activeSelf);
    }

    [Fact]
    public void J11_OnlyTheWantedAlienFollowsInRangeAndAnyOtherShakes()
    {
        Load(1);
        Press("Jump");
        string id = Object.FindObjectOfType<QuestManager>().GetCurrentQuest();
        var chosen = Chosen().GetComponent<InteractiveAlien>();
        // The wrong alien is picked with no other alien within 3 units, so a Jump at its position
        // can only reach it.
        InteractiveAlien wrong = Aliens().First(a => Look(a) != id && Aliens().All(b => b == a || Vector3.Distance(a.transform.position, b.transform.position) > 3));
        int wrongs = 0;
        wrong.onIncorrectAlien.AddListener(() => wrongs++);
        Player().position = wrong.transform.position;
        Run(0);
        Press("Jump");
        Assert.Equal(1, wrongs);
        Assert.True(DOTween.IsTweening(wrong.transform));
        Player().position = new Vector3(0, 20, 0);
        Run(1);
        Press("Jump");
        // Away from it, Jump raises onIncorrectAlien no more.
        Assert.Equal(1, wrongs);

        Player().position = chosen.transform.position;
        Run(0);
        Press("Jump");
        // The right alien starts its particles when asked, then follows to between 0.8 and 1 unit
        // from a player 5 units away.
        Assert.True(chosen.GetComponentsInChildren<ParticleSystem>()[0].isPlaying);
        Player().position = chosen.transform.position + new Vector3(5, 0, 0);
        Run(2);
        Assert.InRange(Vector3.Distance(Player().position, chosen.transform.position), 0.8f, 1f);
    }

    [Fact]
    public void J12_DeliveredAliensCountUpClearTheQuestAndTheFifthWins()
    {
        Load(1);
        int wins = 0;
        Object.FindObjectOfType<AlienCollector>().onWin.AddListener(() => wins++);
        Press("Jump");
        GameObject chosen = Chosen();
        // The quest icon and E key stay hidden while a quest is active.
        Assert.False(Named("QuestIcon").activeSelf || Named("EKey").activeSelf);
        Player().position = chosen.transform.position;
        Run(0);
        Press("Jump");
        Player().position = Vector3.zero;
        // The following alien is brought back to the ship, destroyed, and counted, and the quest
        // is cleared.
        Run(12);
        Assert.False(chosen);
        Assert.Contains("quest  | aliens 1/5", Scenes.Status());
        Assert.True(Named("QuestIcon").activeSelf && Named("EKey").activeSelf);

        for (int i = 2; i <= 5; i++)
        {
            Deliver();
        }
        // The fifth delivery raises onWin once, a sixth does not raise it again, and the win scene
        // loads 2 s later.
        Assert.Equal(1, wins);
        Deliver();
        Assert.Equal(1, wins);
        Run(2);
        Assert.StartsWith("win", Scenes.Status());
    }

    [Fact]
    public void J13_TheDialogueBoxSlidesInStaysTwoSecondsAndDropsWhatIsSaidMeanwhile()
    {
        Load(1);
        var messages = Object.FindObjectOfType<Messages>();
        messages.Say("Hello");
        Run(1);
        // Say slides the box to x -350 within a second. Text said while it shows is dropped.
        Assert.Equal(-350, messages.transform.localPosition.x, 1);
        Assert.Equal("Hello", messages.GetComponent<TextMeshProUGUI>().text);
        Assert.NotNull(messages.GetComponent<Image>().sprite);
        messages.Say("Dropped");
        Assert.Equal("Hello", messages.GetComponent<TextMeshProUGUI>().text);
        Run(2.1f);
        // After about 3.1 s the box is back at -800 and takes new text at once.
        Assert.Equal(-800, messages.transform.localPosition.x, 1);
        messages.Say("Next");
        Assert.Equal("Next", messages.GetComponent<TextMeshProUGUI>().text);
    }

    private static void Load(int scene)
    {
        // Axes persist in the static Input between tests, so both are zeroed before starting.
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        // Load(0) uses whatever scene Scenes.Start leaves active, which the tests treat as the
        // menu.
        Scenes.Start();
        if (scene > 0)
        {
            SceneManager.LoadScene(scene);
            // One frame lets the scene load apply, and the following frame runs the new scene
            // once.
            Run(0);
        }
        Run(0);
    }

    private static void Run(float seconds)
    {
        // Frames = max(1, round(seconds / deltaTime)). At a deltaTime of 0.02, Run(1) gives 50
        // frames and Run(0) gives exactly one. The bound is re-read each pass.
        for (int i = 0; i < System.Math.Max(1, System.Math.Round(seconds / Time.deltaTime)); i++)
        {
            Engine.Frame();
        }
    }

    private static void Press(string button)
    {
        // One frame so scripts see the press.
        Input.Press(button);
        Run(0);
    }

    private static void Tap(string axis, float value)
    {
        Input.SetAxis(axis, value);
        Run(0);
        // The axis returns to 0 in a separate frame, so each Tap is a single press-and-release
        // step.
        Input.SetAxis(axis, 0);
        Run(0);
    }

    private static void Deliver()
    {
        // Jump at the current player position takes a quest, then the chosen alien is placed at
        // the origin and counted after one frame.
        Press("Jump");
        Chosen().transform.position = Vector3.zero;
        Run(0);
    }

    private static GameObject Named(string name)
    {
        // Throws if no object has this name.
        return Engine.objects.First(o => o.name == name);
    }

    private static Transform Player()
    {
        return Object.FindObjectOfType<PlayerMovement>().transform;
    }

    private static float Oxygen()
    {
        // The O2 text holds the numeric oxygen level.
        return float.Parse(Named("O2").GetComponent<TextMeshProUGUI>().text);
    }

    private static GameObject Chosen()
    {
        // Reads QuestManager's non-public theChosenAlien field. It is null while no quest is
        // active.
        return (GameObject)typeof(QuestManager).GetField("theChosenAlien", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Object.FindObjectOfType<QuestManager>());
    }

    private static List<InteractiveAlien> Aliens()
    {
        // The chosen alien is excluded, so counts and searches cover only the others.
        return Engine.objects.Select(o => o.GetComponent<InteractiveAlien>()).Where(a => a && a.gameObject != Chosen()).ToList();
    }

    private static string Look(InteractiveAlien alien)
    {
        // A look is the concatenated sprite names of the alien's child renderers, such as "0314".
        return string.Concat(alien.GetComponentsInChildren<SpriteRenderer>().Select(s => s.sprite.name));
    }

    private static string Region(InteractiveAlien alien)
    {
        Vector3 p = alien.transform.position;
        // Conditions are checked in order, so overlaps go to the first match. For example (50, 40)
        // is both wide and tall and meets north and east, but returns "north". A point like (60,
        // 60) is neither wide nor tall and returns "none".
        bool wide = System.Math.Abs(p.x) <= 50, tall = System.Math.Abs(p.y) <= 50;
        return wide && p.y >= 30 && p.y <= 70 ? "north" : wide && p.y <= -30 && p.y >= -70 ? "south"
            : tall && p.x >= 50 && p.x <= 100 ? "east" : tall && p.x <= -50 && p.x >= -100 ? "west" : "none";
    }
}
