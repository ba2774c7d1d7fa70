/*
 * Scrolls the far background texture sideways after the player turns. It also raises the
 * background transform and moves it toward AimY and AimZ. A turn event sets a pending shift, and
 * Update drains it from the texture offset frame by frame.
 */
using UnityEngine;

public class FarScence : MonoBehaviour {
	public PlayerControl PlayerControlIns;

	public void DoMove(int dir) {

	}


	public float AimY;
	public float AimZ;

	void Start () {
		// The turn handler is subscribed here, so PlayerControlIns and transfarscence must already
		// be assigned when Start runs.
		offset = transfarscence.renderer.material.GetTextureOffset("_MainTex");
		PlayerControlIns.Event_ChangeDirection += HandlePlayerControlInsEvent_ChangeDirection;
	}

	private void HandlePlayerControlInsEvent_ChangeDirection(SlideDirction newDirection, Vector3 pos, bool createturn)
	{
		switch (newDirection) {
		case SlideDirction.Left:
			// A new turn replaces any shift still pending rather than adding to it.
			this.xDis = 0.1f;
			break;
		case SlideDirction.Right:
			this.xDis = -0.1f;
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (this.xDis != 0) {
			offset = this.transfarscence.renderer.material.GetTextureOffset("_MainTex");
			// Step size grows with time since the game started: at 100 s it is 0.04, so a 0.1
			// shift ends in three frames. The last step can move the offset slightly past the
			// pending amount.
			float x =  Time.time/2500;
			if (this.xDis > 0) {
				this.xDis -= x;
				if (this.xDis < 0) this.xDis = 0;
				offset.x -= x;
			} else {
				this.xDis += x;
				if (this.xDis > 0) this.xDis = 0;
				offset.x += x;
			}
			transfarscence.renderer.material.SetTextureOffset("_MainTex", offset);
		}
		// The position only moves upward and forward, y at 1 unit and z at 0.6 units per second,
		// and a value already past its aim is left alone.
		if (this.transfarscence.localPosition.y < AimY)
		{
			Vector3 v3 = this.transfarscence.localPosition;
			v3.y += Time.smoothDeltaTime*1f;
			if (v3.y > this.AimY) v3.y = this.AimY;
			this.transfarscence.localPosition = v3;
		}

		if (this.transfarscence.localPosition.z < AimZ)
		{
			Vector3 v3 = this.transfarscence.localPosition;
			v3.z += Time.smoothDeltaTime*0.6f;
			if (v3.z > this.AimZ) v3.z = this.AimZ;
			this.transfarscence.localPosition = v3;
		}
	}

	private float xDis;
	Vector2 offset;
	public Transform transfarscence;
}
