/*
 * Drives the level editor against a throwaway copy of the level files. The constructor boots into
 * LevelEditor, copies every Json level into a fresh temporary folder and makes that folder the
 * working directory, so the editor's relative Assets/Resources paths resolve there. Dispose
 * switches back to TestHost.Root and deletes the folder. Each test loads, breaks or rewrites
 * levels, then checks which Json and Screenshots files exist or what they hold.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The level editor (LevelEditor scene, LevelManager), working in a temporary folder that holds a copy of the level files.</summary>
public class EditorTests : IDisposable
{
    /// <summary>
    /// A new GUID per instance keeps each test's folder separate, since xUnit builds a new instance
    /// for every test.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "editor-tests-" + Guid.NewGuid().ToString("N"));
    readonly LevelManager editor;

    public EditorTests()
    {
        TestHost.Boot();
        TestHost.Run("scene LevelEditor");
        Directory.CreateDirectory(Path.Combine(dir, "Assets/Resources/Screenshots"));
        Directory.CreateDirectory(Path.Combine(dir, "Assets/Resources/Json"));
        foreach (string file in Directory.GetFiles(Path.Combine(TestHost.Root, "Assets/Resources/Json")))
            File.Copy(file, Path.Combine(dir, "Assets/Resources/Json", Path.GetFileName(file)));
        // The working directory is switched only after the copy, which reads from TestHost.Root;
        // Dispose switches back before the delete.
        Directory.SetCurrentDirectory(dir);
        editor = Object.FindObjectOfType<LevelManager>();
    }

    public void Dispose()
    {
        Directory.SetCurrentDirectory(TestHost.Root);
        Directory.Delete(dir, true);
    }

    static string Level(int n) => "Assets/Resources/Json/" + n + ".json";
    static string Shot(int n) => "Assets/Resources/Screenshots/" + n + ".png";

    /// <summary>Loads level 5 (a portal pair) and spoils it as named.</summary>
    static void LoadAndBreak(string fault)
    {
        // The empty string matches no branch, so level 5 stays whole for the complete-level cases.
        TestHost.Run("press LevelManager LoadLevelFromLevelFile 5");
        if (fault == "portal") Object.DestroyImmediate(Object.FindObjectOfType<PortalController>().gameObject);
        if (fault == "seed") Object.Instantiate(Resources.Load("GamePlay/Seed"));
        if (fault == "avocado") Object.DestroyImmediate(GameObject.FindGameObjectWithTag("AvocadoBody"));
        if (fault == "star") Object.DestroyImmediate(GameObject.Find("StarC"));
    }

    [Fact]
    public void EditorLoadsMovesAndSavesALevelWithItsScreenshot()
    {
        Assert.Contains("LevelEditor", TestHost.Run("scene"));
        TestHost.Run("press LevelManager LoadLevelFromLevelFile 5", "set Seed(Clone) -6 3.5", "set StarB 2 -1",
            "press LevelManager SaveLevelData 11", "wait 0.1");

        string saved = File.ReadAllText(Level(11));
        // The prefix pins the written layout: a leading newline, tab indents, levelNumber first,
        // then the seed as moved to (-6, 3.5).
        Assert.StartsWith("\n{\n\t\"levelNumber\":11,\n\t\"seedPosition\":{\n\t\t\"x\":-6,\n\t\t\"y\":3.5\n\t},", saved);
        LevelData level = JsonUtility.FromJson<LevelData>(saved);
        Assert.Equal(new Vector2(2, -1), level.star_B_Position);
        Assert.Equal(2, level.portalData.Count);
        Assert.True(File.Exists(Shot(11)));
    }

    [Theory]
    [InlineData("portal", 11)]
    [InlineData("seed", 11)]
    [InlineData("", -1)]
    public void SaveLevelDataRefusesUnpairedPortalsExtraBallsAndNegativeLevels(string fault, int number)
    {
        LoadAndBreak(fault);
        // A missing portal or an extra seed must stop the save for 11, and level -1 is refused
        // even with the level intact; the wait lets anything the save schedules run before the
        // files are checked.
        editor.SaveLevelData(number);
        TestHost.Run("wait 0.1");

        Assert.False(File.Exists(Level(number)));
        Assert.False(File.Exists(Shot(number)));
    }

    [Theory]
    [InlineData("portal", false)]
    [InlineData("seed", false)]
    [InlineData("avocado", false)]
    [InlineData("star", false)]
    [InlineData("", true)]
    public void OverwriteLevelDataWritesOnlyACompleteLevel(string fault, bool written)
    {
        LoadAndBreak(fault);
        // The return value tells whether it wrote. A removed portal, an added seed, a removed
        // avocado body or a removed StarC each give false and no files; the whole level gives true
        // and both files.
        Assert.Equal(written, editor.OverwriteLevelData(12));
        TestHost.Run("wait 0.1");

        Assert.Equal(written, File.Exists(Level(12)));
        Assert.Equal(written, File.Exists(Shot(12)));
    }

    [Theory]
    [InlineData(0, 10)]
    [InlineData(4, 3)]
    [InlineData(1, 0)]
    public void GetTotalLevelNumberCountsConsecutiveFiles(int removed, int total)
    {
        // Counting runs from 1 up to the first missing file. Deleting the absent 0.json gives 10,
        // deleting 4 gives 3 and deleting 1 gives 0; the copied 12.json lies past the gap at 11
        // and is never counted.
        File.Copy(Level(3), Level(12));
        File.Delete(Level(removed));

        Assert.Equal(total, editor.GetTotalLevelNumber());
    }

    [Fact]
    public void SeperateLevelFilesSplitsTheCombinedFile()
    {
        Directory.CreateDirectory("Assets/_DrawDotGame/Resources/Json");
        File.WriteAllText(LevelManager.JsonPath(), string.Join(";", Enumerable.Range(1, 11).Select(n => "{\"levelNumber\":" + n + "}")) + ";");

        editor.SeperateLevelFiles();

        // The split yields twelve pieces, and the empty one after the last semicolon becomes an
        // empty 12.json.
        Assert.Equal("\n{\n\t\"levelNumber\":1\n}", File.ReadAllText(Level(1)));
        Assert.Equal("\n{\n\t\"levelNumber\":11\n}", File.ReadAllText(Level(11)));
        Assert.Equal("", File.ReadAllText(Level(12)));
    }

    [Fact]
    public void EditLevelsRewritesTheRangeThroughLevelData()
    {
        string four = File.ReadAllText(Level(4));

        // Only levels 2 and 3 are rewritten through LevelData, gaining fields such as fanData,
        // while level 4 stays byte for byte the same.
        editor.EditLevels(2, 3);

        string three = File.ReadAllText(Level(3));
        Assert.StartsWith("\n{\n\t\"levelNumber\":3,", three);
        Assert.Contains("\"fanData\":[", three);
        Assert.Equal(new Vector2(1.5f, -3.5f), JsonUtility.FromJson<LevelData>(three).listObstacleData[0].position);
        Assert.StartsWith("\n{\n\t\"levelNumber\":2,", File.ReadAllText(Level(2)));
        Assert.Equal(four, File.ReadAllText(Level(4)));
    }

    [Fact]
    public void ReplaceJsonRewritesLevels1001To1130ThroughLevelData()
    {
        // Each of these copies of level 3 keeps levelNumber 3 after the rewrite, in the new
        // layout.
        for (int n = 1001; n <= 1130; n++) File.Copy(Level(3), Level(n));

        editor.ReplaceJson();

        Assert.StartsWith("\n{\n\t\"levelNumber\":3,", File.ReadAllText(Level(1001)));
        Assert.StartsWith("\n{\n\t\"levelNumber\":3,", File.ReadAllText(Level(1130)));
    }
}
