/*
 * Handles how one car looks, sounds and is viewed. It applies the saved paint, moves the main
 * camera between interior, bonnet and third-person views, turns the dashboard needles, plays horn
 * and blinker sounds and spawns skid marks. A camera change takes two steps: a caller sets
 * currentCamPos, then invokes OnCamPosSet, whose listener ChangeCamera does the work. Paint,
 * unlock and per-color unlock flags live in PlayerPrefs under keys built from carName, so cars
 * sharing a carName share them. Start must run before ChangeCamera, Honk or the blinker methods,
 * because it finds the camera and creates the audio sources.
 */
using UnityEngine;
using UnityEngine.Events;
public class Cars : MonoBehaviour
{
	public GameObject SkidMarksPrefab;
	public float SkidMarkWidth;
	public string carName;
	/// <summary>
	/// The unlock cost change it from the inspector not from script
	/// </summary>
	public int carUnlockCost=0;
	/// <summary>
	/// When true, Start writes the unlocked flag to PlayerPrefs through isCarUnlocked.
	/// </summary>
	[HideInInspector]
	public bool unlockedByDefualt = true;
	public Renderer body;
	public float speedMultiplier = 2;
	/// <summary>
	/// SwitchColor uses one color number to index both myMaterials and, when it is non-empty,
	/// myDecalMaterials, so that number must be valid in both arrays.
	/// </summary>
	public Material[] myMaterials;
	public Material[] myDecalMaterials;
	/// <summary>
	/// Slot in the body renderer's material array that SwitchColor overwrites with the chosen
	/// paint; myDecalMaterialNum is the matching decal slot.
	/// </summary>
	public int myMaterialNumInOrder;
	public int myDecalMaterialNum;
	public Renderer leftDoor;
	public Renderer rightDoor;
	public Renderer ralvenixLogo_1;
	public Renderer ralvenixLogo_2;
	public Renderer flag;
	/// <summary>
	/// Objects hidden in the interior and bonnet views and shown again in the other views.
	/// </summary>
	public GameObject[] ToHide;
	public int leftDoorMaterilNum;
	public int rightDoorMaterialNum;
	public GameObject character;
	public Transform interiorPoint;
	public Transform interiorPoint2;
	[HideInInspector]
	public bool overrideCam;
	[HideInInspector]
	public bool overrideCam2;
	public Transform speedometer;
	public Transform tacometer;

	[HideInInspector]
	public UnityEvent OnCamPosSet=new UnityEvent();
	public enum allCamPos
	{
		interior,
		bonet,
		normal,
		far
	}

	/// <summary>
	/// The setter only stores the value; nothing moves until OnCamPosSet is invoked.
	/// </summary>
	public allCamPos currentCamPos
	{
		set
		{
			_currentCamPos=value;
		}
		get
		{
			return _currentCamPos;
		}
	}

	allCamPos _currentCamPos;
	public VehicleControl myCar;
	CarCameras cam;
	Camera MainCam;
	public Transform steeringWheel;
	[HideInInspector]
	public Steering tempSteering;
	public float camFOV;
	private AudioSource honk;
	private AudioSource blinkerAudio;
	private float originalFov;
	public bool isConceptCar;
	public bool isPinkLambo;
	public bool isAutorizedVehicle;
	public bool isClearSightRequired;
	public bool isHeavyVehicle;

	public GameObject interior;

	/// <summary>
	/// Holds whichever car ran Awake last.
	/// </summary>
	public static Cars instance;

