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
}
