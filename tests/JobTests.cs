/*
 * Checks each job of the game's scripts by building a small scene with the SceneTest helpers,
 * setting input through Host, stepping time with Run and then asserting on transforms,
 * rigidbodies, tags and components. Each test starts from the scene that the SceneTest constructor
 * resets, so objects from one test do not carry over to the next. Run advances in frames of 0.02
 * s, so each duration maps to a frame count; for example, Run (0.12f) is 6 frames.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

// One test for each job of the scripts, through the scripts as a scene joins them.
public class JobTests : SceneTest {
	[Fact]
	public void Player_flight_turns_about_the_camera_right_and_pushes_along_its_forward () {
		// Pilot puts the camera 5 units behind the player on -Z, looking along +Z. The camera's
		// right is therefore +X and its forward +Z.
		Rigidbody body = Pilot ().GetComponent<Rigidbody> ();
		Host.SetInput ("Vertical", 1);
		Run (0.02f);
		// With Vertical held, a single frame must show a turn about camera right (+X) and a push
		// along camera forward (+Z).
		Assert.True (body.angularVelocity.x > 0);
		Assert.True (body.velocity.z > 0);
		// Only Z may pick up speed; X and Y must stay at zero.
		Near (V (0, 0, 0), V (body.velocity.x, body.velocity.y, 0), 1e-6f);
	}

	[Fact]
	public void Player_fire_plays_and_spawns_a_laser_ahead_aimed_at_what_the_camera_ray_hits () {
		GameObject player = Pilot ();
		Asset ("Laser");
		// The target's 1-unit box collider spans z 19.5 to 20.5, so a camera ray along +Z first
		// hits z 19.5.
		Make ("Target", "Enemy", V (0, 0, 20), typeof (BoxCollider));
		Host.SetInput ("Fire1", 1);
		// Six frames are enough for the held fire input to spawn a bolt.
		Run (0.12f);
		GameObject laser = GameObject.FindGameObjectWithTag ("Laser");
		Near (V (0, 0.5f, 2), laser.transform.position);
		// The expected aim runs from (0, 0.5, 0) to the hit point (0, 0, 19.5). Bolts fly along
		// their minus forward, so the check compares minus forward, within 0.07.
		Vector3 toHit = V (0, 0, 19.5f) - V (0, 0.5f, 0);
		Near (toHit.normalized, -laser.transform.forward, 0.07f);
		Assert.True (player.GetComponent<AudioSource> ().isPlaying);
	}

	[Theory]
	[InlineData ("Laser", typeof (Laser), "Enemy")]
	[InlineData ("RedLaser", typeof (RedLaser), "Friend")]
	public void Bolt_hit_costs_its_foe_10_HP_pushes_it_spawns_particles_and_ends_the_bolt (string tag, Type script, string foeTag) {
		// Bolt gives the bolt prefab an Impact prefab as its Particles. The two data rows run the
		// same check for each side: a Laser against an Enemy and a RedLaser against a Friend.
		GameObject bolt = Bolt (tag, script);
		GameObject foe = Make ("Foe", foeTag, V (0, 0, -10), typeof (CubeInfo), typeof (Rigidbody), typeof (BoxCollider));
		// Unrotated, minus forward is -Z, so the bolt flies from the origin straight at the foe 10
		// units away; 10 frames cover the flight and the hit.
		UnityEngine.Object.Instantiate (bolt, V (0, 0, 0), Quaternion.Euler (0, 0, 0));
		Run (0.2f);
		// Tagged foes start at 30 HP, so 20 left means exactly one 10 HP hit.
		Assert.Equal (20, foe.GetComponent<CubeInfo> ().HP);
		Assert.True (foe.GetComponent<Rigidbody> ().velocity.z < 0);
		// The bolt is gone after the hit, while the Impact object stays in the scene.
		Assert.Equal (0, Count (tag));
		Assert.NotNull (GameObject.Find ("Impact"));
	}

	[Fact]
	public void Chasing_cube_pushes_toward_its_nearest_foe () {
		GameObject cube = Make ("Cube", "Enemy", V (0, 0, 0), typeof (Cube), typeof (CubeInfo), typeof (Rigidbody));
		Make ("Far", "Friend", V (0, 50, 0), typeof (CubeInfo), typeof (Rigidbody));
		// The nearer Friend is 10 away on +X and the other is 50 away on +Y, so the push must
		// point along +X.
		Make ("Near", "Friend", V (10, 0, 0), typeof (CubeInfo), typeof (Rigidbody));
		Run (0.02f);
		Near (V (1, 0, 0), cube.GetComponent<Rigidbody> ().velocity.normalized);
	}

	[Fact]
	public void CubeMovement_pushes_toward_the_nearest_Friend_in_range () {
		// Anything written to the error stream during the test is captured here and must stay
		// empty.
		StringWriter errors = new StringWriter ();
		Console.SetError (errors);
		GameObject player = Pilot ();
		// The player, tagged Friend, is 10 units along +Z from the cube, so the first push is
		// along +Z.
		GameObject cube = Make ("Enemy", "Enemy", V (0, 0, -10), typeof (CubeMovement), typeof (Rigidbody));
		Run (0.02f);
		Vector3 velocity = cube.GetComponent<Rigidbody> ().velocity;
		Near (V (0, 0, 1), velocity.normalized);
		// At 400 units the player is out of range, so over the next 5 frames the velocity must not
		// change at all.
		player.transform.position = V (0, 0, 400);
		Run (0.1f);
		Near (velocity, cube.GetComponent<Rigidbody> ().velocity, 1e-6f);
		Assert.Equal ("", errors.ToString ());
	}

	[Fact]
	public void Shooter_cubes_fire_their_sides_bolt_from_2_units_toward_the_foe () {
		Asset ("Laser");
		Asset ("RedLaser");
		// Red and Blue face each other 10 apart on X, and each fires its own side's bolt 2 units
		// along the line to the other. That puts Red's RedLaser at x 2 and Blue's Laser at x 8.
		// These prefabs are blank, so the bolts stay where they spawn.
		GameObject red = Make ("Red", "Enemy", V (0, 0, 0), typeof (ShootLaser), typeof (AudioSource), typeof (BoxCollider));
		Make ("Blue", "Friend", V (10, 0, 0), typeof (ShootLaser), typeof (AudioSource), typeof (BoxCollider));
		Run (0.5f);
		Near (V (2, 0, 0), GameObject.FindGameObjectWithTag ("RedLaser").transform.position);
		Near (V (8, 0, 0), GameObject.FindGameObjectWithTag ("Laser").transform.position);
		Assert.True (red.GetComponent<AudioSource> ().isPlaying);
	}

	[Theory]
	[InlineData (typeof (CubeChildren))]
	[InlineData (typeof (PlayerChildren))]
	public void Fragments_break_away_at_HP_0_shrink_fade_and_go_after_7_s (Type script) {
		// The two data rows check enemy cube fragments and player fragments the same way.
		// FireTrail is the prefab that a freed piece gets as a child.
		Asset ("FireTrail", typeof (ParticleSystem), typeof (ParticleSystemRenderer));
		GameObject cube = Make ("Cube", "Enemy", V (0, 0, 0), typeof (CubeInfo));
		GameObject piece = Make ("Piece", "Untagged", V (0, 0, 0), script, typeof (BoxCollider), typeof (Renderer));
		piece.transform.parent = cube.transform;
		// While the parent cube is alive, the piece's collider is off after the first frame.
		Run (0.02f);
		Assert.False (piece.GetComponent<BoxCollider> ().enabled);
		// Dropping the parent to 0 HP frees the piece. It loses its parent, gets its collider
		// back, and gains a Rigidbody and a FireTrail child.
		cube.GetComponent<CubeInfo> ().HP = 0;
		Run (1);
		Assert.Null (piece.transform.parent);
		Assert.True (piece.GetComponent<BoxCollider> ().enabled);
		Assert.NotNull (piece.GetComponent<Rigidbody> ());
		Assert.NotNull (piece.transform.FindChild ("FireTrail"));
		// After 50 frames the piece has shrunk to 0.225 on X and its colour alpha reads 2.5, each
		// to the given number of decimal places.
		Assert.Equal (0.225f, piece.transform.localScale.x, 3);
		Assert.Equal (2.5f, piece.GetComponent<Renderer> ().material.GetColor ("_Color").a, 2);
		// 1 s plus 6.1 s is 7.1 s, past the 7 s lifetime. Unity's overloaded == then reports the
		// destroyed piece as null.
		Run (6.1f);
		Assert.True (piece == null);
	}

	[Fact]
	public void Obstacle_flashes_on_a_hit_and_fades_back_then_a_cube_dims_core_and_light_by_HP () {
		GameObject cube = Make ("Cube", "Enemy", V (0, 0, 0), typeof (CubeInfo), typeof (Obstacle), typeof (Light), typeof (Renderer), typeof (BoxCollider));
		GameObject core = Make ("Core", "Untagged", V (0, 0, 0), typeof (Renderer));
		core.transform.parent = cube.transform;
		// One frame runs first so CubeInfo gives the Enemy its 30 HP; the 15 set next is then half
		// of that.
		Run (0.02f);
		cube.GetComponent<CubeInfo> ().HP = 15;
		Run (0.5f);
		// The bolt's box spans z 0 to 1 and the cube's spans -0.5 to 0.5, so they overlap at once
		// and count as a hit by a Laser-tagged object.
		Make ("Bolt", "Laser", V (0, 0, 0.5f), typeof (Rigidbody), typeof (BoxCollider));
		Run (0.02f);
		Material material = cube.GetComponent<Renderer> ().material;
		// Right after the hit, the colour is a tenth of the way from yellow to red. At 15 of 30
		// HP, the core emission is 0.5 grey with alpha 100 and the light intensity is 0.5.
		Assert.True (material.GetColor ("_Color") == Color.Lerp (Color.yellow, Color.red, 0.1f));
		Assert.True (core.GetComponent<Renderer> ().material.GetColor ("_EmissionColor") == new Color (0.5f, 0.5f, 0.5f, 100));
		Assert.Equal (0.5f, cube.GetComponent<Light> ().intensity);
		// Another 0.5 s fades the flash back to plain red.
		Run (0.5f);
		Assert.True (material.GetColor ("_Color") == Color.red);
	}

	[Fact]
	public void Battle_scene_spawns_the_red_cubes_and_obstacles_and_Cancel_loads_the_menu () {
		// Only the two red cube prefabs are given, both tagged Enemy, along with the three
		// obstacle prefabs.
		foreach (string cube in new[] { "Red Cube", "Red Shooter Cube" })
			Asset (cube).tag = "Enemy";
		foreach (string obstacle in new[] { "Obstacle1", "Obstacle2", "Obstacle3" })
			Asset (obstacle);
		// MainMenu is registered as an empty scene, so no Enemy is left once Cancel has loaded it.
		Host.RegisterScene ("MainMenu", () => { });
		Make ("Spawner", "Untagged", V (0, 0, 0), typeof (DoStuff));
		Run (0.02f);
		// One frame spawns 18 enemies and 30 of the first obstacle. Every enemy lies within 100 of
		// 0 on X, and no third obstacle is higher than 94.1. Some, but not all, of the third
		// obstacles are turned 90 degrees about Y.
		Assert.Equal (18, Count ("Enemy"));
		Assert.Equal (30, Count ("Obstacle1"));
		GameObject[] third = GameObject.FindGameObjectsWithTag ("Obstacle3");
		Assert.All (GameObject.FindGameObjectsWithTag ("Enemy"), e => Assert.True (Math.Abs (e.transform.position.x) <= 100));
		Assert.All (third, o => Assert.True (o.transform.position.y <= 94.1f));
		Assert.InRange (third.Count (o => Math.Abs (o.transform.eulerAngles.y - 90) < 0.01f), 1, 29);
		Host.SetInput ("Cancel", 1);
		Run (0.02f);
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
		Assert.Equal (0, Count ("Enemy"));
	}

	[Fact]
	public void Menu_scene_sets_volume_and_cursor_spawns_both_sides_and_Cancel_reloads_it () {
		MenuAssets ();
		int built = 0;
		// The builder counts each load of MainMenu, so 2 after Cancel means the scene was loaded
		// again.
		Host.RegisterScene ("MainMenu", () => { built++; Make ("Menu", "Untagged", V (0, 0, 0), typeof (MainMenu)); });
		SceneManager.LoadScene ("MainMenu");
		Run (0.04f);
		Assert.Equal (0.1f, AudioListener.volume);
		Assert.True (Cursor.visible);
		Assert.Equal (CursorLockMode.Confined, Cursor.lockState);
		// Two frames after loading there are 15 of each side and 90 obstacles across the three
		// kinds.
		Assert.Equal (15, Count ("Enemy"));
		Assert.Equal (15, Count ("Friend"));
		Assert.Equal (90, Count ("Obstacle1") + Count ("Obstacle2") + Count ("Obstacle3"));
		Host.SetInput ("Cancel", 1);
		Run (0.04f);
		Assert.Equal (2, built);
		Assert.Equal (15, Count ("Enemy"));
	}

	[Fact]
	public void HUD_shows_enemies_left_and_a_6_x_HP_bar_that_goes_with_the_canvas_at_HP_0 () {
		// Tagged Friend, the player gets 30 HP in the first frame, so the bar's X scale is 6 × 30
		// = 180.
		CubeInfo info = Make ("Player", "Friend", V (0, 0, 0), typeof (CubeInfo)).GetComponent<CubeInfo> ();
		for (int i = 0; i < 3; i++)
			Make ("Enemy", "Enemy", V (i, 0, 0));
		GameObject text = Make ("Text", "Untagged", V (0, 0, 0), typeof (Text), typeof (EnemysLeft));
		GameObject bar = Make ("Bar", "Untagged", V (0, 0, 0), typeof (HealthBar));
		GameObject canvas = Make ("Canvas", "Untagged", V (0, 0, 0), typeof (Canvas), typeof (PlayerGUI));
		Run (0.02f);
		Assert.Equal ("Enemies left: 3", text.GetComponent<Text> ().text);
		Assert.Equal (180, bar.transform.localScale.x);
		// Within one frame of HP 0, the bar object is destroyed and the canvas is disabled.
		info.HP = 0;
		Run (0.02f);
		Assert.True (bar == null);
		Assert.False (canvas.GetComponent<Canvas> ().enabled);
	}

	[Fact]
	public void Camera_orbits_with_the_mouse_zooms_with_the_wheel_and_looks_at_the_player () {
		// The camera aims 2 units above the player, here at (3, 2, 0).
		GameObject player = Make ("Player", "Friend", V (3, 0, 0), typeof (BoxGravity), typeof (Rigidbody));
		GameObject cam = Make ("Camera", "MainCamera", V (0, 0, 0), typeof (Camera), typeof (CameraOrbitCopy));
		cam.GetComponent<CameraOrbitCopy> ().player = player;
		// One frame of Mouse X 45 and wheel -0.1 must leave the camera 90 degrees round about Y
		// and 6 units from the aim point. The second frame, with no input, checks that this
		// position holds.
		Host.SetInput ("Mouse X", 45);
		Host.SetInput ("Mouse ScrollWheel", -0.1f);
		Run (0.02f);
		Host.SetInput ("Mouse X", 0);
		Host.SetInput ("Mouse ScrollWheel", 0);
		Run (0.02f);
		Vector3 aim = V (3, 2, 0);
		Near (aim + Quaternion.Euler (0, 90, 0) * V (0, 0, -6), cam.transform.position);
		Near ((aim - cam.transform.position).normalized, cam.transform.forward);
	}

	[Fact]
	public void Gravity_box_pulls_the_body_down_the_box_and_the_orientation_turns_to_it () {
		Make ("Camera", "MainCamera", V (0, 0, 0), typeof (Camera));
		GameObject player = Make ("Player", "Friend", V (0, 0, 0), typeof (BoxGravity), typeof (Rigidbody), typeof (BoxCollider));
		GameObject orientation = Make ("Orientation", "Untagged", V (0, 0, 0), typeof (PlayerOrientation));
		// Rotated 90 degrees about Z, the box's up is (-1, 0, 0), so down the box is +X.
		GameObject box = Box (V (0, 0, 0), Quaternion.Euler (0, 0, 90));
		Run (0.5f);
		Assert.True (player.GetComponent<BoxGravity> ().gravity == box.transform);
		// After 25 frames the body moves at 5 per second along +X, which is an acceleration of 10
		// per second squared.
		Near (V (5, 0, 0), player.GetComponent<Rigidbody> ().velocity, 0.05f);
		// By 1.02 s in all, the orientation sits at the player and shares the box's up.
		Run (0.52f);
		Near (player.transform.position, orientation.transform.position);
		Near (box.transform.up, orientation.transform.up);
		// At x 100 the player is outside the 20-unit box, so after one frame it has no gravity
		// box.
		player.transform.position = V (100, 0, 0);
		Run (0.02f);
		Assert.True (player.GetComponent<BoxGravity> ().gravity == null);
	}

	[Fact]
	public void Sphere_island_pulls_every_Friend_5000_x_dt_over_distance () {
		// The Friend is 10 away, so 5000 × 0.02 / 10 = 10. At the default mass of 1, that pull
		// applied as a force over one 0.02 s frame changes velocity by 0.2 toward the island. The
		// Enemy is not pulled.
		Make ("Island", "Untagged", V (0, 0, 0), typeof (SphereIsland));
		GameObject friend = Make ("Friend", "Friend", V (10, 0, 0), typeof (Rigidbody));
		GameObject enemy = Make ("Enemy", "Enemy", V (0, 10, 0), typeof (Rigidbody));
		Run (0.02f);
		Near (V (-0.2f, 0, 0), friend.GetComponent<Rigidbody> ().velocity, 1e-4f);
		Near (V (0, 0, 0), enemy.GetComponent<Rigidbody> ().velocity, 1e-6f);
	}

	[Fact]
	public void Effects_spark_light_sound_pitch_self_destruct_and_particle_gravity () {
		Asset ("Sparks");
		for (int i = 0; i < 10; i++)
			Host.RegisterAsset ("deaths/" + i, new AudioClip ());
		GameObject light = Make ("Light", "Untagged", V (0, 0, 0), typeof (Light), typeof (ChangeTheColor));
		GameObject death = Make ("Death", "Untagged", V (0, 0, 0), typeof (AudioSource), typeof (DeathSound));
		GameObject pitched = Make ("Pitched", "Untagged", V (0, 0, 0), typeof (AudioSource), typeof (RandPitch));
		GameObject brief = Make ("Brief", "Untagged", V (0, 0, 0), typeof (KillSelf));
		brief.GetComponent<KillSelf> ().delay = 1;
		// Two particles are emitted, and the script is told it is in a trigger with gravity (0, 1,
		// 0).
		GameObject particles = Make ("Particles", "Untagged", V (0, 0, 0), typeof (ParticleSystem), typeof (ParticleGravity));
		particles.GetComponent<ParticleSystem> ().Emit (2);
		particles.GetComponent<ParticleGravity> ().inTrigger = true;
		particles.GetComponent<ParticleGravity> ().gravity = V (0, 1, 0);
		Host.SetInput ("Fire1", 1);
		Run (0.06f);
		Assert.Equal (3, Count ("Sparks"));
		Assert.True (light.GetComponent<Light> ().color == Color.cyan);
		Assert.True (death.GetComponent<AudioSource> ().isPlaying);
		// Both random pitches must lie between 0.8 and 1.2.
		Assert.InRange (death.GetComponent<AudioSource> ().pitch, 0.8f, 1.2f);
		Assert.InRange (pitched.GetComponent<AudioSource> ().pitch, 0.8f, 1.2f);
		ParticleSystem.Particle[] live = new ParticleSystem.Particle[2];
		particles.GetComponent<ParticleSystem> ().GetParticles (live);
		// After 3 frames (0.06 s), the second particle moves at 0.6 down Y. That is 10 per second
		// squared, against the set gravity vector.
		Near (V (0, -0.6f, 0), live[1].velocity, 1e-4f);
		// With a delay of 1, Brief is gone by 1.04 s, and Death is gone by 5.04 s.
		Run (0.98f);
		Assert.True (brief == null);
		Run (4);
		Assert.True (death == null);
	}
}
