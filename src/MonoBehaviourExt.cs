/*
 * Base component that caches built-in component lookups in private fields, resets chosen parts of
 * the local transform when reparenting, and keeps a real-time delta clock. fixedTime moves a
 * stored mark on every read, and WaitForSecondsFixed resets that mark and sums the deltas each
 * frame, so both share per-instance state. OnDestroyEvent lets other code hook destruction and is
 * raised only while playing.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class MonoBehaviourExt : MonoBehaviour {

	private bool fixedTimeInited = false;
	private float lastFixedTime;

	public event EventHandlerObject<MonoBehaviourExt> OnDestroyEvent;

	//this functions maked to be overridden because Unity doesn't provide correct Bounds after modifying
	//bounding shapes of SptiteRenderer or SpriteSheetRenderer, and because BoxCollider2d.bounds also is not correct.
	public virtual Bounds GetBoundsUnity()
	{
		// The base returns an empty Bounds at the origin; subclasses supply real values.
		return new Bounds ();
	}

	/// <summary>
	/// Flags naming which local transform parts SetParent keeps; Default keeps none.
	/// </summary>
	[Flags]
	public enum ParentType
	{
		Default = 0,
		NoScale = 1 << 0,
		NoRotation = 1 << 1,
		NoPosition = 1 << 2,
		NoRotationAndPosition = NoRotation | NoPosition,
		NoScaleAndPosition = NoScale | NoPosition,
		NoRotationAndScale = NoRotation | NoScale,
	}
	

	/// <summary>Sets the parent safely.</summary>
	/// <remarks>
	/// the newly added object should be created with all local and absolute trasforms set right
	/// this should work, but maybe it doesn't, so we should set all transform to new parent our selves
	/// </remarks>	
	public void SetParent(Transform parent, ParentType parentType = ParentType.Default) {
		transform.parent = parent;

		// Each part is reset unless its No flag is set, e.g. NoRotationAndPosition resets only the
		// scale to one.
		if ((parentType == ParentType.Default) || ((parentType & ParentType.NoPosition) == 0) ) {
			transform.localPosition = Vector3.zero;
		}
		
		if ((parentType == ParentType.Default) || ((parentType & ParentType.NoRotation) == 0) ) {
			transform.localRotation = Quaternion.identity;
		}
		if ((parentType == ParentType.Default) || ((parentType & ParentType.NoScale) == 0) ) {
			transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Returns real seconds since the previous read and moves the mark, so each read consumes that
	/// interval; the first read after fixedTimeInited is cleared returns 0. Real time keeps running
	/// when Time.timeScale is 0.
	/// </summary>
	public float fixedTime {
		get {
			float deltaTime = 0;
			if (!fixedTimeInited) {
				deltaTime = 0;
				lastFixedTime = Time.realtimeSinceStartup;
				fixedTimeInited = true;
			} else {
				deltaTime = Time.realtimeSinceStartup - lastFixedTime;
				lastFixedTime = Time.realtimeSinceStartup;
			}

			return deltaTime;
		}
	}

	//calls callback after time in seconds
	public IEnumerator WaitAndCall(float time, Action callback) {
		yield return new WaitForSeconds (time);
		if (callback != null)
			callback ();
	}

	public IEnumerator WaitForSecondsFixed(float time) {
		// Resetting the clock makes the first frame add 0 before deltas accumulate.
		fixedTimeInited = false;
		
		float startTime = 0;
		while (startTime < time) {
			startTime += fixedTime;
			// Yielding a plain value resumes on the next frame, so the sum grows once per frame
			// until it reaches time.
			yield return false;
		}
	}

	public void OnDestroy() {
		// If we haven't added hook on this event it doesn't do anything
		if (!Application.isPlaying) {
			// In edit mode the event is not raised.
			return;
		}
		if (OnDestroyEvent != null) {
			OnDestroyEvent(this);
		}
	}
	
	public delegate void EventHandlerObject<T>(T sender) where T : MonoBehaviourExt;

	public static T Instantiate<T>( T source ) where T : MonoBehaviourExt
	{
		return INTERNAL_Clone<T>(source);
	}

	public static T Instantiate<T>(T source, Vector3 position, Quaternion rotation ) where T : MonoBehaviourExt
	{
		var obj = INTERNAL_Clone<T>(source);
		// Position and rotation are world-space values applied after the clone is made.
		obj.transform.position = position;
		obj.transform.rotation = rotation;
		return obj;
	}
	
	static private T INTERNAL_Clone<T>(T source) where T : MonoBehaviourExt{
		return UnityEngine.Object.Instantiate(source);
	}

	/*********************/
	// Caching

	private Rigidbody _rigidbody;
	public new Rigidbody rigidbody {
		get {
			// Unity's == null is also true for a destroyed or missing component, so a missing one
			// is looked up again on each access; the other cached properties below follow the same
			// pattern.
			if( _rigidbody == null )
			{
				_rigidbody = base.rigidbody;
			}
			return _rigidbody;
		}
	}

	private Light _light;
	public new Light light
	{
		get
		{
			if( _light == null )
			{
				_light = base.light;
			}
			return _light;
		}
	}

	private Animation _animation;
	public new Animation animation
	{
		get
		{
			if( _animation == null )
			{
				_animation = base.animation;
			}
			return _animation;
		}
	}

	private ParticleSystem _particleSystem;
	public new ParticleSystem particleSystem
	{
		get
		{
			if( _particleSystem == null )
			{
				_particleSystem = base.particleSystem;
			}
			return _particleSystem;
		}
	}

	private NetworkView _networkView;
	public new NetworkView networkView
	{
		get
		{
			if( _networkView == null )
			{
				_networkView = base.networkView;
			}
			return _networkView;
		}
	}

	private AudioSource _audio;
	public new AudioSource audio
	{
		get
		{
			if( _audio == null )
			{
				_audio = base.audio;
			}
			return _audio;
		}
	}


	private GameObject _gameObject;
	public new GameObject gameObject
	{
		get
		{
			if( _gameObject == null )
			{
				_gameObject = base.gameObject;
			}
			return _gameObject;
		}
	}

	private Transform _transform;
	public new Transform transform
	{
		get
		{
			if( _transform == null )
			{
				_transform = base.transform;
			}
			return _transform;
		}
	}

	/**
	 * Shorcuts for transform
	 */
	public Vector3 position
	{
		get
		{
			return transform.position;
		}
	}

	public Vector3 localPosition
	{
		get
		{
			return transform.localPosition;
		}
		set
		{
			transform.localPosition = value;
		}
	}

	public Vector3 localEulerAngles
	{
		get
		{
			return transform.localEulerAngles;
		}
		set
		{
			transform.localEulerAngles = value;
		}
	}

	private Camera _camera;
	public new Camera camera
	{
		get
		{
			if( _camera == null )
			{
				_camera = base.camera;
			}
			return _camera;
		}
	}

	private Collider _collider;
	public new Collider collider
	{
		get
		{
			if( _collider == null )
			{
				_collider = base.collider;
			}
			return _collider;
		}
	}

	private Renderer _renderer;
	public new Renderer renderer {
		get{
			if( _renderer == null )
			{
				_renderer = base.renderer;
			}
			return _renderer;
		}
	}
	public Bounds bounds
	{
		get{
			// Taken from the cached collider, not from GetBoundsUnity.
			return collider.bounds;
		}
	}
}
