/*
 * Checks visual and input effects by building objects inside Host.Build, advancing time with
 * Engine.Step or Engine.Run, and asserting component state. Every test ends by requiring
 * Engine.Errors to be empty, so any error logged along the way fails it.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EffectsTests
{
	[Fact]
	public void CursorIsTheCentredAimInPlayAndTheArrowInTheMenu()
	{
		Level level = Gameplay.Start();
		Assert.Equal("Aim", Cursor.texture.name);
		Assert.Equal(new Vector2(32, 32), Cursor.hotspot);
		// The play cursor uses a (32, 32) hotspot and the menu arrow uses zero, so opening and
		// resuming the menu must swap both the texture and the hotspot.
		level.mission.ShowMenu();
		Assert.Equal("Arrow", Cursor.texture.name);
		Assert.Equal(Vector2.zero, Cursor.hotspot);
		level.mission.OnMenuResume();
		Assert.Equal("Aim", Cursor.texture.name);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FadeOverlayMovesByItsSpeedEachWay()
	{
		Host.Boot();
		float alpha = GUI.color.a;
		Assert.InRange(alpha, 0.9f, 0.99f);
		// One second lowers alpha by exactly 0.2, so the fade speed is 0.2 per second, and the
		// next five seconds clamp it at 0.
		Engine.Run(1f);
		Assert.Equal(alpha - 0.2f, GUI.color.a, 3);
		Engine.Run(5f);
		Assert.Equal(0f, GUI.color.a);
		// BeginFade returns the fade speed, so fading back in from 0 reaches 0.2 after one second
		// and 1 after six.
		Assert.Equal(0.2f, Host.Find<Fading>().BeginFade(1));
		Engine.Run(1f);
		Assert.Equal(0.2f, GUI.color.a, 3);
		Engine.Run(5f);
		Assert.Equal(1f, GUI.color.a);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FireRestartsAndItsLightFlickersEveryTenthOfASecond()
	{
		Host.Fresh();
		Light light = null;
		ParticleSystem fire = null;
		Host.Build(() =>
		{
			light = Scenes.Add<Light>("Fire");
			fire = light.gameObject.AddComponent<ParticleSystem>();
			fire.particleCount = 40;
			light.gameObject.AddComponent<FireControl>();
			light.gameObject.AddComponent<FireFX>().fire = fire;
		});
		// One step is enough for the fire to start playing with its particle count reset to 0 and
		// the light range set to 6.
		Engine.Step();
		Assert.True(fire.isPlaying);
		Assert.Equal(0, fire.particleCount);
		Assert.Equal(6f, light.range);
		// Zeroing both values shows the flicker restores them: at 0.06 s nothing has changed yet,
		// and by 0.12 s a tenth-of-a-second tick has passed.
		light.range = light.intensity = 0f;
		Engine.Run(0.06f);
		Assert.Equal(0f, light.intensity);
		Engine.Run(0.06f);
		Assert.Equal(6f, light.range);
		HashSet<float> seen = new HashSet<float>();
		// Fifty samples must contain exactly the two intensities 5 and 6 and nothing else.
		for (int i = 0; i < 50; i++) { Engine.Step(); seen.Add(light.intensity); }
		Assert.True(seen.SetEquals(new[] { 5f, 6f }));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FloatingObjectSpinsThirtyDegreesASecondPerHorizontal()
	{
		Host.Fresh();
		FloatingPhysics spin = null;
		Host.Build(() => { spin = Scenes.Add<FloatingPhysics>("Crate"); spin.horizontal = 2f; });
		Engine.Run(1f);
		// horizontal 2 times 30 degrees a second over one second gives 60 degrees about z.
		Assert.Equal(60f, spin.transform.eulerAngles.z, 1);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CursorStaysHidden()
	{
		Host.Fresh();
		Host.Build(() => Scenes.Add<MouseLockBack>("Lock"));
		Engine.Step();
		Assert.False(Cursor.visible);
		// Showing the cursor again is undone on the very next step.
		Cursor.visible = true;
		Engine.Step();
		Assert.False(Cursor.visible);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PathTweenMovesItsObjectToTheLastNodeIn30Seconds()
	{
		Host.Fresh();
		Vector3[] nodes = { Vector3.zero, new Vector3(10, 0, 0), new Vector3(10, 0, 10) };
		GameObject mover = null;
		Host.Build(() =>
		{
			iTweenPath path = Scenes.Add<iTweenPath>("Path");
			path.pathName = "P1";
			path.nodes.AddRange(nodes);
			mover = Scenes.Add<TestPath>("Mover").gameObject;
		});
		// Halfway through, the mover is more than a unit from both ends, so it is moving along the
		// path rather than jumping to a node.
		Engine.Run(15f);
		Assert.True(Vector3.Distance(mover.transform.position, nodes[0]) > 1f);
		Assert.True(Vector3.Distance(mover.transform.position, nodes[2]) > 1f);
		Engine.Run(15.1f);
		Assert.Equal(nodes[2], mover.transform.position);
		Assert.Empty(Engine.Errors);
	}
}
