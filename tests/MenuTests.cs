/*
 * Runs from the main menu scene the constructor loads. The camera pans on its own, the Canvas
 * handlers play, open audio options and exit, and the volume chosen here is stored and becomes the
 * game scene slider's starting value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void PlayLoadsTheGameBehindAPanningMenu()
    {
        float x = Camera.main.transform.position.x;
        Run("wait 1");
        Assert.True(Camera.main.transform.position.x > x);
        Assert.Contains("LevelText: Level 1", Run("click Canvas LoadByIndex 1"));
        Assert.Equal(1, SceneManager.activeSceneIndex);
    }

    [Fact]
    public void AudioOptionsSetTheMasterVolumeAndTheGameSliderStartsFromIt()
    {
        Run("click Canvas audioMenuActive");
        Assert.Null(GameObject.Find("MenuPanel"));
        // The slider sets the music source and every sound source to the same volume. Closing the
        // panel keeps that volume under the master_volume preference.
        Run("slide VolumeSlider 0.3");
        Assert.Equal(0.3f, AudioManager.instance.musicSource.volume);
        Assert.All(AudioManager.instance.soundSources, s => Assert.Equal(0.3f, s.volume));
        Run("click Canvas audioMenuDeactive");
        Assert.NotNull(GameObject.Find("MenuPanel"));
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("master_volume"));
        Run("click Canvas LoadByIndex 1");
        Assert.Equal(0.3f, GameObject.Find("GameManager").GetComponent<GameManager>().volumeSlider.value);
    }

    [Fact]
    public void ExitQuits()
    {
        Run("click Canvas exit");
        Assert.True(Program.quit);
    }
}
