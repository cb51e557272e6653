using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// Rotates this object by mouse drag; Update starts a drag only in the car select scene,
/// OnMouseDown on any click on its collider.
/// </summary>
public class DragMouseOrbit : MonoBehaviour {

    public float _sensitivity;
    private Vector3 _mouseReference;
    private Vector3 _mouseOffset;
    private Vector3 _rotation;
    private bool _isRotating;
    public float minCameraLimit;
    public Transform cam;
    public Vector3 originalPos;
    public Quaternion originalRot;
    private bool reset = false;
    public float smoothing = 10.0f;
    // Use this for initialization
    void Start() {
        _rotation = Vector3.zero;
    }

    // Update is called once per frame
    void Update() {

        if (Input.GetMouseButtonDown(0)) {
            if (GameConstants.constants.currentScene == GameConstants.Scenes.CAR_SELECT) {
                _isRotating = true;
            }
            // The reference is updated on every press even when not rotating, so a later drag
            // starts with no jump.
            _mouseReference = Input.mousePosition;
        }
        if (_isRotating) {
            // offset
            _mouseOffset = (Input.mousePosition - _mouseReference);

            // apply rotation
            _rotation.y = _mouseOffset.x * _sensitivity;
            // Vertical mouse movement is inverted so dragging up tilts the view down.
            _rotation.x = -_mouseOffset.y * _sensitivity;

            // rotate
            Vector3 rot = transform.eulerAngles;
            // eulerAngles gives 0 to 360, so a small negative tilt reads as about 359: it is taken
            // as below zero, for the clamp and for the smoothing's start.
            if (rot.x > 180) rot.x -= 360;
            Vector3 current = rot;

            rot += _rotation;

            // Pitch stays within 0 to 30 degrees.
            rot.x = Mathf.Clamp(rot.x, 0, 30);



            // Moves only part of the way toward the target each frame; at smoothing 10 and 60 fps
            // that is about 17% per frame.
            transform.eulerAngles = Vector3.Lerp(current, rot, smoothing * Time.deltaTime);


            // store mouse
            _mouseReference = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0)) {
            _isRotating = false;
        }

    }

    void OnMouseDown() {
        // rotating flag
        _isRotating = true;

        // store mouse
        _mouseReference = Input.mousePosition;
    }

    void OnMouseUp() {
        _isRotating = false;
    }

    public void ResetCam() {
        reset = true;
        // Loads scene index 1 after a 1.1 s delay.
        Invoke("Back", 1.1f);
    }

    void Back() {
        Application.LoadLevel(1);
    }
}
