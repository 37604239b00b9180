/*
 * Checks how LevelManager.MarkLevelAsSolved records solves, each test starting with cleared
 * PlayerPrefs and its own persistentDataPath. Solve sets the loaded level and the star count
 * before marking.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelManagerTests
{
    public LevelManagerTests()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        PlayerPrefs.DeleteAll();
    }

    static void Solve(int level, int stars)
    {
        GameManager.levelLoaded = level;
        GameManager.starCount = stars;
        LevelManager.MarkLevelAsSolved(level);
    }

    [Fact]
    public void MarkLevelAsSolvedKeepsBestStarsAndAscendingList()
    {
        Solve(5, 3);
        Solve(5, 1);
        Solve(2, 2);
        Solve(9, 1);

        // Stars sit at index level - 1: level 5 keeps its best 3 over a later 1, and the solved
        // list stays ascending whatever the solve order.
        int[] stars = PlayerPrefsX.GetIntArray(ReferenceBook.STAR_RECORD, 0, 3000);
        Assert.Equal(3, stars[4]);
        Assert.Equal(2, stars[1]);
        Assert.Equal("2;5;9", PlayerPrefs.GetString("LevelsSolved"));
        Assert.Equal(9, PlayerPrefs.GetInt(ReferenceBook.MAX_SOLVED_LEVEL));
    }

    [Fact]
    public void FirstSolveAfterSkippedLevelsKeepsTheHighestLevel()
    {
        PlayerPrefs.SetInt(ReferenceBook.MAX_SOLVED_LEVEL, 3);

        // A first solve at 4 over a stored maximum of 3 raises the maximum to 4 and starts the
        // solved list with just "4".
        Solve(4, 2);

        Assert.Equal(4, PlayerPrefs.GetInt(ReferenceBook.MAX_SOLVED_LEVEL));
        Assert.Equal("4", PlayerPrefs.GetString("LevelsSolved"));
    }
}
