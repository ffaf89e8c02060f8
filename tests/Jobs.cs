/*
 * Runs each player-facing job end to end: a test writes any prefs it needs, loads a scene through
 * the Play helpers, sends the commands a player's input would, then reads labels, active flags,
 * components and PlayerPrefs. Round tests start from StartRound or AllButOne, whose fixed hits and
 * waits set the timings and target counts checked here.
 */
using System.Linq;
using UnityEngine;
using FluffyUnderware.Curvy;
using Xunit;

// One test a job, from the menu to the end of a round.
public class Jobs : Play
{
    [Fact]
    public void MenuStartShowsSavedSettingsAndTheSelectedDragon()
    {
        // Written before Load so the menu reads it on start.
        PlayerPrefs.SetFloat("volume", 0.3f);
        Load("MenuScene");
        Assert.Equal(0.3f, AudioListener.volume);
        Assert.Equal(0.3f, Get<UISlider>("VolumeSlider").value);
        // Reads High even though the constructor set quality level 0 and no graphic key is saved.
        Assert.Equal("High", Text("QualityLabel"));
        Assert.True(Active("Dragon0") && !Active("Dragon1"));
        Assert.Equal(new Vector3(0, 2, -10), MenuScript.position);
    }

    [Fact]
    public void MissionChooserClosesOptionsAndSwitchesPages()
    {
        Load("MenuScene");
        // Play arrives while Options is open, so the chooser must also hide the options panel.
        Run("send Menu Options", "send Menu Play");
        Assert.True(Active("Page1") && !Active("OptionsPanel") && !Active("PlayButton"));
        Run("send Menu Next");
        Assert.True(Active("Page2") && !Active("Page1"));
        Run("send Menu Previous");
        Assert.True(Active("Page1") && !Active("Page2"));
        Run("send Menu MissionChose.Back");
        Assert.True(Active("PlayButton") && !Active("Page1"));
    }

    [Fact]
    public void OnlyAnOpenMissionLoadsItsLevel()
    {
        Load("MenuScene");
        // Fresh saves keep Mission2 locked, so its click leaves the scene unchanged, while
        // Mission1 opens as level one.
        Run("send Menu Play", "send Mission2 OnClick");
        Assert.Equal("MenuScene", Scene());
        Run("send Mission1 OnClick");
        Assert.Equal("level 01", Scene());
    }

    [Fact]
    public void OptionsSetVolumeAndQualitySaveOnDoneAndBackRestores()
    {
        Load("MenuScene");
        Run("send Menu Play", "send Menu Options");
        Assert.True(Active("OptionsPanel") && !Active("Page1"));
        // 0.456 shows as 45%, so the percentage is cut down, not rounded to 46.
        Run("set VolumeSlider UISlider.value 0.456", "send Menu Slider", "set QualityList UIPopupList.value High", "send Menu Graphic");
        Assert.Equal("45%", Text("VolumeLabel"));
        Assert.Equal(0.456f, AudioListener.volume);
        Assert.Equal("High", Text("QualityLabel"));
        Run("send Menu Done");
        Assert.Equal(4, PlayerPrefs.GetInt("graphic"));
        Assert.Equal(0.456f, PlayerPrefs.GetFloat("volume"));
        // Low applies at once as level 2 but is not saved, so Back restores the saved 4.
        Run("send Menu Options", "set QualityList UIPopupList.value Low", "send Menu Graphic");
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Run("send Menu OptionsScript.Back");
        Assert.Equal(4, QualitySettings.GetQualityLevel());
        Assert.False(Active("OptionsPanel"));
    }

    [Fact]
    public void DragonPickerReturnsToTheMenuWithAnUnlockedDragon()
    {
        Load("MenuScene");
        Run("send Menu PickDragon");
        Assert.True(Active("PickDragonPanel") && Active("PickDragonCamera") && !Active("Menu") && !Active("Dragon0"));
        Run("send PickDragon Done");
        Assert.True(Active("Menu") && Active("MenuCamera") && Active("Dragon0") && !Active("PickDragonCamera") && !Active("PickDragonPanel"));
    }

