/*
 * Shrinks a sprite button when it is pressed and grows it back on release, then runs the
 * registered click callbacks once the grow tween ends. On iPhone and Android, static ButtonInfo
 * state lets one button hold the touch at a time and blocks new presses until the last release
 * tween finishes. Update tracks the first touch against a screen rectangle measured shortly after
 * Awake.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Button : MonoBehaviour {
	
	private GameObject button;
	private exSprite buttonSprite;
	private float scaleValue;
	
	bool isButtonClick;   
	bool isClicked;
	
	Rect buttonRect;
	
	List<Action<Button>> clickEvents;
	
	BoxCollider _collider;
	Transform _transform;
	
	void Awake()
	{
		button = gameObject;
		buttonSprite = GetComponent<exSprite>();
		
		clickEvents = new List<Action<Button>>();
		
		_collider = collider as BoxCollider;
		_transform = transform;
		
		//wait for layout change
		Invoke("getRect", 0.1f);
	}
	
	void Start ()
	{	
		scaleValue= 1f;
		
		isButtonClick = false;       
		isClicked = false;
	}
	
	void getRect()
	{
		// Converts the collider box from world units to pixels with Utils.ScreenRatio, then
		// offsets by half the screen so the world origin sits at screen centre; e.g. x 10, size
		// 40, ratio 2, width 960 gives left (10-20)*2+480 = 460 and width 80.
		buttonRect = new Rect((_transform.position.x + _collider.center.x - _collider.size.x/2) * Utils.ScreenRatio + Screen.width / 2,
		                      (_transform.position.y + _collider.center.y - _collider.size.y/2) * Utils.ScreenRatio + Screen.height / 2,
		                      _collider.size.x * Utils.ScreenRatio,
		                      _collider.size.y * Utils.ScreenRatio);
	}

	void Update()
	{
		// Dragging the touch outside buttonRect cancels the press, so no click fires.
		if(ButtonInfo.CurrentButton == button)
		{
			if(Input.touchCount > 0)
			{
				Touch touch = Input.touches[0];
				switch(touch.phase)
				{
				case TouchPhase.Moved:
					if(touch.position.x < buttonRect.x || touch.position.x > buttonRect.xMax ||
					   touch.position.y < buttonRect.y || touch.position.y > buttonRect.yMax)
					{
						ButtonInfo.CurrentButton = null;
						OnMouseExit();// move out of the button;
					}
					break;
				case TouchPhase.Ended:
					OnMouseUp();
					break;
				case TouchPhase.Canceled:
					ButtonInfo.CurrentButton = null;
					OnMouseExit();
					break;
					
				}
			}
		}
	}
	
	public void AddClickEvent(Action<Button> clickEvent)
	{
		clickEvents.Add(clickEvent);
	}
	
	private void triggerEvent(List<Action<Button>> _events)
	{
		foreach(Action<Button> _event in _events)
		{
			_event(this);
		}
	}
    
	public void OnMouseDown()
	{ 
		if (Application.platform == RuntimePlatform.IPhonePlayer
			|| Application.platform == RuntimePlatform.Android)
		{
			// Refuses a press while another button holds the touch or a previous release tween is
			// still running.
			if(ButtonInfo.CurrentButton || !ButtonInfo.ClickAble)
				return;
			
			ButtonInfo.ClickAble = false;
			
			ButtonInfo.CurrentButton = gameObject;
		}
		
		isButtonClick = true;
		ScaleDown();
	}
    
	void OnMouseExit()
	{ 
		if(isButtonClick)
		{
			ButtonInfo.CurrentButton = null;
			isButtonClick = false;
			ScaleUp();
		}
	}
  
	void OnMouseUp()
	{ 
		ButtonInfo.CurrentButton = null;
		
		// A release with no matching press still reopens ClickAble.
		if(isButtonClick)
		{
			// The click is only consumed in CheckClick, so callbacks run after the grow tween
			// ends, not at release.
			isClicked = true;
			isButtonClick = false;
			ScaleUp();
		}
		else
			ButtonInfo.ClickAble = true;
	}
	
	private void ScaleDown()
	{
		// Starts from the current scaleValue so a press during a tween does not jump;
		// ignoretimescale keeps it running when time scale is zero.
		iTween.ValueTo(button, iTween.Hash (
			"from", scaleValue,
			"to", 0.85f, 
			"time", 0.15f,
			"onupdate", "UpdateScale",
			"easetype", "easeoutquart",
			"ignoretimescale", true));
	}
	
	private void ScaleUp()
	{
		iTween.ValueTo(button, iTween.Hash (
			"from", 0.85f,
			"to", 1f, 
			"time", 0.15f,
			"onupdate", "UpdateScale",
			"oncomplete", "CheckClick",
			"easetype", "easeoutquart",
			"ignoretimescale", true));
	}
	
	private void UpdateScale(float _updatedValue)
	{
		scaleValue = _updatedValue;
		
		buttonSprite.scale = Vector2.one *_updatedValue;
	}
  
	private void CheckClick()
	{    
		// Reopened even without a click, because OnMouseExit also ends in ScaleUp.
		ButtonInfo.ClickAble = true;
		
		if(isClicked)
		{
			isClicked = false;

			triggerEvent(clickEvents);
		}
	}
}
