/*
 * Drives game-wide state through the GameTest harness. Each test starts in the menu scene, sends
 * typed command lines with Run and checks the returned screen text or the scene objects. The tests
 * cover how pausing and panels nest, how the game ends and returns to the menu, the audio manager
 * that persists across scenes and its limit on sound sources, the floors on player stats, and how
 * difficulty scales spawned enemies.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameStateTests : GameTest
{
    [Fact]
    public void EscapePausesAndClosesTheAudioPanelBeforeTheMenu()
    {
        StartGame();
        string screen = Run("press escape");
        Assert.Contains("time scale 0.00", screen);
        Assert.Contains("cursor shown", screen);
        Assert.Null(GameObject.Find("Crosshair"));
        Assert.False(CameraController.instance.shaking);
        // Space while paused must not use the active item, so the mana bar stays at half.
        Assert.Contains("mana bar 0.50", Run("press space"));
        Run("click PausePanel audioMenuActive");
        Assert.NotNull(GameObject.Find("AudioPanel"));
        // Escape closes the innermost panel first. The audio panel goes while the pause panel
        // stays, and only the next escape unpauses.
        Run("press escape");
        Assert.Null(GameObject.Find("AudioPanel"));
        Assert.NotNull(GameObject.Find("PausePanel"));
        screen = Run("press escape");
        Assert.Contains("time scale 1.00", screen);
        Assert.Contains("cursor hidden", screen);
        Assert.NotNull(GameObject.Find("Crosshair"));
        // Both the end game button and the pause menu's endGame handler lead to game over.
        // StartGame runs again so the second route starts from a running game.
        Assert.Contains("LevelText: Game Over", Run("press escape", "click EndGameButton EndGame"));
        StartGame();
        Assert.Contains("LevelText: Game Over", Run("press escape", "click PauseMenu endGame"));
    }

    [Fact]
    public void TheLastHeartEndsTheGameAndNewGameGoesBackToTheMenu()
    {
        StartGame();
        // With one heart left, the first hit from the totem half a unit above ends the game within
        // the 0.04 seconds waited.
        Stats.hp = 1;
        Spawn("Totem", 0, 0.5f);
        string screen = Run("wait 0.04");
        Assert.Contains("LevelText: Game Over", screen);
        Assert.Contains("GameOverText: Score: 0", screen);
        Assert.Contains("hearts 0", screen);
        Assert.Contains("time scale 0.00", screen);
        Assert.Contains(AudioManager.instance.soundSources, s => s.clip.name == "gameover" && s.isPlaying);
        Assert.Contains("NewGameButton", screen);
        Run("type NameInput Ann");
        Assert.Equal("Ann", GameObject.Find("NameInput").GetComponent<UnityEngine.UI.InputField>().text);
        // NewGame leaves the game over screen for the menu scene at index 0.
        Assert.Contains("Title: Main menu", Run("click GameManager NewGame"));
        Assert.Equal(0, SceneManager.activeSceneIndex);
    }

    [Fact]
    public void OneAudioManagerLivesOnAndDropsSoundsWhenItsSourcesAreBusy()
    {
        // The instance from the menu must survive loading scene 1, and no second copy may appear
        // there.
        AudioManager first = AudioManager.instance;
        Run("click Canvas LoadByIndex 1", "wait 2.1");
        Assert.Same(first, AudioManager.instance);
        Assert.Single(Object.FindObjectsOfType<AudioManager>());
        // Six hit clips played in one frame give only four sound lines, so the extra two are
        // dropped while the sources are busy. The last number on each kept line must lie between
        // 0.9 and 1.1.
        for (int i = 0; i < 6; i++)
            first.PlaySingle(new AudioClip("hit", 1));
        string[] sounds = Run("wait 0").Split('\n').Where(l => l.StartsWith("sound hit")).ToArray();
        Assert.Equal(4, sounds.Length);
        Assert.All(sounds, s => Assert.InRange(float.Parse(s.Split(' ').Last(), System.Globalization.CultureInfo.InvariantCulture), 0.9f, 1.1f));
    }

    [Fact]
    public void StatsKeepTheirFloors()
    {
        StartGame();
        // Multipliers at or below zero and a negative accuracy read back through the stat
        // properties as 1, 0.5, 0.5, 1 and 0.
        Stats._powerMult = -1;
        Stats._attackSpeedMult = 0;
        Stats._movementSpeedMult = 0;
        Stats._rangeMult = 0;
        Stats.accuracy = -5;
        Assert.Equal(new float[] { 1, 0.5f, 0.5f, 1, 0 }, new[] { Stats.power, Stats.attackSpeed, Stats.movementSpeed, Stats.range, Stats.accuracy });
    }

    [Fact]
    public void EnemyStatsScaleWithTheDifficulty()
    {
        StartGame();
        GameObject prefab = Room.enemies[0];
        // Difficulty is raised on the shared prefab only for this spawn and set back to 1 at once.
        prefab.GetComponent<EnemyStats>().difficulty = 5;
        GameObject enemy = Spawn(prefab.name, 0, 3);
        prefab.GetComponent<EnemyStats>().difficulty = 1;
        EnemyStats stats = enemy.GetComponent<EnemyStats>();
        // At difficulty 5 the expected values are 3 * 1.25 hp, 1.5 for power and attack speed,
        // 1.25 for movement and a score of 20.
        Assert.Equal(3 * 1.25f, stats.hp, 4);
        Assert.Equal(1.5f, stats._powerMult, 4);
        Assert.Equal(1.5f, stats._attackSpeedMult, 4);
        Assert.Equal(1.25f, stats._movementSpeedMult, 4);
        Assert.Equal(20, stats.scoreValue);
        Assert.Same(GameObject.Find("Enemies").transform, enemy.transform.parent);
    }
}
