/*
 * Temporarily lowers the submarine's engine power and maximum speed and shakes its model with
 * iTween punches. After delayToNormalSpeed seconds it restores the values recorded in Start,
 * optionally destroying this object afterwards.
 */
using UnityEngine;
using System.Collections;

public class SlowDownOnCollision : MonoBehaviour
{
	public float slowDownEnginePower;
	public float slowDownMaxSpeed;
	public float delayToNormalSpeed;
	public bool autoDestruct;
	
	private float m_defaultEnginePower;
	private float m_defaultMaxSpeed;
	private PhysicSubmarine m_submarine;
	private GameObject m_tweenTarget;
	
	// Use this for initialization
	void Start() 
	{
		m_submarine = FindObjectOfType<PhysicSubmarine>();
		// The punches act on this named child rather than the submarine root, so the tweens move
		// the child model.
		m_tweenTarget = m_submarine.gameObject.transform.FindChild("prefab_60092_submarine").gameObject;
		
		m_defaultEnginePower = m_submarine.enginePower;
		m_defaultMaxSpeed = m_submarine.maxSpeed;
	}
	
	public void SlowDown()
	{
		m_submarine.enginePower = slowDownEnginePower;
		m_submarine.maxSpeed = slowDownMaxSpeed;
		
		StartCoroutine("SetVehicleSpeed");
		
		iTween.PunchRotation(m_tweenTarget,
			iTween.Hash("amount", new Vector3(-20, 0, 0), "time", 2f, "islocal", true));
			
		iTween.PunchPosition(m_tweenTarget,
			iTween.Hash("amount", new Vector3(5, 0, 0), "time", 2f, "islocal", true));
			
	}
	
	IEnumerator SetVehicleSpeed()
	{
		yield return new WaitForSeconds(delayToNormalSpeed);

		m_submarine.enginePower = m_defaultEnginePower;
		m_submarine.maxSpeed = m_defaultMaxSpeed;
		
		// Destruction waits until the speeds are restored, since destroying this object earlier
		// would stop the coroutine.
		if( autoDestruct )
		{
			Destroy(gameObject);
		}
	}
}
