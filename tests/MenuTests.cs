/*
 * Drives the gallery, tutorial, intro, test and end-fight scenes through Game's scripted moves,
 * checking sprites, button states, loaded scene names, music and the end-fight statics. Each test
 * starts its scene fresh, so every wait counts from that start and the timings are the margins the
 * assertions rely on.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	static Image Picture(string name) { return GameObject.Find(name).GetComponent<Image>(); }
	static bool On(string button) { return GameObject.Find(button).GetComponent<Button>().interactable; }

	[Fact]
	public void GalleryFadesToTheNextArtWithTheButtonsOffAndShowsLockedArtsBlank()
	{
		Game.Start("ConceptArts", "playerGameLevel=9");
		Assert.Equal("ConceptArt1", Picture("Concept1").sprite.name);
		// The second press lands 0.5 s into the fade, while both buttons are off, so it is
		// ignored: the sprite is still ConceptArt1 at mid alpha, and 1.6 s later only one step has
		// been taken, to ConceptArt2.
		Game.Moves("press NextConceptArt", "wait 0.5", "press NextConceptArt");
		Assert.False(On("NextConceptArt") || On("PrevConceptArt"));
		Assert.InRange(Picture("Concept1").color.a, 0.1f, 0.9f);
		Assert.Equal("ConceptArt1", Picture("Concept1").sprite.name);
		Game.Moves("wait 1.6");
		Assert.Equal("ConceptArt2", Picture("Concept1").sprite.name);
		Assert.True(On("NextConceptArt") && On("PrevConceptArt"));
		Assert.Equal(1, Picture("Concept1").color.a);
		// Two more steps from art 2 reach art 4, which at playerGameLevel 9 shows the ConceptArt0
		// sprite.
		Game.Moves("press NextConceptArt", "wait 2.1", "press NextConceptArt", "wait 2.1");
		Assert.Equal("ConceptArt0", Picture("Concept1").sprite.name);
	}

	[Theory]
	[InlineData("LevelToDifficulty7=Hard", "ConceptArt11")]
	[InlineData("LevelToDifficulty7=Normal", "ConceptArt0")]
	public void GalleryWrapsAtBothEndsAndShowsArtElevenAfterAHardWin(string hard, string eleven)
	{
		// Prev from art 1 wraps to art 11, which shows as ConceptArt11 only with a Hard result for
		// level 7 and as ConceptArt0 otherwise; Next then wraps back to art 1.
		Game.Start("ConceptArts", "playerGameLevel=30", hard);
		Game.Moves("press PrevConceptArt", "wait 2.1");
		Assert.Equal(eleven, Picture("Concept1").sprite.name);
		Game.Moves("press NextConceptArt", "wait 2.1");
		Assert.Equal("ConceptArt1", Picture("Concept1").sprite.name);
	}

	[Fact]
	public void TutorialGoesOverFivePicturesHidingPrevOnTheFirstAndNextOnTheLast()
	{
		Game.Start("Tutorial");
		Assert.Null(GameObject.Find("Prev"));
		for (int i = 2; i <= 5; i++)
		{
			// The second Next of each pair falls inside the fade and is ignored, so each pass
			// moves one picture: 2, 3, 4, 5.
			Game.Moves("press Next", "wait 0.3", "press Next", "wait 1.8");
			Assert.Equal("ConceptTutorial" + i, Picture("ConceptTutorial1").sprite.name);
		}
		Assert.Null(GameObject.Find("Next"));
		Game.Moves("press Prev", "wait 2.1");
		Assert.Equal("ConceptTutorial4", Picture("ConceptTutorial1").sprite.name);
		Assert.NotNull(GameObject.Find("Next"));
	}

	[Theory]
	[InlineData("Level3", "D&D_RisingKingdoms")]
	[InlineData("Level24", "Aves_HorrorBattle")]
	[InlineData("Level25", "Aves_IronFist")]
	[InlineData("MainMenu", "D&D_MainMenu")]
	[InlineData("Shop", "Aves_Campaign")]
	[InlineData("Endless", "D&D_Duality")]
	public void MusicFollowsTheScene(string scene, string music)
	{
		Game.Start(scene);
		AudioSource bgm = GameObject.Find("BGM").GetComponent<AudioSource>();
		Assert.Equal(music, bgm.clip.name);
		Assert.True(bgm.isPlaying);
	}

	[Fact]
	public void IntroLoadsTheCampaignMapAfterTwoSeconds()
	{
		Game.Start("Intro");
		// The load must fall between 1.9 s and 2.1 s after the scene starts.
		Game.Moves("wait 1.9");
		Assert.Equal("Intro", Application.loadedLevelName);
		Game.Moves("wait 0.2");
		Assert.Equal("CampaignMap", Application.loadedLevelName);
	}

	[Fact]
	public void TestSceneDrawsItsTextRemovesThePlayedParticleAndLoadsTestGameOnClick()
	{
		Game.Start("Test");
		Assert.Equal(new string[] { "text test" }, GUI.texts);
		Assert.NotNull(GameObject.Find("Particle"));
		Game.Moves("wait 1.1");
		Assert.Null(GameObject.Find("Particle"));
		Game.Moves("aim 10 10", "click");
		Assert.Equal("TestGame", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("publicSkillIsActive=false", false)]
	[InlineData("publicSkillIsActive=true", true)]
	public void ConradMeetsRaananAndFightsWhileTouching(string skill, bool stopped)
	{
		Game.Start("EndFight", skill);
		// Waiting on conradCanFight ties the check to the moment the two meet; movementStop then
		// mirrors publicSkillIsActive and clears once the flag drops.
		Game.RunUntil(() => ConradScript.conradCanFight, 5);
		Game.Moves("wait 0.1");
		Assert.Equal(stopped, EndFightSystem.movementStop);
		Game.RunUntil(() => !ConradScript.conradCanFight, 5);
		Assert.False(EndFightSystem.movementStop);
	}

	[Fact]
	public void ConradsHPBarFollowsHisHPOnceTheTextEndsAndHeDiesAtZero()
	{
		Game.Start("EndFight");
		Slider bar = GameObject.Find("ConradHP").GetComponent<Slider>();
		ConradScript.staticHP = 40;
		ConradScript.updateHP = true;
		Game.Moves("wait 0.1");
		// Until textEnd is set the bar ignores updateHP and stays at 100.
		Assert.Equal(100, bar.value);
		EndFightSystem.textEnd = true;
		Game.Moves("wait 0.1");
		Assert.Equal(40, bar.value);
		Assert.False(EndFightSystem.conradIsDeath);
		ConradScript.staticHP = 0;
		ConradScript.updateHP = true;
		Game.Moves("wait 0.1");
		Assert.Equal(0, bar.value);
		Assert.True(EndFightSystem.conradIsDeath);
	}
}
