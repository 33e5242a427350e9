/*
 * Tests the limits, timings and branches behind those jobs: what happens at 0 HP, fire intervals,
 * clamps, ranges, gravity-box cases and the tags a script ignores. The tests use the same
 * SceneTest helpers and 0.02 s frames. Paired runs, such as 0.08 s and then 0.06 s, bracket when
 * something must not and then must have happened.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The rules and branches that the jobs rest on.
public class RuleTests : SceneTest {
	[Fact]
	public void Player_at_HP_0_takes_no_input_spawns_one_death_effect_and_goes_0_1_s_later () {
		GameObject player = Pilot ();
		Asset ("PlayDeath");
		Asset ("Laser");
		// One frame runs first so CubeInfo sets the Friend's HP, as the CubeInfo test shows; the 0
		// set next is then not overwritten.
		Run (0.02f);
		player.GetComponent<CubeInfo> ().HP = 0;
		Host.SetInput ("Vertical", 1);
		Host.SetInput ("Fire1", 1);
		// After 4 frames of full input, the body has neither moved nor turned, no bolt exists, and
		// the player is still there.
		Run (0.08f);
		Near (V (0, 0, 0), player.GetComponent<Rigidbody> ().velocity, 1e-6f);
		Near (V (0, 0, 0), player.GetComponent<Rigidbody> ().angularVelocity, 1e-6f);
		Assert.Equal (0, Count ("Laser"));
		Assert.True (player != null);
		// Three more frames, 0.14 s after HP 0, and the player is gone, leaving one death effect.
		Run (0.06f);
		Assert.True (player == null);
		Assert.Equal (1, Count ("PlayDeath"));
	}

	[Fact]
	public void Player_fires_at_most_every_0_2_s_and_straight_ahead_on_a_miss () {
		Pilot ();
		Asset ("Laser");
		Host.SetInput ("Fire1", 1);
		// After 6 frames of held fire there is exactly one bolt. With nothing to hit, it flies
		// along the camera's +Z.
		Run (0.12f);
		Assert.Equal (1, Count ("Laser"));
		Near (V (0, 0, 1), -GameObject.FindGameObjectWithTag ("Laser").transform.forward, 0.07f);
		// At 0.26 s there is still one bolt; by 0.36 s there are two.
		Run (0.14f);
		Assert.Equal (1, Count ("Laser"));
		Run (0.1f);
		Assert.Equal (2, Count ("Laser"));
	}

	[Fact]
	public void Player_pushes_right_on_Horizontal_up_on_Jump_and_Dampen_brakes () {
		Rigidbody body = Pilot ().GetComponent<Rigidbody> ();
		Host.SetInput ("Horizontal", 1);
		Host.SetInput ("Jump", 1);
		Run (0.02f);
		// Horizontal pushes along +X and Jump along +Y, while Z stays at exactly 0.
		Assert.True (body.velocity.x > 0 && body.velocity.y > 0);
		Assert.Equal (0, body.velocity.z);
		Host.SetInput ("Horizontal", 0);
		Host.SetInput ("Jump", 0);
		Host.SetInput ("Dampen", 1);
		// Starting from 10 along +Z, one frame of Dampen leaves about 9.6, a drop of about 4
		// percent.
		body.velocity = V (0, 0, 10);
		Run (0.02f);
		Near (V (0, 0, 9.6f), body.velocity, 0.05f);
	}

	[Fact]
	public void Player_in_a_gravity_box_turns_but_is_not_pushed () {
		GameObject player = Pilot ();
		// The collider lets the trigger box detect the player, which sits inside the box's ±10
		// extent.
		player.AddComponent<BoxCollider> ();
		Box (V (0, 0, 0), Quaternion.Euler (0, 0, 0));
		Host.SetInput ("Vertical", 1);
		Run (0.02f);
		Assert.True (player.GetComponent<Rigidbody> ().angularVelocity.x > 0);
		// Vertical still turns the body about +X, but the velocity stays zero inside the box.
		Near (V (0, 0, 0), player.GetComponent<Rigidbody> ().velocity, 1e-6f);
	}

	[Fact]
	public void Laser_flies_100_units_a_second_along_minus_forward_and_goes_after_2_s () {
		// Rotated 90 degrees about Y, forward is +X and minus forward is -X. At 100 units a
		// second, 2 frames move the laser to x -4.
		GameObject laser = (GameObject) Object.Instantiate (Bolt ("Laser", typeof (Laser)), V (0, 0, 0), Quaternion.Euler (0, 90, 0));
		Run (0.04f);
		Near (V (-4, 0, 0), laser.transform.position);
		// At 1.98 s in all the laser still exists; at 2.04 s it is gone.
		Run (1.94f);
		Assert.True (laser != null);
		Run (0.06f);
		Assert.True (laser == null);
	}

	[Fact]
	public void Laser_hit_inside_a_gravity_box_hands_the_box_up_to_its_particles () {
		// The box's up is (-1, 0, 0). The laser leaves the origin along -Z and reaches the wall's
		// face at z -5.5 within 10 frames, still inside the box.
		Box (V (0, 0, 0), Quaternion.Euler (0, 0, 90));
		Make ("Wall", "Obstacle", V (0, 0, -6), typeof (BoxCollider));
		Object.Instantiate (Bolt ("Laser", typeof (Laser)), V (0, 0, 0), Quaternion.Euler (0, 0, 0));
		Run (0.1f);
		ParticleGravity particles = GameObject.Find ("Impact").GetComponent<ParticleGravity> ();
		// The Impact spawned at the hit is marked as in a trigger and gets the box's up as its
		// gravity.
		Assert.True (particles.inTrigger);
		Near (V (-1, 0, 0), particles.gravity);
	}

	[Fact]
	public void CubeInfo_gives_Enemy_and_Friend_30_HP_Player_100_and_others_keep_theirs () {
		GameObject enemy = Make ("Enemy", "Enemy", V (0, 0, 0), typeof (CubeInfo));
		GameObject friend = Make ("Friend", "Friend", V (0, 0, 0), typeof (CubeInfo));
		GameObject player = Make ("Player", "Player", V (0, 0, 0), typeof (CubeInfo));
		GameObject other = Make ("Other", "Untagged", V (0, 0, 0), typeof (CubeInfo));
		// The untagged object gets 7 HP by hand before the first frame and keeps it. Enemy and
		// Friend get 30, and the Player-tagged object gets 100.
		other.GetComponent<CubeInfo> ().HP = 7;
		Run (0.02f);
		Assert.Equal (30, enemy.GetComponent<CubeInfo> ().HP);
		Assert.Equal (30, friend.GetComponent<CubeInfo> ().HP);
		Assert.Equal (100, player.GetComponent<CubeInfo> ().HP);
		Assert.Equal (7, other.GetComponent<CubeInfo> ().HP);
	}

	[Fact]
	public void Cube_in_a_gravity_box_rolls_toward_its_foe_and_is_not_pushed () {
		GameObject cube = Make ("Cube", "Enemy", V (0, 0, 0), typeof (Cube), typeof (CubeInfo), typeof (Rigidbody), typeof (BoxCollider));
		Make ("Foe", "Friend", V (10, 0, 0), typeof (CubeInfo), typeof (Rigidbody));
		Box (V (0, 0, 0), Quaternion.Euler (0, 0, 0));
		Run (0.02f);
		Near (V (0, 0, 0), cube.GetComponent<Rigidbody> ().velocity, 1e-6f);
		// Rolling toward +X about the box's up means turning about up × direction = (0, 1, 0) ×
		// (1, 0, 0) = (0, 0, -1).
		Near (V (0, 0, -1), cube.GetComponent<Rigidbody> ().angularVelocity.normalized);
	}

	[Fact]
	public void Cube_touching_a_foe_loses_20_HP_and_is_knocked_back_and_at_0_HP_dies_once () {
		GameObject cube = Make ("Cube", "Enemy", V (0, 0, 0), typeof (Cube), typeof (CubeInfo), typeof (Rigidbody), typeof (BoxCollider));
		// The foe's 1-unit box at x 0.8 spans 0.3 to 1.3 and overlaps the cube's -0.5 to 0.5, so
		// they touch in the first frame.
		Make ("Foe", "Friend", V (0.8f, 0, 0), typeof (CubeInfo), typeof (Rigidbody), typeof (BoxCollider));
		Asset ("PlayDeath");
		Run (0.02f);
		// From 30 HP, one touch leaves 10, and the cube is pushed away along -X.
		Assert.Equal (10, cube.GetComponent<CubeInfo> ().HP);
		Assert.True (cube.GetComponent<Rigidbody> ().velocity.x < 0);
		cube.GetComponent<CubeInfo> ().HP = 0;
		// At 0 HP the cube still exists after 0.06 s and is gone by 0.16 s, leaving one death
		// effect.
		Run (0.06f);
		Assert.True (cube != null);
		Run (0.1f);
		Assert.True (cube == null);
		Assert.Equal (1, Count ("PlayDeath"));
	}

	[Fact]
	public void Shooter_holds_fire_without_line_of_sight () {
		Asset ("RedLaser");
		Make ("Shooter", "Enemy", V (0, 0, 0), typeof (ShootLaser), typeof (AudioSource), typeof (BoxCollider));
		Make ("Foe", "Friend", V (10, 0, 0), typeof (BoxCollider));
		// For the first 0.1 s the way is clear, and no bolt appears in that time either.
		Run (0.1f);
		// A wall at x 5 with scale 3 spans 3.5 to 6.5, blocking the line to the foe at x 10, so no
		// bolt may appear over the next 0.5 s.
		Make ("Wall", "Obstacle", V (5, 0, 0), typeof (BoxCollider)).transform.localScale = V (3, 3, 3);
		Run (0.5f);
		Assert.Equal (0, Count ("RedLaser"));
	}

	[Fact]
	public void Shooter_waits_0_2_to_1_s_between_shots () {
		Asset ("RedLaser");
		Make ("Shooter", "Enemy", V (0, 0, 0), typeof (ShootLaser), typeof (AudioSource), typeof (BoxCollider));
		Make ("Foe", "Friend", V (10, 0, 0), typeof (BoxCollider));
		List<float> shots = new List<float> ();
		// 150 frames make 3 s. A shot is any frame in which the bolt count grows, stamped with
		// Time.time.
		for (int i = 0; i < 150; i++) {
			int before = Count ("RedLaser");
			Run (0.02f);
			if (Count ("RedLaser") > before)
				shots.Add (Time.time);
		}
		Assert.True (shots.Count >= 3);
		// Gaps between shots must lie between 0.2 and 1 s, widened by about one frame each way
		// because a shot is only seen at frame ends.
		for (int i = 1; i < shots.Count; i++)
			Assert.InRange (shots[i] - shots[i - 1], 0.2f - 0.021f, 1 + 0.021f);
	}

	[Fact]
	public void Menu_tops_a_side_up_with_8_at_10_left_and_not_at_11 () {
		MenuAssets ();
		// After one frame the menu has spawned 15 of each side.
		Make ("Menu", "Untagged", V (0, 0, 0), typeof (MainMenu));
		Run (0.02f);
		GameObject[] red = GameObject.FindGameObjectsWithTag ("Enemy");
		// Destroying 4 enemies leaves 11, which must not be topped up.
		for (int i = 0; i < 4; i++)
			Object.Destroy (red[i]);
		Run (0.04f);
		Assert.Equal (11, Count ("Enemy"));
		// Destroying a fifth leaves 10, which is topped up by 8 to 18, while the Friend side stays
		// at 15.
		Object.Destroy (red[4]);
		Run (0.04f);
		Assert.Equal (18, Count ("Enemy"));
		Assert.Equal (15, Count ("Friend"));
	}

	[Fact]
	public void Orientation_turns_back_to_no_rotation_over_1_s_outside_any_box () {
		Make ("Camera", "MainCamera", V (0, 0, 0), typeof (Camera));
		Make ("Player", "Friend", V (0, 0, 0), typeof (BoxGravity), typeof (Rigidbody), typeof (BoxCollider));
		GameObject orientation = Make ("Orientation", "Untagged", V (0, 0, 0), typeof (PlayerOrientation));
		GameObject box = Box (V (0, 0, 0), Quaternion.Euler (0, 0, 90));
		// After 1.1 s in the side box, the orientation's up matches the box's up, -X.
		Run (1.1f);
		Near (V (-1, 0, 0), orientation.transform.up);
		// With the box moved 100 away the player is in no box. Halfway through the 1 s turn, 45 of
		// the 90 degrees, up is (-0.7071, 0.7071, 0); by 1.02 s it is +Y.
		box.transform.position = V (100, 0, 0);
		Run (0.5f);
		Near (V (-0.7071f, 0.7071f, 0), orientation.transform.up);
		Run (0.52f);
		Near (V (0, 1, 0), orientation.transform.up);
	}

	[Fact]
	public void Orientation_rolls_through_0_0_180_to_the_upside_down_box_only_from_a_side_box_then_turns_to_it () {
		Make ("Camera", "MainCamera", V (0, 0, 0), typeof (Camera));
		GameObject player = Make ("Player", "Friend", V (0, 0, 0), typeof (BoxGravity), typeof (Rigidbody), typeof (BoxCollider));
		GameObject orientation = Make ("Orientation", "Untagged", V (0, 0, 0), typeof (PlayerOrientation));
		// This sets up a side box at the origin with up -X, then an upside-down box at x 100 and
		// an upright box at x -100.
		Box (V (0, 0, 0), Quaternion.Euler (0, 0, 90));
		// Wide enough that the player is still in it when the turn ends.
		Box (V (100, 0, 0), Quaternion.Euler (0, 180, 180)).transform.localScale = V (60, 60, 60);
		Box (V (-100, 0, 0), Quaternion.Euler (0, 0, 0));
		// Each move also zeroes the velocity left over from the previous box's pull, so the body
		// starts at rest where it is put.
		void MoveTo (float x) {
			player.transform.position = V (x, 0, 0);
			player.GetComponent<Rigidbody> ().velocity = V (0, 0, 0);
		}
		Run (1.1f);
		MoveTo (100);
		Run (0.5f);
		// 0.5 s into the turn from the side box, the angles read (0, 0, 133.2). The roll about Z
		// has gone from 90 past halfway toward 180 instead of turning straight to the target.
		Near (V (0, 0, 133.2f), orientation.transform.eulerAngles, 0.5f);
		// 1.7 s more, and the orientation matches the box at (0, 180, 180).
		Run (1.7f);
		Near (V (0, 180, 180), orientation.transform.eulerAngles, 0.5f);
		MoveTo (-100);
		Run (1.1f);
		// Entering from the upright box, 1.1 s is enough to reach (0, 180, 180), against the 2.2 s
		// needed when rolling from the side box.
		MoveTo (100);
		Run (1.1f);
		Near (V (0, 180, 180), orientation.transform.eulerAngles, 0.5f);
	}

	[Fact]
	public void Obstacle_ignores_a_hit_by_an_untagged_object () {
		GameObject obstacle = Make ("Obstacle", "Obstacle", V (0, 0, 0), typeof (Obstacle), typeof (Renderer), typeof (BoxCollider));
		Run (1.1f);
		Make ("Stray", "Untagged", V (0, 0, 0.5f), typeof (Rigidbody), typeof (BoxCollider));
		Run (0.02f);
		// The untagged object overlaps the obstacle, yet the colour stays white.
		Assert.True (obstacle.GetComponent<Renderer> ().material.GetColor ("_Color") == Color.white);
	}

	[Fact]
	public void Camera_holds_its_pitch_to_80_and_distance_to_2_to_10_and_in_a_box_rises_along_its_up () {
		GameObject player = Make ("Player", "Friend", V (0, 0, 0), typeof (BoxGravity), typeof (Rigidbody), typeof (BoxCollider));
		GameObject cam = Make ("Camera", "MainCamera", V (0, 0, 0), typeof (Camera), typeof (CameraOrbitCopy));
		cam.GetComponent<CameraOrbitCopy> ().player = player;
		// Extreme Mouse Y and wheel values show the clamps. Pitch stops at 80 and distance at 10,
		// then at -80 and 2 the other way, around an aim point 2 above the player.
		Host.SetInput ("Mouse Y", -1000);
		Host.SetInput ("Mouse ScrollWheel", -10);
		Run (0.02f);
		Near (V (0, 2, 0) + Quaternion.Euler (80, 0, 0) * V (0, 0, -10), cam.transform.position);
		Host.SetInput ("Mouse Y", 1000);
		Host.SetInput ("Mouse ScrollWheel", 10);
		Run (0.02f);
		Near (V (0, 2, 0) + Quaternion.Euler (-80, 0, 0) * V (0, 0, -2), cam.transform.position);
		Host.SetInput ("Mouse Y", 0);
		Host.SetInput ("Mouse ScrollWheel", 0);
		// Inside a box whose up is -X, the aim point moves 2 along that up to (-2, 0, 0), while
		// the asserted offset stays in world axes.
		Box (V (0, 0, 0), Quaternion.Euler (0, 0, 90));
		Run (0.02f);
		Near (V (-2, 0, 0) + Quaternion.Euler (-80, 0, 0) * V (0, 0, -2), cam.transform.position);
	}
}
