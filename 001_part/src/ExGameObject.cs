/*
 * Caches its GameObject, Transform, Collider, Rigidbody and sprite components in Awake, then wraps
 * 2D position, z rotation and the active flag around them. Subclasses that override Awake must
 * call base.Awake, or these fields stay null.
 */
using UnityEngine;

public class ExGameObject : MonoBehaviour {
	
	[HideInInspector] public GameObject _gameObject;
	[HideInInspector] public Transform _transform;
	[HideInInspector] public Collider _collider;
	[HideInInspector] public Rigidbody _rigidbody;
	[HideInInspector] public exSprite _sprite;
	[HideInInspector] public exSpriteAnimation _animation;
	
	public virtual void Awake()
	{
		_gameObject  = this.gameObject;
		_transform = this.transform;
		_collider = this.collider;
		_rigidbody = this.rigidbody;
		// GetComponent returns null when the object has no such component.
		_sprite = _gameObject.GetComponent<exSprite>();
		_animation = _gameObject.GetComponent<exSpriteAnimation>();
	}

	public Vector2 _position 
	{  
		get { return _transform.localPosition;}  
		// Keeps the current z so depth ordering is unchanged.
		set { _transform.localPosition = new Vector3(value.x, value.y, _transform.localPosition.z); }  
	}
	
	public Vector2 GetPosition()
	{
		return _position;
	}
	
	public void SetPosition(Vector2 amt)
	{
		_position = amt;
	}

	public float _rotation
	{
		get 
		{
			return _transform.localEulerAngles.z;
		}
		set
		{
			_transform.localEulerAngles = new Vector3(_transform.localEulerAngles.x, 
			                                          _transform.localEulerAngles.y, 
			                                          value);
		}
	}
	
	public float GetRotation()
	{
		return _rotation;
	}
	
	public void SetRotation(float amt)
	{
		_rotation = amt;
	}
	
	public void SetRotation(Vector2 amt)
	{
		_rotation = amt.Vector2Angle();
	}
	
	public void SetRotation(Vector2 amt, float adjustAngle)
	{
		// adjustAngle is added to the angle that Vector2Angle returns; for example, 90 turns the
		// result a further quarter turn.
		_rotation = amt.Vector2Angle() + adjustAngle;
	}
	
	public bool _active
	{
		get{ return _gameObject.active; }
		set{ _gameObject.active = value; }
	}
}
