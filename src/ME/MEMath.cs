/*
 * Oriented bounding box math: a box is a center, a size whose half is kept in extents, and a
 * rotation mirrored by Euler angles. Intersection is a separating-axis test over each box's three
 * local axes. The projection helpers read the shared corner array from GetPoints, so corners must
 * be rebuilt before projecting. Hit details are written into the instance's hitInfo field and read
 * back through GetHitInfo.
 */
using UnityEngine;

namespace ME
{
	public class MEMath 
	{
		public class Bounds
		{
			private HitInfo hitInfo;
			
			public struct HitInfo 
			{
				public bool 	xIntersection;
				public bool 	yIntersection;
				public bool 	zIntersection;
				public Vector3	collisionPoint;
			};
			                            
			public Vector3 center;
			
			private Vector3 _size;
			public Vector3 size
			{
				get 
				{
					return _size;
				}
				set 
				{
					_size = value;
					// Every size assignment keeps extents at half the size; for example, size
					// (4,2,2) gives extents (2,1,1).
					extents = size * 0.5f;
				}
			}
			
			private Quaternion _rotation;
			public Quaternion rotation 
			{
				get 
				{
					return _rotation;
				}
				set 
				{
					_rotation = value;
					// The rotation and eulerAngles setters each write the other's backing field,
					// so assigning either keeps both in step.
					_eulerAngles = rotation.eulerAngles;
				}
			}
			
			private Vector3 _eulerAngles;
			public Vector3 eulerAngles 
			{
				get 
				{
					return _eulerAngles;
				}
				set 
				{
					_eulerAngles = value;
					_rotation = Quaternion.Euler(eulerAngles);
				}
			}
			
			private Vector3 _extents;
			public Vector3 extents 
			{
				get 
				{
					return _extents;
				}
				private set 
				{
					_extents = value;
				}
			}

			private Vector3[] points;
			
			// ----------------
			
			public Bounds()
			{
			}
			
			public Bounds(Vector3 center, Vector3 size, Quaternion rotation)
			{
				this.center 		= center;
				this.size 			= size;
				this.rotation 		= rotation;
				this.eulerAngles 	= rotation.eulerAngles;
			}
			
			public Bounds(Vector3 center, Vector3 size, Vector3 eulerAngles)
			{
				this.center 		= center;
				this.size 			= size;
				this.rotation 		= Quaternion.Euler(eulerAngles);
				this.eulerAngles 	= eulerAngles;
				this.extents 		= this.size / 2.0f;
			}
			
			public void Rotate(Quaternion rotation)
			{
				this.rotation 		*= rotation;
				this.eulerAngles 	= 	this.rotation.eulerAngles;
			}
			
			public void Rotate(Vector3 eulerAngles)
			{
				this.eulerAngles 	+= 		eulerAngles;
				this.rotation 		= 	Quaternion.Euler(this.eulerAngles);
			}

			public bool Contains(Vector3 point)
			{
				Quaternion inverseRot 	= Quaternion.Inverse(rotation);
				// Moving the point into the box's local frame turns the rotated test into a plain
				// range check per axis.
				Vector3 pointToBoundsLocal = inverseRot * (point - center);
				
				// The bounds are inclusive: with center zero, no rotation and extents (1,1,1), the
				// point (1,0,0) counts as contained.
				if( 		pointToBoundsLocal.x <= 	extents.x 
				   		&& 	pointToBoundsLocal.y <= 	extents.y
				   		&& 	pointToBoundsLocal.z <= 	extents.z
				   		&& 	pointToBoundsLocal.x >= -	extents.x
				   		&& 	pointToBoundsLocal.y >= -	extents.y
				   		&& 	pointToBoundsLocal.z >= -	extents.z
				   	)
				{
					return true;
				}
				
				return false;
			}
			
			public Vector3[] GetPoints()
			{
				// The same array is refilled on each call, so callers holding an earlier result
				// see the new corners.
				if( points == null ) {
					points = new Vector3[8];
				}
				
				points[0] = center + rotation * extents;
				points[1] = center + rotation * new Vector3(extents.x, 	extents.y, 	-extents.z);
				points[2] = center + rotation * new Vector3(-extents.x,	extents.y, 	-extents.z);
				points[3] = center + rotation * new Vector3(-extents.x,	extents.y, 	extents.z);
				
				points[4] = center + rotation * new Vector3(extents.x,  -extents.y, extents.z);
				points[5] = center + rotation * new Vector3(extents.x,  -extents.y, -extents.z);
				points[6] = center + rotation * -extents;
				points[7] = center + rotation * new Vector3(-extents.x, -extents.y, extents.z);
				
				return points;
			}
			
				
			private float GetVector3SideLength(ref Vector3 v)
			{
				// Summing the components of a vector already scaled by the axis gives its dot
				// product with that axis.
				return v.x + v.y + v.z;
			}
			
			public void GetProjection(Vector3 axis, Quaternion rotation, out float min, out float max, Color color)
			{
				min = float.MaxValue;
				max = float.MinValue;
				
				// Reads corners from the points field, so GetPoints must have run on this instance
				// first.
				foreach(Vector3 point in points)
				{
					Vector3 projected = point;
					projected.Scale(axis);
					                
					float projectedLength = GetVector3SideLength(ref projected);
					
					if( projectedLength < min ) min = projectedLength;
					if( projectedLength > max ) max = projectedLength;
				}
			}
			
