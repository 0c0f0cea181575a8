// Does the engine's part: builds the level, runs its frames and takes the player's input from standard
// input, one command a line. With the argument "touch" it plays as a phone (Android).
using System;
using System.Linq;
using UnityEngine;

// The level is built before the platform is set, because its constructor calls Engine.NewLevel,
// which resets the platform to WindowsEditor.
Level level = new Level();
level.touch = args.Contains("touch");
if (level.touch)
	Application.platform = RuntimePlatform.Android;
// Looked up once; it holds the GameController and SmoothFollow that pause and Status use.
GameObject main = GameObject.Find("MainCamera");
string line;
while ((line = Console.ReadLine()) != null) {
	string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	// A blank line gives the empty command, which matches no branch and is reported as not a
	// command.
	string command = w.Length > 0 ? w[0] : "";
	if (command == "frames" && w.Length == 2 && int.TryParse(w[1], out int n)) {
		level.Frames(n);
		Console.WriteLine(Status());
	}
	else if (command == "press" && w.Length == 2 && GameObject.Find(w[1]) != null)
		level.Press(w[1]);
	else if ((command == "press" || command == "move") && w.Length == 3 && float.TryParse(w[1], out float x) && float.TryParse(w[2], out float y)) {
		if (command == "press")
			level.Press(new Vector3(x, y, 0));
		else
			level.MoveTo(new Vector3(x, y, 0));
	}
	else if (command == "release")
		level.Release();
	else if (command == "tilt" && w.Length == 2 && float.TryParse(w[1], out float tilt))
		Input.acceleration = new Vector3(tilt, 0, 0);
	else if (command == "steering" && w.Length == 2 && int.TryParse(w[1], out int steering))
		PlayerPrefs.SetInt("steering", steering);
	else if (command == "pause" || command == "resume")
		main.GetComponent<GameController>().Pause(command == "pause");
	else if ((command == "collide" || command == "enter") && w.Length == 2 && GameObject.Find(w[1])?.GetComponent<Collider>() != null) {
		Collider other = GameObject.Find(w[1]).GetComponent<Collider>();
		if (command == "collide")
			level.truck.SendMessage("OnCollisionEnter", new Collision { collider = other });
		else
			level.truck.SendMessage("OnTriggerEnter", other);
	}
	else
		Console.WriteLine("not a command: " + line);
}

// One line of state printed after each frames command. A missing idle source reads as pitch 1, and
// a missing one-shot, target or message reads as '-'.
string Status() {
	WheelCollider front = level.car.wheels[0].GetComponent<WheelCollider>();
	GameObject[] animals = GameObject.FindGameObjectsWithTag("Animals");
	Transform target = main.GetComponent<SmoothFollow>().target;
	GameObject shown = main.GetComponent<GameController>().messages.FirstOrDefault(m => m.activeSelf);
	TextMesh text = level.counter.SecondsDisplay;
	return string.Format("time {0:F2} | animals {1}/{2} | truck {3} | camera {4} | gear {5} | torque {6} | brake {7} | steer {8} | pitch {9:F2} | sound {10} | parking {11} | game over {12} {13} | gorilla x {14:F2} | counter {15}",
		Time.time, animals.Count(a => a.GetComponent<AnimalMove>().IsEntered), animals.Length,
		level.car.rigidbody.isKinematic ? "kinematic" : "free", target == null ? "-" : target.name,
		CarController.isForwardGear ? "F" : "R", level.car.wheels[2].GetComponent<WheelCollider>().motorTorque,
		front.brakeTorque, front.steerAngle, level.car.carIdle_audio == null ? 1f : level.car.carIdle_audio.pitch,
		level.car.audio?.lastOneShot?.name ?? "-", level.truck.GetComponent<oncollision>().parkingCheck,
		GameController.isGameover, shown == null ? "-" : shown.name, GameObject.Find("Gorilla").transform.position.x,
		text.gameObject.activeSelf ? "'" + text.text + "'" : "hidden");
}