	void Awake()
	{
		instance = this;
		OnCamPosSet.AddListener(ChangeCamera);
	}
	/// <summary>
	/// Spawns a skid-mark object sized by SkidMarkWidth and fed every WheelCollider under the car;
	/// myCar must already be set.
	/// </summary>
	void EnableSkidmarks()
	{

		var skidMark = Instantiate(SkidMarksPrefab);
		skidMark.GetComponent<Skidmarks>().markWidth = SkidMarkWidth;
		skidMark.GetComponent<Skidmarks>()._wheels = myCar.GetComponentsInChildren<WheelCollider>();

	}
	void Start()
	{
		myCar = GetComponent<VehicleControl>();

		// Only sets the field; the camera is not moved here.
		currentCamPos = allCamPos.normal;

		if (unlockedByDefualt)
		{
			isCarUnlocked = true;
		}
		if(interiorPoint2 != null)
		{
			// Centers the bonnet camera point on the car's local X axis, keeping its height and
			// depth.
			interiorPoint2.localPosition = new Vector3(0, interiorPoint2.localPosition.y, interiorPoint2.localPosition.z);
		}
		// Stored keys that are missing read as 0, so an unsaved color is black; alpha stays 0 from
		// the default constructor.
		Color savedColor = new Color ();
		savedColor.r = PlayerPrefs.GetFloat ("ColorCodeOf5thMat_red_" + carName);
		savedColor.g = PlayerPrefs.GetFloat ("ColorCodeOf5thMat_green_" + carName);
		savedColor.b = PlayerPrefs.GetFloat ("ColorCodeOf5thMat_blue_" + carName);
		// The stored color goes onto the fifth material only when dynamic car data is loaded, the
		// last index fits its list, this car's color option is not NO_COLOR and at least five
		// materials exist.
		if (CarDynamicData.carDynamicData && RALVENIXGameConstants.Last_Current_Index < CarDynamicData.carDynamicData.SortedDynamicCars.Count) {
			
			if (CarDynamicData.carDynamicData.SortedDynamicCars.Find (x => x._CarName == carName)._ColorOption != VehicleColorTypes.NO_COLOR
				&& myMaterials.Length > 4) {
				myMaterials [4].color = savedColor;
			}

		}
		if (isPinkLambo && RALVENIXGameConstants.PinkLamboAfterSlider) {
			print ("pink lambo");
			// Goes through the property setter, so color 0 is also saved to PlayerPrefs.
			currentColor = 0;
		}
		if (body != null) {
			SwitchColor (currentColor);
		}
		if (interior != null) {
			interior.SetActive (false);
		}
		MainCam = Camera.main;
		cam = MainCam.GetComponent<CarCameras> ();
		tempSteering = FindObjectOfType(typeof(Steering)) as Steering;
		originalFov = MainCam.fieldOfView;
		// Audio sources are added only when a gameplay manager exists; elsewhere honk and
		// blinkerAudio stay null.
		if (GamePlayManager.gameManager != null) {
			honk = gameObject.AddComponent<AudioSource> ();
			honk.clip = AudioManager.instance.honkAudio;
			honk.outputAudioMixerGroup = AudioManager.instance._audioMaster.FindMatchingGroups("Master/SFX")[0];

			blinkerAudio = gameObject.AddComponent<AudioSource> ();
		
			blinkerAudio.outputAudioMixerGroup = AudioManager.instance._audioMaster.FindMatchingGroups("Master/SFX")[0];
		}
		EnableSkidmarks();
	}

	void Update()
	{
		UpdateGuages();
	}

	public void UpdateGuages()
	{
		if (UIManager.ui != null && speedometer && tacometer) {
			// Needle angle is -speed*220/80, clamped to -220..0; for example a speed of 40 gives
			// -110 degrees and any speed of 80 or more gives -220.
			speedometer.localEulerAngles = new Vector3 (speedometer.localEulerAngles.x, 0, Mathf.Clamp (-myCar.speed * 220 / 80, -220, 0));

			if (UIManager.ui.engineStarted) {
				// Angle is -rpm*220/2000, clamped to -220..-10; 1000 rpm gives -110, and at 0 rpm
				// the needle rests at -10 while the engine runs.
				tacometer.localEulerAngles = new Vector3 (tacometer.localEulerAngles.x, 0, Mathf.Clamp (-myCar.motorRPM * 220 / 2000, -220, -10));
			} else {
				// With the engine off, the tachometer needle returns to 0.
				tacometer.localEulerAngles = new Vector3 (tacometer.localEulerAngles.x, 0, 0);
			}
		}
	}

