/*
 * Plays single rounds of the three modes started by Play(0), Play(1) and Play(2), and checks
 * grading, stage advance, coin pay, tickets and the in-round back key. Standard rounds are graded
 * by how many steps the pour falls short of full. Half and measure rounds are graded by the fill's
 * offset from a line, with measure adding a falling object whose weight index comes from
 * MeasureModeWeightTotal. A perfect advances the stage by the combo, and perfect streaks pay
 * rising coins.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RoundTests : GameTest
{
	[Fact]
	public void Mode_button_opens_its_start_popup_and_start_loads_that_mode()
	{
		Wait(2.1f);
		// Mode 2 stays locked until UnlockMode is 2 and InitModeBtns re-reads it.
		Data.setUnlockMode(2);
		Find<LobbyManager>().InitModeBtns();
		Tap("ModeBtnClick#2.OnClick");
		var start = Find<GameStartPupManager>();
		Assert.True(IsOpen(start));
		Assert.Contains("lb_GAME_START_MODE_MEASURE: Measure Mode", Show());
		Assert.DoesNotContain("lb_GAME_START_MODE_HALP", Show());
		Tap("GameStartPupManager.StartBtnClick");
		// Start loads scene 1, records the measure game type, counts one play and sets FirstGame
		// to 1.
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
		Assert.Equal(myGameType.measure, Data.startGameType);
		Assert.Equal(1, Data.GetPlayCount());
		Assert.Equal(1, PlayerPrefsElite.GetInt("FirstGame"));
		Wait(0.1f);
		var screen = Show();
		// A fresh round shows stage 1, next checkpoint 10, no coins, combo X1 and ten of each
		// ticket.
		foreach (var shown in new[] { "curGameInfo0: 1", "curGameInfo1: 10", "curGameInfo2: 0", "curGameInfo3: X1", "lb_Hint: Hint X 10", "lb_PerpectUP: Perfect-Up X 10" })
			Assert.Contains(shown, screen);
	}

	[Fact]
	public void Standard_round_a_perfect_advances_by_the_combo_and_a_miss_opens_the_result()
	{
		var game = Play(1);
		var target = Get<GlassControl>(game, "gcTarget");
		// One step short of the target's full count is a Perfect X2, which moves the stage from 1
		// to 3 and pays 2 coins.
		Pour(target.myFullNum - 1);
		Assert.Equal("Perfect X2", Grade());
		Wait(1);
		Assert.Equal(3, game.curStageCount);
		Assert.Contains("curGameInfo0: 3", Show());
		Assert.Contains("curGameInfo2: 2", Show());
		Assert.Contains("curGameInfo3: X2", Show());
		Miss();
		Assert.Contains("[popup ResultPupManager]", Show());
		// Once the result popup is up, pouring is refused.
		Assert.EndsWith("cannot be tapped now", host.Run("GameController.StartPourWater"));
	}

	[Fact]
	public void Half_round_is_graded_by_the_fill_against_the_half_line()
	{
		var game = Play(0);
		var glass = Get<GlassControl>(game, "gcDefault");
		float line = Data.halfModeDecList_1[Data.curGlassNum];
		// The half line is a fraction of the glass's full count, and one step over the rounded
		// line still grades Perfect.
		Pour((int)Math.Round(line * glass.myFullNum) + 1);
		Assert.Equal("Perfect X2", Grade());
		Wait(1.3f);
		Assert.Equal(3, game.curStageCount);
	}

	[Fact]
	public void Measure_round_the_dropped_object_lifts_the_level_to_the_line()
	{
		var game = Play(2);
		var glass = Get<GlassControl>(game, "gcDefault");
		// The pour stops short of the line by 0.7 / weight + 1 steps, an amount the dropped object
		// is expected to make up when it lands.
		float weight = Data.MeasureModeObjWeightList[game.MeasureModeWeightTotal(Data.curGlassScale, Data.MeasureModeObjWeight)];
		float line = Data.MeasureModeSaveNumList[Data.MeasureModeLinePos] / 100f;
		Pour((int)Math.Round(line * glass.myFullNum - (0.7f / weight + 1)) + 1);
		float poured = glass.glassImgs[1].fillAmount;
		// Before grading, the object is falling under physics. Grading lets it land and lift the
		// fill by more than 0.03.
		Assert.False(glass.MeasureModeObj.GetComponent<Rigidbody2D>().isKinematic);
		string grade = Grade();
		Assert.True(glass.glassImgs[1].fillAmount > poured + 0.03f);
		Assert.NotEqual("Miss", grade);
	}

	[Fact]
	public void Perfects_pay_a_growing_streak_and_a_new_game_starts_at_the_checkpoint()
	{
		var game = Play(1);
		var target = Get<GlassControl>(game, "gcTarget");
		for (int i = 0; i < 3; i++)
		{
			Pour(target.myFullNum - 1);
			Grade();
			Wait(1);
		}
		// Three perfects at combos 2, 3 and 4 take the stage 1 to 3 to 6 to 10 and pay 2 + 3 + 4
		// coins. Reaching 10 moves the next checkpoint to 20.
		Assert.Equal(1 + 2 + 3 + 4, game.curStageCount);
		Assert.Equal(2 + 3 + 4, Data.getMyCoin());
		Assert.Contains("curGameInfo1: 20", Show());
		// Eight steps short is a Great X1. It pays 1 coin (9 to 10), advances one stage (10 to 11)
		// and resets the combo.
		Pour(target.myFullNum - 8);
		Assert.Equal("Great X1", Grade());
		Wait(1);
		Assert.Equal(10, Data.getMyCoin());
		Assert.Equal(11, game.curStageCount);
		Miss();
		// The replay restarts at checkpoint 10, not at 11 or 1.
		Tap("ResultPupManager.ReplayGame");
		Wait(0.1f);
		Assert.Equal(10, Game.curStageCount);
		Assert.Contains("curGameInfo0: 10", Show());
	}

	[Theory]
	[InlineData(0, new[] { 2, 3, 4, 5, 6, 6 })]
	[InlineData(1, new[] { 4, 6, 8, 10, 12, 12 })]
	public void Perfect_streak_pays_from_the_list_up_to_the_fifth_and_double_coin_doubles(int doubleCoin, int[] pays)
	{
		var game = Play(1);
		Data.SetDoubleCoin(doubleCoin);
		var label = Get<UILabel>(game, "resultTxt");
		// Each pass sets the grade text and sends NextGame. Perfects pay 2, 3, 4, 5, 6 and then
		// hold at 6, a Great pays 1 and resets the streak, and the next perfect pays 2 again.
		// Double coin doubles every payment.
		foreach (var grade in pays.Select(p => ("Perfect X2", p)).Append(("Great X1", 1 + doubleCoin)).Append(("Perfect X2", pays[0])))
		{
			int before = Data.getMyCoin();
			label.text = grade.Item1;
			Engine.Send(game, "NextGame");
			Assert.Equal(before + grade.Item2, Data.getMyCoin());
		}
	}

	[Theory]
	[InlineData(false, 99, "Perfect X2")]
	[InlineData(false, 102, "Perfect X2")]
	[InlineData(false, 103, "Miss")]
	[InlineData(false, 97, "Perfect X2")]
	[InlineData(false, 96, "Great X1")]
	[InlineData(false, 92, "Great X1")]
	[InlineData(false, 91, "Good X1")]
	[InlineData(false, 31, "Good X1")]
	[InlineData(false, 30, "Miss")]
	[InlineData(true, 95, "Perfect X2")]
	[InlineData(true, 94, "Great X1")]
	[InlineData(true, 88, "Great X1")]
	[InlineData(true, 87, "Good X1")]
	public void Standard_grading_counts_the_steps_short_of_full(bool perfectUp, int poured, string grade)
	{
		var game = Play(1);
		Data.PerfactUpFlag = perfectUp;
		// With a full count of 100 and a miss floor of 30, a plain pour grades Perfect from 97 to
		// 102, Great from 92 to 96 and Good from 31 to 91. At 103 or at 30 it misses. Perfect-Up
		// widens Perfect down to 95 and Great down to 88.
		game.GameOverCheck(poured, 100, 30, false);
		Assert.Equal(grade, Get<UILabel>(game, "resultTxt").text);
	}

	[Fact]
	public void Standard_grading_takes_the_odd_slots_for_glasses_3_to_5()
	{
		var game = Play(1);
		// With slot 1 narrowed to 2, a pour of 95 grades Great. Passing true as the last argument
		// grades the same pour Good, so that flag selects a stricter band.
		Data.standardModeDecList[1] = 2;
		game.GameOverCheck(95, 100, 30, false);
		Assert.Equal("Great X1", Get<UILabel>(game, "resultTxt").text);
		game.GameOverCheck(95, 100, 30, true);
		Assert.Equal("Good X1", Get<UILabel>(game, "resultTxt").text);
	}

	[Fact]
	public void Target_save_line_scale_follows_the_glass_scale_each_round()
	{
		var target = Get<GlassControl>(Play(1), "gcTarget");
		var line = target.glassImgs[2].transform;
		// SetData is rerolled until the glass scale is 0, with the line reset to 1.35 each time,
		// to show that scale 0 sets the line back to 1.
		do
		{
			line.localScale = new Vector3(1.35f, 1.35f, 1);
			target.SetData(true);
		} while (Data.curGlassScale != 0);
		Assert.Equal(new Vector3(1, 1, 1), line.localScale);
	}

	[Theory]
	[InlineData(0, false, 0.005f, "Perfect")]
	[InlineData(0, false, 0.01f, "Perfect")]
	[InlineData(0, false, -0.01f, "Great")]
	[InlineData(0, false, 0.02f, "Great")]
	[InlineData(0, false, -0.025f, "Good")]
	[InlineData(0, false, 0.035f, "Miss")]
	[InlineData(0, true, 0.015f, "Perfect")]
	[InlineData(0, true, -0.025f, "Great")]
	[InlineData(0, true, 0.035f, "Good")]
	[InlineData(0, true, -0.045f, "Miss")]
	[InlineData(2, false, 0.01f, "Perfect")]
	[InlineData(2, false, -0.02f, "Great")]
	[InlineData(2, false, 0.035f, "Good")]
	[InlineData(2, false, -0.045f, "Miss")]
	[InlineData(2, true, -0.015f, "Perfect")]
	[InlineData(2, true, 0.035f, "Great")]
	[InlineData(2, true, -0.045f, "Good")]
	[InlineData(2, true, 0.055f, "Miss")]
	public void Half_and_measure_grading_bands_around_the_line(int mode, bool perfectUp, float offset, string grade)
	{
		// Each row sets the fill to line + offset and reads the grade. In half mode +0.01 is
		// Perfect but -0.01 is Great, so the bands are not symmetric. Perfect-Up moves each limit
		// outward, and measure mode misses only from ±0.045 and beyond, or 0.055 with Perfect-Up.
		var game = Play(mode);
		Data.PerfactUpFlag = perfectUp;
		var glass = Get<GlassControl>(game, "gcDefault");
		float line = mode == 0 ? Data.halfModeDecList_1[Data.curGlassNum] : Data.MeasureModeSaveNumList[Data.MeasureModeLinePos] / 100f;
		glass.glassImgs[1].fillAmount = line + offset;
		if (mode == 0) game.GameOverHalfCheck(0, 0); else game.GameOverMeasureCheck(0, 0);
		Assert.StartsWith(grade, Get<UILabel>(game, "resultTxt").text);
	}

	[Theory]
	[InlineData(0, 0, 0)]
	[InlineData(3, 0, 3)]
	[InlineData(0, 1, 4)]
	[InlineData(2, 1, 6)]
	[InlineData(3, 2, 11)]
	[InlineData(4, 0, 0)]
	[InlineData(0, 3, 0)]
	public void Measure_weight_index_is_glass_scale_plus_four_times_object_size(int glassScale, int objScale, int index)
	{
		// The index is glassScale + 4 × objScale, so (3, 2) gives 11. A glass scale of 4 or an
		// object scale of 3 falls outside the table and gives 0.
		Assert.Equal(index, Play(2).MeasureModeWeightTotal(glassScale, objScale));
	}

	[Fact]
	public void Perfect_Up_ticket_spends_one_thickens_the_line_and_shows_its_effect_for_a_while()
	{
		var game = Play(2);
		var glass = Get<GlassControl>(game, "gcDefault");
		// The save line is 5 high and becomes 12 with Perfect-Up. The second tap spends no extra
		// ticket.
		Assert.Equal(5, glass.glassImgs[2].height);
		Tap("GameController.Click_PerpectUP_Button");
		Tap("GameController.Click_PerpectUP_Button");
		Assert.True(Data.PerfactUpFlag);
		Assert.Equal(9, Data.GetPerpectTicket());
		Assert.Contains("lb_PerpectUP: Perfect-Up X 9", Show());
		Assert.True(game.objPerpectIcon.activeSelf);
		Assert.Single(Engine.Roots, o => o.name == "effect_PerpectUP(Clone)" && o.activeSelf);
		// The Perfect-Up effect clone is destroyed within 2.6 s.
		Wait(2.6f);
		Assert.DoesNotContain(Engine.Roots, o => o.name == "effect_PerpectUP(Clone)");
		Assert.Equal(12, glass.glassImgs[2].height);

		Data.PerfactUpFlag = false;
		Data.SetPerpectTicket(0);
		// With no tickets left, the button sets nothing.
		Tap("GameController.Click_PerpectUP_Button");
		Assert.False(Data.PerfactUpFlag);
	}

	[Fact]
	public void Hint_ticket_shows_the_target_fill_and_spends_one()
	{
		var game = Play(1);
		var target = Get<GlassControl>(game, "gcTarget");
		Tap("GameController.Click_Hint_Button");
		// The hint fill shows the target's full count over 150.
		Assert.Contains("sp_Hint: fill " + ((float)target.myFullNum / 150).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture), Show());
		Assert.Equal(9, Data.GetHintTicket());
		Assert.Contains("lb_Hint: Hint X 9", Show());

		Data.SetHintTicket(0);
		game.sp_Hint.fillAmount = 0;
		// With no hint tickets, the hint fill stays at 0.
		Tap("GameController.Click_Hint_Button");
		Assert.Equal(0, game.sp_Hint.fillAmount);
	}

	[Fact]
	public void Back_key_in_a_round_freezes_it_no_resumes_and_yes_returns_to_the_lobby()
	{
		var game = Play(1);
		var glass = Get<GlassControl>(game, "gcDefault");
		Tap("GameController.StartPourWater");
		Wait(0.5f);
		// The back key opens the return prompt and freezes pouring, so the poured count does not
		// change during the second that follows.
		Tap("key Escape");
		Assert.Contains("popDataLabel0: Return to the main screen?", Show());
		int poured = glass.curNum;
		Wait(1);
		Assert.Equal(poured, glass.curNum);
		Assert.EndsWith("cannot be tapped now", host.Run("GameController.StopPourWater"));
		// No, tapped while the key is still held, does not bring the popup back.
		Input.Press(KeyCode.Escape);
		// After No, time runs again and pouring continues. Yes returns to the lobby with the time
		// scale restored and records one game over.
		Tap("CommonPupManager.NoBtnClick");
		Assert.Equal(1, Time.timeScale);
		Wait(0.5f);
		Assert.True(glass.curNum > poured);
		Tap("key Escape");
		Tap("CommonPupManager.YesBtnClick");
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, Data.getGameOverTotalCount());
	}
}
