/*
 * Pushes a Rigidbody along world forward at a constant, inspector-set speed.
 */
using UnityEngine;

public class areaMove : MonoBehaviour
{
    public float speed;
    public Rigidbody _area;

	void Start () {
	
	}
	
	void FixedUpdate () {
        _area.velocity = Vector3.forward *speed;
	}
}