	public void ChangeCamera()
	{
		if (GamePlayManager.gameManager != null) {
			// Only the car the gameplay manager is driving reacts; other cars ignore the event.
			if (GamePlayManager.gameManager.myCar != myCar)
				return;
			// 0.8 is the third-person near plane; the interior and bonnet branches lower it to 0.1
			// and 0.4 so close geometry still renders.
			MainCam.nearClipPlane = 0.8f;
			if (currentCamPos == allCamPos.interior) {

				if (interiorPoint != null) {
					RALVENIXFirebaseHelper.LogFireBaseEvent ("screen_button_tap", "camera_view", "dash_view");
					if (interior != null) {
						interior.SetActive (true);
					}

					// Parenting the camera to the point makes it follow the car; its position and
					// rotation are copied once.
					MainCam.gameObject.transform.parent = interiorPoint;
					MainCam.gameObject.transform.position = interiorPoint.position;
					MainCam.gameObject.transform.rotation = interiorPoint.rotation;
					cam.overrideCam = true;
					MainCam.nearClipPlane = 0.1f;
					// Disables only the body renderer, so its GameObject stays active.
					body.enabled = false;
					if (leftDoor != null) 
						leftDoor.gameObject.SetActive (false);
					if (rightDoor != null)
						rightDoor.gameObject.SetActive (false);
					if (flag != null)
						flag.gameObject.SetActive (false);
					if (ToHide.Length > 0) {
						for (int i = 0; i < ToHide.Length; i++) {
							if (ToHide [i] != null) {
								ToHide [i].SetActive (false);
							}
						}
					}

					if (ralvenixLogo_1 != null) {
						ralvenixLogo_1.gameObject.SetActive (false);
						ralvenixLogo_2.gameObject.SetActive (false);
					}

					if (character != null) {
						character.SetActive (false);
					}
				}
			} else if (currentCamPos == allCamPos.bonet) {
				// Unlike the interior view, the logos stay visible here and the blinker group, the
				// parent of the first left blinker, is hidden.
				if (interiorPoint2 != null) {
					RALVENIXFirebaseHelper.LogFireBaseEvent ("screen_button_tap", "camera_view", "bonet_view");
					if (interior != null) {
						interior.SetActive (true);
					}

					MainCam.gameObject.transform.parent = interiorPoint2;
					MainCam.gameObject.transform.position = interiorPoint2.position;

					MainCam.gameObject.transform.rotation = interiorPoint2.rotation;
					cam.overrideCam = true;
					MainCam.nearClipPlane = 0.4f;

					body.enabled = false;
					if (leftDoor != null) 
						leftDoor.gameObject.SetActive (false);
					if (rightDoor != null)
						rightDoor.gameObject.SetActive (false);
					if (flag != null)
						flag.gameObject.SetActive (false);
					if (ToHide.Length > 0) {
						for (int i = 0; i < ToHide.Length; i++) {
							if (ToHide [i] != null) {
								ToHide [i].SetActive (false);
							}
						}
					}

					if (character != null) {
						character.SetActive (false);
					}
					if (myCar.leftBlinker.Length>0) {
						myCar.leftBlinker[0].transform.parent.gameObject.SetActive(false);
					}
				}
			} else {
				// Covers both normal and far: the camera is reparented to the car's parent,
				// overrideCam is cleared, every hidden part is shown again and the interior is
				// hidden.
				RALVENIXFirebaseHelper.LogFireBaseEvent ("screen_button_tap", "camera_view", "third_person_view");
				MainCam.gameObject.transform.parent = transform.parent;
				cam.overrideCam = false;

				body.enabled = true;
				if (leftDoor != null) 
					leftDoor.gameObject.SetActive (true);
				if (rightDoor != null)
					rightDoor.gameObject.SetActive (true);
				if (flag != null)
					flag.gameObject.SetActive (true);
				if (ToHide.Length > 0) {
					for (int i = 0; i < ToHide.Length; i++) {
						if (ToHide [i] != null) {
							ToHide [i].SetActive (true);
						}
					}
				}
				if (ralvenixLogo_1 != null) {
					ralvenixLogo_1.gameObject.SetActive (true);
					ralvenixLogo_2.gameObject.SetActive (true);
				}
				if (character != null) {
					character.SetActive (true);
				}
				if (interior != null) {
					interior.SetActive (false);
				}
				if (myCar.leftBlinker.Length>0) {
					myCar.leftBlinker[0].transform.parent.gameObject.SetActive(true);
				}
			}
		}
	}

