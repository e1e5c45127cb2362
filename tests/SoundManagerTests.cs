/*
 * Checks SoundManager's Start and PlaySoundType against the soundPref setting, reading each
 * AudioSource through the class's public fields.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundManagerTests : HostTest
{
    /// <summary>
    /// Only the sound manager of a fresh scene is used, and the empty URL is never fetched because
    /// ApiScript gets no Start here.
    /// </summary>
    readonly SoundManager sound = new Scene("").soundManager;

    AudioSource[] Sources() => typeof(SoundManager).GetFields().Select(field => (AudioSource)field.GetValue(sound)).ToArray();

    [Fact]
    public void SoundSettingOffDeactivatesEverySourceAndOnStartsHomeMusic()
    {
        PlayerPrefs.SetInt("soundPref", 1);
        sound.gameObject.SendMessage("Start");
        Assert.All(Sources(), source => Assert.False(source.gameObject.activeSelf || source.isPlaying));

        // Clearing the prefs makes soundPref read as its default 0, which the test treats as sound
        // on.
        PlayerPrefs.DeleteAll();
        sound.gameObject.SendMessage("Start");
        Assert.All(Sources(), source => Assert.True(source.gameObject.activeSelf));
        Assert.True(sound.homescreen.isPlaying);
    }

    [Fact]
    public void MusicTracksTakeTurnsAndNothingPlaysWhileSoundIsOff()
    {
        sound.gameObject.SendMessage("Start");
        sound.PlaySoundType(SoundType.BACKGROUND);
        Assert.True(sound.background.isPlaying);
        Assert.False(sound.homescreen.isPlaying);

        PlayerPrefs.SetInt("soundPref", 1);
        sound.PlaySoundType(SoundType.BOUNCE);
        Assert.False(sound.bounce.isPlaying);
    }
}
