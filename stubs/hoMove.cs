// Stand-in for the waypoint-mover asset's hoMove: only the members the game calls.
// Each frame, enabled and not paused or stopped, it moves its transform toward the current
// waypoint at speed, goes on to the next on arrival and stays at the last.
using UnityEngine;

public class hoMove : MonoBehaviour
{
	public Transform[] waypoints;	// set by the scene
	public float speed = 2f;

	private int currentPoint;
	private bool paused, stopped;

	void Update()
	{
		if (paused || stopped || waypoints == null || currentPoint >= waypoints.Length)
			return;
		Vector3 target = waypoints[currentPoint].position;
		transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		if (transform.position == target)
			currentPoint++;
	}

	public void Pause() { paused = true; }
	public void Resume() { paused = false; }
	public void Stop() { stopped = true; }
	public void ChangeSpeed(float value) { speed = value; }
}
