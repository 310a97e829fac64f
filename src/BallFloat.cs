/*
 * Moves the object between begin and end at speed units per second, turning back when its y equals
 * that end's y, and spins it tilt degrees each frame around its up axis.
 */
using UnityEngine;

public class BallFloat : MonoBehaviour {
	public float speed;
	public float tilt;
	private Vector3 target;
	public Vector3 begin;
	public Vector3 end;
	// Use this for initialization
	void Start () {
		target = end;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = Vector3.MoveTowards (transform.position, target, Time.deltaTime * speed);
		if (transform.position.y == end.y) {
			target = begin;
		}else if (transform.position.y == begin.y) {
			target = end;
		}
		transform.Rotate (Vector3.up * tilt);
	}
}
