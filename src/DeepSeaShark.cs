/*
 * Places a shark on a circle around its parent, and each call to Move orbits it about the parent's
 * vertical axis by m_speed degrees in a randomly chosen direction. Init must run first: it sets
 * speed, direction and start pose, and subscribes to SHARKS_FLEEING. On that message the shark
 * turns toward the given direction with random jitter and swims m_fleeingDistance units away
 * through iTween.
 */
using UnityEngine;

public class DeepSeaShark : MonoBehaviour {

	private float m_rotationX 	= 0.0f;
	private float m_speed 		= 0.0f;
	private int	m_direction 	= 0;	//Direction in which it moves. 1 is right, -1 is left
	private Vector3 m_rotation 	= new Vector3();
	public GameObject sharkModel;
	
	private float m_fleeingDistance = 100.0f;	//Distance that the model fleings to 
	
	public void Move()
	{
		transform.RotateAround(transform.parent.position, Vector3.up, m_speed * m_direction);
	}
	
	void OnSharkFleeing(Vector3 pDirection)
	{
		// Faces pDirection only long enough to read the matching local rotation, then restores the
		// original facing.
		Vector3 forwardOrig = transform.forward;
		transform.forward = pDirection;
		Quaternion quat = transform.localRotation;
		transform.forward = forwardOrig;
		
		Vector3 euler = quat.eulerAngles;
		euler.y += Random.Range(-30.0f, 30.0f);
		transform.localRotation = Quaternion.Euler(euler);

		// The jittered forward is captured before resetting, so the move follows it while RotateTo
		// animates the turn.
		Vector3 modelForward = transform.forward;
		
		transform.forward = forwardOrig;
		iTween.RotateTo(gameObject, euler, 0.5f);
		
		Vector3 nextPos = transform.localPosition + modelForward * m_fleeingDistance;
		iTween.MoveTo(gameObject, iTween.Hash
				("position",nextPos, 
				"delay",0.3f,
				"time",1.5f,
				"islocal",true,
				"easetype", iTween.EaseType.easeInQuad));
	}

	void OnDestroy()
	{
		Messenger<Vector3>.RemoveListener(TreasureHunterEvents.SHARKS_FLEEING,
				OnSharkFleeing);
	}
	
	public void Init(float pRadius, float pSpeed, float pYPos)
	{
		Messenger<Vector3>.AddListener(TreasureHunterEvents.SHARKS_FLEEING,
				OnSharkFleeing);

		m_speed 					= pSpeed;
		m_rotationX 				= Random.Range(0, Mathf.PI*2.0f);
		m_direction 				= Random.Range(0, 1.0f) > 0.5f? -1: 1;
		
		m_rotation.x 				= 0.0f;
		m_rotation.y 				= m_rotationX;
		m_rotation.z 				= 0.0f;
		
		// Direction -1 starts at +pRadius on x, direction 1 at -pRadius.
		transform.localPosition 	= new Vector3(m_direction < 0? pRadius: -pRadius, pYPos, 0.0f);
		transform.localRotation 	= Quaternion.Euler(m_rotation);
	}
}
