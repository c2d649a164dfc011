/*
 * Cycles the projector's shadow texture through the frames at fps, alternating forward and
 * backward passes so the animation ping-pongs.
 */
using UnityEngine;

public class AnimatedProjector : MonoBehaviour
{
	public Texture2D[] frames;
	public float fps = 30;
	
	private int frameIndex;
	private Projector projector;
	private bool reach;
	
	// Use this for initialization
	void Start () 
	{
		projector = GetComponent<Projector>();
		NextFrame();
		InvokeRepeating("NextFrame", 1 / fps, 1/fps);
	}
	
	void NextFrame()
	{
		if(reach)
	    	projector.material.SetTexture("_ShadowTex", frames[frames.Length-1-frameIndex]);
		else
			projector.material.SetTexture("_ShadowTex", frames[frameIndex]);
		
		//increase the counter
    	if(++frameIndex >= frames.Length)
		{
    		frameIndex = 0;
			// Each full pass flips direction; with 4 frames, index 0..3 reads frames 3..0 while
			// reach is set.
			reach = !reach;
		}
	}
}
