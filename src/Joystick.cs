/*
 * Places an on-screen joystick where a touch begins, tracks that touch to produce an offset in
 * m_Joy_pos_X and m_Joy_pos_Y, and returns the pad to a resting spot when the touch ends. The
 * touch, finger id and both triggers are public static; this class reads them and clears each
 * trigger after handling it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Joystick : MonoBehaviour {

	public Transform buttonImage;
	public Transform backgroundImage;

	Vector3 m_buttonImageLocalScale;
	Vector3 m_backgroundImageLocalScale;

	Vector2 m_startTouchPase;
	Vector3 m_ImgStartTouchPase;

	public static Touch touch;
	public static int fingerID = -1;
	public static float m_Joy_pos_X;
	public static float m_Joy_pos_Y;
	public static float centerDistance;


	public static RectTransform backgroundImageRectTransform;
	public static RectTransform joystickRectTransform;

	RectTransform buttonImageRectTransform;

	Touch previousTouch;

	public static bool touchPhaseStartedTrigger;
	public static bool touchPhaseEndedTrigger;

	void Awake () {
		transform.localPosition =  Vector2.zero;
		joystickRectTransform = transform.GetComponent<RectTransform>();
		backgroundImageRectTransform = backgroundImage.transform.GetComponent<RectTransform>();
		buttonImageRectTransform = buttonImage.transform.GetComponent<RectTransform>();
		m_Joy_pos_X = 0;
		m_Joy_pos_Y = 0;
		m_startTouchPase = Vector2.zero;



		// Resting local position for both images, restored whenever touchPhaseEndedTrigger is
		// handled.
		m_ImgStartTouchPase = new Vector3 (150, 150, 0);
		backgroundImage.localPosition = m_ImgStartTouchPase;
		buttonImage.localPosition = m_ImgStartTouchPase;
	}

	void Update () {
		// A start places the pad before tracking, and an end is handled last, so a touch that
		// starts and ends in one frame leaves the pad at rest with zero output.
		if (touchPhaseStartedTrigger) {
			m_startTouchPase = new Vector2 (touch.position.x, touch.position.y);
			backgroundImage.localPosition = new Vector3 (touch.position.x, touch.position.y, backgroundImage.localPosition.z);
			buttonImage.localPosition = new Vector3 (touch.position.x, touch.position.y, buttonImage.localPosition.z);
			touchPhaseStartedTrigger = false;
		}

		if (fingerID != -1) {
			updateTouch(touch);
		}

		if (touchPhaseEndedTrigger) {
			backgroundImage.localPosition = m_ImgStartTouchPase;
			buttonImage.localPosition = m_ImgStartTouchPase;
			m_Joy_pos_X = 0;
			m_Joy_pos_Y = 0;
			touchPhaseEndedTrigger = false;
		}

	}

	void updateTouch(Touch touch) {
		centerDistance = Vector3.Distance(touch.position, m_startTouchPase);
		// The button alone follows the touch while it stays within the background radius minus the
		// button radius, e.g. widths 200 and 80 give 60 units. Beyond that, the whole pad is
		// dragged by the touch's movement since the previous frame, and the start point moves with
		// it.
		if (centerDistance < backgroundImageRectTransform.rect.width / 2 - buttonImageRectTransform.rect.width / 2) {
			//move only the button			
			buttonImage.localPosition = new Vector3 (touch.position.x, touch.position.y, buttonImage.localPosition.z);
			backgroundImageRectTransform.rect.center.Set (touch.position.x, touch.position.y);
		} else {
			//move the whole joystick
			m_startTouchPase = new Vector3 (backgroundImage.localPosition.x + (touch.position.x - previousTouch.position.x), backgroundImage.localPosition.y + (touch.position.y - previousTouch.position.y), backgroundImage.localPosition.z);
			backgroundImage.localPosition = new Vector3 (backgroundImage.localPosition.x + (touch.position.x - previousTouch.position.x), backgroundImage.localPosition.y + (touch.position.y - previousTouch.position.y), backgroundImage.localPosition.z);
			buttonImage.localPosition = new Vector3 (buttonImage.localPosition.x + (touch.position.x - previousTouch.position.x), buttonImage.localPosition.y + (touch.position.y - previousTouch.position.y), buttonImage.localPosition.z);
		}
		// Output is the button's offset from the start point, so it reads zero just after a start
		// while the button still sits on the start point.
		m_Joy_pos_X = buttonImage.localPosition.x - m_startTouchPase.x;
		m_Joy_pos_Y = buttonImage.localPosition.y - m_startTouchPase.y;

		previousTouch = touch;
	}
}
