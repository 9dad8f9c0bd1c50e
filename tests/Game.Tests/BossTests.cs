/*
 * Drives the helicopter boss cycle from the CarGenerator: a warning box, boss mode on the player
 * car, the helicopter arriving, firing and leaving, and the cycle starting again. It also covers
 * the fallback when there is no helicopter prefab, and the swaying path of one helicopter's
 * bullets.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests
{
	[Fact]
	public void AHelicopterComesAfterABlinkingWarningFiresHitsTheCarAndRetreats()
	{
		Play play = Play.Game(() =>
		{
			// With heliInterval 1 the warning appears after about two seconds, not at once: there
			// is none at 1.2 s and one by 2.2 s.
			Play.Find<CarGenerator>().heliInterval = 1;
			Play.Find<CarGenerator>().testMode = true;
			// Out of the traffic's lanes, which boss mode keeps coming.
			Play.Find<PlayerCar>().transform.position = new Vector3(9, 0, 0);
		});
		play.Run("wait 1.2");
		Assert.DoesNotContain("box: Warning", play.Screen);
		play.Run("wait 1");
		Assert.Contains("box: Warning", play.Screen);
		play.Run("wait 1");
		Assert.True(PlayerCar.Instance.SpecialMode);
		Assert.False(Play.Find<Helicopter>());

		play.Run("wait 3");
		Assert.True(Play.Find<Helicopter>());
		play.Run("wait 8");
		Assert.Equal(2, PlayerCar.Instance.Hp);
		// It keeps its offset from the player, who has drifted back to z -5.
		Vector3 offset = Play.Find<Helicopter>().transform.position - PlayerCar.Instance.transform.position;
		Assert.Equal(15, Mathf.Abs(offset.x), 1);
		Assert.Equal(20, offset.z, 1);

		play.Run("wait 9");
		Assert.True(Play.Find<Helicopter>());
		// Polls at most 20 times, ten seconds in all, for the retreating helicopter to be gone.
		for (int i = 0; i < 20 && Play.Find<Helicopter>(); i++)
		{
			play.Run("wait 0.5");
		}
		Assert.False(Play.Find<Helicopter>());
		Assert.False(PlayerCar.Instance.SpecialMode);
		// Six more seconds bring the next helicopter, so the cycle repeats.
		play.Run("wait 6");
		Assert.True(Play.Find<Helicopter>());
	}

	[Fact]
	public void WithNoHelicopterTheWarningAndBossModeEndAndTrafficComesAgain()
	{
		Play play = Play.Game(() =>
		{
			Play.Find<CarGenerator>().heliInterval = 1;
			// An empty helicopter array leaves boss mode nothing to spawn; the test expects the
			// mode to end and traffic to be made ahead again.
			Play.Find<CarGenerator>().helicopters = new GameObject[0];
		});
		play.Run("axis Vertical -1", "wait 6.5");
		Assert.False(PlayerCar.Instance.SpecialMode);
		Assert.True(Play.Find<Enemy>().transform.position.z > 0);
	}

	[Fact]
	public void SwayBulletsSwingSideToSideAsTheyFly()
	{
		Play play = Play.Game(Play.NoTraffic);
		GameObject bullet = Play.Place(Play.Find<CarGenerator>().helicopters[1].GetComponent<Helicopter>().bullet, 0, 30);
		// Samples x once a second, three times; a dip followed by a rise shows the sideways swing.
		float[] xs = Enumerable.Range(0, 3).Select(i => { play.Run("wait 1"); return bullet.transform.position.x; }).ToArray();
		Assert.True(xs[1] < xs[0] && xs[2] > xs[1]);
		Assert.True(bullet.transform.position.z > 70);
	}
}
