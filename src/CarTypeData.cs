/*
 * Holds camera settings for the driving, character and garage views of one vehicle type as an
 * editable asset.
 */
using UnityEngine;

[CreateAssetMenu(menuName="CarTypeConfiguration/CarType")]

public class CarTypeData : ScriptableObject {
	[HeaderAttribute("IN GAME CAMERA")]
	public float _pitchAngle=-0.5f;
	public float _height=1.3f;
	public float _yawAngle_side_initial=160f;
	public float _inGameFOV=45;
	public float _distance=6f;

	[HeaderAttribute("Character Camera")]
	public float _charactercampitchAngle=-1.3f;
	public float _charactercamheight=1.5f;
	public float _characteryawangle=110f;
	public float _characterdistance=6f;


	[HeaderAttribute("GARAGE CAMERA")]
	public Vector3 _camTargetPositon = new Vector3 (-0.43f, -2.06f, -11.95f);
	public float _garageFOV=45;

	/// <summary>
	/// Restores most field defaults but leaves _distance, _characteryawangle and _characterdistance
	/// as they are.
	/// </summary>
	public void Init()
	{
		_pitchAngle = -0.5f;
		_height = 1.3f;
		_charactercampitchAngle=-1.3f;
		_charactercamheight=1.5f;
		_yawAngle_side_initial = 160f;
		_inGameFOV = 45;
		_camTargetPositon = new Vector3 (-0.43f, -2.06f, -11.95f);
		_garageFOV = 45;
	}

}
