/*
 * Each frame, slides this object in a straight line toward target at speed units per second.
 */
using UnityEngine;

public class Civillian_Move : MonoBehaviour {

	public  Transform target;	
	public float speed;


	void Start () {
	
	}
	

	void Update () {
	
		float Step = speed * Time.deltaTime;
		transform.position = Vector3.MoveTowards (transform.position, target.position, Step);

	}
}
