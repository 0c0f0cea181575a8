/*
 * Plays each job of the game through Level and the engine, then checks what the scripts leave in
 * components and statics. xUnit makes a new class instance per test, so each test gets a new Level
 * and a cleared scene. NewLevel does not reset statics that scripts keep, such as
 * Rotation.stopsteer or CarController.isForwardGear; GameController's statics are reset by its own
 * Start in the first frame. Tests set input or fields, run frames of 0.02 s, and then assert.
 * Frame counts sit just either side of time thresholds, so changing one can move an assert across
 * its threshold.
 */
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each of the game's jobs, through example/'s Level, then the rules and branches they rest on.
/// </summary>
public class JobTests {

	/// <summary>
	/// Built per test; its constructor empties the scene and resets time, input, platform and
	/// PlayerPrefs.
	/// </summary>
	Level level = new Level();

	static T Get<T>(string name) {
		return GameObject.Find(name).GetComponent<T>();
	}

	WheelCollider Wheel(int i) {
		return level.car.wheels[i].GetComponent<WheelCollider>();
	}

	/// <summary>
	/// Allows up to 0.01 of length, for values that come from repeated float steps or quaternion
	/// rotation.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual) {
		Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual);
	}

	/// <summary>
	/// The unit vector from one transform to the other, to compare with a forward vector.
	/// </summary>
	static Vector3 Toward(Transform from, Transform to) {
		Vector3 d = to.position - from.position;
		return d / d.magnitude;
	}

	[Fact]
	public void AnimalsWalkIntoTheTrailerOneByOneThenTheTruckIsFreed() {
		Animation trailer = Get<Animation>("back_body");
		GameObject first = GameObject.Find("animal0");
		Vector3 second = GameObject.Find("animal1").transform.position;
		// 50 frames is 1.00 s: the trailer's first clip has not started and the second animal has
		// not moved. Two more frames, 1.04 s, start myAnim0 and parent the first animal to the
		// trailer.
		level.Frames(50);
		Assert.False(trailer.IsPlaying("myAnim0"));
		Assert.Equal(second, GameObject.Find("animal1").transform.position);
		level.Frames(2);
		Assert.True(trailer.IsPlaying("myAnim0"));
		Assert.Equal(trailer.transform, first.transform.parent);
		// After 1002 frames, about 20 s, every animal has its CharacterController disabled and
		// loops Idle. The truck is free, the camera follows it, and the steering wheel is
		// unlocked.
		level.Frames(950);
		foreach (GameObject animal in GameObject.FindGameObjectsWithTag("Animals")) {
			Assert.True(animal.GetComponent<AnimalMove>().IsEntered);
			Assert.True(animal.animation.IsPlaying("Idle"));
			Assert.Equal(WrapMode.Loop, animal.animation["Idle"].wrapMode);
			Assert.False(animal.GetComponent<CharacterController>().enabled);
		}
		Assert.Equal(GameObject.Find("place0").transform.position, first.transform.position);
		Assert.True(trailer.IsPlaying("myAnim3"));
		Assert.False(level.car.rigidbody.isKinematic);
		Assert.Equal(level.truck.transform, Get<SmoothFollow>("MainCamera").target);
		Assert.True(Rotation.stopsteer);
	}

	[Fact]
	public void WithFewerThanThreeAnimalsTheTruckStaysKinematic() {
		// Destroy takes animal2 out of the scene, so the tag search finds two animals and the
		// truck is never freed.
		Object.Destroy(GameObject.Find("animal2"));
		level.Frames(1000);
		Assert.True(GameObject.Find("animal1").GetComponent<AnimalMove>().IsEntered);
		Assert.True(level.car.rigidbody.isKinematic);
		Assert.False(Rotation.stopsteer);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void LoadingHaltsWhilePausedOrGameOver(bool paused) {
		// One frame first lets GameController.Start run; it clears isPaused and isGameover, so a
		// pause set before it would be undone.
		level.Frames(1);
		if (paused)
			Get<GameController>("MainCamera").Pause(true);
		else
			Get<GameController>("MainCamera").GameOverMessage(2);
		level.Frames(1000);
		Assert.False(GameObject.Find("animal1").GetComponent<AnimalMove>().StartTheAnimal);
		Assert.True(level.car.rigidbody.isKinematic);
	}

	[Fact]
	public void PadsArePinnedFromTheRightEdgeAndTheIdleLoopStartsAfterTwoSeconds() {
		level.Frames(1);
		// Camera.main is at x 0, so screen x is world x + 640. A result of 1210 means Gas was
		// placed at world x 570, 70 pixels in from the right edge of 1280.
		Assert.Equal(1280 - 70, Camera.main.WorldToScreenPoint(GameObject.Find("Gas").transform.position).x);
		Assert.Equal(1280 - 180, Camera.main.WorldToScreenPoint(GameObject.Find("Break").transform.position).x);
		Assert.Equal(1280 - 80, Camera.main.WorldToScreenPoint(GameObject.Find("gear").transform.position).x);
		Assert.True(Get<Animation>("Gearlevel").IsPlaying("GearUpAnimation"));
		// 99 frames is 1.98 s, too early; after 102 frames, 2.04 s, the delayed idle source
		// reports playing.
		level.Frames(98);
		Assert.False(level.car.carIdle_audio.isPlaying);
		level.Frames(3);
		Assert.True(level.car.carIdle_audio.isPlaying);
	}

	[Fact]
	public void MouseGasBrakeAndGear() {
		level.Frames(1);
		level.Press("Gas");
		level.Frames(60);
		// Held gas gives torque 9 to wheels 2 and 3, the pair behind the body centre, and none to
		// the front.
		Assert.Equal(9f, Wheel(2).motorTorque);
		Assert.Equal(9f, Wheel(3).motorTorque);
		Assert.Equal(0f, Wheel(0).motorTorque);
		Assert.Equal(Quaternion.Euler(65, 180, 0), GameObject.Find("Gas").transform.localRotation);
		Assert.InRange(level.car.carIdle_audio.pitch, 1.405f, 1.415f);
		level.Release();
		level.Frames(1);
		Assert.Equal(0f, Wheel(2).motorTorque);
		level.Frames(30);
		Assert.InRange(level.car.carIdle_audio.pitch, 0.98f, 1f);
		level.Press("Break");
		level.Frames(2);
		for (int i = 0; i < 4; i++)
			Assert.Equal(100f, Wheel(i).brakeTorque);
		// The brake puts 100 on all four wheels and moves the centre of mass to
		// Center_of_Mass_Break.
		Assert.Equal(level.car.Center_of_Mass_Break, level.car.rigidbody.centerOfMass);
		level.Release();
		level.Frames(1);
		Assert.Equal(0f, Wheel(0).brakeTorque);
	}

	[Fact]
	public void ReverseAndFourWheelDrive() {
		level.car.isFourWheelDrive = true;
		level.Frames(1);
		// The release and fresh press matter because GetMouseButtonDown is true only on the first
		// frame after the button goes down.
		level.Press("Gearlevel");
		level.Frames(2);
		Assert.False(CarController.isForwardGear);
		Assert.True(Get<Animation>("Gearlevel").IsPlaying("GearDownAnimation"));
		level.Release();
		level.Frames(1);
		level.Press("Gas");
		level.Frames(1);
		// With four-wheel drive, the reverse torque of -9 reaches front wheel 0 as well as rear
		// wheel 3.
		Assert.Equal(-9f, Wheel(3).motorTorque);
		Assert.Equal(-9f, Wheel(0).motorTorque);
		level.Release();
		level.Frames(1);
		level.Press("Gearlevel");
		level.Frames(1);
		Assert.True(CarController.isForwardGear);
		Assert.True(Get<Animation>("Gearlevel").IsPlaying("GearUpAnimation"));
	}

	[Fact]
	public void APressOnNothingChangesNothing() {
		level.Frames(1);
		// Screen (5, 5) maps to world (-635, -355) through hcamera; no box covers that x and y, so
		// no control reacts.
		level.Press(new Vector3(5, 5, 0));
		level.Frames(10);
		Assert.Equal(0f, Wheel(2).motorTorque);
		Assert.Equal(0f, Wheel(0).brakeTorque);
		Assert.True(CarController.isForwardGear);
		Assert.Equal(1f, level.car.carIdle_audio.pitch);
	}

	[Fact]
	public void TouchDrivesWhileTheIdleLoopPlaysAndNoFingerClears() {
		// The platform is set here the way Program.cs sets it for the touch argument.
		level.touch = true;
		Application.platform = RuntimePlatform.Android;
		level.Frames(1);
		level.Press("Gas");
		level.Frames(10);
		Assert.Equal(9f, Wheel(2).motorTorque);
		// After 11 frames the torque is already 9 but the pitch is still 1; by 161 frames, 3.22 s,
		// it has reached about 1.41.
		Assert.Equal(1f, level.car.carIdle_audio.pitch);
		level.Frames(150);
		Assert.InRange(level.car.carIdle_audio.pitch, 1.405f, 1.415f);
		level.Release();
		level.Frames(2);
		Assert.Equal(0f, Wheel(2).motorTorque);
		level.Press("Break");
		level.Frames(2);
		Assert.Equal(100f, Wheel(0).brakeTorque);
		// The finger slides off the pad before lifting, and the brake still clears once the touch
		// ends.
		level.MoveTo(new Vector3(5, 5, 0));
		level.Release();
		level.Frames(2);
		Assert.Equal(0f, Wheel(0).brakeTorque);
	}

	[Fact]
	public void SteeringFollowsSteerOrTheTilt() {
		level.Frames(1);
		level.car.steer = 12;
		level.Frames(1);
		Assert.Equal(12f, Wheel(1).steerAngle);
		Assert.Equal(Quaternion.Euler(0, 12, 0), level.car.frdisks[0].localRotation);
		// Steering preference 1 switches to the tilt, and an x acceleration of 0.5 gives a steer
		// angle of 10.
		PlayerPrefs.SetInt("steering", 1);
		Input.acceleration = new Vector3(0.5f, 0, 0);
		level.Frames(1);
		Assert.Equal(10f, Wheel(0).steerAngle);
		Assert.Equal(Quaternion.Euler(0, 10, 0), level.car.frdisks[1].localRotation);
	}

	[Fact]
	public void TheWheelSteersUpToMaxSteerOnlyOnceReleasedByTheAnimals() {
		// This is screen (190, 160), the wheel's centre.
		Vector3 wheel = level.hcamera.WorldToScreenPoint(GameObject.Find("SteeringWheel").transform.position);
		level.Frames(1);
		level.Press(wheel);
		level.MoveTo(wheel + new Vector3(20, 0, 0));
		level.Frames(2);
		// Before the animals are loaded, the wheel is locked and a drag leaves steer at 0.
		Assert.Equal(0f, level.car.steer);
		level.Release();
		level.Frames(1000);
		level.Press(wheel);
		// The press gets its own frame, so Rotation sees the button-down edge over the wheel and
		// records start x 190 before the drag.
		level.Frames(1);
		level.MoveTo(wheel + new Vector3(20, 0, 0));
		level.Frames(1);
		Assert.Equal(20f, level.car.steer);
		Assert.Equal(Quaternion.Euler(0, 0, -20), GameObject.Find("SteeringWheel").transform.localRotation);
		level.MoveTo(wheel + new Vector3(-100, 0, 0));
		level.Frames(1);
		// A drag of -100 pixels is clamped to -maxSteer, which is 30 here.
		Assert.Equal(-30f, level.car.steer);
		level.Release();
		level.Frames(1);
		Assert.Equal(0f, level.car.steer);
		Assert.Equal(Quaternion.Euler(0, 0, 0), GameObject.Find("SteeringWheel").transform.localRotation);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TheHornSoundsOnlyAfterTheStartButton(bool touch) {
		level.touch = touch;
		Application.platform = touch ? RuntimePlatform.Android : RuntimePlatform.WindowsEditor;
		level.Frames(1);
		// Before the start button, a horn press plays nothing. After it, the last one-shot is the
		// ignition, the start text is gone, and the next horn press plays the horn clip.
		foreach (string name in new[] { "Horn", "StartButton", "Horn" }) {
			Assert.NotEqual("Horn", level.car.audio.lastOneShot?.name);
			level.Press(name);
			level.Frames(1);
			level.Release();
			level.Frames(1);
			if (name == "StartButton") {
				Assert.Equal(level.car.Carignition, level.car.audio.lastOneShot);
				Assert.Null(GameObject.Find("StartTheCarText"));
			}
		}
		Assert.Equal(level.car.hornSound, level.car.audio.lastOneShot);
	}

	[Fact]
	public void PauseHoldsTheWheelsAndIgnoresInputUntilResumed() {
		level.Frames(1);
		level.Press("Gas");
		level.Frames(1);
		Get<GameController>("MainCamera").Pause(true);
		level.Frames(2);
		Assert.True(GameController.isPaused);
		for (int i = 0; i < 4; i++)
			Assert.Equal(71f, Wheel(i).brakeTorque, 3);
		Assert.Equal(0f, Wheel(2).motorTorque);
		Get<GameController>("MainCamera").Pause(false);
		level.Frames(1);
		Assert.Equal(9f, Wheel(2).motorTorque);
		Assert.Equal(0f, Wheel(0).brakeTorque);
	}

	[Fact]
	public void ControlsAndSoundsCalledFromOutside() {
		// 110 frames, 2.2 s, is past the idle source's two-second delay.
		level.Frames(110);
		level.car.isGameStarted(false);
		foreach (string name in new[] { "Gas", "Break", "Gearlevel", "Gear_Base" })
			Assert.Null(GameObject.Find(name));
		level.car.isGameStarted(true);
		Assert.NotNull(GameObject.Find("Gear_Base"));
		// SoundPlayOneTime clears soundPlay and sets soundStopFlag, and SoundStop does the
		// reverse; stopAllSounds and SoundStop both stop the idle source.
		level.car.SoundPlayOneTime();
		Assert.False(level.car.soundPlay);
		Assert.True(level.car.soundStopFlag);
		level.car.stopAllSounds();
		Assert.False(level.car.carIdle_audio.isPlaying);
		level.car.carIdle_audio.PlayDelayed(0);
		level.car.SoundStop();
		Assert.False(level.car.carIdle_audio.isPlaying);
		Assert.True(level.car.soundPlay);
		Assert.False(level.car.soundStopFlag);
		Animation lever = Get<Animation>("Gearlevel");
		lever.Play("GearDownAnimation");
		// With forward selected the lever is left alone; with reverse selected it switches to
		// forward and plays the up clip.
		CarController.gearAnimation();
		Assert.True(lever.IsPlaying("GearDownAnimation"));
		CarController.isForwardGear = false;
		CarController.gearAnimation();
		Assert.True(CarController.isForwardGear);
		Assert.True(lever.IsPlaying("GearUpAnimation"));
	}

	[Fact]
	public void ParkingAtTheFinishEndsTheGame() {
		level.Frames(1);
		// Freed by hand, so the test does not wait for the animals.
		level.car.rigidbody.isKinematic = false;
		Collider wall = Get<Collider>("Wall");
		// The untagged wall, by collision or trigger, neither sets parkingCheck nor ends the game.
		level.truck.SendMessage("OnCollisionEnter", new Collision { collider = wall });
		level.truck.SendMessage("OnTriggerEnter", wall);
		level.Frames(1);
		Assert.False(level.truck.GetComponent<oncollision>().parkingCheck);
		Assert.False(GameController.isGameover);
		level.truck.SendMessage("OnCollisionEnter", new Collision { collider = Get<Collider>("FinishLine") });
		// Touching the finish line sets the gorilla walking; 50 frames later it has moved from x 5
		// to 6.5.
		level.Frames(50);
		Assert.True(Get<Animation>("Gorilla").IsPlaying("Walk"));
		Assert.Equal(6.5f, GameObject.Find("Gorilla").transform.position.x, 3);
		// Entering the bay ends the game with message 2 and makes the truck kinematic, after which
		// the gas gives no torque.
		level.truck.SendMessage("OnTriggerEnter", Get<Collider>("Bay"));
		Assert.True(GameController.isGameover);
		Assert.NotNull(GameObject.Find("Message2"));
		Assert.True(level.car.rigidbody.isKinematic);
		level.Press("Gas");
		level.Frames(2);
		Assert.Equal(0f, Wheel(2).motorTorque);
	}

	[Fact]
	public void TheCounterCountsEachSecondThenHides() {
		level.Frames(60);
		// Game over comes at 1.2 s. The counter shows 1 on the next frame, then rises by one every
		// 51 frames.
		Get<GameController>("MainCamera").GameOverMessage(2);
		Assert.True(Counter.Complete);
		level.Frames(1);
		Assert.Equal("1", level.counter.SecondsDisplay.text);
		level.Frames(51);
		Assert.Equal("2", level.counter.SecondsDisplay.text);
		level.Frames(51);
		Assert.Equal("3", level.counter.SecondsDisplay.text);
		// 1 + 51 + 51 + 143 = 246 frames, 4.92 s after game over, and the text is still shown; 10
		// more, 5.12 s, pass delaytime 5.
		level.Frames(143);
		Assert.NotNull(GameObject.Find("CounterText"));
		level.Frames(10);
		Assert.Null(GameObject.Find("CounterText"));
	}

	[Fact]
	public void TheCameraFollowsOnlyOnceItHasATarget() {
		Transform camera = GameObject.Find("MainCamera").transform;
		level.Frames(10);
		Assert.Equal(new Vector3(0, 0, -10), camera.position);
		Get<SmoothFollow>("MainCamera").SetTarget(level.truck.transform);
		level.Frames(1);
		Assert.True(camera.position.z > -10);
		level.Frames(300);
		// The truck is at (0, 0, 20) facing +Z, so the goal is (0, 0, 20) - 10 forward + 5 up =
		// (0, 5, 10). Each frame closes 2 × 0.02 = 4% of the gap, so 0.96^300, about 5 millionths,
		// remains.
		Near(new Vector3(0, 5, 10), camera.position);
		Near(Toward(camera, level.truck.transform), camera.forward);
	}

	[Fact]
	public void ThePointersFaceTheirTargets() {
		level.Frames(1);
		// Moved between frames: the arrow must still face the bay, and the marker must face the
		// truck's new position.
		level.truck.transform.position = new Vector3(30, 0, 50);
		level.Frames(1);
		Transform arrow = GameObject.Find("Arrow").transform, marker = GameObject.Find("Marker").transform;
		Near(Toward(arrow, GameObject.Find("Bay").transform), arrow.forward);
		Near(Toward(marker, level.truck.transform), marker.forward);
	}

	[Fact]
	public void TheFollowerHeadsForTheTrucksCurrentPosition() {
		level.Frames(1);
		level.truck.transform.position = new Vector3(30, 0, 50);
		level.Frames(1);
		Assert.Equal(level.truck.transform.position, Get<NavMeshAgent>("Follower").destination);
	}

	[Fact]
	public void TheBulletIsGoneTwoSecondsAfterItsFirstFrame() {
		// The bullet's first frame is at 0.02 s; it is still found at 2.00 s and gone by 2.04 s.
		level.Frames(100);
		Assert.NotNull(GameObject.Find("Bullet"));
		level.Frames(2);
		Assert.Null(GameObject.Find("Bullet"));
	}

	[Fact]
	public void WalkAnimationPlaysItsTrailerClipOnItsLayer() {
		level.Frames(1);
		Animation trailer = Get<Animation>("back_body");
		// Level's LAyerNumer of 1 becomes the layer of myAnim3, the trailer clip for animalNo 3.
		Assert.Equal(1, trailer["myAnim3"].layer);
		Assert.True(trailer.IsPlaying("myAnim3"));
	}
}
