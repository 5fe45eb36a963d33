/*
 * Plays the game end to end through Host.Boot and Host.Run, the same commands a user types. The
 * tests then check the shown text, the PlayerPrefs values and the objects found by name in
 * Engine.scene. The constructor wipes PlayerPrefs, and every Boot resets the engine. Each test
 * therefore starts from a first launch, unless it sets preferences before booting. Helpers move
 * objects straight into place between commands. Several tests call Battle more than once; each
 * call reboots, so later finds and counts refer to the newest battle.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep static state, so the tests run one at a time, each from a fresh launch.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	/// <summary>
	/// PlayerPrefs live in a file in the working folder and survive Engine.Reset, so without this a
	/// test would inherit the previous test's coins and unlocks.
	/// </summary>
	public GameTests() => PlayerPrefs.DeleteAll();

	/// <summary>
	/// Returns only the last command's reply; with no lines it returns null.
	/// </summary>
	static string Run(params string[] lines) {
		string shown = null;
		foreach (var line in lines) shown = Host.Run(line);
		return shown;
	}
	/// <summary>
	/// Searches inactive objects too, unlike Host.Run's target lookup, and takes the first match by
	/// name.
	/// </summary>
	static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.name == name);
	static int Count(string name) => Engine.scene.Count(g => g.name == name);

	/// <summary>
	/// The preferences are set before Boot, so the scripts see them from the launch on. The two
	/// clicks then pass through the level screen and the store into the battle.
	/// </summary>
	static string Battle(params (string key, int value)[] prefs) {
		foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
		Host.Boot();
		return Run("click buttonStartScreenPlay", "click buttonPlay");
	}

	static void EnemiesAway() {
		// The enemy hulls are children at their roots' origins, so moving the roots takes them
		// along.
		foreach (var n in new[] { "enemyTank1", "enemyTank2", "enemyTank3" }) Find(n).transform.position = new Vector3(0, 0, 500);
	}

	/// <summary>Moves a thing straight ahead of the player, and the enemies out of range.</summary>
	static void Ahead(string name) {
		EnemiesAway();
		// The turret starts at yaw 0, so its forward is (0, 0, 1) and z = 10 is straight ahead.
		Find(name).transform.position = new Vector3(0, 0, 10);
	}

	[Fact]
	public void FirstLaunchGrantsLaserOnce() {
		Assert.Equal("levelScreen: select level | 1 | best score:0", Host.Boot());
		Assert.Equal(20, PlayerPrefs.GetInt("laser"));
		PlayerPrefs.SetInt("laser", 5);
		Host.Boot();
		Assert.Equal(5, PlayerPrefs.GetInt("laser"));
	}

	[Fact]
	public void LevelNumberStaysWithinUnlockedLevels() {
		PlayerPrefs.SetInt("biggestLevel", 3);
		PlayerPrefs.SetInt("bestscore", 7);
		// The level starts at biggestLevel. Right stays at 3, and left counts down but stops at 1.
		Assert.Equal("levelScreen: select level | 3 | best score:7", Host.Boot());
		Assert.Contains("| 3 |", Run("click buttonLevelRight"));
		Assert.Contains("| 2 |", Run("click buttonLevelLeft"));
		Assert.Contains("| 1 |", Run("click buttonLevelLeft", "click buttonLevelLeft"));
		Assert.StartsWith("storeScreen: speed: 200 | total coins : 0", Run("click buttonStartScreenPlay"));
	}

	[Fact]
	public void StoreArrowsShowOnePanelAndPurchasesTakeTheirPrice() {
		PlayerPrefs.SetInt("totalcoins", 1000);
		Host.Boot();
		Assert.Equal("storeScreen: speed: 200 | total coins : 1000", Run("click buttonStartScreenPlay", "click buttonItemLeft"));
		// Speed costs 200: 1000 becomes 800. "wait 0.2" gives the purchase 10 frames.
		Assert.Equal("storeScreen: speed: 200 | total coins : 800", Run("click buttonBuy", "wait 0.2"));
		Assert.Equal(1, PlayerPrefs.GetInt("buyedspeed"));
		Assert.Equal("storeScreen: 300 laser: 200 | total coins : 600", Run("click buttonItemRight", "click buttonItemRight",
			"click buttonItemRight", "click buttonItemRight", "click buttonItemRight", "click buttonItemRight", "click buttonBuy", "wait 0.2"));
		Assert.Equal(320, PlayerPrefs.GetInt("laser"));
		Assert.Equal("storeScreen: all: 800 | total coins : 600", Run("click buttonItemRight", "click buttonItemRight", "click buttonBuy", "wait 0.2"));
		PlayerPrefs.SetInt("totalcoins", 800);
		Run("click buttonBuy");
		// With exactly 800 coins, "all" sets every flag, adds 400 laser (320 to 720) and leaves 0
		// coins.
		Assert.All(new[] { "buyedspeed", "buyedhp", "buyeddamage", "buyedreload", "buyedrange", "buyedAds" }, k => Assert.Equal(1, PlayerPrefs.GetInt(k)));
		Assert.Equal(720, PlayerPrefs.GetInt("laser"));
		Assert.Equal(0, PlayerPrefs.GetInt("totalcoins"));
	}

	[Fact]
	public void PlayLeavesTheMusicAndStartsTheBattle() {
		Host.Boot();
		Assert.Equal("storeScreen: speed: 200 | total coins : 0", Run("click buttonStartScreenPlay"));
		Assert.NotNull(GameObject.FindWithTag("music"));
		Assert.Equal("GTATANK: score:0 | hp:100 | 3 enemies left | laser:20 | destroy all enemies!", Run("click buttonPlay"));
		Assert.Null(GameObject.FindWithTag("music"));
	}

	/// <summary>
	/// A one-second drag 60 pixels up from the middle of leftScreen; returns how far the hull moved
	/// along z.
	/// </summary>
	static float Drive(params (string, int)[] prefs) {
		Battle(prefs);
		Run("touch leftScreen began", "touch leftScreen moved 0 60 1", "touch leftScreen ended");
		return Find("playerTankDown").transform.position.z;
	}

	[Fact]
	public void LeftDragDrivesFasterWithTheSpeedUpgradeAndRightDragTurnsTheTurret() {
		float slow = Drive(), fast = Drive(("buyedspeed", 1));
		Assert.InRange(slow, 4, 6);
		Assert.InRange(fast / slow, 1.7f, 1.9f);
		// forward is (sin yaw, 0, cos yaw), so x > 0.3 means the turret turned more than about
		// 17.5 degrees to the right.
		Run("touch rightScreen began", "touch rightScreen moved 60 0 0.5");
		Assert.True(Find("tankUp").transform.forward.x > 0.3f);
		Assert.Equal(0, Count("bullet"));
	}

	[Fact]
	public void TwoHitsDestroyAnEnemyOrOneWithTheDamageUpgrade() {
		Battle();
		// enemy1 starts at (0, 0, 20), straight ahead; a tap released on the right half without a
		// drag is expected to hit it once.
		Run("touch rightScreen ended", "wait 1");
		Assert.Equal(1, Find("enemy1").GetComponent<enemyTank>().enemyTankHp);
		Assert.Contains("score:1", Run("touch rightScreen ended", "wait 1"));
		Assert.Null(Find("enemy1"));
		Assert.Null(Find("enemyTankUp1"));
		Assert.Equal(1, PlayerPrefs.GetInt("totalcoins"));
		Battle(("buyeddamage", 1));
		Assert.Contains("score:1", Run("touch rightScreen ended", "wait 1"));
	}

	[Fact]
	public void ShotAtTheCarGivesHpAndTheWallStopsShots() {
		Battle();
		Ahead("car");
		Assert.Contains("hp:105 | 3 enemies left | laser:20 | +5 hp", Run("touch rightScreen ended", "wait 0.45"));
		Assert.Null(Find("carBody"));
		Assert.DoesNotContain("+5 hp", Run("wait 1"));
		Battle();
		Ahead("wall");
		// enemy1 is placed 5 units behind the wall, so the expected hp of 2 shows the shot never
		// reached it.
		Find("enemyTank1").transform.position = new Vector3(0, 0, 15);
		Run("touch rightScreen ended", "wait 1");
		Assert.Equal(2, Find("enemy1").GetComponent<enemyTank>().enemyTankHp);
		Assert.Equal(0, Count("bullet"));
	}

	static int ShotsInARow(params (string, int)[] prefs) {
		Battle(prefs);
		EnemiesAway();
		// Four taps 0.25 seconds apart with no target in reach; the count is of the bullets still
		// in the scene after the last tap.
		Run("touch rightScreen ended", "wait 0.25", "touch rightScreen ended", "wait 0.25", "touch rightScreen ended", "wait 0.25", "touch rightScreen ended");
		return Count("bullet");
	}

	[Fact]
	public void TheGunReloadsAfterTwoShotsOrFourWithTheUpgrade() {
		Assert.Equal(2, ShotsInARow());
		Assert.Equal(4, ShotsInARow(("buyedreload", 1)));
		Run("wait 1.6", "touch rightScreen ended");
		Assert.Equal(1, Count("bullet"));
	}

	[Fact]
	public void LaserSpendsOneChargeAndNeedsOne() {
		Battle();
		Run("touch buttonLaser began");
		Assert.True(Find("laserLine1").active && Find("laserLine2").active);
		Assert.Contains("laser:19", Run("wait 0.6"));
		Assert.False(Find("laserLine1").active);
		PlayerPrefs.SetInt("laser", 0);
		Assert.Contains("laser:0", Run("touch buttonLaser began", "wait 0.6"));
		Assert.False(Find("laserLine1").active);
		Assert.Equal(0, PlayerPrefs.GetInt("laser"));
	}

	[Fact]
	public void EnemyPairsTakeThreeHpEachUntilTheLevelIsLost() {
		Battle();
		// 1.5 seconds is 75 frames; 82 means 18 hp were lost.
		Assert.Contains("hp:82", Run("wait 1.5"));
		Assert.StartsWith("levelScreen: you lose! | 1", Run("wait 120"));
	}

	[Fact]
	public void TurningEnemiesTurnByRotateSpeed() {
		Battle();
		var enemy = Find("enemy1").GetComponent<enemyTank>();
		// Polls one frame at a time, for at most 500 frames, until enemy1 is in state 3. It then
		// checks that one frame adds rotateSpeed * 0.02 to its yaw, to three decimals.
		for (int i = 0; i < 500 && enemy.tankState != 3; i++) Run("wait 0.02");
		float before = enemy.transform.localEulerAngles.y;
		Run("wait 0.02");
		Assert.Equal(before + enemy.rotateSpeed * Time.deltaTime, enemy.transform.localEulerAngles.y, 3);
		Assert.InRange(System.Math.Abs(enemy.rotateSpeed), 25, 45);
	}

	[Fact]
	public void WinningUnlocksTheNextLevelAndSavesABetterScore() {
		Battle();
		Assert.Contains("1 enemies left", Run("key space", "wait 0.5"));
		Assert.Equal("levelScreen: you win! | 2 | best score:3 | new record", Run("touch rightScreen ended", "wait 1", "touch rightScreen ended", "wait 1"));
		Assert.Equal(2, PlayerPrefs.GetInt("biggestLevel"));
		Host.Boot();
		// The better score is stored before this battle ends, so winning with 3 is expected to
		// keep 5 and show no new record.
		PlayerPrefs.SetInt("bestscore", 5);
		// After the first win the level screen opens on 2, so one left click replays level 1;
		// biggestLevel is expected to stay 2.
		Run("click buttonLevelLeft", "click buttonStartScreenPlay", "click buttonPlay", "key space", "touch rightScreen ended", "wait 1", "touch rightScreen ended");
		Assert.Equal("levelScreen: you win! | 2 | best score:5", Run("wait 1"));
		Assert.Equal(2, PlayerPrefs.GetInt("biggestLevel"));
	}

	[Fact]
	public void FinishedEffectsAndTheHintAreRemoved() {
		Battle(("buyeddamage", 1));
		Run("touch rightScreen ended", "wait 0.6");
		Assert.True(Count("beHit") > 0 && Count("beDestroy") > 0);
		Assert.False(Find("hint").GetComponent<Animation>().isPlaying);
		Run("wait 1.5");
		Assert.Equal(0, Count("beHit") + Count("beDestroy"));
		Assert.True(Find("hint").GetComponent<Animation>().isPlaying);
		// Six more seconds are expected to take the hint off the shown text.
		Assert.DoesNotContain("destroy all enemies!", Run("wait 6"));
	}
}