	public void Honk(){
		// Needs the source created in Start, which exists only when a gameplay manager was
		// present.
		honk.clip = AudioManager.instance.honkAudio;
		honk.PlayOneShot (honk.clip);
	}

	public void StartBlinker(){
		blinkerAudio.clip = AudioManager.instance.blipAudio;

		// First blip after 0.5 s, then every 0.5 s; each call schedules one more repeat.
		InvokeRepeating ("PlayBlinkerAudio", .5f, .5f);
	}

	public void StopBlinker(){
		// Cancels every pending repeat of PlayBlinkerAudio at once.
		CancelInvoke ("PlayBlinkerAudio");
	}

	void PlayBlinkerAudio(){
		blinkerAudio.PlayOneShot (AudioManager.instance.blipAudio);
	}

	public void SwitchColor(int num)
	{
		// Concept cars keep their paint, and nothing is saved for them.
		if (isConceptCar)
			return;

		// Renderer.materials returns a copy, so the array is edited and then assigned back.
		Material[] newMats = body.GetComponent<Renderer> ().materials;
		if(myMaterialNumInOrder<newMats.Length)

		newMats [myMaterialNumInOrder] = myMaterials [num];

		if (myDecalMaterials.Length > 0) {
			newMats [myDecalMaterialNum] = myDecalMaterials [num];
		}
		body.GetComponent<Renderer> ().materials = newMats;

		// Only numbers 0 to 4 are saved; for example, 6 is applied but the stored color is
		// unchanged.
		if (num < 5) {
			currentColor = num;
		}
		if (leftDoor != null) {
			Material[] leftDoorMaterials = leftDoor.GetComponent<Renderer> ().materials;
			leftDoorMaterials [leftDoorMaterilNum] = myMaterials [num];
			leftDoor.GetComponent<Renderer> ().materials = leftDoorMaterials;
		}

		if (rightDoor != null) {
			Material[] rightDoorMaterials = rightDoor.GetComponent<Renderer> ().materials;
			rightDoorMaterials [rightDoorMaterialNum] = myMaterials [num];
			rightDoor.GetComponent<Renderer> ().materials = rightDoorMaterials;
		}
	}

	/// <summary>
	/// Stored per car under carName + "Color Number", default 0; the setter saves immediately.
	/// </summary>
	public int currentColor
	{
		set
		{
			PlayerPrefs.SetInt(carName+"Color Number"  , value);
			PlayerPrefs.Save();
		}

		get
		{
			return PlayerPrefs.GetInt (carName+"Color Number" , 0);
		}
	}

	public bool isCarUnlocked
	{
		set
		{
			PlayerPrefs.SetInt(carName+"unlocked"  , value?1:0);
			PlayerPrefs.Save();
		}

		get
		{
			// A zero unlock cost reports the car unlocked whatever is stored.
			if (carUnlockCost == 0) {
				return true;
			}
			return PlayerPrefs.GetInt (carName + "unlocked" , 0) == 1;
		}
	}

	/// <summary>
	/// Per-color unlock flags, each in its own key; they read locked when missing.
	/// </summary>
	public bool isColor2Unlocked
	{
		set
		{
			PlayerPrefs.SetInt(carName+"Color2 unlocked"  , value?1:0);
			PlayerPrefs.Save();
		}

		get
		{
			return PlayerPrefs.GetInt (carName+"Color2 unlocked" , 0) == 1;
		}
	}


	public bool isColor3Unlocked
	{
		set
		{
			PlayerPrefs.SetInt(carName+"Color3 unlocked"  , value?1:0);
			PlayerPrefs.Save();
		}

		get
		{
			return PlayerPrefs.GetInt (carName+"Color3 unlocked" , 0) == 1;
		}
	}

	public bool isColor4Unlocked
	{
		set
		{
			PlayerPrefs.SetInt(carName+"Color4 unlocked"  , value?1:0);
			PlayerPrefs.Save();
		}

		get
		{
			return PlayerPrefs.GetInt (carName+"Color4 unlocked" , 0) == 1;
		}
	}
}

/// <summary>
/// Serializable holder for a single texture.
/// </summary>
[System.Serializable]
public class Pallete
{
	public Texture myColor;
}
