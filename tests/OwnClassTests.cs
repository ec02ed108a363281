/*
 * Tests the sound manager and the self-creating Instance directly, without a host scene, after the
 * constructor resets the engine. The assembly attribute runs all tests one at a time, since they
 * share the static engine.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Rules of the own classes that every scene relies on.
public class OwnClassTests
{
    public OwnClassTests() { Engine.Reset(); }

    [Fact]
    public void SoundOffSilencesBgmAndSeAndOnPlaysAgain()
    {
        SoundMgr sound = SoundMgr.Instance;
        sound.PlayBGM(true, SoundID.bgm_title);
        Assert.True(sound.audioBGM.isPlaying);
        Assert.Equal("bgm_title", sound.audioBGM.clip.name);

        // Per these asserts, setSound 2 stops both BGM and SE, even a BGM asked to play, and 1
        // lets them play again with the newest clips.
        PlayerPrefs.SetInt("setSound", 2);
        sound.PlayBGM(false, SoundID.GAME);
        sound.PlayBGM(true, SoundID.GAME);
        sound.PlaySE(SoundID.OPEN);
        Assert.False(sound.audioBGM.isPlaying);
        Assert.False(sound.audioSE.isPlaying);

        PlayerPrefs.SetInt("setSound", 1);
        sound.PlayBGM(true, SoundID.GAME);
        sound.PlaySE(SoundID.GET);
        Assert.Equal("GAME", sound.audioBGM.clip.name);
        Assert.True(sound.audioBGM.isPlaying && sound.audioSE.isPlaying);
        Assert.Equal("GET", sound.audioSE.clip.name);
    }

    [Fact]
    public void InstanceGivesTheLiveComponentAndReplacesADestroyedOne()
    {
        GameObject placed = new GameObject("Placed");
        GameDataMgr found = placed.AddComponent<GameDataMgr>();
        Assert.Same(found, GameDataMgr.Instance);

        // Once the placed object is destroyed, Instance builds a new GameDataMgr object and keeps
        // returning that one.
        Object.Destroy(placed);
        GameDataMgr made = GameDataMgr.Instance;
        Assert.NotSame(found, made);
        Assert.Equal("GameDataMgr", made.gameObject.name);
        Assert.Same(made, GameDataMgr.Instance);

        // The made one is kept across a scene load.
        Engine.RegisterScene("Empty", () => { });
        Engine.LoadScene("Empty");
        Assert.Same(made, GameDataMgr.Instance);
    }
}
