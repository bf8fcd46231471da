/*
 * Checks the sound manager, which is the same object after a scene load: game music loops at 0.25
 * in scene 2 and stops for looping menu music in scene 1, a click plays the button clip on the
 * effect source, the signal loops until stopped, and FadeMusic lowers the music by tenths.
 */
using Xunit;

public class SoundTests
{
    [Fact]
    public void GameMusicPlaysAtHalfTheEffectLevelAndMenuMusicLoops()
    {
        Play.FirstLaunch(2);
        SoundManager sound = SoundManager.instance;
        Assert.Equal("gameMusic", sound.gameSoundSource.clip.name);
        Assert.True(sound.gameSoundSource.loop && sound.gameSoundSource.isPlaying);
        Assert.Equal(.25f, sound.gameSoundSource.volume);

        Play.Do("scene 1");
        Assert.Same(sound, SoundManager.instance);
        Assert.False(sound.gameSoundSource.isPlaying);
        Assert.Equal("menuMusic", sound.musicSource.clip.name);
        Assert.True(sound.musicSource.loop && sound.musicSource.isPlaying);
    }

    [Fact]
    public void ClickPlaysTheButtonSoundOnTheEffectSource()
    {
        Play.FirstLaunch(1);
        Assert.Equal("sound: button", Play.Heard("click GraphicQuality").Trim());
        Assert.Same(SoundManager.instance.sounds[0], SoundManager.instance.sfxAudioSource.clip);
    }

    [Fact]
    public void SignalLoopsUntilStoppedAndMusicFadesByTenths()
    {
        Play.FirstLaunch(1);
        SoundManager sound = SoundManager.instance;
        sound.PlaySignal();
        Play.Do("wait 2");
        Assert.True(sound.sfxAudioSource.isPlaying && sound.sfxAudioSource.loop);
        Assert.Equal("signal", sound.sfxAudioSource.clip.name);
        sound.StopSignal();
        Assert.False(sound.sfxAudioSource.isPlaying || sound.sfxAudioSource.loop);

        // Expected readings step by 0.1: 0.4 after 0.25 seconds, 0.3 after 0.45, and 0 by 1.45.
        sound.FadeMusic();
        Play.Do("wait 0.25");
        Assert.Equal(.4f, sound.musicSource.volume, 3);
        Play.Do("wait 0.2");
        Assert.Equal(.3f, sound.musicSource.volume, 3);
        Play.Do("wait 1");
        Assert.Equal(0f, sound.musicSource.volume);
    }
}
