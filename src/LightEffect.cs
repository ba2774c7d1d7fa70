using UnityEngine;

public class LightEffect : MonoBehaviour {
	public Light light;
	public float interval;
	public float maxIntensity;
	
	private float currentinterval;
	
	
	
	
	private int flag=0;
	bool animstart;
	
	void Start()
	{
		light.intensity=0;
		currentinterval = interval;
	}
	
	void Update()
	{
		if(currentinterval>0)
		{
			currentinterval-=Time.smoothDeltaTime;
			if(currentinterval<=0)
			{
				flag=1;
				currentinterval=interval;
				animstart = true;
			}
		}
		
		if(animstart)
		{
			light.intensity+=Time.smoothDeltaTime*flag*5;
			if(light.intensity>=maxIntensity)
			{
				flag=-1;
			}
			else if(light.intensity<=0)
			{
				animstart = false;
			}
		}
		
	}
}
