/*
 * Checks the example end to end through Game.Main and Game.Command, reading back scene objects,
 * Time.timeScale, PlayerPrefs and the captured console output. The engine keeps its state in
 * statics, so the constructor resets the prefs file, time scale, input and quit flag before every
 * test, and parallel runs are turned off. Distances follow from frame counts: each frame is 0.02 s
 * at full time scale, so wait 50 covers one second.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example as a user does and types its commands.
public class GameTests
{
    /// <summary>
    /// Console output collects here for the whole test, so later assertions can search everything
    /// printed, such as the Click messages.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Prefs go to a temporary file that is deleted first, so each test starts with no saved
        // level.
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "oyun-tests-prefs.txt");
        File.Delete(PlayerPrefs.path);
        Time.timeScale = 1;
        Input.axes.Clear();
        Input.held.Clear();
        Application.ended = false;
        // Empty input makes Main load the menu, print its status and return at once, leaving the
        // menu scene loaded.
        Start("");
    }

    void Start(string typed)
    {
        Console.SetOut(output);
        Console.SetIn(new StringReader(typed));
        Game.Main();
    }

    static void Type(params string[] commands)
    {
        foreach (string command in commands) Game.Command(command);
    }

    static void Play() => Type("click Oyna", "click 1", "click Basla");
    /// <summary>
    /// Reads a Canvas child's own active flag. It needs Canvas itself to be active, and
    /// transform.Find matches direct children only.
    /// </summary>
    static bool Open(string panel) => GameObject.Find("Canvas").transform.Find(panel).gameObject.active;
    static int Scene => SceneManager.GetActiveScene().buildIndex;
    static Transform Karakter => GameObject.Find("Karakter").transform;
    static Transform Bekci => GameObject.Find("Bekci").transform;
    static Animator Animator => GameObject.Find("Karakter/Karakter1").GetComponent<Animator>();
    /// <summary>
    /// GameObject.Find skips inactive objects, so this works only while Leveller is open.
    /// </summary>
    static bool Interactable(string level) => GameObject.Find("Leveller/" + level).GetComponent<Button>().interactable;

    [Fact]
    public void LevelSelectOpensAndGoesBack()
    {
        Type("click Oyna");
        Assert.True(Open("Leveller") && !Open("AnaMenu"));
        Type("click Geri");
        Assert.True(Open("AnaMenu") && !Open("Leveller"));
    }

    [Fact]
    public void AyarlarTogglesItsPanel()
    {
        Type("click Ayarlar");
        Assert.True(Open("AyarlarPanel"));
        Type("click Ayarlar");
        Assert.False(Open("AyarlarPanel"));
    }

    [Fact]
    public void LevelsAboveTheSavedOneAreLocked()
    {
        PlayerPrefs.SetInt("level", 1);
        Type("click Oyna");
        Assert.True(Interactable("1") && Interactable("2"));
        Assert.False(Interactable("3"));
        // Click refuses a button that is not interactable, so the scene stays 0 and the refusal is
        // printed.
        Type("click 3");
        Assert.Equal(0, Scene);
        Assert.Contains("3 is not interactable", output.ToString());
    }

    [Fact]
    public void ALevelStartsPausedBehindItsPanel()
    {
        // With timeScale 0, deltaTime is 0 and no FixedUpdate runs, so 20 frames of held input
        // move nobody.
        Type("click Oyna", "click 1", "move 0 1", "wait 20");
        Assert.Equal(1, Scene);
        Assert.True(Open("BaslangicPanel"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new Vector3(0, 1.5f, 0), Karakter.position);
        Assert.Equal(new Vector3(35, 1, 20), Bekci.position);
    }

    [Fact]
    public void BaslaStartsPlay()
    {
        Play();
        Assert.False(Open("BaslangicPanel"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheCharacterWalksAndRuns()
    {
        Play();
        // 50 frames of 0.02 s make one second, so the 6 checked here is a distance per second; the
        // diagonal below covers the same 6, and running covers 10.2.
        Type("move 0 1", "wait 50");
        Assert.Equal(6, Karakter.position.z, 2);
        Assert.Equal(1, Vector3.Dot(Karakter.forward, Vector3.forward), 3);
        Assert.True(Animator.GetBool("hareket") && !Animator.GetBool("kosmaBool"));
        Assert.Equal(1, Animator.GetFloat("speedKarakter"), 2);

        Vector3 before = Karakter.position;
        Type("move 1 1", "wait 50");
        Assert.Equal(6, Vector3.Distance(before, Karakter.position), 2);
        Assert.Equal(2, Animator.GetFloat("speedKarakter"), 2);

        before = Karakter.position;
        Type("move 0 1", "run on", "wait 50");
        Assert.Equal(10.2, Vector3.Distance(before, Karakter.position), 2);
        Assert.True(Animator.GetBool("kosmaBool"));

        before = Karakter.position;
        Type("run off", "move 0 0", "wait 5");
        Assert.Equal(before, Karakter.position);
        Assert.False(Animator.GetBool("hareket") || Animator.GetBool("kosmaBool"));
    }

    [Fact]
    public void TheTreasureFinishesTheLevel()
    {
        Play();
        // 320 frames are 6.4 s of walking toward hazine, which sits 40 along z from the start.
        Type("move 0 1", "wait 320");
        Assert.True(Open("BitisPanel"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void SonrakiLoadsTheNextLevelAndSavesProgress()
    {
        Play();
        Type("move 0 1", "wait 320", "click Sonraki");
        Assert.Equal(2, Scene);
        Assert.True(Open("BaslangicPanel"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("level"));

        // A second Start reloads scene 0 and opens the level list. The prefs file survives, so the
        // progress saved by Sonraki shows.
        Start("click Oyna\n");
        Assert.True(Interactable("2"));
        Assert.False(Interactable("3"));

        PlayerPrefs.SetInt("level", 3);
        // Play's click Oyna now finds AnaMenu closed and only prints that; click 1 still works
        // from the open level list.
        Play();
        Type("move 0 1", "wait 320", "click Sonraki");
        Assert.Equal(3, PlayerPrefs.GetInt("level"));
    }

    [Fact]
    public void TheGuardPatrolsBetweenItsWaypoints()
    {
        Play();
        var agent = Bekci.GetComponent<UnityEngine.AI.NavMeshAgent>();
        int turns = 0;
        // A turn is a frame in which the agent's destination x changes. Over 800 frames, or 16 s,
        // at least four turns are required, with x staying within 29.5 to 40.5.
        for (int frame = 0; frame < 800; frame++)
        {
            float heading = agent.destination.x;
            Type("wait 1");
            if (agent.destination.x != heading) turns++;
            Assert.InRange(Bekci.position.x, 29.5f, 40.5f);
        }
        Assert.True(turns >= 4);
    }

    [Fact]
    public void WalkingIntoTheGuardsSightLosesTheLevel()
    {
        Play();
        // 236 diagonal frames, or 4.72 s, bring the character into Bekci's view, and it then
        // stands still for 200 frames.
        Type("move 1 1", "wait 236", "move 0 0", "wait 200");
        Assert.True(Bekci.GetComponent<enemyPatrol>().goruldu && fowScript.gorme);
        Assert.True(Open("OlumPanel"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TheGuardSeesOnlyInsideItsConeWithAClearLine()
    {
        Play();
        Assert.Equal(-1, Vector3.Dot(Bekci.forward, Vector3.right), 3);
        var duvar = new GameObject("duvar");
        duvar.AddComponent<SphereCollider>().radius = 2;
        duvar.transform.position = Bekci.position + Vector3.right * -4;
        // At +7 the character is behind Bekci, at -16 it is beyond the maxRadius of 15, and at -8
        // it is behind the radius-2 wall at -4, so it must not be seen at any of them.
        foreach (float place in new[] { 7f, -16f, -8f })
        {
            Karakter.position = Bekci.position + Vector3.right * place + new Vector3(0, 0.5f, 0);
            Type("wait 1");
            Assert.False(Bekci.GetComponent<fowScript>().isinFov || fowScript.gorme);
        }
        // With the wall moved past the character to -12, the line from Bekci to it is clear.
        duvar.transform.position = Bekci.position + Vector3.right * -12;
        Type("wait 1");
        Assert.True(fowScript.gorme);
    }

    [Fact]
    public void AGuardThatSawTheCharacterChasesItAndStopsWithinSeven()
    {
        Play();
        Bekci.GetComponent<fowScript>().maxRadius = 0;
        Bekci.GetComponent<enemyPatrol>().goruldu = true;
        Type("wait 600");
        Assert.InRange(Vector3.Distance(Bekci.position, Karakter.position), 6.5f, 7f);
        Vector3 stopped = Bekci.position;
        Type("wait 50");
        Assert.Equal(stopped, Bekci.position);
    }

    [Fact]
    public void TekrarRestartsTheLevel()
    {
        Play();
        // This repeats the losing walk above, then presses Tekrar: the level is rebuilt, so the
        // character is back at its start and the sight flag is cleared.
        Type("move 1 1", "wait 236", "move 0 0", "wait 200", "click Tekrar");
        Assert.Equal(1, Scene);
        Assert.True(Open("BaslangicPanel") && !Open("OlumPanel"));
        Assert.False(fowScript.gorme);
        Assert.Equal(new Vector3(0, 1.5f, 0), Karakter.position);
    }

    [Fact]
    public void TheStationaryGuardWatchesToo()
    {
        Play();
        var nobetci = GameObject.Find("Nobetci").GetComponent<duranKarakterFow>();
        // At 6 units a second, 167 frames bring z to about 20, and 100 frames left bring x to
        // about -12, some 8 in front of Nobetci at -20 and inside its radius of 10. 60 more frames
        // forward put it about 10.8 away.
        Type("move 0 1", "wait 167", "move -1 0", "wait 100");
        Assert.True(nobetci.isinFov);
        Assert.Contains("gordu", output.ToString());
        Type("move 0 1", "wait 60");
        Assert.False(nobetci.isinFov);
    }

    [Fact]
    public void AnaMenuGoesBackToTheMenu()
    {
        Play();
        Type("move 0 1", "wait 320", "click AnaMenu");
        Assert.Equal(0, Scene);
        Assert.True(Open("AnaMenu"));
    }

    [Fact]
    public void CikisEndsTheProgram()
    {
        // Main reads click Cikis, the quit stops its loop, and click Oyna is never run.
        Start("click Cikis\nclick Oyna\n");
        Assert.True(Application.ended);
        Assert.False(Open("Leveller"));
    }

    [Fact]
    public void ACloudIsCopiedAfterTenSecondsAndGoesTenSecondsLater()
    {
        Play();
        Transform arka = GameObject.Find("arka").transform;
        Vector3 start = GameObject.Find("bulut").transform.position;
        // 495 frames are 9.9 s and 505 are 10.1 s, so the copy appears between them, at bulut's
        // starting place.
        Type("wait 495");
        Assert.Equal(0, arka.childCount);
        Type("wait 10");
        Assert.Equal(1, arka.childCount);
        Assert.Equal(start, arka.GetChild(0).position);
        // After 995 frames (19.9 s) bulut remains, and after 1005 frames (20.1 s) it is gone while
        // its copy stays under arka.
        Type("wait 490");
        Assert.NotNull(GameObject.Find("bulut"));
        Type("wait 10");
        Assert.Null(GameObject.Find("bulut"));
        Assert.Equal(1, arka.childCount);
    }
}
