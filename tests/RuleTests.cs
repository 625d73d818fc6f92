/*
 * Pins single rules by setting a script's fields or GameController's statics directly and running
 * a few frames, rather than playing through the menus. Every test enters level 1 first, so the
 * Game scene's objects exist. NextRow zeroes the dropper's timer and runs one frame, Grid builds
 * the list of rows that the dropper's Data holds, and Place copies a prefab into the scene at a
 * point.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, grouped by the script that holds them.</summary>
public class RuleTests : Play {
	static BombsDroper Dropper() { return Find<BombsDroper>("Dropper"); }

	/// <summary>Lets the dropper send the next row of its grid on the next frame.</summary>
	static void NextRow(BombsDroper dropper) {
		dropper.time = 0;
		Run("wait 0.02");
	}

	static List<List<int>> Grid(params int[][] rows) { return rows.Select(r => r.ToList()).ToList(); }

	[Fact]
	public void BombsDroperSendsTheLastRowFirstAndEndsTheWaveAfterTheFirstRow() {
		Enter(1);
		var dropper = Dropper();
		// Rows are sent from the last: the first call drops the 1 at column index 4, x 8, and the
		// second the one at x -8. A third call finds the grid spent and ends the wave.
		dropper.Data = Grid(new[] { 1, 0, 0, 0, 0 }, new[] { 0, 0, 0, 0, 1 });
		dropper.EndWave = false;
		NextRow(dropper);
		Assert.Equal(8, Tagged("Bomb").Single().transform.position.x);
		NextRow(dropper);
		Assert.Equal(new[] { -8f, 8f }, Tagged("Bomb").Select(b => b.transform.position.x).OrderBy(x => x));
		Assert.False(dropper.EndWave);
		NextRow(dropper);
		Assert.Equal(2, Tagged("Bomb").Length);
		Assert.True(dropper.EndWave);
	}

	[Fact]
	public void BombsDroperCellCodesPushRightOrLeftAndCodesFourToSixSometimesSendBombB() {
		Enter(1);
		var dropper = Dropper();
		// Twenty-one rows with one bomb per code make 63 bombs: each push of 0, 10 and -10 is on
		// 21 of them with its matching tilt, and under seed 7 between 5 and 20 of them are BombB.
		dropper.Data = Grid(Enumerable.Repeat(new[] { 4, 5, 6, 0, 0 }, 20).Append(new[] { 1, 2, 3, 0, 0 }).ToArray());
		dropper.EndWave = false;
		for (int i = 0; i < 21; i++) NextRow(dropper);
		var bombs = Tagged("Bomb");
		foreach (var (push, tilt) in new[] { (0f, 0f), (10f, 30 / 216f), (-10f, -30 / 216f) }) {
			var pushed = bombs.Where(b => b.GetComponent<Rigidbody>().velocity.x == push).ToList();
			Assert.Equal(21, pushed.Count);
			Assert.All(pushed, b => Assert.Equal(tilt, b.transform.rotation.z));
		}
		Assert.InRange(bombs.Count(b => b.GetComponent<BombScript>().DestroyAll), 5, 20);
	}

	[Fact]
	public void BombsDroperGivesEachLevelItsWaveSetsAndSpeedCap() {
		Enter(1);
		var dropper = Dropper();
		// Per level, the number of wave sets it draws from and the fall cap: level 1 has 2 sets
		// and a cap of 30, and level 9 has 10 and 70.
		var expected = new[] { (2, 30), (4, 40), (4, 40), (6, 40), (8, 40), (8, 50), (6, 50), (10, 60), (10, 70) };
		for (int level = 1; level <= 9; level++) {
			GameController.Level = level;
			dropper.EndWave = true;
			dropper.WavesCount = 1;
			dropper.timer2 = 2;
			Run("wait 0.02");
			Assert.Equal(expected[level - 1], (dropper.Waves.Count, GameController.maxYAcc));
			Assert.Contains(dropper.Data, dropper.Waves);
		}
	}

	[Fact]
	public void BombsDroperWinsTheLevelOnlyOnceNoBombIsLeft() {
		Enter(1);
		var dropper = Dropper();
		// Past the level's last wave, only a bomb in the scene holds the win back; once it is
		// gone, the win follows within two frames.
		dropper.WavesCount = GameController.CurrentLevel.Waves + 1;
		var bomb = Place(dropper.Bomb, 0, 25);
		Run("wait 0.1");
		Assert.False(GameController.WinGame);
		Object.Destroy(bomb);
		Run("wait 0.04");
		Assert.True(GameController.WinGame);
	}

	[Fact]
	public void GameControllerCapsTheFallAtMaxYAcc() {
		Enter(1);
		GameController.maxYAcc = 30;
		GameController.Acc.y = -20;
		Run("wait 0.02");
		Assert.Equal(-20, GameController.Acc.y);
		GameController.Acc.y = -45;
		Run("wait 0.02");
		Assert.Equal(-30, GameController.Acc.y);
	}

	[Fact]
	public void GameControllerSavesThePointsAndUnlocksTheNextEntryOfTheDefaultProgress() {
		Enter(1);
		var controller = Find<GameController>("Controller");
		GameController.Points = 12;
		// Without a prepared Levels.json the default progress is used: level 1 gets 12 points and
		// level 2 unlocks, then level 9 gets 3. The default waves run 4 to 10 over the first seven
		// levels, then 10 and 20.
		controller.SaveLevelData();
		GameController.CurrentLevel = GameController.Levels.Levels[8];
		GameController.Points = 3;
		controller.SaveLevelData();
		var saved = JsonUtility.FromJson<LevelsModel>(File.ReadAllText(GameController.DataPath)).Levels;
		Assert.Equal(new[] { 12, 0, 0, 0, 0, 0, 0, 0, 3 }, saved.Select(l => l.Points));
		Assert.Equal(new[] { false, false, true }, saved.Take(3).Select(l => l.Disabled));
		Assert.Equal(new[] { 4, 5, 6, 7, 8, 9, 10, 10, 20 }, saved.Select(l => l.Waves));
	}

	[Fact]
	public void BombTurnsBackAtALimit() {
		Enter(1);
		// The bomb spans x 11.5 to 12.5 and moves 1 in 0.1 s, so it enters the right Limit box at
		// x 13; its velocity and tilt both flip sign.
		var bomb = Place(Dropper().Bomb, 12, 25);
		bomb.GetComponent<Rigidbody>().velocity = new Vector3(10, 0, 0);
		bomb.transform.rotation = new Quaternion(0, 0, 0.1f, 1);
		Run("wait 0.1");
		Assert.Equal(-10, bomb.GetComponent<Rigidbody>().velocity.x);
		Assert.Equal(-0.1f, bomb.transform.rotation.z);
	}

	[Fact]
	public void BombBTakesEveryBuildingDown() {
		Enter(1);
		Place(Dropper().BombB, 0, 3.5f);
		Run("wait 0.1");
		Assert.All(Tagged("Building"), b => Assert.Equal("Wreck(Clone)", b.name));
		Assert.Equal(new[] { -8f, -4, 0, 4, 8 }, Tagged("Building").Select(b => b.transform.position.x).Distinct().OrderBy(x => x));
	}

	[Fact]
	public void BuildingWreckIgnoresBombs() {
		Enter(1);
		// The wreck costs one health through its smoke; a bomb that then falls on it changes
		// neither the wreck nor the health.
		Building(0).SendMessage("DestroySelf");
		Run("wait 1.1");
		Assert.Equal(4, GameController.Build_healt);
		Place(Dropper().Bomb, 0, 3.5f);
		Run("wait 1.1");
		Assert.Equal("Wreck(Clone)", Building(0).name);
		Assert.Equal(4, GameController.Build_healt);
	}

	[Fact]
	public void ProvisionsVanishOnAnIntactBuildingOrAMarkerWithoutRepairing() {
		Enter(1);
		var provisions = Tagged("Provicions").Single();
		// Provisions set onto the intact building at x 4 and a clicked copy at -4, 20 both vanish,
		// with no repair and no points.
		provisions.transform.position = new Vector3(4, 3.5f, 0);
		var caught = Place(Dropper().Prov, -4, 20);
		Run("click -4 20", "wait 0.1");
		Assert.True(provisions == null);
		Assert.True(caught == null);
		Assert.Equal("Building0(Clone)", Building(4).name);
		Assert.Equal(5, GameController.Build_healt);
		Assert.Equal(0, GameController.Points);
	}
}
