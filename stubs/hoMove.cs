// Stand-in for the waypoint asset's mover (hoMove): walks its object along its waypoints at its speed once
// started, stops on Pause and goes on from where it was on Resume.
using UnityEngine;

public class hoMove : MonoBehaviour
{
	public Transform[] waypoints;
	public float speed = 1;
	int next;
	bool moving;

	public void StartMove() { next = 0; moving = true; }
	public void Pause() => moving = false;
	public void Resume() => moving = true;

	void Update()
	{
		if (!moving || next >= waypoints.Length) return;
		transform.position = Vector3.MoveTowards(transform.position, waypoints[next].position, speed * Time.deltaTime);
		if (transform.position == waypoints[next].position) next++;
	}
}
