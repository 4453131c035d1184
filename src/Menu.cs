/*
 * Opens and closes a panel through the Animator's IsOpen flag. The panel takes clicks only while
 * the base layer is in the Open state, so a panel that is mid-animation ignores input.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

	private Animator _animator;
	private CanvasGroup _canvasGroup;

	public bool IsOpen
	{
		get{
			return _animator.GetBool("IsOpen");
		}
		set{
			_animator.SetBool("IsOpen",value);
		}
	}
	public void Awake()
	{
		_animator = GetComponent<Animator>();
		_canvasGroup = GetComponent<CanvasGroup>();
		var rectTransform = GetComponent<RectTransform>();
		// Zeroing both offsets stretches the panel to fill its anchors.
		rectTransform.offsetMax = rectTransform.offsetMin = Vector2.zero;
	}

	public void Update()
	{
		var CurrentAnimatorStateInfo = _animator.GetCurrentAnimatorStateInfo(0);
		if(!CurrentAnimatorStateInfo.IsName("Open"))
		{
			_canvasGroup.blocksRaycasts = _canvasGroup.interactable = false;
		}
		else
		{
			_canvasGroup.blocksRaycasts = _canvasGroup.interactable = true;
		}
	}

}
