/*
 * Covers saved hero data, bullet-pool sizing, level spawn settings, the DOTween wait instructions,
 * ball colours and the progress text. Each test builds a Play first so that the singletons and the
 * data file exist. It then sets data directly or through Play scripts. It asserts on pool
 * contents, private fields read by reflection, tween positions or label text.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using Xunit;

public class DataTests
{
    [Fact]
    public void HeroDataStartsAtTheDefaultsAndAMalformedFileReadsAsThem()
    {
        new Play();
        string file = Path.Combine(Application.persistentDataPath, "jumpball_weapon.dat");
        Assert.Contains("\"fireSpeed\":5", File.ReadAllText(file));
        // After the file is overwritten with text that is not JSON, reading the hero data must
        // give back the defaults rather than the 40.
        File.WriteAllText(file, "fireSpeed: 40");
        HeroDataController.HeroData hero = Singleton<HeroDataController>.PublicInstance.HeroDataCurrent;
        Assert.Equal(new[] { 5, 100, 100, 100 }, new[] { hero.fireSpeed, hero.firePowerPercent, hero.coinPercent, hero.coinEaningOfflinePercent });
    }

    [Fact]
    public void BulletPoolFollowsFireSpeedAndPowerAndGrowsWhenAllAreOut()
    {
        var play = new Play();
        HeroDataController heroData = Singleton<HeroDataController>.PublicInstance;
        heroData.SaveHeroData(heroData.GetHeroDataInstance(25, 150, 100, 100));
        play.Run("tap PopupManager.ResetGame; frames 1");
        var pool = SingletonOneScene<ObjectPooledControls>.Instance.pooledObjectList;
        Assert.Equal(20, pool.Count);
        // Distinct keeps first-seen order, so the pool must begin with 1.5-damage bullets before
        // any with 3.
        Assert.Equal(new[] { 1.5f, 3f }, pool.Select(b => b.GetComponent<BulletControls>().damage).Distinct());
        Assert.Equal(15, pool.Count(b => b.name == "Bullet1(Clone)"));

        heroData.SaveHeroData(heroData.GetHeroDataInstance(3, 150, 100, 100));
        // At fire speed 3 the pool holds three bullets, so three shots take every bullet and the
        // fourth shot must add one.
        play.Run("tap PopupManager.ResetGame; frames 1; fire; fire; fire");
        Assert.Equal(3, pool.Count);
        play.Run("fire");
        Assert.Equal(4, pool.Count);
        Assert.Equal(1.5f, pool[3].GetComponent<BulletControls>().damage);

        heroData.SaveHeroData(heroData.GetHeroDataInstance(60, 100, 100, 100));
        play.Run("tap PopupManager.ResetGame; frames 1" + string.Concat(Enumerable.Repeat("; fire", 21)));
        // Twenty-one shots with no frame between them reach index 20, which is expected to hold a
        // Bullet2.
        Assert.Equal("Bullet2(Clone)", pool[20].name);
    }

    [Theory]
    [InlineData(5, 3, 18)]
    [InlineData(157, 10, 170)]
    [InlineData(305, 15, 320 * 305)]
    [InlineData(0, 15, 0)]
    public void LevelsUseTheirOwnFileTheirGroupOfTenOrTheLastFileScaled(int level, int numberSpawn, int maxHealth)
    {
        new Play();
        var spawn = SingletonOneScene<SpawnBallControls>.Instance;
        spawn.SetLevelSpawn(level);
        // Reads private int fields by reflection; a field of any other type would make the
        // unboxing cast throw.
        int Field(string name) => (int)typeof(SpawnBallControls).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(spawn);
        Assert.Equal(numberSpawn, Field("numberSpawn"));
        Assert.Equal(maxHealth, Field("maxHealth"));
    }

    [Fact]
    public void TweenWaitsEndAtTheirPointOfTheTweenOrWhenItIsKilled()
    {
        new Play();
        Transform target = new GameObject("Target").transform;
        Tween tween = target.DOLocalMove(new Vector3(0, 10, 0), 0.5f);
        var start = new DOTweenCYInstruction.WaitForStart(tween);
        var position = new DOTweenCYInstruction.WaitForPosition(tween, 0.25f);
        var completion = new DOTweenCYInstruction.WaitForCompletion(tween);
        var others = new CustomYieldInstruction[] { new DOTweenCYInstruction.WaitForElapsedLoops(tween, 1), new DOTweenCYInstruction.WaitForKill(tween), new DOTweenCYInstruction.WaitForRewind(tween) };
        Assert.True(start.MoveNext());
        Host.Frame(0.1f);
        // After a 0.1 s frame the tween has started, so WaitForStart stops waiting; MoveNext
        // returns true only while a wait is still pending.
        Assert.False(start.MoveNext());
        Assert.True(position.MoveNext());
        Host.Frame(0.2f);
        Assert.False(position.MoveNext());
        Assert.True(completion.MoveNext() && others.All(w => w.MoveNext()));
        // At 0.3 s of 0.5 s, y = 10 × 0.3 / 0.5 = 6, so the move is expected to run linearly.
        Assert.Equal(6f, target.localPosition.y, 3);
        Host.Frame(0.2f);
        Assert.False(completion.MoveNext() || others.Any(w => w.MoveNext()));
        Assert.Equal(new Vector3(0, 10, 0), target.localPosition);
    }

    [Fact]
    public void ColourForHealthPastTheEndIsTheLastColour()
    {
        new Play();
        BallSetting setting = SingletonOneScene<BallSetting>.Instance;
        // Health 4 is one past index 3, so the colour must clamp to that last entry.
        Assert.Equal(setting.BallColors[3], setting.ColorForHealth(4));
    }

    [Theory]
    [InlineData(0.9999995f, "Level 1 Complete")]
    [InlineData(0.995f, "99% Complete")]
    public void ProgressNearOneReadsComplete(float progress, string text)
    {
        new Play();
        ProcessManager process = SingletonOneScene<ProcessManager>.Instance;
        process.maxBallToShoot = 1;
        process.AddProcess(progress);
        Assert.Equal(text, process.completePercentTexts[0].text);
    }
}
