/*
 * Plays each job end to end through Program and then inspects the live scene, the active build
 * index and the captured console log. The constructor resets input and the quit flag, sends
 * console output to log, and gives Main empty input so it returns after building the title scene.
 * Each test then feeds command lines through Play. Checks are usually placed a fraction of a frame
 * before and after a time limit, pinning when something happens. Tests run one at a time because
 * they all share the engine's static scene, input and frame count.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs of ../shared/JOBS.md, played through the example's start and commands.
public class JobTests
{
    private readonly StringWriter log = new StringWriter();

    public JobTests()
    {
        // Releasing every KeyCode clears any key a previous test left held; the up flags this sets
        // are wiped by the EndFrame at the end of Main's frame.
        Array.ForEach(Enum.GetValues<KeyCode>(), Input.Release);
        Application.hasQuit = false;
        Console.SetOut(log);
        // With empty input ReadLine returns null at once, so Main returns after its single frame
        // instead of waiting.
        Console.SetIn(new StringReader(""));
        Program.Main();
    }

    private static void Play(params string[] lines) => Array.ForEach(lines, Program.Run);

    /// <summary>
    /// Unlike Program's Find this also sees inactive objects; the last match is the newest, because
    /// Place appends to the scene.
    /// </summary>
    private static GameObject Find(string name) => Engine.scene.LastOrDefault(found => found.name == name);

    private static Color Colour(string name) => Find(name).GetComponent<Image>().color;

    /// <summary>
    /// Two frames are needed: the release frame loads the game scene at its end, and the next frame
    /// runs Start on the game's scripts.
    /// </summary>
    private static void StartGame() => Play("down space", "up space", "wait 0.04");

    // A number on the blue-green half of the colour scale.
    private static Color Scale(float number) => new Color(0f, number / 255, (255 - number) / 255, 1f);

    [Fact]
    public void TitlePromptShowsAfter16SecondsAndEvery16After()
    {
        GameObject prompt = Find("PressToStart");
        // 15.9 seconds are 795 frames, just short of 16 seconds; the next 0.2 seconds carry it
        // past that point.
        Play("wait 15.9");
        Assert.False(prompt.activeSelf);
        Play("wait 0.2");
        Assert.True(prompt.activeSelf);
        // The prompt is hidden by hand so the next 16 seconds show it coming back on its own.
        prompt.SetActive(false);
        Play("wait 16");
        Assert.True(prompt.activeSelf);
    }

    [Fact]
    public void EscapeQuitsOnTheTitleHidingThePromptAndInTheGame()
    {
        Play("wait 16.1", "down escape", "wait 0.02");
        Assert.True(Application.hasQuit);
        Assert.False(Find("PressToStart").activeSelf);
        // While hasQuit is set, wait runs no frames, so the flag must be cleared before the game
        // part can play.
        Application.hasQuit = false;
        Play("up escape", "down space", "up space", "wait 0.04", "down escape", "wait 0.02");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void SpaceOnReleaseLoadsTheGameWhichHasNoNextScene()
    {
        Play("down space", "wait 0.1");
        // Holding space is not enough; the scene changes only on release.
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Play("up space", "wait 0.02");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        GameObject hero = Find("Hero");
        // In the game, space asks for build index 2, which has no builder, so LoadScene logs and
        // queues nothing and the same Hero stays.
        Play("down space", "up space", "wait 0.02");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Same(hero, Find("Hero"));
        Assert.Contains("build index 2 couldn't be loaded", log.ToString());
    }

    [Fact]
    public void HeroCoversAStepOfTheGapToTheHeldMouseAndFacesIt()
    {
        StartGame();
        Transform hero = Find("Hero").transform;
        // The mouse is at (2, 0); one step covers deltaTime / speedStepMovement of the gap.
        Play("mouse 600 300", "down left", "wait 0.02");
        Assert.Equal(0.02f, hero.position.x, 5);
        // The mouse lies straight along +x, so Atan2 gives 0 degrees, minus 90 is -90, which Euler
        // turns into 270.
        Assert.Equal(270f, hero.rotation.eulerAngles.z, 3);
    }

    [Fact]
    public void FootprintsAlternateWithSoundsOnceASecondAndOnRelease()
    {
        StartGame();
        // Mouse 400 500 is two units above the camera; 0.98 seconds are 49 frames, still under a
        // second, so only one sound has played.
        Play("mouse 400 500", "down left", "wait 0.98");
        Assert.Equal(new[] { "plays left" }, Sounds());
        Play("wait 0.04", "up left", "wait 0.02");
        Assert.Equal(new[] { "plays left", "plays right", "plays left" }, Sounds());
        // Scene order is creation order here, so the prints come out oldest first.
        GameObject[] prints = Engine.scene.Where(found => found.name.StartsWith("Step")).ToArray();
        Assert.Equal(new[] { "StepLeft(Clone)", "StepRight(Clone)", "StepLeft(Clone)" }, prints.Select(print => print.name));
        Assert.Equal(prints[1].transform.position, prints[2].transform.position);
        Assert.Equal(prints[1].transform.position + new Vector3(0f, 0f, -5f), Find("Dust(Clone)").transform.position);
        // Pressed again within the second, one walk steps on; the last one's loop has stopped.
        Play("down left", "wait 1.02");
        Assert.Equal(new[] { "plays left", "plays right", "plays left", "plays left", "plays right" }, Sounds());
    }

    /// <summary>
    /// Every "plays" line in the log, in the order the AudioSource stub printed it.
    /// </summary>
    private string[] Sounds() => log.ToString().Split('\n').Select(line => line.Trim()).Where(line => line.StartsWith("plays")).ToArray();

    [Fact]
    public void FootprintsAndDustGoTwelveSecondsAfterTheyAppear()
    {
        StartGame();
        // Destroy after 12 seconds counts Ceiling(600 - 0.001) = 600 frames, so the objects remain
        // at 11.9 seconds and are gone by 12.1.
        Play("down left", "up left", "wait 11.9");
        Assert.NotNull(Find("StepLeft(Clone)"));
        Assert.NotNull(Find("Dust(Clone)"));
        Play("wait 0.2");
        Assert.Null(Find("StepLeft(Clone)"));
        Assert.Null(Find("Dust(Clone)"));
    }

    [Fact]
    public void HoldingRightHalfASecondSummonsTheCastWithItsColourSteppingFromBlue()
    {
        StartGame();
        // Holding for 0.1 seconds and letting go does not summon the cast.
        Play("mouse 500 400", "down right", "wait 0.1", "up right", "wait 1");
        Assert.Null(Find("Cast(Clone)"));
        // 0.48 seconds are 24 frames after the press, and 0.04 more make 26, on either side of
        // half a second.
        Play("down right", "wait 0.48");
        Assert.Null(Find("Cast(Clone)"));
        Play("wait 0.04");
        Assert.Equal(new Vector3(1f, 1f, -14f), Find("Cast(Clone)").transform.position);
        ParticleSystem spell = Find("SpellCast").GetComponent<ParticleSystem>();
        Play("wait 0.02");
        Assert.Equal(Color.blue, spell.main.startColor.color);
        Play("wait 0.02");
        // The colour moves one step per frame from blue, so one frame later it equals Scale(1).
        Assert.Equal(Scale(1f), spell.main.startColor.color);
    }

    [Fact]
    public void ReleaseFiresTheLineInColourStepsTurnedFromTheMouseAndClearsUp()
    {
        StartGame();
        Play("mouse 400 500", "down right", "wait 0.6");
        // Multiplying green by 255 gives back the scale number of the spell's current colour.
        float spell = Find("SpellCast").GetComponent<ParticleSystem>().main.startColor.color.g * 255;
        Play("up right", "wait 0.02");
        ParticleSystem[] lines = Find("Line(Clone)").GetComponentsInChildren<ParticleSystem>();
        Assert.Equal(4, lines.Length);
        for (int i = 0; i < lines.Length; i++)
        {
            // castColor is one past the spell's last colour, and each child adds 30.
            Assert.Equal(spell + 31 + 30 * i, lines[i].main.startColor.color.g * 255, 3);
            Assert.Equal(270f, lines[i].transform.rotation.eulerAngles.z, 3);
        }
        Play("wait 1");
        Assert.Null(Find("Cast(Clone)"));
        Play("wait 1.4");
        Assert.NotNull(Find("Line(Clone)"));
        Play("wait 0.1");
        Assert.Null(Find("Line(Clone)"));
        // The next release's timer starts anew, so the last timer leaves its line alone.
        Play("down right", "up right", "wait 2.4");
        Assert.NotNull(Find("Line(Clone)"));
    }

    [Fact]
    public void EachWallTakesItsOwnColourOnTheBlueGreenRedScale()
    {
        StartGame();
        Color[] colours = Engine.scene.Where(found => found.tag == "wall").Select(wall => wall.GetComponent<colorChange>().wallColor).ToArray();
        Assert.Equal(4, colours.Distinct().Count());
        // Blue to green with no red, or green to red with no blue; the two parts sum to 1.
        Assert.All(colours, colour => Assert.True(colour.r == 0f ? Math.Abs(colour.g + colour.b - 1f) < 1e-4 : colour.b == 0f && Math.Abs(colour.r + colour.g - 1f) < 1e-4));
    }

    [Fact]
    public void DustTintsAWallByDistanceThenFadesItToBlack()
    {
        StartGame();
        // The hit is queued after the dust exists, and the following frame sends it after
        // FixedUpdate and before Update.
        Play("down left", "up left", "wait 0.02", "hit Dust(Clone) Wall2", "wait 0.02");
        GameObject wall = Find("Wall2");
        // Converting to Vector2 drops z, so the dust's z offset does not count toward the
        // distance.
        float distance = Vector2.Distance(Find("Dust(Clone)").transform.position, wall.transform.position);
        Color expected = Color.Lerp(wall.GetComponent<colorChange>().wallColor, Color.black, distance / 10f);
        Assert.Equal(expected, Colour("Wall2"));
        Play("wait 2");
        // Halfway through the fade the green part is half of its starting value.
        Assert.Equal(expected.g / 2, Colour("Wall2").g, 3);
        Play("wait 2.1");
        Assert.Equal(Color.black, Colour("Wall2"));
    }

    [Fact]
    public void DustLightsOneWallAtATimeAndWallsBeyondRangePlainBlack()
    {
        StartGame();
        // The second hit comes while Wall1 is still lit, so Wall2 stays black.
        Play("down left", "up left", "wait 0.02", "hit Dust(Clone) Wall1", "wait 1", "hit Dust(Clone) Wall2", "wait 0.02");
        Assert.Equal(Color.black, Colour("Wall2"));
        Play("wait 3.1");
        Assert.Equal(Color.black, Colour("Wall1"));
        // Wall4 at (-12, 0) is more than 10 away, so Lerp clamps to 1 and gives black; the red set
        // here shows the colour really was rewritten.
        Find("Wall4").GetComponent<Image>().color = Color.red;
        Play("hit Dust(Clone) Wall4", "wait 0.02");
        Assert.Equal(Color.black, Colour("Wall4"));
    }

    [Fact]
    public void LineBreaksOnlyWallsWithin30OfItsColourAndWallsTakeHitsQuietly()
    {
        StartGame();
        Play("down right", "up right", "wait 0.02");
        ParticleSystem.MainModule main = Find("Line0").GetComponent<ParticleSystem>().main;
        // MainModule is a struct copy, but its startColor setter writes through to the system, so
        // the new colour sticks.
        main.startColor = Scale(100f);
        // 70 and 130 are exactly 30 from 100, while 69 and 131 lie one beyond.
        float[] numbers = { 70f, 130f, 69f, 131f };
        for (int i = 0; i < numbers.Length; i++)
        {
            Find("Wall" + (i + 1)).GetComponent<colorChange>().wallColor = Scale(numbers[i]);
            Play("hit Line0 Wall" + (i + 1));
        }
        // All four queued hits are sent in this one frame.
        Play("wait 0.02");
        // Only Wall3 and Wall4 are left in the scene, so the two walls within 30 were removed.
        Assert.Equal(new[] { "Wall3", "Wall4" }, Engine.scene.Where(found => found.tag == "wall").Select(wall => wall.name));
        Assert.Contains("Wall4", log.ToString());
        // Engine prints "threw" whenever a script method throws, so its absence shows that no
        // handler failed during the hits.
        Assert.DoesNotContain("threw", log.ToString());
    }
}
