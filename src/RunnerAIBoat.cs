using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drives the rival boat: each frame picks a junction branch on the side away from the player, and
/// after a delay lobs obstacles when the player is inside its forward view cone.
/// </summary>
[RequireComponent(typeof(Runner))]
public class RunnerAIBoat : MonoBehaviour {
	public float viewConeDistance = 60.0f;
	public float coneAngle = 20.0f;
	public float delayDropObstacles = 5.0f;
	
	public Transform boat;
	public Transform obstacles;
	
	private Runner m_runner;
	private Track m_track;
	private Track m_previous;
	
	private GameObject m_player;
	
	private ObstacleFactory m_factory;
	private Vector3 m_target;
	
	private DropObstacles drop;
	private BoatRotation m_boatRotation;
	
	private bool m_run;

	
	void Awake()
	{
		m_runner = GetComponent<Runner>();
		
		m_player = GameObject.FindGameObjectWithTag("Player");
		m_boatRotation = transform.parent.gameObject.GetComponentInChildren<BoatRotation>();
		m_factory = FindObjectOfType(typeof(ObstacleFactory)) as ObstacleFactory;
		
		if (obstacles == null && boat != null)
		{
			obstacles = boat.Find("Obstacles");
		}
	}
	
	/// <summary>
	/// Idempotent toggle; m_run guards against starting a second Behavior coroutine or stopping one
	/// that is not running.
	/// </summary>
	public void RunBehavior(bool e)
	{
		if (e && !m_run)
		{
			m_run = true;
			StartCoroutine("Behavior");
		}
		else if (!e && m_run)
		{
			StopCoroutine("Behavior");
			StopCoroutine("WaitEndOfTrack");
			StopCoroutine("DropObstacles");
			
			m_run = false;
		}
	}
	
	/// <summary>
	/// Track steering starts at once, obstacle dropping only after delayDropObstacles seconds.
	/// </summary>
	IEnumerator Behavior()
	{
		if (m_runner)
		{
			StartCoroutine("WaitEndOfTrack");
		}
		
		yield return new WaitForSeconds(delayDropObstacles);
		
		StartCoroutine("DropObstacles");
	}
	
	/// <summary>
	/// Re-reads the runner's track and re-picks a direction every frame; the chain ends once the
	/// runner has no track.
	/// </summary>
	IEnumerator WaitEndOfTrack()
	{
		m_track = m_runner.track; //the track the runner is currently on
		m_runner.directionWeight = GetDirectionFromPlayer();
		
		yield return 0;
		
		if (m_track != null)
		{
			StartCoroutine("WaitEndOfTrack");
		}
	}
	
	/// <summary>
	/// Returns 0 when there are no branches. Callers must not pass a null list here;
	/// GetIntersections returns null without a track or joint.
	/// </summary>
	int GetRandomIntersection()
	{
		List<int> intersections = GetIntersections();
		
		if (intersections.Count == 0)
		{
			return 0;
		}
		
		intersections.Shuffle();
		
		return intersections[0];
	}
	
	/// <summary>
	/// Connection slot i maps to direction i - 1, so slots 0, 1, 2 give -1, 0, +1; empty slots are
	/// skipped.
	/// </summary>
	List<int> GetIntersections()
	{
		if (m_track == null || m_track.joint == null)
		{
			return null;
		}
		
		List<int> intersections = new List<int>();
		
		for (int i = 0; i < m_track.joint.connections.Length; i++)
		{
			if (m_track.joint.connections[i] != null)
			{
				intersections.Add(i - 1);
			}
		}
		
		return intersections;
	}
	
	/// <summary>
	/// Player on the positive side picks a negative branch and vice versa, steering away from the
	/// player; if no such branch exists or the side is exactly 0, a random branch is used.
	/// </summary>
	int GetDirectionFromPlayer()
	{
		List<int> intersections = GetIntersections();
		
		if (intersections == null || intersections.Count == 0)
		{
			return 0;
		}
		
		float side = GetPlayerSide(); //get what side we are on
		
		if (side > 0.0f)
		{
			for (int i = 0; i < intersections.Count; i++)
			{
				if (intersections[i] < 0) //intersections directions
				{
					return intersections[i];
				}
			}
		}
		else if (side < 0.0f)
		{
			for (int i = 0; i < intersections.Count; i++)
			{
				if (intersections[i] > 0)
				{
					return intersections[i];
				}
			}
		}
		
		return GetRandomIntersection(); //default
	}
		
	/// <summary>
	/// Returns the sign of the player's sideways offset in this boat's local frame, about +1 or -1,
	/// or 0 when the player is directly ahead or behind.
	/// </summary>
	float GetPlayerSide()
	{
		if (m_player == null)
		{
			return 0.0f; //if there is no player return zero so it does not throw an exception
		}
		
		// Projecting onto the local x axis drops forward and height so only left or right counts.
		Vector3 origin = transform.InverseTransformPoint(m_player.transform.position);
		origin.z = origin.y = 0.0f; //keep only the sideways (x-axis) offset of the player
		
		Vector3 exit = transform.TransformPoint(origin); //bake in 
		
		float side = Vector3.Dot((exit - transform.position).normalized, transform.right);//takes two vectors and returns a float - uses the dot product to compare them
		
		return side;
	}
	
	/// <summary>
	/// Unlike GetPlayerSide this returns the world-space x of the offset, not a normalised side
	/// value.
	/// </summary>
	float GetPlayerSideDistance()
	{
		if (m_player == null)
		{
			return 0.0f; //if there is no player return nothing
		}
		
		Vector3 origin = transform.InverseTransformPoint(m_player.transform.position);
		origin.z = origin.y = 0.0f;
		
		Vector3 exit = transform.TransformPoint(origin);
		
		return (exit - transform.position).x;//returns the x position
	}
	 
