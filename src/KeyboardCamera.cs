using UnityEngine;

/// <summary>
/// Accumulates forward input from keys, scroll wheel, UI buttons and pinch, clamps it to 0..range,
/// and eases the camera toward its start position offset along world -Z by that amount.
/// </summary>
public class KeyboardCamera : MonoBehaviour {

    public float range = 50f;       //how far forward we can get
	public float smooth = 5f;		//how quickly we get there
	private float m_input;			//how far we are currently
	
	private float uiinput = 0.5f;		//how much input we get from UI elements
	private bool m_isOver;			//true if the mouse cursor is over the scene, false otherwise
	public bool isHover{
		get{return m_isOver;}
	}
	
	//pinch input. pinching out moves the camera forward, pinching in moves it backward
	private float pinchInput = 0.2f; //how much input we get from pinch
	
	//Vector3 storing the starting position of the camera
	private Vector3 m_initPos = Vector3.zero;
	
	bool m_pressedForward = false;	//true if we are currently holding the forward button
	bool m_pressedBackward = false;	//true if we are currently holidng the backward button
	
	bool m_inputEnable = true; //if the input will actually affect our camera movement
	
	void Awake(){
		m_initPos = transform.position;
	}
	
    /// <summary>
    /// Unsubscribing here pairs with OnEnable so a disabled camera holds no EasyTouch handlers and
    /// is never subscribed twice.
    /// </summary>
    void OnDisable()
    {
        EasyTouch.On_PinchIn -= OnPinchIn;
        EasyTouch.On_PinchOut -= OnPinchOut;
    }
 
    void OnEnable()
    {
        EasyTouch.On_PinchIn += OnPinchIn;
        EasyTouch.On_PinchOut += OnPinchOut;
    }
    
    void OnPinchIn(Gesture gesture)
    {
        // Pinch events arrive from EasyTouch even while input is disabled, so m_input can change
        // then and take effect when Update runs again.
        m_input -= pinchInput;
    }
    
    void OnPinchOut(Gesture gesture)
    {
        m_input += pinchInput;
    }
    
    //set if UI input is enabled
    void SetInputEnabled(bool e){
    	m_inputEnable = e;
    }
	
	
	// Update is called once per frame
	void Update () {
		if(m_inputEnable){
		    //add input on up down UI element presses
		    if(m_pressedForward){
		    	// Forward wins if both buttons are held; at 0.5 per frame the speed depends on
		    	// frame rate.
		    	m_input += uiinput;
		    }else if(m_pressedBackward){
		    	m_input -= uiinput;
		    }
		    
		    //add input on key presses
		    m_input += Input.GetAxis("Vertical");
		    
		    //clamp input
		    m_input = Mathf.Clamp(m_input, 0f, range);
		    
		    //move camera
		    transform.position = Vector3.Lerp(transform.position, m_initPos - Vector3.forward * m_input, smooth * Time.deltaTime);
		    
		    //add input with mouse scrollwheel support
		    if(Input.GetAxis("Mouse ScrollWheel") > 0){
		    	m_input += uiinput;
		    }else if(Input.GetAxis("Mouse ScrollWheel") < 0){
		    	m_input -= uiinput;
		    }
		}
	}
	
	
	/// <summary>
	/// Only zeroes the input; the camera then eases back to its starting position over later
	/// frames.
	/// </summary>
	void Reset(){
		m_input = 0f;
	}
	
	/*
	 * UI Input methods
	 */
	 
	 public void StopUIinputForward(){
	 	m_pressedForward = false;
	 }
	 
	 public void StartUIinputForward(){
	 	m_pressedForward = true;
	 }
	 
	 public void StopUIinputBackward(){
	 	m_pressedBackward = false;
	 }
	 
	 public void StartUIinputBackward(){
	 	m_pressedBackward = true;
	 }
	 
	 public void OnHover(){
	 	m_isOver = true;
	 }
	 
	 public void OnOut(){
	 	m_isOver = false;
	 }
	 
}
