/*
 * Flashes a light repeatedly: it waits interval seconds, then ramps intensity up and back down.
 */
using UnityEngine;

public class LightEffect : MonoBehaviour {
	public Light light;
	public float interval;
	public float maxIntensity;
	
	private float currentinterval;
	
	
	
	
	private int direction=0;
	bool animstart;
	
	void Start()
	{
		light.intensity=0;
		currentinterval = interval;
	}
	
	void Update()
	{
		// If interval is 0 or less, this countdown never starts and the light stays dark.
		if(currentinterval>0)
		{
			currentinterval-=Time.smoothDeltaTime;
			if(currentinterval<=0)
			{
				direction=1;
				// The countdown restarts at once, so the next wait runs during the flash.
				currentinterval=interval;
				animstart = true;
			}
		}
		
		if(animstart)
		{
			// The ramp moves 5 units per second; with maxIntensity 2, it rises for about 0.4 s and
			// falls for about 0.4 s.
			light.intensity+=Time.smoothDeltaTime*direction*5;
			if(light.intensity>=maxIntensity)
			{
				direction=-1;
			}
			else if(light.intensity<=0)
			{
				animstart = false;
			}
		}
		
	}
}