	/// <summary>
	/// Checked every frame; after a successful drop it also waits delayDropObstacles seconds before
	/// the next check.
	/// </summary>
	IEnumerator DropObstacles()
	{
		while (true)
		{
			List<Vector3> listPoints = Triangle();
			
			// it does dot products to decipher wether the player is inside or out side of the triangle
			if (listPoints.Count == 3 && PointInsideTriangle(listPoints[0], listPoints[1], listPoints[2], m_player.transform.position) &&
				Vector3.Distance(transform.position, m_player.transform.position) > 5.0f && m_factory != null && obstacles != null)
			{
				float side = GetPlayerSideDistance(); 
				
				GameObject obstacle = m_factory.CreateObstacles();
				
				if (obstacle != null)
				{
					// broadcasting a noise
					Messenger<SwampPoliceAudio.AudioSwampPolice, string>.Broadcast("Audio", SwampPoliceAudio.AudioSwampPolice.Laugh, null, MessengerMode.DONT_REQUIRE_LISTENER);
					obstacle.transform.position = obstacles.position;
					
					drop = obstacle.GetComponent<DropObstacles>();//dropping an obstacle from the boat
					
					// for calculating where the obstacle is to end
					Vector3 target = obstacles.position + (m_player.transform.position - obstacles.position).normalized * (m_player.transform.position - obstacles.position).magnitude * 0.01f;
					
					// The landing height is fixed at -1.5 regardless of the player's height.
					m_target = new Vector3(target.x, -1.5f, target.z);
					
					drop.Trajectory = CurveToPoint.ComputeTrajectory(obstacles.position, m_target, 30.0f, 20.0f, 1, CurveToPoint.Axis.y); //adds on the trajectory so that it creates the velocities for which to shoot a projectile
					drop.Run();
					
					yield return new WaitForSeconds(delayDropObstacles);
				}
			}
			
			yield return 0;
		}
	}
	
	/// <summary>
	/// Builds the view cone triangle: the apex at the boat and two far corners at distance
	/// viewConeDistance and coneAngle either side of forward.
	/// </summary>
	public List<Vector3> Triangle()
	{
		float opposite = viewConeDistance;
		float hipotonuse = viewConeDistance;
		float adjacent = 10.0f; // sets the distance for the trianble as an arbitary number for reuse in pythagorean theorem
		
		// With 60 and 20 degrees: forward reach is 60 * cos20, about 56.4, half width about 20.5.
		opposite = hipotonuse * Mathf.Cos (Mathf.Deg2Rad * coneAngle);
		adjacent = Mathf.Sqrt( ( hipotonuse * hipotonuse ) - ( opposite * opposite ) ); //pythagorean theorem gives the half width of the cone
		
		Vector3 position = boat.position;
		
		Vector3 front1  = new Vector3(position.x + adjacent, boat.position.y, position.z + opposite);
		Vector3 front2 = new Vector3(position.x - adjacent, boat.position.y, position.z + opposite);
		// Corners are first laid out along world +z, then rotated by the boat's heading so the
		// cone follows the boat.
		float angle = Mathf.Atan2(-boat.forward.x, -boat.forward.z) * Mathf.Rad2Deg;//gets the angle of the boat
		
		position = boat.InverseTransformPoint(position);
		front1 = boat.InverseTransformPoint(front1);
		front2 = boat.InverseTransformPoint(front2);
		
		position = Quaternion.AngleAxis(angle, Vector3.up) * position;
		front1 = Quaternion.AngleAxis(angle, Vector3.up) * front1;//sets the trianlge's angle
		front2 = Quaternion.AngleAxis(angle, Vector3.up) * front2;//sets the trianlge's angle
		
		position = boat.TransformPoint(position);//bakes in the parent position
		front1 = boat.TransformPoint(front1);//bakes in the parent position
		front2 = boat.TransformPoint(front2);//bakes in the parent position
		
		List<Vector3> res = new List<Vector3>();
		res.Add(front1);
		res.Add(position);
		res.Add(front2);
		
		return res;
	}
	
	// takes the the cross product of the edges of the triangle and compares them using the dot product against the point it is to hit
	public bool PointInsideTriangle(Vector3 _pointA, Vector3 _pointB, Vector3 _pointC, Vector3 _pointD)
	{
		// the normal of the triangle
	    Vector3 v1 = Vector3.Cross( _pointB - _pointA, _pointC - _pointB );
		
		//the cross product of the normal against all of the edges 
		Vector3 cp1 = Vector3.Cross (v1, _pointB - _pointA );
        Vector3 cp2 = Vector3.Cross (v1, _pointC - _pointB );
        Vector3 cp3 = Vector3.Cross (v1, _pointA - _pointC );
		
		// obtains the dot product through the vector against all of the other corners of the triangle to verify that it should be there or not
        float sign1 = Vector3.Dot ( cp1, _pointD - _pointA );
        float sign2 = Vector3.Dot ( cp2, _pointD - _pointB );
        float sign3 = Vector3.Dot ( cp3, _pointD - _pointC );
		
		// obtains the positive numbers for the triangles dot product
		bool all_signs_are_grater_than_zero = sign1 > 0.0f && sign2 > 0.0f && sign3 > 0.0f;
		
		// obtains the negative numbers for the triangle 
		bool all_signs_are_smaller_than_zero = sign1 < 0.0f && sign2 < 0.0f && sign3 < 0.0f;
		
		return all_signs_are_grater_than_zero || all_signs_are_smaller_than_zero;
	}	
}
