/*
 * Checks the game's start path against PlayerPrefs kept in a temporary file, across two starts. It
 * also checks that the InitGameData component fills the level, horse and AI tables while the
 * current culture uses a comma for decimals.
 */
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void FirstStartPicksNicknameStartsOfferAndSavesThenSecondStartReadsItBack()
	{
		// Each run gets its own file name, so runs never read each other's saved prefs.
		string file = Path.Combine(Path.GetTempPath(), "boot-prefs-" + System.Guid.NewGuid() + ".txt");
		EngineHost.Reset();
		EngineHost.PlayerPrefsPath = file;
		ResetGameStatics();

		string name = CFileData.strUsername;
		// The chosen nickname must be one of the lines of the Data/username text resource.
		Assert.Contains(name, ((TextAsset)Resources.Load("Data/username")).text.Split('\n'));
		Assert.False(CFileData.bShowDailyBonus);
		Assert.True(File.Exists(file));

		// Second start on the same file. The asserts read the values that the first start saved.
		EngineHost.Reset();
		EngineHost.PlayerPrefsPath = file;
		Assert.Equal(1, PlayerPrefs.GetInt("setStartTime", 0));
		Assert.NotEqual("0", PlayerPrefs.GetString("startOfferTime", "0"));
		RestartCFileData();
		Assert.Equal(name, CFileData.strUsername);
		Assert.True(CFileData.bShowDailyBonus);
		File.Delete(file);
	}

	// On a device whose language writes 3,5 for 3.5, as well.
	[Fact]
	public void InitGameDataLoadsTheLevelAndHorseTables()
	{
		CultureInfo device = CultureInfo.CurrentCulture;
		CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		// The finally block puts the device culture back, so later tests are not parsed with
		// commas.
		CultureInfo.CurrentCulture = comma;
		try
		{
			ResetGameStatics();
			EngineHost.BuildScene(() => new GameObject("InitGameData").AddComponent<InitGameData>());
		}
		finally { CultureInfo.CurrentCulture = device; }
		Assert.Equal(60, LevelInformation.arrLevel.Length);
		Assert.True(LevelInformation.arrLevel[0].sPersonCount > 1);
		Assert.Equal(6, PlayerHorseData.arrHorseInformation.Length);
		Assert.True(PlayerHorseData.arrHorseInformation[2].iPrice > 0);
		// An exact decimal value: tables read through the comma culture set above would not give
		// 23.2.
		Assert.Equal(23.2f, LevelOfAiHorse.arrLevelHorse[1].arrHorseData[0].fSpeedLimit);
		AssertNoScriptErrors();
	}
}
