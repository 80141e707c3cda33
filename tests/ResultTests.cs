/*
 * Covers the result popup and what going back to the lobby saves. Each test plays a mode with Play
 * and ends the round with Miss or by sending ResultCall. It then taps ResultPupManager handlers
 * and checks coins, continues, interstitials, unlocks, checkpoints and reported scores. Continues
 * cost coins and are limited per game, while a replay resets those limits. GoLobby is where the
 * best score, mode stage, unlock level and leaderboard reports are written.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ResultTests : GameTest
{
	[Fact]
	public void Result_popup_shows_the_game_and_offers_free_coins_continue_replay_and_share()
	{
		Play(1);
		Data.setMyCoin(40);
		Miss();
		var screen = Show();
		// Label 0 shows the stage reached and label 1 the coins held, and label 1 follows later
		// coin changes.
		Assert.Contains("ResultInfoLabels0: 1", screen);
		Assert.Contains("ResultInfoLabels1: 40", screen);
		Assert.Contains("ResultInfoLabels2: 10", screen);
		Assert.Contains("lb_CONTINUE: Continue", screen);

		// Free coins add 50 (40 to 90) once per game. The button then disables and refuses further
		// taps.
		Tap("ResultPupManager.GetCoinBtnClick");
		Assert.Equal(90, Data.getMyCoin());
		Assert.Contains("ResultInfoLabels1: 90", Show());
		Assert.Contains("freeCoinBtn: button, disabled", Show());
		Assert.EndsWith("cannot be tapped now", host.Run("ResultPupManager.GetCoinBtnClick"));
		Assert.Equal(90, Data.getMyCoin());

		// A coin continue costs 30 (90 to 60), closes the popup and resumes at the same stage,
		// after which it cannot be tapped again.
		Tap("ResultPupManager.RelayGame");
		Assert.Equal(60, Data.getMyCoin());
		Assert.False(IsOpen(ResultPupManager.instance));
		Assert.Contains("curGameInfo2: 60", Show());
		Assert.Contains("curGameInfo0: 1", Show());
		Assert.EndsWith("cannot be tapped now", host.Run("ResultPupManager.RelayGame"));
		Miss();
		// After a continue, the next result hides the free-coin offer. A replay brings it back and
		// counts as a second play.
		Assert.False(Get<GameObject>(ResultPupManager.instance, "freeCoinset").activeSelf);

		Assert.Contains("[open] " + Data.googleStoreURL, Printed(() => Tap("ResultPupManager.ShareGame")));
		Tap("ResultPupManager.ReplayGame");
		Wait(0.3f);
		Assert.Equal(2, Data.GetPlayCount());
		Assert.False(IsOpen(ResultPupManager.instance));
		Miss();
		Assert.True(Get<GameObject>(ResultPupManager.instance, "freeCoinset").activeSelf);
	}

	[Fact]
	public void Coin_continue_costs_30_runs_out_after_three_and_comes_back_next_game()
	{
		Play(1);
		Data.setMyCoin(100);
		bool Relay() { return Get<UIButton>(ResultPupManager.instance, "relayBtn").gameObject.activeSelf; }
		bool Cash() { return Get<UIButton>(ResultPupManager.instance, "relayBtn_Cash").gameObject.activeSelf; }
		// Three continues at 30 each leave 10 of the 100. After that only the cash continue is
		// offered, even once the coins are topped back up.
		for (int i = 0; i < 3; i++)
		{
			Miss();
			Assert.True(Relay());
			Tap("ResultPupManager.RelayGame");
		}
		Assert.Equal(10, Data.getMyCoin());
		Assert.False(Relay());
		Assert.True(Cash());
		Assert.EndsWith("cannot be tapped now", host.Run("ResultPupManager.RelayGame"));
		Data.setMyCoin(100);
		Miss();
		Assert.False(Relay());

		// A replay resets the continue count. The coin continue then shows exactly when at least
		// 30 coins are held: 29 hides it and 30 shows it.
		Tap("ResultPupManager.ReplayGame");
		Data.setMyCoin(29);
		Miss();
		Assert.False(Relay());
		Assert.True(Cash());
		Tap("ResultPupManager.ReplayGame");
		Data.setMyCoin(30);
		Miss();
		Assert.True(Relay());
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(1, 0)]
	public void Every_third_result_shows_an_interstitial_unless_ads_are_removed(int adsRemoved, int shown)
	{
		var game = Play(1);
		Data.SetAdsTicket(adsRemoved);
		// Of three results in a row, only the third prints an interstitial, and with AdsTicket set
		// to 1 none does.
		var shows = Enumerable.Range(0, 3).Select(i => Printed(() => Engine.Send(game, "ResultCall")).Contains("[interstitial]")).ToList();
		Assert.Equal(new[] { false, false, shown == 1 }, shows);
	}

	[Fact]
	public void Back_to_the_lobby_records_the_best_unlocks_half_at_105_and_reports_scores()
	{
		var game = Play(1);
		// Starting at 104, pouring one step short of full is a Perfect X2 and advances 2 stages to
		// 106.
		game.curStageCount = 104;
		Pour(Get<GlassControl>(game, "gcTarget").myFullNum - 1);
		Grade();
		Wait(1);
		Miss();
		Assert.True(Data.getNewRecord());
		Tap("ResultPupManager.GoLobby");
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Assert.Equal(106, Data.getBestScore());
		Assert.Equal(106, Data.getMyModeAchiveStage(1));
		// Passing stage 105 in mode 1 unlocks the next mode, and the scores go to both
		// leaderboards.
		Assert.Equal((int)Mode.STANDARD, Data.getUnlockMode());
		Assert.Equal(106, Social.scores["leaderboard_best_score"]);
		Assert.Equal(106, Social.scores["leaderboard_standard_stage"]);
		Assert.Equal(1, Data.getGameOverTotalCount());
		Assert.Equal(Enum.GAME_MODE.LOBBY, Data.cur_mode);
		Wait(0.1f);
		Assert.True(Get<UIButton>(Get<ModeBtnClick[]>(Find<LobbyManager>(), "modeBtns")[1], "myBtn").isEnabled);

		// The next game starts at checkpoint 105; a worse result keeps the best.
		Tap("ModeBtnClick#0.OnClick");
		Tap("GameStartPupManager.StartBtnClick");
		Wait(0.3f);
		Miss();
		Assert.Contains("ResultInfoLabels0: 105", Show());
		Tap("ResultPupManager.GoLobby");
		Assert.Equal(106, Data.getBestScore());
		Assert.Equal(2, Data.getGameOverTotalCount());
	}

	[Theory]
	[InlineData(1, 0, 1)]
	[InlineData(0, 1, 2)]
	[InlineData(1, 2, 2)]
	[InlineData(2, 0, 0)]
	public void Stage_105_unlocks_the_next_mode_and_an_unlock_stays(int mode, int before, int after)
	{
		// Finishing stage 105 raises UnlockMode from 0 to 1 in mode 1, and from 1 to 2 in mode 0.
		// It never lowers a higher value, and mode 2 changes nothing. The mode's achieved stage
		// becomes 105 in every case.
		Play(mode);
		PlayerPrefsElite.SetInt("UnlockMode", before);
		Engine.Send(Game, "ResultCall");
		ResultPupManager.instance.curStage = 105;
		Tap("ResultPupManager.GoLobby");
		Assert.Equal(after, Data.getUnlockMode());
		Assert.Equal(105, Data.getMyModeAchiveStage(mode));
	}

	[Fact]
	public void Checkpoints_raise_the_state_never_lower_it_and_the_last_hides_the_next_stage()
	{
		var game = Play(1);
		// At stage 9, mode 1 stays in state 0 with the next checkpoint at 10. Stage 10 reaches
		// state 1 with the next at 20. A lower stage 5 keeps state 1 and only sets the current
		// stage, and mode 0's state is untouched.
		Data.checkMyState(9);
		Assert.Equal((0, 10), (Data.getMyState(1), Data.getMyCurState()));
		Data.checkMyState(10);
		Assert.Equal((1, 20), (Data.getMyState(1), Data.getMyCurState()));
		Data.checkMyState(5);
		Assert.Equal((1, 5), (Data.getMyState(1), Data.getCurStage()));
		Assert.Equal(0, Data.getMyState(0));
		// Past the last checkpoint, the next checkpoint is -1, and the replayed round starts at
		// 200 with the checkpoint label and slash hidden.
		Data.checkMyState(200);
		Assert.Equal(-1, Data.getMyCurState());
		Engine.Send(game, "ResultCall");
		Tap("ResultPupManager.ReplayGame");
		Wait(0.1f);
		var screen = Show();
		Assert.Contains("curGameInfo0: 200", screen);
		Assert.DoesNotContain("curGameInfo1", screen);
		Assert.DoesNotContain("curGameInfoSlash", screen);
	}

	[Fact]
	public void Combo_grows_with_each_perfect_and_any_other_grade_resets_it()
	{
		var game = Play(1);
		// Two perfects raise the combo to 2 and then 3, a 95 resets it to 1, and a 30 misses.
		// Select is lazy, so all five calls run inside Assert.Equal, before the Miss label is
		// read.
		var combos = new[] { 99, 99, 95, 99, 30 }.Select(poured =>
		{
			game.GameOverCheck(poured, 100, 30, false);
			return Data.getCombo();
		});
		Assert.Equal(new[] { 2, 3, 1, 2, 1 }, combos);
		Assert.Contains("resultTxt: Miss", Show());
	}

	[Fact]
	public void Editor_test_button_is_hidden_on_a_device_and_does_what_it_says_when_tapped()
	{
		Play(1);
		Engine.Send(Game, "ResultCall");
		var restart = Get<GameObject>(ResultPupManager.instance, "restartBtn");
		// restartBtn starts hidden here, so its handler is refused until the button is activated.
		Assert.False(restart.activeSelf);
		Assert.EndsWith("cannot be tapped now", host.Run("ResultPupManager.RestartBtnClick"));
		restart.SetActive(true); // as Awake does in the editor
		Tap("ResultPupManager.RestartBtnClick");
		// The button fills in maximum progress: best score 150, all 14 drinks, 1000 coins, the
		// state past the last checkpoint and both unlocks.
		Assert.Equal(150, Data.getBestScore());
		Assert.All(Enumerable.Range(0, 14), d => Assert.True(Data.getHaveDrink(d)));
		Assert.Equal(1000, Data.getMyCoin());
		Assert.Equal(-1, Data.getMyCurState());
		Assert.Equal(2, Data.getUnlockMode());
	}
}
