/*
 * A box collider that rebuilds rotated bounds from its transform on every query and tests them
 * against another MECollider. FixedUpdate polls one watched collider each physics step and raises
 * eventOnObjectCollision on overlap. OnCollide only forwards a hit to OnCollision subscribers.
 */
using UnityEngine;
using System;
using ME;
		
namespace ME
{
	public class MECollider : MonoBehaviour 
	{
		public Action<MECollider, MEMath.Bounds.HitInfo>      OnCollision;
		public MECollider		waitForObjectCollision = null;					//  This is Collider for activity OnObjectCollision event
		public Action<MECollider>  eventOnObjectCollision = null;		//  It is event, which called when waitForObjectCollision hitted

		public bool		additionalCenterActive 		= false;
		public Vector3 	center;										//	Bounds center, if additionalCenterActive - set additional center

		public bool		additionalSizeActive		= false;
		public Vector3 	size;										//	Bounds size -- multiply it to transform.localScale. If additionalSizeActive -- use only this value
		
		public bool		additionalRotationActive 	= false;
		public Vector3  rotation;									// 	Euler angles of bounds

		private MEMath.Bounds 		_bounds;						// 	 Bounds, used to calculate intersects



		public void  Start () 
		{
			CalculateBounds_INTERNAL();
		}
		
		
		public void OnCollide(MECollider other, MEMath.Bounds.HitInfo hitInfo)
		{
			if( OnCollision != null )
			{
				OnCollision(other, hitInfo);
			}
		}


		public void FixedUpdate()
		{
			if( waitForObjectCollision != null ) 
			{
				MEMath.Bounds.HitInfo hitInf;
				// The watched collider runs the test against this one, and the event is passed
				// this collider rather than the watched one.
				if( waitForObjectCollision.Intersects(this, out hitInf) )
				{
					if( eventOnObjectCollision != null )
					{
						eventOnObjectCollision(this);
					}
				}
			}
		}
		
		// =====================================
		
		
		public MEMath.Bounds GetBounds()
		{
			// One Bounds instance is reused, so every returned reference is the same object and is
			// overwritten by the next call.
			if( _bounds == null )
			{
				_bounds = new MEMath.Bounds();
			}

			if( additionalCenterActive ) 
			{
				// The offset center is a local-space point carried through position, rotation and
				// scale into world space.
				_bounds.center = transform.localToWorldMatrix.MultiplyPoint3x4(center);
			}
			else
			{
				_bounds.center = transform.position;
			}

			if( additionalSizeActive )
			{
				Vector3 _size = transform.localScale;
				// For example, localScale (2,2,2) with size (1,0.5,1) gives (2,1,2). A size of
				// exactly one is skipped because scaling by it changes nothing.
				if( size != Vector3.one )
				{
					_size.Scale(size);
				}
				
				_bounds.size = _size;
			}
			else
			{
				_bounds.size = transform.localScale;
			}

			if( additionalRotationActive ) 
			{
				// Adds the offset to the transform's Euler angles, and the eulerAngles setter
				// rebuilds the matching quaternion.
				_bounds.eulerAngles = transform.eulerAngles + rotation;
			}
			else 
			{
				_bounds.rotation = transform.rotation;
			}

			return _bounds;
		}


		private void CalculateBounds_INTERNAL()
		{
			_bounds = new MEMath.Bounds();
			_bounds = GetBounds();
		}
		
		
		public bool Intersects(MECollider other)
		{
				
			return GetBounds().Intersects(other.GetBounds());
		}


		public bool Intersects(MECollider other, out MEMath.Bounds.HitInfo hitInfo)
		{
			
			return GetBounds().Intersects(other.GetBounds(), out hitInfo);
		}
		
		
		public void OnDrawGizmos()
		{
			Gizmos.color = Color.yellow;
			MEMath.Bounds bounds = GetBounds();

			// Unit scale keeps size out of the matrix, so DrawWireCube applies bounds.size exactly
			// once at the bounds center and rotation.
			Matrix4x4 m	= 
				Matrix4x4.TRS
				(
					bounds.center, 
					bounds.rotation, 
					Vector3.one
				);

			Gizmos.matrix = m;
			Gizmos.DrawWireCube(Vector3.zero, bounds.size);
		}
	}
}
