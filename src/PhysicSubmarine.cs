using UnityEngine;

/// <summary>
/// Submarine steered by yaw m_turn and pitch m_upAndDown, both in degrees; thrust and speed capping
/// happen in Update.
/// </summary>
public class PhysicSubmarine : PhysicsVehicleBase {
	
	//for visual aesthetics of the vehicle
	public Transform [] engines = null;
	public ParticleSystem [] particles = null;
	
	public float smoothTurn = 30.0f;
	public float smoothSteerForce = 5.0f;
	public Vector2 minMaxAltitude = new Vector2(0.0f, 100.0f);
	
	public float maxSpeed = 50.0f;
	
	public float m_turn;
	public float m_upAndDown; //pitch of the submarine
	private bool m_inputEnabled = true;
	private bool m_jump;
	
	private float m_maxSpeed;
	
	private InputManager m_input;
	private PhysicsVehicleBoost m_vehicleBoost;
	
	
	// obtains the value of the input or if its active / disabled
	public bool InputEnable
	{
		get{return m_inputEnabled;}
		set{m_inputEnabled = value;}
	}
	
	// whether the submarine is turned
	public bool Turn
	{
		get
		{
			return m_turn == 0.0f? false: true;
		}
	}
	
	// power ups - basic at the moment ( this is a called metrhod )
	public void SetMaxSpeed(float multiplier)
	{
		// Multiplies the target; repeated calls compound, and maxSpeed eases toward it in
		// FixedUpdate.
		m_maxSpeed *= multiplier;
	}
	
    // Use this for initialization
    void Awake ()
	{
		if(centerOfMass == null)
		{
			centerOfMass = transform.FindChild("CenterOfMass");
			rigidbody.centerOfMass = centerOfMass.localPosition; //just applies the center of mass to the object based on its position 
		}

		// vehicle and input are checked here
		m_vehicleBoost = GetComponent<PhysicsVehicleBoost>();
		m_input = GetComponent<InputManager>();

		// the target max speed
		m_maxSpeed = maxSpeed;
    }
	
	void FixedUpdate()
	{
		// only handle input when it is enabled and available
		if(m_inputEnabled && m_input != null)
		{

			//user presses left or right to turn the boat in approriate trajectory
			if(Mathf.Abs(m_input.GetHorizontalInput()) != 0.0f)
				m_turn += m_input.GetHorizontalInput() * Time.fixedDeltaTime * smoothTurn; // how fast to rotate for speed of the boat and does not vary speed / velocity of the vehicle
			
			//if turning greater or less than 360, reset to 0 
			if(m_turn >= 360.0f || m_turn <= -360.0f)
					m_turn = 0.0f;
			
			//user presses up or down to control the pitch
			if(Mathf.Abs(m_input.GetVerticalInput()) > 0.0f)
			{
				m_upAndDown += m_input.GetVerticalInput() * Time.fixedDeltaTime * smoothTurn;
			}
			else
			{
				//returns to 0 for a straight trajctory
				m_upAndDown = Mathf.Lerp(m_upAndDown, 0, Time.fixedDeltaTime * smoothSteerForce);
			}
			
			//cap on pitch
			m_upAndDown = Mathf.Clamp(m_upAndDown, -15.0f, 15.0f);
			
			//turns around when the button is pressed
			if(m_input.GetKeyDown(KeyCode.Space))
			{
				// Adding or subtracting 180 flips the heading while keeping m_turn inside the wrap
				// range.
				if(m_turn > 180.0f)
				{
					m_turn -= 180.0f;
				}
				else
				{
					m_turn += 180.0f;
				}
			}
			
			maxSpeed = Mathf.Lerp(maxSpeed, m_maxSpeed, Time.fixedDeltaTime); //eases the max speed towards its target value
		}
		
		// clamps the altitude
		transform.position = new Vector3(transform.position.x, Mathf.Clamp(transform.position.y, minMaxAltitude.x, minMaxAltitude.y), transform.position.z); 
	}
	
	void Update ()
	{ 
		//update the boat orientation and update the position and rotation based on the input and position values given in the fixed update methods
		transform.rotation = Quaternion.AngleAxis(m_turn, Vector3.up) * Quaternion.AngleAxis(-m_upAndDown, Vector3.right);
		
		// updates the physics engine
		rigidbody.AddForce( transform.forward * rigidbody.mass * enginePower * forceMultiplier * Time.deltaTime);
		
		//ensures we set max velocity
		rigidbody.velocity = rigidbody.velocity.normalized * Mathf.Clamp(rigidbody.velocity.magnitude, 0.0f, maxSpeed);
	}
}
