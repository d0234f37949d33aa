/*
 * Each frame in the GameStart state, places the camera behind a target transform, smoothing its
 * yaw with SmoothDampAngle and its height with Lerp, then aims it at a point lookAtHeight above
 * the target. Two preset methods change the target's local offset, the distance and the height.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour {
	public Transform target;
	public float lookAtHeight;
	public Rigidbody parentRigidbody;
	public float distanceSnapTime;
	public float distanceMultiplier;
	private Vector3 lookAtVector;
	public float lookatbias;
	private float usedDistance;
	private float wantedRotationAngle;
	private float wantedHeight;
	private float currentRotationAngle;
	private float currentHeight;
	private Quaternion currentRotation;
	private Vector3 wantedPosition;

	public float distance = 20.0f;
	public float height= 5.0f;
	public float heightDamping= 2.0f;
	public float rotationSnapTime= 0.3f;

	public Transform backgroup;


	float yVelocity;
	float zVelocity;

	void Start() {    
	}

	void LateUpdate() {

		if (GameState.m_currentState == GameState._currentState.GameStart) {

		// With no target yet, it is looked up by name and this frame is skipped.
		if (target == null) {
				target = GameObject.Find ("CameraCenter(Clone)").transform;
				return;
			}

			lookAtVector = new Vector3 (0, lookAtHeight, 0);
			wantedHeight = target.position.y + height;
			currentHeight = transform.position.y;
	
			wantedRotationAngle = target.eulerAngles.y;
			currentRotationAngle = transform.eulerAngles.y;

			// SmoothDampAngle turns the short way across 0/360 degrees; yVelocity carries its
			// speed between frames.
			currentRotationAngle = Mathf.SmoothDampAngle(currentRotationAngle, wantedRotationAngle, ref yVelocity, rotationSnapTime);

			// With heightDamping 2 at 60 fps, each frame closes about 3% of the height gap.
			currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

			wantedPosition = target.position;
			wantedPosition.y = currentHeight;

			// At yaw 0 and distance 20, this puts the camera 20 units along negative z from the
			// target.
			wantedPosition += Quaternion.Euler(0, currentRotationAngle, 0) * new Vector3(0, 0, -distance);

			transform.position = wantedPosition;

			transform.LookAt(target.position + lookAtVector);
		}

	}

	void LargerDistance() {
		target.localPosition = new Vector3 (0, 0f, 6.32f);
		distance = 20.75f;

		height = 6.9f;
	}
	void NearDisntance() {
		target.localPosition = new Vector3(0, 2.22f, -3.5f);
		distance = 2.86f;
		height = 0.65f;
	}
}
