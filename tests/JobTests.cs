/*
 * Drives a Player with typed command lines and then checks its scripts, what is on screen and its
 * texts. Play starts a Player at the title screen that writes to TextWriter.Null, and Do feeds
 * further lines to the same Player. Find sees only visible objects, while Script also reaches
 * hidden ones. Time, PlayerPrefs, Input and the scene state are static, so the tests run one at a
 * time and each new Player resets them.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of the game, played through the player's scenes and typed commands, with the branches
// each job rests on beside it.
public class JobTests
{
    static Player Play(params string[] commands)
    {
        Player player = new Player(TextWriter.Null);
        Do(player, commands);
        return player;
    }

    static void Do(Player player, params string[] commands)
    {
        // With no commands, the text is empty and the first ReadLine returns null, so Play() only
        // builds the title screen.
        player.Run(new StringReader(string.Join("\n", commands)));
    }

    static string Text(Player player, string name)
    {
        // The object must be on screen, or Find returns null and this throws.
        return player.Find(name).GetComponent<Text>().text;
    }

    // Also finds an object that is hidden.
    static T Script<T>(Player player, string name)
    {
        // First throws if no object has that name.
        return player.objects.First(o => o.name == name).GetComponent<T>();
    }

    [Fact]
    public void PlayLoadsGameScreenUnpausedWithTimeRunning()
    {
        // Pausing and then going back to the title leaves timeScale at 0, and isPaused is set by
        // hand, so the play click has to clear both.
        Player player = Play("click PlayButton", "escape", "click BackToTitleButton");
        GameManager gameManager = Script<GameManager>(player, "GameManager");
        gameManager.isPaused = true;
        Assert.Equal(0f, Time.timeScale);

        Do(player, "click PlayButton");
        Assert.NotNull(player.Find("Umbrella"));
        Assert.False(gameManager.isPaused);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ExitQuitsThePlayer()
    {
        // The click quits, so "wait 1" is never read.
        Play("click ExitButton", "wait 1");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void UmbrellaFollowsTheMouseUntilDisabled()
    {
        Player player = Play("click PlayButton", "mouse 600 450");
        Vector3 position = player.Find("Umbrella").transform.position;
        // Pixel 600 of 800 is viewport 0.75, and (0.75 - 0.5) * 13.33 = 3.333; 450 of 600 gives
        // (0.75 - 0.5) * 10 = 2.5.
        Assert.Equal(3.333f, position.x, 0.01f);
        Assert.Equal(2.5f, position.y, 0.01f);
        Assert.Equal(0f, position.z);

        // After escape the umbrella's script is disabled, so moving to the centre leaves it at
        // 3.333.
        Do(player, "escape", "mouse 400 300");
        Assert.Equal(3.333f, player.Find("Umbrella").transform.position.x, 0.01f);
    }

    [Fact]
    public void SquaresSlideAtTheirOwnSpeedAndTurnAtTheEdges()
    {
        Player player = Play("click PlayButton");
        string[] names = { "Square1", "Square2", "Square3" };
        float[] least = { 0f, 0f, 0f }, most = { 0f, 0f, 0f };
        // 300 waits of 0.1 s each, 5 frames apiece, make 30 s of play.
        for (int step = 0; step < 300; step++)
        {
            Do(player, "wait 0.1");
            for (int i = 0; i < 3; i++)
            {
                float x = player.Find(names[i]).transform.position.x;
                // The screen is 13.33 units wide and a square 1 wide.
                Assert.InRange(x, -6.17f, 6.17f);
                least[i] = System.Math.Min(least[i], x);
                most[i] = System.Math.Max(most[i], x);
            }
        }
        // Seen every 0.1 s at up to 5 units a second, so within 0.5 of each edge it reached.
        Assert.All(least, x => Assert.True(x < -5.6f));
        Assert.All(most, x => Assert.True(x > 5.6f));
        float[] speeds = names.Select(n => Script<Square>(player, n).speed).ToArray();
        Assert.All(speeds, speed => Assert.InRange(speed, 1f, 5f));
        // No two squares share a speed.
        Assert.Equal(3, speeds.Distinct().Count());
    }

    [Fact]
    public void SquareBecomesTheChildOfAPlatformItLandsOnOnly()
    {
        // land sends OnCollisionEnter to the square's scripts; only the platform takes it as a
        // parent.
        Player player = Play("click PlayButton", "land Square1 Platform", "land Square2 Umbrella");
        Assert.Same(player.Find("Platform").transform, player.Find("Square1").transform.parent);
        Assert.Null(player.Find("Square2").transform.parent);
    }

    [Fact]
    public void StopwatchCountsAndStopsWhenTheGameOverScreenShows()
    {
        // 155 frames make 3.1 s, shown in whole seconds.
        Player player = Play("click PlayButton", "wait 3.1");
        Assert.Equal("00:03", Text(player, "StopwatchText"));

        // With timeScale 0 each frame adds 0 to the time.
        Time.timeScale = 0f;
        Do(player, "wait 2");
        Assert.Equal("00:03", Text(player, "StopwatchText"));

        Time.timeScale = 1f;
        // Shown by hand, without a game over, to show that the stopwatch stops on the screen's
        // visibility alone.
        player.objects.First(o => o.name == "GameOverScreen").SetActive(true);
        Do(player, "wait 2");
        Assert.Equal("00:03", Text(player, "StopwatchText"));
    }

    [Fact]
    public void RainOnASquareEndsTheRunAndOnAnythingElseDoesNothing()
    {
        // Rain on the umbrella or the platform leaves the run going, and the stopwatch keeps
        // counting.
        Player player = Play("click PlayButton", "rain Umbrella", "rain Platform", "wait 1.1");
        Assert.Null(player.Find("GameOverScreen"));
        Assert.Equal("00:01", Text(player, "StopwatchText"));

        Do(player, "rain Square2");
        Assert.NotNull(player.Find("GameOverScreen"));
    }

    [Fact]
    public void GameOverStopsTheRunAndKeepsItsTimeAsTheHighScore()
    {
        // 125.7 s is shown as 02:05: the fractions are dropped.
        Player player = Play("click PlayButton", "wait 125.7", "rain Square1", "wait 1");
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Script<UmbrellaController>(player, "Umbrella").enabled);
        Assert.Equal("02:05", Text(player, "StopwatchText"));
        Assert.Equal("High Score: 02:05", Text(player, "HighScoreText"));

        // Clearing game over by hand brings back time and the umbrella, shows the pause screen,
        // and counts on from 125.7 s to 126.7, that is 02:06.
        Script<PauseGameScript>(player, "PauseGame").SetGameOver(false);
        Do(player, "wait 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Script<UmbrellaController>(player, "Umbrella").enabled);
        Assert.NotNull(player.Find("PauseGameScreen"));
        Assert.Null(player.Find("GameOverScreen"));
        Assert.Equal("02:06", Text(player, "StopwatchText"));
    }

    [Fact]
    public void ShorterRunLeavesTheHighScore()
    {
        Player player = Play();
        // Stored after the title is built; 200 s shows as 03:20, and the 3.1 s run does not
        // replace it.
        PlayerPrefs.SetFloat("High Score", 200f);
        Do(player, "click PlayButton", "wait 3.1", "rain Square1");
        Assert.Equal("High Score: 03:20", Text(player, "HighScoreText"));
    }

    [Fact]
    public void EscapePausesOnlyWhilePlaying()
    {
        // Pausing after 1.1 s keeps the stopwatch at 00:01 through the 2 s wait.
        Player player = Play("click PlayButton", "wait 1.1", "escape", "wait 2");
        Assert.NotNull(player.Find("ResumeButton"));
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Script<UmbrellaController>(player, "Umbrella").enabled);
        Assert.Equal("00:01", Text(player, "StopwatchText"));

        // Escape while paused leaves it paused.
        Do(player, "escape");
        Assert.NotNull(player.Find("PauseGameScreen"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void EscapeAfterGameOverDoesNothing()
    {
        // After game over, escape leaves the pause screen hidden.
        Player player = Play("click PlayButton", "rain Square1", "escape");
        Assert.Null(player.Find("PauseGameScreen"));
        Assert.NotNull(player.Find("GameOverScreen"));
    }

    [Fact]
    public void ResumeHidesThePauseScreenAndResumesPlay()
    {
        Player player = Play("click PlayButton", "wait 1.1", "escape", "click ResumeButton", "wait 1");
        Assert.Null(player.Find("PauseGameScreen"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Script<UmbrellaController>(player, "Umbrella").enabled);
        Assert.Equal("00:02", Text(player, "StopwatchText"));
    }

    [Fact]
    public void ResumeWithNoPauseScreenOnlyResumesTime()
    {
        Player player = Play("click PlayButton", "wait 1.1", "escape");
        // Without a pause screen, the resume click restores timeScale only: the screen stays up,
        // the umbrella stays disabled and the time stays at 00:01.
        Script<ResumeButtonScript>(player, "ResumeButton").pauseGameScreen = null;
        Do(player, "click ResumeButton", "wait 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(player.Find("PauseGameScreen"));
        Assert.False(Script<UmbrellaController>(player, "Umbrella").enabled);
        Assert.Equal("00:01", Text(player, "StopwatchText"));
    }

    [Fact]
    public void HighScoreShowsTheStoredBest()
    {
        // Nothing is stored yet, so the shown best is 00:00; 75.9 s then shows as 01:15.
        Player player = Play("wait 0.1");
        Assert.Equal("High Score: 00:00", Text(player, "HighScoreText"));

        PlayerPrefs.SetFloat("High Score", 75.9f);
        Do(player, "click PlayButton", "wait 0.1");
        Assert.Equal("High Score: 01:15", Text(player, "HighScoreText"));
    }

    [Fact]
    public void PlayAgainRestartsTheGameScreenWithTimeRunning()
    {
        // The reload rebuilds the game screen, so the stopwatch starts again at 2.1 s while the
        // best of 3.1 s stays; the square's move over one more wait shows that time runs.
        Player player = Play("click PlayButton", "wait 3.1", "rain Square1", "click PlayAgainButton", "wait 2.1");
        Assert.Null(player.Find("GameOverScreen"));
        Assert.Equal("00:02", Text(player, "StopwatchText"));
        Assert.Equal("High Score: 00:03", Text(player, "HighScoreText"));
        float x = player.Find("Square1").transform.position.x;
        Do(player, "wait 0.1");
        Assert.NotEqual(x, player.Find("Square1").transform.position.x);
    }

    [Fact]
    public void BackToTitleLoadsTheTitleScreen()
    {
        // The game-over screen's button is hidden, so the click reaches the one on the pause
        // screen.
        Player player = Play("click PlayButton", "escape", "click BackToTitleButton");
        Assert.NotNull(player.Find("PlayButton"));
    }
}
