/*
 * Menu buttons driven by a trigger collider tagged CLICK. Entering marks the button as the single
 * static CurrentButton and shows its down texture. Leaving clears that mark. When MenuEvent
 * reports Up, the current button fires its tag's SystemControl action. Update eases the scale
 * between 1 and 1.3 times the starting scale.
 */
using UnityEngine;

public class Button : MonoBehaviour {
	private static Button CurrentButton;
	public static MusicManager MusicManagerIns;

	/// <summary>
	/// A static constructor runs once for the type, so the click handler is registered once and
	/// shared by all buttons, not once per button.
	/// </summary>
	static Button() {
		MenuEvent.ClickEvent += HandleMenuEventClickEvent;
	}

	public Menu Menu;
	private static void HandleMenuEventClickEvent (MenuEvent e)
	{
		// With no hovered button an Up event does nothing.
		if (e.EventState == MenuEventState.Up && CurrentButton != null) {
			CurrentButton.PerformClick();
		}
	}

	public SystemControl SystemControlIns;
	public Texture2D Image_Down;
	public Texture2D Image_Normal;
	private ButtonState CurrentState;
	private Vector3 Image_NormalScale;
	private float CurrentScale;

	void Start () {
		// The editor scale becomes the 1.0 reference that every later scale is multiplied from.
		Image_NormalScale = transform.localScale;
		CurrentScale = 1;
		CurrentState = ButtonState.Normal;
		if (SystemControlIns == null)
			SystemControlIns = SystemControl.Instance;
		if (MusicManagerIns == null) {
			MusicManagerIns = MusicManager.Instance;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (this.CurrentState == ButtonState.Normal) {
			if (CurrentScale > 1) {
				// Scale drops by about one unit per second, so going from 1.3 back to 1 takes
				// roughly 0.3 s.
				CurrentScale -= Time.smoothDeltaTime;
				if (CurrentScale <= 1)
					CurrentScale = 1;
				transform.localScale = new Vector3(Image_NormalScale.x*CurrentScale, Image_NormalScale.y*CurrentScale, Image_NormalScale.z *CurrentScale);
			}
		}
		else if (this.CurrentState == ButtonState.TouchIn) {
			if (CurrentScale < 1.3f) {
				CurrentScale += Time.smoothDeltaTime;
				if (CurrentScale >= 1.3f)
					CurrentScale = 1.3f;
				transform.localScale = new Vector3(Image_NormalScale.x*CurrentScale, Image_NormalScale.y*CurrentScale, Image_NormalScale.z *CurrentScale);
			}
		}
	}

	void OnTriggerEnter(Collider other) {
		if (other.tag == "CLICK") {
			// The button the touch entered most recently is the one that gets clicked.
			if (CurrentButton != this)
				CurrentButton = this;
			this.SetDown();
		}
	}

	void OnTriggerExit(Collider other) {
		if (other.tag == "CLICK") {
			// This clears the mark only if this button is still current, so leaving an older
			// button does not drop a newer one.
			if (CurrentButton == this)
				CurrentButton = null;
			this.SetNormal();
		}
	}

	private void SetNormal() {
		this.CurrentState = ButtonState.Normal;
		gameObject.renderer.material.mainTexture = this.Image_Normal;
		if (this.gameObject.tag == "BTNSTART") {
			Menu.JuanZhuBackLight.animation.Play("JuanZhuBackLightHide");
		}
	}

	private void SetDown () {
		this.CurrentState = ButtonState.TouchIn;
		gameObject.renderer.material.mainTexture = this.Image_Down;
		if (this.gameObject.tag == "BTNSTART") {
			Menu.JuanZhuBackLight.animation.Play("JuanZhuBackLight");
		}
	}


	public void PerformClick() {
		// This resets and clears the static current button before acting, so a later Up event
		// needs a fresh touch-in to click again.
		CurrentButton.SetNormal();
		CurrentButton = null;
		MusicManagerIns.PlayButtonClick();

		// The game object's tag picks the action, and an unlisted tag only resets the button and
		// plays the sound.
		if (this.tag == "BTNSTART") {
			this.SystemControlIns.DoStartGame();
		} else if (this.tag == "BTNPAUSE") {
			this.SystemControlIns.PauseGame();
		} else if (this.tag == "BTNRETURNGAME") {
			this.SystemControlIns.ReturnGame();
		} else if (this.tag == "BTNMAINMENU") {
			this.SystemControlIns.LoadMainMenu();
		} else if (this.tag == "BTNNEWGAME") {
			this.SystemControlIns.LoadNewGame();
		}
	}
}
