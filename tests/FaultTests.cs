// Faults mended in the game's files: each test fails without its mend.
using System.Linq;
using UnityEngine;
using Xunit;

public class FaultTests : GameTest
{
	[Fact]
	public void SwitchButtonShowsTheGunNowInHand()
	{
		PlayerPrefs.SetInt("unlock_level", 4);
		Boot();
		Play(guns: new[] { 0, 2 });
		Do("click switch");
		Assert.Equal(2, Player.CurrentGunIndex);
		Assert.Equal("Gun: Poop", Scenes.Play.m_switchImage.m_images.Single(r => r.enabled).GetComponent<TextMesh>().text);
		Clean();
	}

	[Fact]
	public void GunPickedOnTheHardwarePageStaysConnectedForTheGame()
	{
		Boot("G1,G2");
		Do("click settings", "click hardware", "click gun1", "click start");
		Assert.Equal("G2", BLEPlugin.connectedGun);
		ToGarage();
		Assert.Equal("G2", BLEPlugin.connectedGun);
		Clean();
	}

	[Fact]
	public void PauseLogoComesBackAfterTheHowToPlayOverlay()
	{
		Boot();
		Play();
		Do("click pause", "click howtoplay", "click back", "click pause");
		Assert.True(Page<GameScenePausePage>().m_logo.enabled);
		Clean();
	}

	[Fact]
	public void GarageShowsTheLevelAboutToBePlayed()
	{
		PlayerPrefs.SetInt("unlock_level", 2);
		Boot();
		ToGarage();
		Assert.Equal("Level 3", Label("level").text);
		Do("click start");
		Assert.Equal(5, Level.m_levelCount);
		Clean();
	}
}