			private bool ProjectionIntersects(Vector3 axis, Bounds other, Color color)
			{
				float min = 0, otherMin = 0;
				float max = 0, otherMax = 0;
				
				GetProjection(axis, rotation, out min, out max, color);
				// Both boxes are projected onto the same axis, so their intervals are comparable.
				// They are disjoint when one ends before the other starts, as with [0,2] and
				// [3,5].
				other.GetProjection(axis, rotation, out otherMin, out otherMax, color);
				
				if( max < otherMin || min > otherMax ) 
				{
					return false;
				}
				return true;
			}
			
			private float ProjectionIntersectsValue(Vector3 axis, Bounds other, Color color, bool needDebug = false)
			{
				float min = 0, otherMin = 0;
				float max = 0, otherMax = 0;
				
				GetProjection(axis, rotation, out min, out max, color);
				other.GetProjection(axis, rotation, out otherMin, out otherMax, color);
				
				// Returns the gap between disjoint intervals, or -1 when they overlap; for
				// example, [0,2] and [3,5] give min(|3-2|, |0-5|) = 1.
				if( max < otherMin || min > otherMax ) 
				{
					float firstDistance 	= Mathf.Abs(otherMin - max);
					float secondDistance 	= Mathf.Abs(min - otherMax);
					float intersectionValue = Mathf.Min(firstDistance, secondDistance);
					
					return intersectionValue;
				}
				return -1;
			}
			
			/// Returns the nearest position between point and current bounds
			public Vector3 GetNearestPoint(Vector3 toPoint)
			{
				Quaternion inverseRot 	= Quaternion.Inverse(rotation);
				Vector3 pointToBoundsLocal = inverseRot * (toPoint -  center);
				
				// Clamping each local coordinate to the extents gives the closest point on or
				// inside the box, and a point already inside comes back unchanged.
				pointToBoundsLocal.x = Mathf.Clamp(pointToBoundsLocal.x, -extents.x, extents.x);
				pointToBoundsLocal.y = Mathf.Clamp(pointToBoundsLocal.y, -extents.y, extents.y);
				pointToBoundsLocal.z = Mathf.Clamp(pointToBoundsLocal.z, -extents.z, extents.z);
				
				return rotation * pointToBoundsLocal + center;
			}
			
			private bool Intersects_INTERNAL(Bounds other, bool withHitInfo = true)
			{
				points 					= GetPoints();
				other.points 			= other.GetPoints();

				// The axes come from this box's rotation only, and Intersects runs this from both
				// sides so the other box's axes are covered too.
				Vector3 xAxis 			= rotation * new Vector3(1,0,0);
				Vector3 yAxis			= rotation * new Vector3(0,1,0);
				Vector3 zAxis			= rotation * new Vector3(0,0,1);
				
				hitInfo.xIntersection 	= ProjectionIntersects(xAxis, other, Color.red);
				hitInfo.yIntersection 	= ProjectionIntersects(yAxis, other, Color.green);
				hitInfo.zIntersection 	= ProjectionIntersects(zAxis, other, Color.blue);		
				
				if ( withHitInfo ) 
				{
					// The collision point is the point of this box nearest the other's center, and
					// it is filled in even when the test fails.
					hitInfo.collisionPoint	= GetNearestPoint(other.center);
				}
				
				if( !hitInfo.xIntersection || !hitInfo.yIntersection || !hitInfo.zIntersection )
				{
					return false;
				}
					
					
			    return true;
			}
			
			public bool Intersects(Bounds other)
			{
				// The other box's axes are tested first, and this box's axes are tested only if
				// that pass found no separation.
				bool result = other.Intersects_INTERNAL(this, false);
				if( !result ) return false;
				
				return Intersects_INTERNAL(other, false);
			}
			
			public Vector3 Intersects_values(Bounds other)
			{
				Vector3 v = other.Intersects_VALUES(this);
				Vector3 o = Intersects_VALUES(other);
				
				Vector3 final = Vector3.zero;
				
				// Each slot keeps the larger value from the two boxes' axes, so a gap found on
				// either one wins over -1.
				final.x = Mathf.Max( v.x, o.x );
				final.y = Mathf.Max( v.y, o.y );
				final.z = Mathf.Max( v.z, o.z );
				
				return final;
			}
			
			public bool Intersects(Bounds other, out HitInfo hitInfo)
			{
				// Only this box's hitInfo is cleared here; the other box's hitInfo is overwritten
				// by its own test below.
				this.hitInfo = new HitInfo();
				
				bool result = other.Intersects_INTERNAL(this);
				// On failure the caller gets the other box's hitInfo, whose collision point lies
				// on the other box. On success it is replaced by this box's hitInfo.
				hitInfo = other.GetHitInfo();
				
				if( !result ) return false;
				
					bool result2 = Intersects_INTERNAL(other);
					hitInfo = GetHitInfo();
					
					return result2;
			}
			
			public HitInfo GetHitInfo()
			{
				return hitInfo;
			}
			
			// =======================================
			
			
			private Vector3 Intersects_VALUES(Bounds other)
			{
				points 					= GetPoints();
				other.points 			= other.GetPoints();
				
				Vector3 xAxis 			= rotation * new Vector3(1,0,0);
				Vector3 yAxis			= rotation * new Vector3(0,1,0);
				Vector3 zAxis			= rotation * new Vector3(0,0,1);
				
				Vector3 final			= Vector3.zero;
				
				final.x = ProjectionIntersectsValue(xAxis, other, Color.red);
				final.y = ProjectionIntersectsValue(yAxis, other, Color.green);
				final.z = ProjectionIntersectsValue(zAxis, other, Color.blue);
			
			    return final;
			}
			
		}
	}
}
