/*
 * Turns pointer presses and drags on a background image into a stick vector, moves the knob image
 * to match, and recenters both on release. Horizontal and Vertical return the stick's x and z,
 * fall back to the keyboard axes when that component is zero, and return 0 while the game is
 * paused.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class virtualJoystick : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler{
	public Image bgImg;
	public Image joystickImg;

	Vector3 inputVector;

	public int fingerID = -1;

	// Use this for initialization
	void Start () {
		// Start replaces any images set in the inspector with this object's Image and its first
		// child's Image.
		bgImg = GetComponent<Image>();
		joystickImg = transform.GetChild (0).GetComponent<Image>();
	}

	public virtual void OnDrag(PointerEventData ped) {
        Vector2 pos;
		if (RectTransformUtility.ScreenPointToLocalPointInRectangle(bgImg.rectTransform, ped.position, ped.pressEventCamera, out pos)) {
			pos.x = (pos.x / bgImg.rectTransform.sizeDelta.x);
			pos.y = (pos.y / bgImg.rectTransform.sizeDelta.y);

			// Local point is divided by the background size, then mapped to about -1..1; the +1
			// and -1 offsets suit a background pivoted at its right-bottom corner (1, 0).
			inputVector = new Vector3(pos.x * 2 + 1, 0, pos.y * 2 - 1);
			// Clamps to the unit circle: a corner at (1,0,1) has length about 1.41 and becomes
			// about (0.71,0,0.71).
			inputVector = ( inputVector.magnitude > 1.0f ? inputVector.normalized : inputVector );
			// The knob moves at most a third of the background's size from its center.
			joystickImg.rectTransform.anchoredPosition = new Vector3(inputVector.x * (bgImg.rectTransform.sizeDelta.x / 3), inputVector.z * (bgImg.rectTransform.sizeDelta.y / 3));
		}
	}

	public virtual void OnPointerDown(PointerEventData ped) {
		OnDrag (ped);
	}

	public virtual void OnPointerUp(PointerEventData ped) {
		inputVector = Vector3.zero;
		joystickImg.rectTransform.anchoredPosition = Vector3.zero;
	}

    public float Horizontal() {
        if (Time.timeScale == 0) { return 0; }
        if (inputVector.x != 0)
        {
            return inputVector.x;
        }
        else
        {
            return Input.GetAxis("Horizontal");
        }

    }

    public float Vertical()
    {
        if (Time.timeScale == 0) { return 0; }
        if (inputVector.z != 0)
        {
            return inputVector.z;
        }
        else
        {
            return Input.GetAxis("Vertical");
        }
    }
}
