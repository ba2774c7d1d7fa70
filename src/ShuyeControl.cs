/*
 * Moves an object across the screen in pixel coordinates, converting through ForeCamera to world
 * space each frame, while it spins and its scale drifts. Velocities accelerate and the position
 * changes by velocity every frame. Once the object is past the left, right or top edge, each
 * elapsed second gives a 1-in-7 chance of respawning it at the top or left edge with new random
 * motion.
 */
using UnityEngine;

public class ShuyeControl : MonoBehaviour {
	float positionX;
	float positionY;
	
	float rotationX;
	float rotationY;
	float rotationZ;
	
	float velocityX;//初始速度
	float velocityY;//初始速度

    public Camera ForeCamera;

	float accelerationX;
	float accelerationY;
    public float OffSetScreenX;
    public float OffSetScreenY;

    /// <summary>
    /// 早期的缩放因子。
    /// </summary>
	float scale;
    public float ParentScale = 1f;
	float time;
	float intervalTime;
	void Start () {
		// Velocities start at zero, so the object stays parked off-screen (x below 0) until a
		// respawn roll succeeds.
		positionX = -1000;
		positionY = Screen.height + 1000;
		DoMove(ForeCamera, transform, -100, Screen.height + 100, ParentScale);
	}
	
	// Update is called once per frame
	void Update () {
		// Velocity changes by acceleration per second, but position adds velocity every frame, so
		// speed is in pixels per frame; subtracting velocityY moves the object down the screen
		// because screen y grows upward.
		velocityX -= accelerationX * Time.deltaTime;//牛顿的匀加速运动,S=1/2*a*t^2+vt
		velocityY += accelerationY * Time.deltaTime;
		positionX = positionX + velocityX;
		positionY = positionY - velocityY;
		
		DoMove(ForeCamera, transform, positionX, positionY, ParentScale);
		
		Vector3 angle = transform.localEulerAngles;
		angle.x += rotationX * Time.deltaTime;
		angle.y += rotationY * Time.deltaTime;
		angle.z += rotationZ * Time.deltaTime;
		transform.localEulerAngles = angle;

        if (positionX > Screen.width || positionY > Screen.height || positionX < 0)
        {
            intervalTime += Time.deltaTime;
            if (intervalTime >= 1f)
            {
                    // Integer Range excludes its maximum, so the values run from -6 to 0 and only
                    // 0 passes: one chance in seven.
                    if (UnityEngine.Random.Range(-6, 1) >= 0)
                    {
                        resetposition();
                    }
               intervalTime = 0;
            }
        }

		 time += Time.deltaTime;
		if (time>0.2f) {
			time = 0;
		}
	}

	public void DoMove(Camera mainCamera,Transform trans,float newScreenX,float newScreenY, float parentScale)
	{
		
		// Keeps the object's current depth (z) from WorldToScreenPoint and replaces only x and y
		// before converting back.
		Vector3 v = mainCamera.WorldToScreenPoint(trans.position);		
		v.x = newScreenX ;
		v.y = newScreenY ;
		v =  mainCamera.ScreenToWorldPoint(v);
		v.x = v.x+ trans.localScale.x/2 * parentScale;
		trans.position = v;
        // Grows while below 0.8 at scale per second; scale can be negative, so the object may
        // shrink instead.
        if(transform.localScale.x < 0.8)
		    transform.localScale += new Vector3 (scale * Time.deltaTime, 0.0f, 0.0f);
        if (transform.localScale.y < 0.8)
            transform.localScale += new Vector3(0.0f, scale * Time.deltaTime, 0.0f);

		
	}
	public void setCamera(Camera camera)
	{
		ForeCamera = camera;
	}
	public void resetposition() {
		Vector3 angle = transform.localEulerAngles;
		angle.x = UnityEngine.Random.Range(-20,20);
		angle.y = UnityEngine.Random.Range(-20,20);
		angle.z = UnityEngine.Random.Range(0,360);
		transform.localEulerAngles = angle;

        transform.localScale = new Vector3(UnityEngine.Random.Range(0.2f, 0.5f), UnityEngine.Random.Range(0.2f, 0.5f), 0.000001f);

		// Integer Range gives -1 or 0, so each edge is chosen half the time.
		if (UnityEngine.Random.Range(-1,1)>=0) {
			positionX = 0;
            positionY = UnityEngine.Random.Range(Screen.height / 3, Screen.height);
		}else {
            positionX = UnityEngine.Random.Range(0, Screen.width);
            positionY = Screen.height;
		}
        rotationX = UnityEngine.Random.Range(-10.0f, 30.0f);
		rotationY = UnityEngine.Random.Range(-10.0f,30.0f);
		rotationZ = UnityEngine.Random.Range(-40.0f,60.0f);
		// Integer Range gives 2 or 3 pixels per frame.
		velocityX = UnityEngine.Random.Range(2,4);
		velocityY = UnityEngine.Random.Range(2,4);
        accelerationX = UnityEngine.Random.Range(-1f, 1f);
        accelerationY = UnityEngine.Random.Range(0f, 1f);
        scale = UnityEngine.Random.Range(-0.2f, 0.2f);
	}
}
