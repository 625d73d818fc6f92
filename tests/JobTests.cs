/*
 * Plays each job through Host.Run commands, as a player would, and checks the text Show returns
 * along with statics on GameController, AudioListener and Host. Play's constructor gives every
 * test a fresh Levels.json path, seeds Random with 7 and restarts the host on MainMenu, so the
 * random draws repeat from run to run. Most tests enter a level with Enter, pass time with wait
 * and act with press, click or touch.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job, as a player plays it.</summary>
public class JobTests : Play {
	[Fact]
	public void MainMenuPlayOpensTheLevelSelectAndQuitEndsTheGame() {
		// press runs an extra frame, so the returned view already shows the scene that PlayGame
		// asked for.
		Assert.StartsWith("LevelSelect", Run("press Menu PlayGame"));
		Run("press Back BackToMenu", "press Menu QuitGame");
		Assert.True(Host.quit);
	}

	[Fact]
	public void MuteFlipsTheVolumeAndTheSprite() {
		Assert.Contains("Mute [OffSprite]", Run("wait 0.02"));
		Assert.Contains("Mute [OnSprite]", Run("press Mute Mute"));
		Assert.Equal(0, AudioListener.volume);
		Assert.Contains("Mute [OffSprite]", Run("press Mute Mute"));
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void LevelSelectUnlocksFromLevelsJsonAndStartsOnlyAnUnlockedLevel() {
		Progress(3);
		string shown = Run("press Menu PlayGame");
		// Show lists only active objects, so the unlocked level's lock is missing while level 4's
		// lock still shows.
		Assert.DoesNotContain("Lock3 ", shown);
		Assert.Contains("Lock4 [Lock]", shown);
		Assert.StartsWith("LevelSelect", Run("press Level4 MouseClick"));
		Assert.StartsWith("Game", Run("press Level3 MouseClick"));
		Assert.Equal(3, GameController.Level);
		Assert.StartsWith("LevelSelect", Run("press Controller BackToLvlSelector"));
		Assert.StartsWith("MainMenu", Run("press Back BackToMenu"));
	}

	[Fact]
	public void GameStartResetsTheLevel() {
		GameController.Points = 9;
		GameController.Build_healt = 1;
		string shown = Enter(1);
		Assert.Contains("LevelNum \"1\"", shown);
		Assert.Equal(4, GameController.CurrentLevel.Waves);
		Assert.Equal(new Vector3(0, -15, 0), GameController.Acc);
		Assert.Equal(0, GameController.Points);
		Assert.Equal(5, GameController.Build_healt);
		Assert.Equal(5, Tagged("Building").Count(b => b.name == "Building0(Clone)"));
		Assert.DoesNotContain("Panel", shown);
		Assert.DoesNotContain("Pause", shown);
	}

	[Fact]
	public void BombsFallRowByRowFromTheLastRowOfALevelOneGrid() {
		Enter(1);
		Assert.Empty(Tagged("Bomb"));
		Run("wait 2.1");
		float first = Tagged("Bomb").Single().transform.position.x;
		Assert.Equal(8, System.Math.Abs(first));
		Assert.Equal(30, GameController.maxYAcc);
		Run("wait 1");
		// Sorting by -x times first puts first ahead of first / 2 for either sign: with first -8
		// the keys are -64 and -32, giving -8 then -4.
		Assert.Equal(new[] { first, first / 2 }, Tagged("Bomb").Select(b => b.transform.position.x).OrderBy(x => -x * first));
	}

	[Fact]
	public void AClickOnABombScoresSpeedsUpAndExplodes() {
		Enter(1);
		Run("wait 2.2");
		var bomb = Tagged("Bomb").Single();
		Run(Click(bomb.transform.position));
		Assert.Single(Tagged("Pointer"));
		// The clicked bomb was destroyed at the end of that frame, and a destroyed object compares
		// equal to null.
		Assert.True(bomb == null);
		Assert.Equal(1, GameController.Points);
		Assert.Equal(-15.5f, GameController.Acc.y);
		Assert.Contains(Engine.objects, o => o.name == "ShotSound(Clone)");
		Run("wait 0.02");
		Assert.Single(Tagged("Pointer"));
		Run("wait 0.02");
		Assert.Empty(Tagged("Pointer"));
		// A click and a touch at 500, 500 lie beyond the Plane's extent of -100 to 100 and give no
		// pointer, while a touch at 0, 10 does.
		Run("click 500 500", "touch 500 500");
		Assert.Empty(Tagged("Pointer"));
		Run("touch 0 10");
		Assert.Single(Tagged("Pointer"));
	}

	[Fact]
	public void ABombWrecksTheBuildingItHitsAndItsSmokeCostsOneHealth() {
		Enter(1);
		Run("wait 2.1");
		float x = Tagged("Bomb").Single().transform.position.x;
		// Five seconds after entering in all, the building under the first bomb is a wreck and its
		// smoke has cost one health.
		Run("wait 2.9");
		Assert.Equal("Wreck(Clone)", Building(x).name);
		Assert.Equal(4, GameController.Build_healt);
	}

	[Fact]
	public void ProvisionsFallAndRepairADamagedBuilding() {
		Enter(1);
		var provisions = Tagged("Provicions").Single();
		Run("wait 1");
		Assert.Equal(100 - 15 - 0.02f * 15, provisions.transform.position.y, 2);
		Building(4).SendMessage("DestroySelf");
		Run("wait 1.1");
		Assert.Equal(4, GameController.Build_healt);
		// The provisions are set just above the damaged building at column 4; the repair raises it
		// one state, from Wreck to Building3, and brings health back to 5.
		provisions.transform.position = new Vector3(4, 3.5f, 0);
		Run("wait 0.1");
		Assert.Equal("Building3(Clone)", Building(4).name);
		Assert.Equal(5, GameController.Build_healt);
		Assert.True(provisions == null);
	}

	[Fact]
	public void AWonLevelShowsTheWinPanelPlaysOnceAndSavesTheNextLevel() {
		// Only level 1 is unlocked and it has a single wave, so a win comes fast and the save must
		// unlock level 2 alone.
		Progress(1, 1);
		Enter(1);
		string shown = ShootAll();
		Assert.Contains("PanelWin [Win]", shown);
		Assert.Contains("Score \"Score: " + GameController.Points + "\"", shown);
		Run("wait 0.5");
		// Half a second later there is still one win sound, so it is not started again on each
		// frame.
		Assert.Single(Engine.objects, o => o.name == "WinSound(Clone)");
		var saved = JsonUtility.FromJson<LevelsModel>(File.ReadAllText(GameController.DataPath)).Levels;
		Assert.Equal(GameController.Points, saved[0].Points);
		Assert.False(saved[1].Disabled);
		Assert.True(saved[2].Disabled);
	}

	[Fact]
	public void LosingEveryBuildingShowsTheLosePanel() {
		Enter(1);
		for (int i = 0; i < 30 && !Run("wait 1").Contains("Panel"); i++) { }
		string shown = Run("wait 0.02");
		Assert.Contains("PanelLose [Lose]", shown);
		Assert.Contains("Score \"Score: 0\"", shown);
		Assert.DoesNotContain("PanelWin", shown);
	}

	[Fact]
	public void PauseStopsTheGameAndResumeGivesTheBombsTheirVelocityBack() {
		Enter(1);
		Run("wait 2.2");
		var bomb = Tagged("Bomb").Single();
		bomb.GetComponent<Rigidbody>().velocity = new Vector3(5, 0, 0);
		Assert.Contains("PauseMenu [Pause]", Run("wait 0.02", "press Controller PauseGame"));
		var stopped = bomb.transform.position;
		Run("wait 2", Click(stopped));
		Assert.Equal(stopped, bomb.transform.position);
		Assert.Empty(Tagged("Pointer"));
		Assert.Single(Tagged("Bomb"));
		Assert.DoesNotContain("PauseMenu", Run("press Controller ResumeGame"));
		Assert.Equal(new Vector3(5, 0, 0), bomb.GetComponent<Rigidbody>().velocity);
		Assert.True(bomb.transform.position.y < stopped.y);
	}

	[Fact]
	public void ContinueStartsOnlyAnUnlockedNextLevelAndReloadRestarts() {
		Progress(1);
		Enter(1);
		Run("wait 1");
		var city = Tagged("Building").First();
		// Level 2 is still locked here, so nothing changes and the same city stays; the reload
		// then destroys it.
		Run("press Continue NextLevel");
		Assert.Equal(1, GameController.Level);
		Assert.True(city != null);
		Run("press Controller ReloadGame");
		Assert.True(city == null);
		GameController.Levels.Levels[1].Disabled = false;
		Assert.Contains("LevelNum \"2\"", Run("press Continue NextLevel"));
		Assert.StartsWith("MainMenu", Run("press Controller BackToMenu"));
	}

	[Fact]
	public void CarsDriveAndWrapAndCloudsDriftAndWrap() {
		Enter(1);
		var car = GameObject.Find("Car").transform;
		var cloud = GameObject.Find("Cloud").transform;
		float carX = car.position.x, cloudX = cloud.position.x;
		Run("wait 1");
		// In one second the car moves 3 to the left and the cloud 1 to the left, at a fixed depth
		// of 18.
		Assert.Equal(carX - 3, car.position.x, 3);
		Assert.Equal(cloudX - 1, cloud.position.x, 3);
		Assert.Equal(18, cloud.position.z);
		// Each sits just short of its edge, so one frame carries it past and wraps it: the car to
		// 30 and the cloud to 27, and with dir false from 29.99 the car to -30.
		car.position = new Vector3(-29.99f, 0, 0);
		cloud.position = new Vector3(-65.99f, 0, 0);
		GameObject.Find("Car").GetComponent<CarScript>().dir = true;
		Run("wait 0.02");
		Assert.Equal(30, car.position.x);
		Assert.Equal(27, cloud.position.x);
		GameObject.Find("Car").GetComponent<CarScript>().dir = false;
		car.position = new Vector3(29.99f, 0, 0);
		Run("wait 0.02");
		Assert.Equal(-30, car.position.x);
	}
}