    [Fact]
    public void RiderEditorShowsTheSavedLookAndSavesTheNewOne()
    {
        PlayerPrefs.SetInt("head", 2);
        PlayerPrefs.SetInt("face", 1);
        Load("MenuScene");
        Run("send Menu PickDragonRider");
        // The editor moves the camera close and shows the saved head 2 and face 1 through the
        // objects named after them.
        Assert.Equal(new Vector3(9.87f, 1.7f, -8.07f), Get<Transform>("MenuCamera").position);
        Assert.True(Active("MaleHair2") && Active("MaleFace1") && !Active("MaleHair0"));
        Run("send RiderEditor OnNextFace", "send RiderEditor OnNextSkin", "send RiderEditor OnNextHairColor", "send RiderEditor Done");
        // From head 2, face 1, skin 0 and hair color 0, one step each on face, skin and hair color
        // gives 2, 2, 1, 1.
        Assert.Equal(new[] { 2, 2, 1, 1 }, new[] { "head", "face", "skin", "hairColor" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.Equal("male", PlayerPrefs.GetString("sex"));
        Assert.Equal("HairColor1", Get<SkinnedMeshRenderer>("MaleHair2").material.name);
        Assert.True(Active("Menu") && !Active("RiderEditor"));
        Assert.Equal(new Vector3(0, 2, -10), Get<Transform>("MenuCamera").position);
    }

    [Fact]
    public void LinksOpenTheirAddressesAndExitQuits()
    {
        Load("MenuScene");
        Run("send Menu StartFacebook", "send Menu StartGoogle", "send Menu StartYoutube");
        // Console output was redirected into output by the Play constructor.
        Assert.Contains("OpenURL https://www.facebook.com/", output.ToString());
        Assert.Contains("OpenURL https://plus.google.com/", output.ToString());
        Assert.Contains("OpenURL https://www.youtube.com/", output.ToString());
        Run("send Menu Exit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void RoundCountsDownToGoAndRunsTheHud()
    {
        Load("level 01");
        // Right after Load the countdown shows 3 with the world off; by 3.1 s it reads GO! and
        // play is on.
        Assert.Equal("3", Text("Countdown"));
        Assert.False(Active("World"));
        Run("wait 3.1");
        Assert.Equal("GO!", Text("Countdown"));
        Assert.True(Active("World") && Active("Joystick") && Get<MainGame>("Game").started && GameScript.shooting);
        string time = Text("Timer");
        Run("wait 1.1");
        // One more second must change the timer and clear the countdown.
        Assert.NotEqual(time, Text("Timer"));
        Assert.Equal("", Text("Countdown"));
        Assert.Equal("100/100", Text("Health"));
    }

    [Fact]
    public void LevelRiderWearsTheSavedLook()
    {
        PlayerPrefs.SetString("sex", "female");
        PlayerPrefs.SetInt("head", 1);
        PlayerPrefs.SetInt("face", 2);
        PlayerPrefs.SetInt("skin", 1);
        PlayerPrefs.SetInt("hairColor", 2);
        Load("level 01");
        // Saved indexes choose objects by name, and skin 1 puts FemaleSkin1 on both body and face.
        Assert.True(Active("FemaleHair1") && Active("FemaleFace2") && !Active("FemaleHair0") && !Active("FemaleFace0"));
        Assert.Equal("FemaleSkin1", Get<SkinnedMeshRenderer>("FemaleBody").material.name);
        Assert.Equal("FemaleSkin1", Get<SkinnedMeshRenderer>("FemaleFace2").material.name);
        Assert.Equal("HairColor2", Get<SkinnedMeshRenderer>("FemaleHair1").material.name);
    }

    [Fact]
    public void JoystickDrivesTheDragonAnimations()
    {
        Load("level 01");
        Animator animator = Get<Animator>("Dragon");
        // animator.trigger holds the last trigger set; a back stick keeps flyBackward even after
        // IsNotTouched, and only a centred, untouched stick returns to flyIdle.
        Assert.Equal("flyIdle", animator.trigger);
        Run("axis Vertical 1", "send Dragon IsTouched");
        Assert.Equal("fly", animator.trigger);
        Run("axis Vertical -1", "send Dragon IsTouched", "send Dragon IsNotTouched");
        Assert.Equal("flyBackward", animator.trigger);
        Run("axis Vertical 0", "send Dragon IsNotTouched");
        Assert.Equal("flyIdle", animator.trigger);
    }

    [Fact]
    public void CannonInRangeFiresAtTheDragonAndExplodes()
    {
        StartRound("level 01");
        Run("wait 3");
        // Exactly one ball exists three seconds in; its velocity has length about 40 and rises one
        // unit for every two it travels along -z.
        Rigidbody[] balls = Object.FindObjectsOfType<Rigidbody>().Where(r => r.gameObject.name == "CannonBall(Clone)").ToArray();
        Assert.Single(balls);
        Assert.Equal(0, balls[0].velocity.x, 2);
        Assert.Equal(17.89f, balls[0].velocity.y, 2);
        Assert.Equal(-35.78f, balls[0].velocity.z, 2);
        Run("hit Cannon1 Projectile", "hit Cannon1 Projectile");
        // Two of the three killing hits leave one third of the bar.
        Assert.Equal(1f / 3, Get<UISlider>("Cannon1Health").value, 3);
        Run("hit Cannon1 Projectile");
        // The killing hit shows fire, hides the bar and hands the barrel to physics, and one
        // fallen target makes Calculate return 20.
        Assert.True(Active("Cannon1Fire") && !Active("Cannon1Health") && !Get<Rigidbody>("Cannon1Barrel").isKinematic);
        Assert.Equal(20, Get<MainGame>("Game").Calculate());
        Run("wait 7.9");
        // The barrel lasts past 7.9 s after the kill and is gone by 8.1 s.
        Assert.True(Active("Cannon1Barrel"));
        Run("wait 0.2");
        Assert.False(Active("Cannon1Barrel"));
    }

    [Fact]
    public void BowmanWalksDrawsFiresAndDiesOnce()
    {
        StartRound("level 01");
        Animation animation = Get<Animation>("Bowman");
        Assert.Equal("walk", animation.playing);
        Assert.True(Get<FollowSpline>("Bowman").enabled);
        // At 3.8 s the bowman leaves its spline and draws, and an arrow exists one second later.
        Run("wait 3.8");
        Assert.Equal("bow", animation.playing);
        Assert.False(Get<FollowSpline>("Bowman").enabled);
        Run("wait 1");
        Assert.NotNull(Engine.Find("Arrow(Clone)"));
        Assert.Equal("idle_break", animation.playing);
        Run("hit Bowman Fire", "hit Bowman Projectile");
        Assert.Equal("death", animation.playing);
        // Two hits end in one death, counted once as 20.
        Assert.Equal(20, Get<MainGame>("Game").Calculate());
        StartRound("level 01");
        // Hit while drawing, the bowman must spawn no arrow.
        Run("wait 3.8", "hit Bowman Projectile", "wait 1");
        Assert.Null(Engine.Find("Arrow(Clone)"));
    }

    [Fact]
    public void HouseFallsTwoSecondsAfterItsLastHit()
    {
        StartRound("level 01");
        // The fire trigger is the last hit, so the house still stands at 1.9 s and has become
        // ruins by 2.1 s.
        Run("hit House1 Projectile", "trigger House1 Fire", "wait 1.9");
        Assert.True(Active("House1"));
        Run("wait 0.2");
        Assert.True(Active("House1Ruins") && !Active("House1"));
        Assert.Equal(20, Get<MainGame>("Game").Calculate());
    }

    [Fact]
    public void BallsTakeTheDragonsHpUntilTheRoundIsLost()
    {
        PlayerPrefsX.SetIntArray("levels", new[] { 3, -1, 0 });
        StartRound("level 02");
        Run("hit Dragon Ball", "trigger Dragon Ball", "hit Dragon Projectile");
        // Together the three contacts take 20 of 100 hp.
        Assert.Equal(80, Get<Dragon>("Dragon").hp);
        Assert.Equal("80/100", Text("Health"));
        Lose();
        Assert.True(Active("GameEnd") && Active("Lost") && !Active("Victory") && !Active("Star1"));
        Assert.Equal("MENU", Text("EndLabel"));
        // A loss leaves the stored levels as they were.
        Assert.Equal(new[] { 3, -1, 0 }, Levels());
    }

    [Fact]
    public void WonRoundIsRatedSavedAndLeadsToTheNextLevel()
    {
        AllButOne("level 01");
        Run("hit Cannon2 Projectile", "wait 9");
        Assert.Equal("NEXT LEVEL", Text("EndLabel"));
        Assert.True(Active("Star3") && Active("Victory") && !Active("Lost"));
        // Slot 0 gets 3 stars and slot 1 holds -1, the mark that opens level 02.
        Assert.Equal(new[] { 3, -1, 0 }, Levels().Take(3));
        Assert.InRange(PlayerPrefs.GetInt("experiences"), 900, 2997);
        Assert.InRange(PlayerPrefsX.GetIntArray("expDragons")[0], 900, 2997);
        Assert.True(Get<Transform>("DragonXP").localScale.x > 0);
        Run("send GameEnd Menu");
        // Menu after a won level loads the next level; back in the menu, Mission1 shows three
        // stars.
        Assert.Equal("level 02", Scene());
        Load("MenuScene");
        Run("send Menu Play");
        Assert.True(Active("Mission1Star3") && !Active("Mission2Lock"));
    }
}
