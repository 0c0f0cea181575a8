/*
 * Builds the whole level into the engine's static scene. Engine.NewLevel clears the scene, time,
 * input, platform and PlayerPrefs first, and then the constructor creates every named object and
 * wires scripts to each other through their public fields. Make and Clips are the shared builders
 * for boxes and animation clips. Callers drive the game by setting input with Press, MoveTo and
 * Release between calls to Frames, so the scripts read that input on the next frames.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the level in code, as the scene would: every object that the scripts look up by name or tag,
/// each script in its place with its public fields set as an inspector would; and the player's pointer.
/// </summary>
public class Level {

	/// <summary>
	/// GameController finds this object by the name front_body, and Program.cs and the tests send
	/// collision and trigger messages to it.
	/// </summary>
	public GameObject truck;
	public CarController car;
	/// <summary>
	/// Sits where the main camera is, so both cameras give the same screen point for an object.
	/// Rotation picks it out of Camera.allCameras by the name hcamera.
	/// </summary>
	public Camera hcamera;
	public Counter counter;
	/// <summary>
	/// When true, Press, MoveTo and Release drive Input.touches and keep the mouse button up; set
	/// it before pressing.
	/// </summary>
	public bool touch;

	public Level() {
		// Must come first, because it empties the static scene and resets time, input, platform
		// and PlayerPrefs. Objects made before it would be lost.
		Engine.NewLevel();
		GameObject trailer = Make("back_body", new Vector3(0, 0, 12), new Vector3(2, 2, 6));
		trailer.AddComponent<Rigidbody>();
		trailer.AddComponent<trailerCenterofMass>();
		Clips(trailer, "myAnim0", "myAnim1", "myAnim2", "myAnim3");

		truck = Make("front_body", new Vector3(0, 0, 20), new Vector3(2, 2, 4));
		truck.AddComponent<Rigidbody>().mass = 1000;
		truck.AddComponent<oncollision>();
		car = truck.AddComponent<CarController>();
		car.Center_of_Mass = new Vector3(0, 0.5f, 0);
		car.Center_of_Mass_Break = new Vector3(0, 0.5f, 1);
		car.wheels = new Transform[4];
		car.tyre = new Transform[4];
		car.rearwheels = new Transform[4];
		for (int i = 0; i < 4; i++) {
			// Wheels sit at x -1 or 1 and at z 22 or 18. For example, i 0 gives (-1, -1, 22) and i
			// 3 gives (1, -1, 18), so 0 and 1 are ahead of the body centre at z 20 and 2 and 3 are
			// behind it.
			car.wheels[i] = Make("wheel" + i, new Vector3(i % 2 * 2 - 1, -1, i < 2 ? 22 : 18), Vector3.one, false).transform;
			car.wheels[i].gameObject.AddComponent<WheelCollider>();
			car.tyre[i] = new GameObject("tyre" + i).transform;
			car.rearwheels[i] = new GameObject("rearwheel" + i).transform;
		}
		car.frdisks = new Transform[] { new GameObject("disk0").transform, new GameObject("disk1").transform };
		car.sound_carIdle = new AudioClip { name = "idle" };
		car.Carignition = new AudioClip { name = "ignition" };
		car.hornSound = new AudioClip { name = "horn" };

		// The cameras at (0, 0, -10) and the pads in front of them; CarController pins Gas, Break and gear.
		GameObject main = Make("MainCamera", new Vector3(0, 0, -10), Vector3.one, false);
		// Camera.main searches by this tag, so the tests project the pads through this camera.
		main.tag = "MainCamera";
		main.AddComponent<Camera>();
		main.AddComponent<SmoothFollow>();
		GameController game = main.AddComponent<GameController>();
		hcamera = Make("hcamera", main.transform.position, Vector3.one, false).AddComponent<Camera>();
		// With a camera at (0, 0, -10), screen x is world x + 640 and screen y is world y + 360,
		// so Gas starts at screen (640, 110).
		Make("Gas", new Vector3(0, -250, -5), Vector3.one);
		Make("Break", new Vector3(0, -250, -5), Vector3.one);
		Make("gear", new Vector3(0, -150, -5), Vector3.one);
		Clips(Make("Gearlevel", new Vector3(500, -100, -5), new Vector3(20, 40, 1)), "GearUpAnimation", "GearDownAnimation");
		Make("Gear_Base", new Vector3(500, -180, -5), new Vector3(40, 20, 1));
		car.hornButton = Make("Horn", new Vector3(-300, -250, -5), new Vector3(40, 40, 1));
		car.startButton = Make("StartButton", new Vector3(-200, -250, -5), new Vector3(40, 40, 1));
		car.StartTheCarText = Make("StartTheCarText", new Vector3(0, 200, -5), new Vector3(300, 40, 1));
		// Sits at screen (190, 160) with a 100 by 100 box, so presses from x 140 to 240 hit it.
		// Rotation is handed the car directly.
		Make("SteeringWheel", new Vector3(-450, -200, -5), new Vector3(100, 100, 1)).AddComponent<Rotation>().car = car;

		// Three animals walk from the left to the ramp at z 8, then to their places in the trailer.
		GameObject ramp = new GameObject("ramp");
		ramp.transform.position = new Vector3(0, 0, 8);
		for (int i = 0; i < 3; i++) {
			GameObject place = new GameObject("place" + i);
			// Places at x -1, 0 and 1, at the trailer's z of 12.
			place.transform.position = new Vector3(i - 1, 0, 12);
			// Animals start at x -15, -18 and -21 on the ramp's z of 8. The Animals tag is how
			// FindGameObjectsWithTag counts them.
			GameObject animal = Make("animal" + i, new Vector3(-15 - 3 * i, 0, 8), Vector3.one, false);
			animal.tag = "Animals";
			animal.AddComponent<CharacterController>();
			Clips(animal, "Idle", "Walk");
			AnimalMove move = animal.AddComponent<AnimalMove>();
			move.targets = new GameObject[] { ramp, place };
			move.AnimationID = i;
			move.Trailer = trailer;
			move.Speed = 5;
		}
		new GameObject("AnimalManager").AddComponent<AnimalManager>();

		// The parking bay ahead of the truck: a solid line and a trigger tagged "Finish", a wall beside.
		Make("FinishLine", new Vector3(0, 0, 60), new Vector3(6, 2, 1)).tag = "Finish";
		GameObject bay = Make("Bay", new Vector3(0, 0, 64), new Vector3(6, 2, 6));
		bay.tag = "Finish";
		bay.GetComponent<Collider>().isTrigger = true;
		Make("Wall", new Vector3(8, 0, 64), new Vector3(1, 2, 6));
		GameObject gorilla = Make("Gorilla", new Vector3(5, 0, 68), Vector3.one, false);
		gorilla.AddComponent<CharacterController>();
		Clips(gorilla, "Walk");
		new GameObject("AnimationManager").AddComponent<AnimationManager>().target = gorilla;

		GameObject text = Make("CounterText", new Vector3(0, 100, -5), Vector3.one, false);
		counter = new GameObject("Counter").AddComponent<Counter>();
		counter.SecondsDisplay = text.AddComponent<TextMesh>();
		// Five seconds: in the tests the text is still found 4.92 s after game over and is gone by
		// 5.12 s.
		counter.delaytime = 5;
		game.counter = counter;
		game.messages = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			game.messages[i] = new GameObject("Message" + i);
			// Inactive messages are skipped by GameObject.Find, and Status prints '-' until
			// GameOverMessage activates one by index.
			game.messages[i].SetActive(false);
		}

		Make("Arrow", new Vector3(0, 5, 30), Vector3.one, false).AddComponent<Arrow>().arrow = bay.transform;
		Make("Marker", new Vector3(10, 5, 40), Vector3.one, false).AddComponent<dest>().car = truck.transform;
		GameObject follower = Make("Follower", new Vector3(-10, 0, 30), Vector3.one, false);
		follower.AddComponent<NavMeshAgent>();
		follower.AddComponent<Move>().Target = truck.transform;
		new GameObject("Bullet").AddComponent<BulletDestroyer>();
		WalkAnimation walker = Make("Horse", new Vector3(-20, 0, 14), Vector3.one, false).AddComponent<WalkAnimation>();
		walker.trailer = trailer;
		walker.animalNo = 3;
		walker.LAyerNumer = 1;
	}

	/// <summary>
	/// With solid set, a plain Collider is added, which Physics.Raycast treats as the box position
	/// ± scale / 2. Objects that later get a WheelCollider or CharacterController also count as
	/// colliders.
	/// </summary>
	static GameObject Make(string name, Vector3 position, Vector3 scale, bool solid = true) {
		GameObject g = new GameObject(name);
		g.transform.position = position;
		g.transform.localScale = scale;
		if (solid)
			g.AddComponent<Collider>();
		return g;
	}

	/// <summary>
	/// The clips are empty; Animation keys its states by these names, so Play and IsPlaying work
	/// only on names given here.
	/// </summary>
	static void Clips(GameObject g, params string[] names) {
		Animation animation = g.AddComponent<Animation>();
		foreach (string name in names)
			animation.AddClip(new AnimationClip(), name);
	}

	/// <summary>
	/// Each frame is 0.02 s, so 50 frames make one second. Input set beforehand holds across all n
	/// frames, except that the engine turns touches Stationary and drops Ended ones.
	/// </summary>
	public void Frames(int n) {
		for (int i = 0; i < n; i++)
			Engine.Frame(0.02f);
	}

	/// <summary>Puts the pointer, the mouse or finger 0, on that object's screen point and holds it down.</summary>
	public void Press(string name) {
		// Find returns null for a name with no active object, which throws here; Program.cs checks
		// the name first.
		Press(hcamera.WorldToScreenPoint(GameObject.Find(name).transform.position));
	}

	public void Press(Vector3 point) {
		Input.mousePosition = point;
		Input.mouseButton = !touch;
		if (touch)
			Input.touches = new List<Touch> { new Touch { position = point, phase = TouchPhase.Began } };
	}

	public void MoveTo(Vector3 point) {
		Input.mousePosition = point;
		// Finger 0 moves only if a press made one; otherwise just the mouse position changes.
		if (touch && Input.touchCount > 0)
			Input.touches[0] = new Touch { position = point, phase = TouchPhase.Moved };
	}

	public void Release() {
		Input.mouseButton = false;
		if (touch && Input.touchCount > 0)
			Input.touches[0] = new Touch { position = Input.touches[0].position, phase = TouchPhase.Ended };
	}
}
