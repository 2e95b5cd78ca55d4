using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is static: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is a new run of the game on a new device, driven by the player's own commands
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// The console is swapped during each test, so the original is kept here to be put back
    /// afterwards.
    /// </summary>
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        // These statics outlive a test and a restart. They are cleared so that no selection or
        // touch carries over from the last test.
        Tile.wasSelected = Tile.newNumbersComing = App.previousScreenTouch = false;
        Tile.lastSelectedTile = null;
        // Sounds, ads, leaderboards and links only show as printed lines, so the tests read them
        // from this writer.
        Console.SetOut(output);
    }

    // No script threw and nothing was logged as an error
    public void Dispose()
    {
        // Put the console back before asserting, so a failing assert still leaves the next test a
        // working console.
        Console.SetOut(console);
        Assert.Empty(Engine.errors);
    }

    protected static App app => Object.FindObjectOfType<App>();
    protected static Board board => Object.FindObjectOfType<Board>();

    // Starts with this saved data, past the tutorial
    protected static void StartAtMenu(params (string key, int value)[] saved)
    {
        // 32 in "TMComplted" is the value the tutorial itself saves when it is done (see the
        // tutorial test).
        PlayerPrefs.SetInt("TMComplted", 32);
        foreach (var (key, value) in saved)
            PlayerPrefs.SetInt(key, value);
        Player.Start();
    }

    // The next start of the game on this device
    protected static void Restart()
    {
        Engine.Reset();
        Player.Start();
    }

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands)
            Player.Run(command);
    }

    // A timed game on a known board
    protected static void PlayTimed()
    {
        Run("click ButtonScripts.TimedClicked");
        // The seed is set after the click but before the wait that builds the board, so every
        // timed test gets the same digits.
        app.seedForGame = 1;
        Run("wait 1");
    }

    protected static string Text(string name)
    {
        return Object.FindObjectsOfType(typeof(Text)).Cast<Text>().FirstOrDefault(t => t.gameObject.name == name)?.text.Trim();
    }

    /// <summary>
    /// Takes the last space-separated word, so "Score 40" gives 40.
    /// </summary>
    protected static int Number(string name) => int.Parse(Text(name).Split(' ').Last());

    protected static Dictionary<(int x, int y), int> Digits()
    {
        var digits = new Dictionary<(int x, int y), int>();
        foreach (Number n in Object.FindObjectsOfType(typeof(Number)))
            digits[(n.xIndex, n.yIndex)] = n.value;
        return digits;
    }

    // Adjacent cells whose digits make the target: the shortest such path, or the longest
    protected static List<(int x, int y)> PathToTarget(bool longest = false)
    {
        var digits = Digits();
        int target = Number("Target");
        List<(int x, int y)> best = null;
        void Search(List<(int x, int y)> path, int sum)
        {
            // A path is recorded each time it hits the target. It only grows while the sum is
            // below the target, so it never runs past it.
            if (sum == target && (best == null || (longest ? path.Count > best.Count : path.Count < best.Count)))
                best = path.ToList();
            // This is never empty, because every search starts from one cell.
            var (x, y) = path[path.Count - 1];
            foreach (var next in new[] { (x + 1, y), (x - 1, y), (x, y + 1), (x, y - 1) })
                if (sum < target && digits.ContainsKey(next) && !path.Contains(next))
                {
                    path.Add(next);
                    Search(path, sum + digits[next]);
                    path.RemoveAt(path.Count - 1);
                }
        }
        foreach (var cell in digits.Keys)
            Search(new List<(int x, int y)> { cell }, digits[cell]);
        // Null when no path of adjacent cells sums to the target.
        return best;
    }

    /// <summary>
    /// A single cell whose digit is not the target is always a wrong sum. This throws if every cell
    /// equals the target.
    /// </summary>
    protected static (int x, int y) WrongCell() => Digits().First(d => d.Value != Number("Target")).Key;

    protected static string Swipe(IEnumerable<(int x, int y)> cells) => "swipe " + string.Join(" ", cells.Select(c => c.x + "," + c.y));

    // Going home from the game over screen, with a draw that shows the ad (63 in 100) or not
    protected static void GoHome(bool adShows)
    {
        int seed = 0;
        // Try seeds in turn until the first draw lands on the wanted side. Then reseed, so the
        // draw made on going home starts from that same state.
        for (; ; seed++)
        {
            UnityEngine.Random.seed = seed;
            if (UnityEngine.Random.Range(1, 100) <= 63 == adShows)
                break;
        }
        UnityEngine.Random.seed = seed;
        Run("click GameOverScript.goHome");
    }

    protected int AdsShown() => output.ToString().Split('\n').Count(l => l.StartsWith("Ad shown"));

    // What a right sum of that many digits scores
    protected static int ScoreFor(int digits) => 5 * (1 + new[] { 4, 6, 8, 10, 12, 14, 16 }.Count(n => digits >= n));
}
