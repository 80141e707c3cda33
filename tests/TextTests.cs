/*
 * Checks how the game finds its text: a GUI text table in the save folder replacing the bundled
 * one, the device culture choosing labels before any game has been played, lookups by id with an
 * English fallback, and numbers put into "xx" placeholders. Some tests run the game through Start
 * and Show, and others call LanguageData directly after setting m_nSystemLanguage.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class TextTests : GameTest
{
	[Fact]
	public void The_table_in_the_save_folder_takes_the_place_of_the_bundled_one_up_to_a_semicolon()
	{
		Assert.Contains("lb_HALF_MODE: Half Mode", Show());
		// The rows are tab-separated and the fourth field is the text shown on screen. The second
		// row holds a semicolon, so neither it nor any later row appears.
		File.WriteAllLines(Path.Combine(Saves, "0.Lang_GUI.txt"), new[] {
			"1\tID_NORMAl_MODE\tK\tMine\tR\tI\tT", "2\tID_HALF_MODE\tK\tNot;read\tR\tI\tT", "3\tID_MEASURE_MODE\tK\tAfter\tR\tI\tT" });
		Start();
		var screen = Show();
		Assert.Contains("lb_NORMAl_MODE: Mine", screen);
		Assert.DoesNotContain("lb_HALF_MODE:", screen);
		Assert.DoesNotContain("After", screen);
	}

	[Fact]
	public void The_device_language_chooses_the_labels_until_a_game_was_played()
	{
		var culture = CultureInfo.CurrentUICulture;
		// The culture is restored in finally so the tests that follow keep the machine's culture.
		try
		{
			CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
			Start();
			Assert.Contains("lb_NORMAl_MODE: Обычный режим", Show());
			// Setting Korean here has no effect until FirstGame is 1.
			Data.SetLanguage(SystemLanguage.Korean);
			Start();
			Assert.Contains("lb_NORMAl_MODE: Обычный режим", Show());
			PlayerPrefsElite.SetInt("FirstGame", 1);
			Start();
			Assert.Contains("lb_NORMAl_MODE: 기본 모드", Show());
		}
		finally { CultureInfo.CurrentUICulture = culture; }
	}

	/// <summary>
	/// Enum value 99 falls back to English, and an unknown id returns null.
	/// </summary>
	[Theory]
	[InlineData(SystemLanguage.Korean, "ID_YES", "예")]
	[InlineData(SystemLanguage.Russian, "ID_YES", "Да")]
	[InlineData(SystemLanguage.Indonesian, "ID_YES", "Ya")]
	[InlineData(SystemLanguage.Thai, "ID_YES", "ใช่")]
	[InlineData((SystemLanguage)99, "ID_YES", "Yes")]
	[InlineData(SystemLanguage.English, "ID_PRESS_SCREEN", "Hold the screen to pour\nrelease to stop")]
	[InlineData(SystemLanguage.Korean, "ID_NOT_THERE", null)]
	public void Lookups_pick_the_language_fall_back_to_English_and_turn_backslash_n_into_a_line_break(SystemLanguage language, string id, string text)
	{
		LanguageData.m_nSystemLanguage = language;
		Assert.Equal(text, LanguageData.Req_Get_Language_GUI(id));
	}

	[Fact]
	public void Name_lists_and_number_insertion()
	{
		var names = new List<LanguageData.LANG_NAME> { new LanguageData.LANG_NAME { strEng = "Juice", strThai = "น้ำผลไม้" } };
		LanguageData.m_nSystemLanguage = SystemLanguage.Thai;
		Assert.Equal("น้ำผลไม้", LanguageData.Req_Get_Language_Name(0, ref names));
		LanguageData.m_nSystemLanguage = SystemLanguage.English;
		Assert.Equal("Juice", LanguageData.Req_Get_Language_Scripts(0, ref names));
		// Index 1 is past the end of the one-item list, so the lookup returns an empty string.
		Assert.Equal(string.Empty, LanguageData.Req_Get_Language_Name(1, ref names));

		Assert.Equal("Play 5 times, 5 left", LanguageData.Req_Insert_Numver("Play xx times, xx left", "5"));
		Assert.Equal("10 coin 2 gem", LanguageData.Req_Insert_NumverArray("xx coin xx gem", new[] { "10", "2" }));
		// With three values and one placeholder, "2" is added at the end and "3" is dropped.
		Assert.Equal("1 coin2", LanguageData.Req_Insert_NumverArray("xx coin", new[] { "1", "2", "3" }));
	}
}
