/*
 * Drives the vehicle from on-screen controls. Each unpaused frame it raycasts mouse or touch input
 * through hcamera against the Gas, Break, Gearlevel, start and horn objects, and turns the hits
 * into apply_gas and apply_brakes. Those flags become motor torque, brake torque and steer angle
 * on the four WheelColliders in wheels, and the wheel meshes are spun from collider rpm. Steering
 * comes from the steer field or the accelerometer, chosen by the "steering" PlayerPrefs value.
 * Start must run before Update, since it finds the controls, places them on screen and creates the
 * idle AudioSource that Update changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarController: MonoBehaviour {
	public enum speedSet{
		truck,
		Car
	}
	
	public Transform[] frontwheels;
	/// <summary>
	/// All four meshes are spun from collider 3's rpm.
	/// </summary>
	public Transform[] rearwheels;
	/// <summary>
	/// Entries 0 and 1 are steered, 2 and 3 always get drive torque, and all four get brake torque;
	/// GetCollider reads the WheelCollider from each entry.
	/// </summary>
	public Transform[] wheels;
	/// <summary>
	/// Two meshes turned to the steer angle of colliders 0 and 1.
	/// </summary>
	public Transform[] frdisks;
	/// <summary>
	/// Four meshes, each spun from the collider with the same index.
	/// </summary>
	public Transform[] tyre;
	public Transform[] handle;
	GameObject car;
	public Vector3 Center_of_Mass;
	public Vector3 Center_of_Mass_Break;
	public float power;
	public float brake;
	public float steer;
	/// <summary>
	/// Scales the ±0.3 throttle, so at the default 30 the drive torque is ±9.
	/// </summary>
	public float enginePower = 30f;
	public float maxSteer = 30f;
	public float divider = 30f;
	/// <summary>
	/// Static so gearAnimation can read and reset it; true means power is positive.
	/// </summary>
	public static bool isForwardGear;
	int keypressed;
	public GameObject gas;
	public GameObject breakpad;
	public static GameObject gear;
	public GameObject gear_base;
	private Camera hcamera;
	private bool front;
	private bool back;
	private bool apply_gas=false;
	private bool apply_brakes=false;
	private bool isPaused = false;
	private bool animat=false;
	private CarController carscript;
	private Vector3 v3StartRot;
	private Vector2 v2Axis;
	private float fStartAngle;
	private bool flag=false;
	private Vector2 lastMousePosition;
	public float totalRotation;
	private bool reachedMaxRotation = false;
	private bool isMouseUp=false;
	private string gearstring="Forward";
	private RuntimePlatform platform;
	private RaycastHit hitt;
	public int i;
	private RaycastHit hit;
	private RaycastHit hit2;
	private Ray ray;
	private bool isCollisionEnable = true;
	private bool isGameOver = false;
	WheelHit whit;
	public bool isFourWheelDrive=false;
	public bool isGameStart;
    public AudioClip sound_carIdle;
    public AudioSource carIdle_audio;
	public AudioClip crashsound;
	/// <summary>
	/// Update sets isCollisionEnable back to true once more than 0.5 seconds have passed since this
	/// time.
	/// </summary>
	float timeToCollide;
	Texture2D handleTexture;
	GameObject trailer;
	/// <summary>
	/// Cleared by StartEngine; the mouse path checks it before playing the horn.
	/// </summary>
	private bool EngineStart = true;
	
	public Sprite OnButton;
	public Sprite OffButton;
	public Camera InsideCamera;
	RaycastHit hitinside;
	public GameObject startButton;
	bool StartTheCar=false;
	public bool soundPlay = true;
	public bool soundStopFlag = true;
	public AudioClip Carignition;
	public GameObject StartTheCarText;
	string previousCollider=string.Empty;
	public GameObject hornButton;
	public AudioClip hornSound;
	/// <summary>
	/// Brake torque as a fraction of rigidbody mass; Start sets 0.1, so a 1000 kg body gets 100.
	/// </summary>
	public float Brake;
	[SerializeField]
	public speedSet ST;
	private bool touchDown;

	/// <summary>
	/// Finds the controls and trailer by name, so objects named back_body, Gas, Break, Gearlevel,
	/// Gear_Base and gear must exist in the scene.
	/// </summary>
	void Start () {
		trailer=GameObject.Find("back_body");
        gas=GameObject.Find("Gas");
        breakpad = GameObject.Find("Break");
        gear = GameObject.Find("Gearlevel");
        gear_base = GameObject.Find("Gear_Base");
        Brake = 0.1f;
        timeToCollide = Time.timeSinceLevelLoad;
		isCollisionEnable = true;
		rigidbody.centerOfMass = Center_of_Mass;
		// The trailer gets the same center of mass as the car.
		trailer.GetComponent<Rigidbody>().centerOfMass = Center_of_Mass;
		// Starts in forward gear, and the lever animation is set to match.
		isForwardGear =true;
		gear.transform.animation.Play("GearUpAnimation");
		apply_gas = false;
		apply_brakes = false;
		// The OS X and Windows editors take the mouse path below; iPhone and Android clear input when
		// no finger is down.
		platform = Application.platform;
		carscript = (CarController)transform.GetComponent("CarController");
		flag = false;
		breakpad.transform.localScale = new Vector3(7.5f, 7.5f, 7.0f);
		gas.transform.localScale = new Vector3(4.0f, 4.0f, 4.0f);
		// Converts the pedal to screen space, pins its x at Utils.getX(70) from the right edge
		// while keeping y and depth, and converts back.
		Vector3 screenPoint = Camera.main.WorldToScreenPoint(gas.transform.position);
		screenPoint.x = Screen.width - Utils.getX(70);
		Vector3 worldPoint = Camera.main.ScreenToWorldPoint(screenPoint);
		gas.transform.position = worldPoint;
		
		screenPoint = Camera.main.WorldToScreenPoint(breakpad.transform.position);
		// The brake sits further in from the right edge than the gas, at Utils.getX(180).
		screenPoint.x = Screen.width - Utils.getX(180);
		worldPoint = Camera.main.ScreenToWorldPoint(screenPoint);
		
		breakpad.transform.position = worldPoint;
		
		screenPoint = Camera.main.WorldToScreenPoint(GameObject.Find("gear").transform.position);
		screenPoint.x = Screen.width - Utils.getX(80);
		worldPoint = Camera.main.ScreenToWorldPoint(screenPoint);
		GameObject.Find("gear").transform.position = worldPoint;
		int i;
        // If more than one camera is named hcamera, the last one found is kept.
        for (i = 0; i < Camera.allCameras.Length; i++)
        {
            if (Camera.allCameras[i].name == "hcamera")
            {
                hcamera = Camera.allCameras[i];
            }
        }
        handleTexture = (Texture2D)Resources.Load("handle", typeof(Texture2D));
       
        // The idle loop gets its own AudioSource, added here and starting two seconds after Start.
        carIdle_audio = gameObject.AddComponent<AudioSource>();
        carIdle_audio.clip = sound_carIdle;
        carIdle_audio.playOnAwake = false;
        carIdle_audio.rolloffMode = AudioRolloffMode.Linear; 

        carIdle_audio.volume = 0.6f;
        carIdle_audio.loop = true; 
        carIdle_audio.PlayDelayed(2);
    }
	
	/// <summary>
	/// Only sets the two flags; SoundStop sets them the other way and also stops the idle loop.
	/// </summary>
	public void SoundPlayOneTime()
	{
		soundPlay = false;
		soundStopFlag = true;
	}
	
	public void SoundStop()
	{
		carIdle_audio.Stop();
		soundStopFlag = false;
		soundPlay = true;
	}
	
	/// <summary>
	/// Shows or hides all four driving controls together.
	/// </summary>
	public void isGameStarted(bool started)
	{
		isGameStart = started;
		gas.SetActive(started);
		breakpad.SetActive(started);
		gear.SetActive(started);
		gear_base.SetActive(started);
		
	}

	void Update () {
		if(!isPaused && !isGameOver ){
			{
				ray = hcamera.ScreenPointToRay(Input.mousePosition);
				if(Input.touchCount > 0)
				{
					ray = hcamera.ScreenPointToRay(Input.GetTouch(0).position);
				}
				// Reset each frame, so the shifted brake center of mass lasts only while braking.
				rigidbody.centerOfMass = Center_of_Mass;
				// Both pedals go back to their rest tilt; the one in use is tilted to 65 further
				// down.
				gas.transform.localRotation = Quaternion.Euler (90, 180, 0);
				breakpad.transform.localRotation = Quaternion.Euler (90, 180, 0);
				// Power and brake are rebuilt from zero every frame out of the apply flags.
				power = 0.0f;
				brake = 0.0f;
				int i = 0;
				int j = Input.touchCount;
				if (j == 0) {
					if(platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer) {		
						power = 0.0f;
						brake = 0.0f;		
						apply_brakes = false;
						apply_gas = false;
					}
				}
				touchDown = false;
				if(platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor){
					ray = hcamera.ScreenPointToRay(Input.mousePosition);
					if(Physics.Raycast(ray, out hit)) {
						// Gas is checked while the button is held, but brake, start and gear act
						// only on the press frame; brake then stays set until release.
						if(Input.GetMouseButton (0)) {
							if (hit.collider.gameObject == hornButton && EngineStart == false) {
								audio.PlayOneShot(hornSound);
							}
							if (hit.collider.gameObject.name == "Gas") {
								apply_gas = true;
								apply_brakes = false;
								touchDown =true;		
							}
						}
						if(Input.GetMouseButtonDown (0)){
							if (hit.collider.gameObject == startButton) {
								StartEngine();
							}
							if (hit.collider.gameObject.name == "Break"){
								apply_brakes = true;
								apply_gas = false;
							}
							// Each press flips the gear and plays the animation for the new
							// direction.
							if (hit.collider.gameObject.name == "Gearlevel") {
								if(isForwardGear) {
									hit.collider.gameObject.animation.Play ("GearDownAnimation");
								}
								else {
									hit.collider.gameObject.animation.Play("GearUpAnimation");
								}
								isForwardGear = !isForwardGear;
							}
						}
						if(Input.GetMouseButtonUp (0)) {
							if(Physics.Raycast(ray, out hit)){
								if (hit.collider.gameObject.name == "Gas" || hit.collider.gameObject.name == "Break") {		
									power = 0.0f;
									brake = 0.0f;			
									apply_brakes = false;
									apply_gas = false;
								}
							}
						}
					}
					// Gas and brake are held only while the button is down, wherever it is let go.
					if(Input.GetMouseButtonUp (0)) {
						apply_brakes = false;
						apply_gas = false;
					}
					// Pitch climbs 0.01 a frame while gas is held, so going from 1.0 past 1.4
					// takes about 41 frames; once released it falls 0.02 a frame while above 1.
					if(touchDown) {
						if(carIdle_audio.pitch <=1.4f)
							carIdle_audio.pitch +=0.01f;
					}
					else if(!touchDown){
						if(carIdle_audio.pitch > 1f)
						{
							carIdle_audio.pitch -=0.02f;	
						}
						else if(carIdle_audio.pitch <0f)
						{
							carIdle_audio.pitch =0f;
						}
							
					}
				}
				else {
					// First pass over touches: Began starts actions as on the mouse path, and
					// Ended over Gas or Break clears both.
					for (; i < j && !isGameOver; i++) {
						var touch = Input.GetTouch (i);
						ray =hcamera.ScreenPointToRay (touch.position);
						if (Physics.Raycast (ray, out hit)) {
							if(touch.phase == TouchPhase.Began) {
								if (hit.collider.gameObject == startButton) {
									StartEngine();
								}
								if (hit.collider.gameObject == hornButton && StartTheCar == true) {
									audio.PlayOneShot(hornSound);
								}
								if (hit.collider.gameObject.name == "Gas") {
									apply_gas = true;
									apply_brakes = false;
									touchDown =true;		
								}
								if (hit.collider.gameObject.name == "Break"){
									apply_brakes = true;
									apply_gas = false;
								}
								if (hit.collider.gameObject.name == "Gearlevel") {
									if(isForwardGear) {
										hit.collider.gameObject.animation.Play ("GearDownAnimation");
									}
									else {
										hit.collider.gameObject.animation.Play("GearUpAnimation");
									}
									isForwardGear = !isForwardGear;
								}
							}
							if (touch.phase == TouchPhase.Ended) {
								if (hit.collider.gameObject.name == "Gas" || hit.collider.gameObject.name == "Break") {		
									power = 0.0f;
									brake = 0.0f;			
									apply_brakes = false;
									apply_gas = false;
								}
							}
						}
					}
					// Second pass sets touchDown if any current touch, in any phase, is over Gas,
					// so a held finger keeps counting.
					touchDown = false;
					i = 0;
					for(;i < j && !isGameOver;i++){
						var touch = Input.GetTouch(i);
						ray = hcamera.ScreenPointToRay(touch.position);
						if(Physics.Raycast(ray, out hit)){
							if (hit.collider.gameObject.name == "Gas") {
								touchDown =true;
								break;
							}
						}
					}
					// While gas is held and pitch is at most 1.4, gas is applied again each frame.
					// After release, gas is cleared only while pitch is still at least 1; both
					// branches need the idle audio to be playing.
					if(carIdle_audio.isPlaying && touchDown) {
						if(carIdle_audio.pitch <=1.4f){
							carIdle_audio.pitch +=0.01f;
							apply_gas = true;
							apply_brakes = false;
						}
					}
					else if(carIdle_audio.isPlaying && !touchDown &&
					        carIdle_audio.pitch >=1f)
					{
						carIdle_audio.pitch -=0.02f;	
						power = 0.0f;
						brake = 0.0f;
						apply_gas = false;
					}
					
				}
				// Gas takes priority: when both flags are set, no brake torque is applied.
				if(apply_gas) {
					gas.transform.localRotation = Quaternion.Euler (65, 180, 0);
					if(isForwardGear) {
						power = 0.3f;
					}
					else {
						power = -0.3f;
					}
					
				}
				else if(apply_brakes)
				{
					breakpad.transform.localRotation = Quaternion.Euler (65, 180, 0);
					rigidbody.centerOfMass = Center_of_Mass_Break;
					// For example, a 1200 kg body with Brake 0.1 gets 120 brake torque on every
					// wheel.
					brake = (rigidbody.mass *Brake);
				}
				power = power * enginePower;
				// Mode 0 uses the steer field; otherwise accelerometer x is scaled by 20, so a
				// tilt of 0.5 gives 10 degrees.
				if(PlayerPrefs.GetInt("steering") == 0){
					GetCollider(0).steerAngle = steer;
					GetCollider(1).steerAngle = steer;
                }
				else
				{
					GetCollider(0).steerAngle = (Input.acceleration.x*20f);
					GetCollider(1).steerAngle = (Input.acceleration.x*20f);
				}
				// While braking, no wheel gets drive, so brake and throttle never push against each
				// other.
				if(brake > 0)
				{
					GetCollider(0).brakeTorque = brake;
					GetCollider(1).brakeTorque = brake;
					GetCollider(2).brakeTorque = brake;
					GetCollider(3).brakeTorque = brake;
					GetCollider(0).motorTorque = 0.0f;
					GetCollider(1).motorTorque = 0.0f;
					GetCollider(2).motorTorque = 0.0f;
					GetCollider(3).motorTorque = 0.0f;
				}
				else {
					GetCollider(0).brakeTorque = 0.0f;
					GetCollider(1).brakeTorque = 0.0f;
					GetCollider(2).brakeTorque = 0.0f;
					GetCollider(3).brakeTorque = 0.0f;
					
					// The rear colliders are always driven; the front ones only when
					// isFourWheelDrive is set.
					GetCollider(2).motorTorque = power;
					GetCollider(3).motorTorque = power;
					if(isFourWheelDrive) {
						GetCollider(0).motorTorque = power;
						GetCollider(1).motorTorque = power;
					}
				}
				// The disks follow the same steering source as the colliders.
				if(PlayerPrefs.GetInt("steering") == 0){
					frdisks[0].localRotation = Quaternion.Euler(0.0f, GetCollider(0).steerAngle, 0.0f);
					frdisks[1].localRotation = Quaternion.Euler(0.0f, GetCollider(1).steerAngle, 0.0f);
				}
				else{
					frdisks[0].localRotation = Quaternion.Euler(0.0f, Input.acceleration.x*20f, 0.0f);
					frdisks[1].localRotation = Quaternion.Euler(0.0f, Input.acceleration.x*20f, 0.0f);
				}
				// Multiplying rpm by 6 gives degrees per second (360 / 60), so 100 rpm turns a
				// mesh 600 degrees a second.
				tyre[0].Rotate( GetCollider(0).rpm * 6.0f * Time.deltaTime, 0.0f, 0.0f );
				tyre[1].Rotate( GetCollider(1).rpm * 6.0f * Time.deltaTime, 0.0f, 0.0f );
				tyre[2].Rotate( GetCollider(2).rpm * 6.0f * Time.deltaTime, 0.0f, 0.0f );
				tyre[3].Rotate( GetCollider(3).rpm * 6.0f * Time.deltaTime, 0.0f, 0.0f );
				rearwheels[0].Rotate(GetCollider(3).rpm * 6.0f * Time.deltaTime, 0.0f, 0.0f );
				rearwheels[1].Rotate(GetCollider(3).rpm * 6.0f * Time.deltaTime, 0.0f, 0.0f );
				rearwheels[2].Rotate(GetCollider(3).rpm * 6.0f * Time.deltaTime, 0.0f, 0.0f );
				rearwheels[3].Rotate(GetCollider(3).rpm * 6.0f * Time.deltaTime, 0.0f, 0.0f );
				// Turns collisions back on 0.5 seconds after timeToCollide.
				if(Time.timeSinceLevelLoad-timeToCollide > 0.5f && !isCollisionEnable) {
					isCollisionEnable = true;
				}
			}
		}
	}
	
	/// <summary>
	/// The start button: lets the horn sound on both input paths, plays the ignition once and hides
	/// the start text.
	/// </summary>
	void StartEngine() {
		StartTheCar = true;
		EngineStart = false;
		audio.PlayOneShot(Carignition);
		StartTheCarText.SetActive(false);
	}
	
	public void stopAllSounds()
	{
        carIdle_audio.Stop();
    }
	
	/// <summary>
	/// Looks up the component again on each call.
	/// </summary>
	private WheelCollider GetCollider (int n) {
		return wheels[n].gameObject.GetComponent<WheelCollider>();
	}
	
	/// <summary>
	/// Besides setting the flag, it zeroes drive and holds every wheel with brake torque of 0.071
	/// times mass, so a 1000 kg body gets 71.
	/// </summary>
	private void Pause (bool val) {
		isPaused = val;
		power = brake = 0f;
		apply_brakes = apply_gas = false;
		GetCollider(0).brakeTorque = rigidbody.mass * 0.071f;
		GetCollider(1).brakeTorque = rigidbody.mass * 0.071f;
		GetCollider(2).brakeTorque = rigidbody.mass * 0.071f;
		GetCollider(3).brakeTorque = rigidbody.mass * 0.071f;
		GetCollider(0).motorTorque = 0.0f;
		GetCollider(1).motorTorque = 0.0f;
		GetCollider(2).motorTorque = 0.0f;
		GetCollider(3).motorTorque = 0.0f;	
	}
	
	private void SetGameOverWithCrash (bool val) {
		isGameOver = val;
	}
	
	/// <summary>
	/// Only acts in reverse: it plays the up animation and sets forward gear again.
	/// </summary>
	public static void gearAnimation() {
		if(isForwardGear == false) {
			gear.transform.animation.Play("GearUpAnimation");
			isForwardGear = true;
		}
	}
	
	/// <summary>
	/// Looks only at the first touch.
	/// </summary>
	private bool isTouchDown() {
		if (Input.touchCount > 0) {
			if (Input.GetTouch(0).phase == TouchPhase.Began) {
				return true;	
			}
		}
		return false;
	}
	
	/// <summary>
	/// Looks only at the first touch.
	/// </summary>
	private bool isTouchMoved() {
		if (Input.touchCount > 0) {
			if (Input.GetTouch(0).phase == TouchPhase.Moved) {
				return true;
			}	
		}
		return false;
	}
	
	/// <summary>
	/// Looks only at the first touch.
	/// </summary>
	private bool isTouchEnded() {
		if (Input.touchCount > 0) {
			if (Input.GetTouch(0).phase == TouchPhase.Ended) {
				return true;
			}	
		}
		return false;
	}
}
