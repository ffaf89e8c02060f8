/*
 * Each test sets prefs or statics, loads through the Play helpers and walks one rule's branches,
 * often reloading or replaying within the test so that later checks start from the state earlier
 * steps left.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules and branches the jobs rest on, each path once.
public class Rules : Play
{
    [Fact]
    public void GameScriptLoadsEachSavedKeyAndDefaultsWhenNoneIsSaved()
    {
        // No graphic key is saved, so quality 3 survives the load; the defaults are a male rider,
        // thirty zeros in both arrays, volume 1 and Dragon0.
        QualitySettings.SetQualityLevel(3);
        Load("MenuScene");
        Assert.Equal("male", GameScript.character.Sex);
        Assert.Equal(new int[30], GameScript.levels);
        Assert.Equal(new int[30], GameScript.experiencesDragons);
        // The default levels are written back to the prefs.
        Assert.Equal(new int[30], Levels());
        Assert.Equal(1f, GameScript.volume);
        Assert.Equal(3, QualitySettings.GetQualityLevel());
        Assert.Same(Engine.Find("Dragon0"), GameScript.dragon);

        PlayerPrefs.SetString("sex", "female");
        PlayerPrefs.SetInt("head", 1);
        PlayerPrefs.SetInt("face", 2);
        PlayerPrefs.SetInt("skin", 1);
        PlayerPrefs.SetInt("hairColor", 2);
        PlayerPrefs.SetInt("experiences", 2350);
        PlayerPrefsX.SetIntArray("levels", new[] { 2, -1 });
        PlayerPrefsX.SetIntArray("expDragons", new[] { 700 });
        PlayerPrefs.SetFloat("volume", 0.5f);
        PlayerPrefs.SetInt("graphic", 4);
        // The second load reads every key, and saved arrays keep their length instead of growing
        // to thirty.
        Load("MenuScene");
        Character c = GameScript.character;
        Assert.Equal(new object[] { "female", 1, 2, 1, 2, 2350 }, new object[] { c.Sex, c.Hair, c.Face, c.SkinColor, c.HairColor, c.Experiences });
        Assert.Equal(new[] { 2, -1 }, GameScript.levels);
        Assert.Equal(new[] { 700 }, GameScript.experiencesDragons);
        Assert.Equal(0.5f, AudioListener.volume);
        Assert.Equal(4, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void MissionOpensForLevelOneAStoredMarkOrARating()
    {
        // Index 0 opens as level one, -1 opens a mission unrated, 2 opens it with two stars, and 0
        // past level one stays locked.
        PlayerPrefsX.SetIntArray("levels", new[] { 0, -1, 2, 0, 0, 0, 0 });
        Load("MenuScene");
        Run("send Menu Play");
        Assert.False(Active("Mission1Lock") || Active("Mission2Lock") || Active("Mission3Lock"));
        Assert.True(Active("Mission3Star2") && !Active("Mission3Star3") && !Active("Mission2Star1"));
        Assert.True(Active("Mission4Lock"));
    }

    [Fact]
    public void LockedDragonKeepsThePickerOpenAndClearsItsMessageAfterTwoSeconds()
    {
        Load("MenuScene");
        // Setting the static selects a locked dragon without going through the picker.
        GameScript.dragon = Engine.Find("Dragon1");
        Run("send Menu PickDragon", "send PickDragon Done");
        Assert.Equal("Unlock first!", Text("PickDragonMessage"));
        Assert.True(Active("PickDragonPanel") && !Active("Menu"));
        // The message is still there at 1.9 s and gone by 2.1 s.
        Run("wait 1.9");
        Assert.Equal("Unlock first!", Text("PickDragonMessage"));
        Run("wait 0.2");
        Assert.Equal("", Text("PickDragonMessage"));
    }

    [Fact]
    public void RiderEditorWrapsAndResetsOnAChangeOfSex()
    {
        PlayerPrefs.SetInt("head", 2);
        PlayerPrefs.SetInt("face", 1);
        PlayerPrefs.SetInt("skin", 2);
        Load("MenuScene");
        // Next from head 2 wraps to 0 and previous wraps back, and next from skin 2 wraps to 0.
        Run("send Menu PickDragonRider", "send RiderEditor OnNextHead");
        Assert.True(Active("MaleHair0") && !Active("MaleHair2"));
        Run("send RiderEditor OnPreviousHead");
        Assert.True(Active("MaleHair2") && !Active("MaleHair0"));
        Run("send RiderEditor OnNextSkin");
        Assert.Equal("MaleSkin0", Get<SkinnedMeshRenderer>("MaleBody").material.name);
        // Previous from hair color 0 wraps to 2.
        Run("send RiderEditor OnNextSkin", "send RiderEditor OnPreviousHairColor");
        Assert.Equal("HairColor2", Get<SkinnedMeshRenderer>("MaleHair2").material.name);
        // SetFemale zeroes head, face, skin and hair color and swaps the body, and Done saves the
        // zeros.
        Run("send RiderEditor SetFemale");
        Character c = GameScript.character;
        Assert.Equal(new object[] { "female", 0, 0, 0, 0 }, new object[] { c.Sex, c.Hair, c.Face, c.SkinColor, c.HairColor });
        Assert.True(Active("Female") && !Active("Male"));
        Assert.True(Active("FemaleHair0") && Active("FemaleFace0") && !Active("FemaleHair2") && !Active("FemaleFace1"));
        Run("send RiderEditor Done");
        Assert.Equal("female", PlayerPrefs.GetString("sex"));
        Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { "head", "face", "skin", "hairColor" }.Select(k => PlayerPrefs.GetInt(k)));
    }

    [Fact]
    public void CannonTakesFullProjectileHalfFireLingeringFireEveryTwoSecondsAndCountsOnce()
    {
        StartRound("level 01");
        Canons cannon = Get<Canons>("Cannon2");
        Run("hit Cannon2 Projectile");
        Assert.Equal(20, cannon.hp);
        // With damage 11 a fire contact takes 5 of the 20, half with the .5 dropped.
        Run("set Dragon Dragon.damage 11", "trigger Cannon2 Fire");
        Assert.Equal(15, cannon.hp);
        // 2.1 s in fire takes another 5, while a further 1.5 s, under two seconds, takes nothing.
        Run("stay Cannon2 Fire 2.1");
        Assert.Equal(10, cannon.hp);
        Run("stay Cannon2 Fire 1.5");
        Assert.Equal(10, cannon.hp);
        // The first 11-point hit takes 10 hp below zero; the second lands on the fallen cannon and
        // is not counted again.
        Run("hit Cannon2 Projectile", "hit Cannon2 Projectile");
        Assert.Equal(20, Get<MainGame>("Game").Calculate());
    }

    [Fact]
    public void RoundEndsOnlyWhenTheLastTargetFallsAndOnlyOnce()
    {
        AllButOne("level 01");
        Assert.False(Active("GameEnd"));
        Assert.True(GameScript.shooting);
        // Only this last hit shows the end screen and stops shooting.
        Run("hit Cannon2 Projectile");
        Assert.True(Active("GameEnd"));
        Assert.False(GameScript.shooting);
        // A later loss must not replace the won end screen.
        Lose();
        Assert.Equal("NEXT LEVEL", Text("EndLabel"));
    }

    [Fact]
    public void RatingFollowsTheShareOfTimeLeftAndOnlyRaisesTheStoredOne()
    {
        // 18, 36 and 37 s left give 1, 2 and 3 stars in slot 1 and -1 in slot 2; one instance runs
        // the whole loop, so prefs are wiped on each pass.
        foreach (var rated in new[] { new { timeLeft = 18f, stars = 1 }, new { timeLeft = 36f, stars = 2 }, new { timeLeft = 37f, stars = 3 } })
        {
            PlayerPrefs.DeleteAll();
            Win("level 02", rated.timeLeft);
            Assert.Equal(new[] { 0, rated.stars, -1, 0 }, Levels().Take(4));
        }
        // Without a wipe, a 1-star win keeps the stored 3.
        Win("level 02", 18f);
        Assert.Equal(3, Levels()[1]);
    }

    [Fact]
    public void MenuAfterTheLastLevelOrALossGoesToTheMenuAndRestartReplays()
    {
        // Level 07 is treated here as the last: Restart replays it from the countdown, and Menu
        // returns to the menu scene.
        Win("level 07", 100);
        Run("send GameEnd Restart");
        Assert.Equal("level 07", Scene());
        Assert.True(Text("Countdown") == "3" && !Active("GameEnd"));
        Win("level 07", 100);
        Run("send GameEnd Menu");
        Assert.Equal("MenuScene", Scene());
        StartRound("level 03");
        Lose();
        // A lost level 03 leaves slot 3 at 0, and Menu after a loss also returns to the menu
        // scene.
        Assert.Equal(0, Levels()[3]);
        Run("send GameEnd Menu");
        Assert.Equal("MenuScene", Scene());
    }
}
