/*
 * Converts objects to and from plain dictionaries by reflecting over their instance fields.
 * SimpleSerialize writes each supported field as a JSON-friendly value, recursing into nested
 * ISerializable objects, arrays and lists. LoadFromDictionary goes the other way, handing each
 * matching key to SetProperValue, which converts the loose parsed value back to the field's
 * declared type. SaveLocal and LoadFromLocal wrap an ISaveable's own Save and Load dictionaries
 * with Json and ObscuredPrefs under a caller-chosen key.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ObreDor;
using ObreDor.MiniJSON;
using System;
using System.Linq;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;

public static class SerializationExt 
{
	/// <summary>
	/// Returns the current values of non-[NonSerialized] instance fields, public or private, whose
	/// declared type is assignable to T; null field values are included.
	/// </summary>
	public static IEnumerable<T> GetAllFields<T>(this object obj)
	{	
		List<T> fields = new List<T>();
		Type type     = obj.GetType();
		FieldInfo[] flds = type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

		foreach (FieldInfo fi in flds)
		{
			if(fi.IsStatic || fi.IsNotSerialized) continue;
			
			Type fieldType     = fi.FieldType;
			if(!typeof(T).IsAssignableFrom(fieldType)) continue;
			
			T val = (T)fi.GetValue(obj);
			fields.Add(val);
		}
		return fields;
	}

	/// <summary>
	/// An empty or null key skips storing, but the JSON is still returned.
	/// </summary>
	public static string SaveLocal(this ISaveable saveable, string key)
	{
		var dict = saveable.Save();
		var data = Json.Serialize(dict);
		if(!string.IsNullOrEmpty(key))
		{
			ObscuredPrefs.SetString(key, data);
		}
		return data;
	}

	/// <summary>
	/// A missing or empty stored string leaves the object unchanged; JSON that is not an object
	/// reaches Load as a null dictionary.
	/// </summary>
	public static void LoadFromLocal(this ISaveable saveable, string key)
	{
		var data = ObscuredPrefs.GetString(key,string.Empty);
		if(string.IsNullOrEmpty(data))
			return;
		
		Dictionary<string, object> dict = Json.Deserialize(data) as Dictionary<string, object>;
		saveable.Load(dict);
	}

	/// <summary>
	/// Returns null for a null object. Fields whose types match none of the checks below are left
	/// out of the dictionary.
	/// </summary>
	public static Dictionary<string, object> SimpleSerialize(this ISerializable obj,int presicion=0)
	{
		if(obj==null)
			return null;
		
		var dict = new Dictionary<string, object>();
		Type type     = obj.GetType();
		FieldInfo[] flds = type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		
		foreach (FieldInfo fi in flds)
		{
			if(fi.IsStatic || fi.IsNotSerialized) continue;
			
			Type fieldType     = fi.FieldType;
			if (fieldType==typeof(string) || fieldType==typeof(int) || fieldType==typeof(bool) || fieldType==typeof(float))
			{
				dict.Add(fi.Name, fi.GetValue(obj));
			}
			
			if(fieldType.IsEnum)
			{
				// Stored as the int value so SetProperValue can rebuild the enum with
				// Enum.ToObject.
				dict.Add(fi.Name, (int)fi.GetValue(obj));
			}
			
			if(fieldType == typeof(int[]) ||fieldType == typeof(string[]) ||fieldType == typeof(bool[]) ||fieldType == typeof(float[]))
			{
				dict.Add(fi.Name, fi.GetValue(obj));
			}
			
			if(fieldType == typeof(List<int>) ||fieldType == typeof(List<string>) ||fieldType == typeof(List<bool>) ||fieldType == typeof(List<float>))
			{
				dict.Add(fi.Name, fi.GetValue(obj));
			}
			
			// Becomes a three-element float list, e.g. (1.5, 0, -2) gives [1.5, 0, -2]; a positive
			// presicion passes each component through Truncate.
			if(fieldType == typeof(Vector3))
			{
				var vector = (Vector3)fi.GetValue(obj);
				var vec = new List<float>{vector.x, vector.y, vector.z};
				if(presicion>0)
				{
					for(int i=0;i<vec.Count; i++)
						vec[i] = vec[i].Truncate(presicion);
				}
				dict.Add(fi.Name, vec);
			}
			
			if(fieldType == typeof(Quaternion))
			{
				var quaternion = (Quaternion)fi.GetValue(obj);
				var vec = new List<float>{quaternion.x, quaternion.y, quaternion.z, quaternion.w};
				if(presicion>0)
				{
					for(int i=0;i<vec.Count; i++)
						vec[i] = vec[i].Truncate(presicion);
				}
				dict.Add(fi.Name, vec);
			}
			
			// Obscured values are written as plain int, float or bool through their implicit
			// conversions.
			if(fieldType == typeof(ObscuredInt))
			{
				var val = (ObscuredInt)fi.GetValue(obj);
				int value = val;
				dict.Add(fi.Name, value);
			}

			if(fieldType == typeof(ObscuredFloat))
			{
				var val = (ObscuredFloat)fi.GetValue(obj);
				float value = val;
				dict.Add(fi.Name, value);
			}

			if(fieldType == typeof(ObscuredBool))
			{
				var val = (ObscuredBool)fi.GetValue(obj);
				bool value = val;
				dict.Add(fi.Name, value);
			}

			// Written with ToString and read back with Convert.ToDateTime, both using the current
			// culture.
			if(fieldType ==  typeof(DateTime))
			{
				var val = (DateTime)fi.GetValue(obj);
				string value = val.ToString();
				dict.Add(fi.Name, value);
			}

			if(typeof(ISerializable).IsAssignableFrom(fieldType))
			{
				var serializable = fi.GetValue(obj) as ISerializable;
				// A null nested object is omitted rather than written as null.
				if(serializable!=null)
				{
					dict.Add(fi.Name, serializable.SimpleSerialize(presicion));
				}
			}

			if(fieldType.IsArray && typeof(ISerializable).IsAssignableFrom(fieldType.GetElementType()) && fi.GetValue(obj) != null)
			{
				var arr = fi.GetValue(obj) as Array;
				var list = new List<Dictionary<string, object>>();

				foreach(ISerializable serializable in arr)
				{
					list.Add(serializable!=null?serializable.SimpleSerialize(presicion):null);
				}
				dict.Add(fi.Name, list);
			}

			if(fieldType.IsGenericType)
			{
				if(fieldType.GetGenericTypeDefinition() == typeof(List<>))
				{
					var inner = fieldType.GetGenericArguments()[0];
					if(typeof(ISerializable).IsAssignableFrom(inner))
					{
						var list = fi.GetValue(obj) as System.Collections.IList;
						// A null list is omitted; null elements become null entries because
						// SimpleSerialize returns null for them.
						if(list!=null)
						{
							var children = new List<Dictionary<string, object>>();
							foreach(ISerializable serializable in list)
							{
								children.Add(serializable.SimpleSerialize(presicion));
							}
							dict.Add(fi.Name, children);
						}
					}
				}
			}
		}
		return dict;
	}

	/// <summary>
	/// Fields with no matching key keep their current values; a null dictionary does nothing.
	/// </summary>
	public static void LoadFromDictionary(this ISerializable obj, Dictionary<string, object> data)
	{
		if(data==null)
			return;

		Type type     = obj.GetType();
		FieldInfo[] flds = type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		
		foreach (FieldInfo fi in flds)
		{
			if(fi.IsStatic || fi.IsNotSerialized) continue;
			
			if(data.ContainsKey(fi.Name))
			{
				var value = data[fi.Name];
				obj.SetProperValue(fi, value);
			}
		}
	}

	/// <summary>
	/// Element type of an array or List&lt;T&gt;; null for any other type.
	/// </summary>
	public static Type GetBaseType(Type type)
	{
		if(type.IsArray)
		{
			return type.GetElementType();
		}
		
		if(type.IsGenericType)
		{
			if(type.GetGenericTypeDefinition() == typeof(List<>))
			{
				return type.GetGenericArguments()[0];
			}
		}

		return null;
	}

	/// <summary>
	/// Rebuilds a parsed List&lt;object&gt; as a typed list, e.g. [1L, 2L] for a List&lt;int&gt;
	/// field becomes List&lt;int&gt; {1, 2} via Convert.ChangeType.
	/// </summary>
	public static object ConvertList(object value, Type type)
	{
		var listType = typeof(List<>);
		var resListType = listType.MakeGenericType(GetBaseType(type));	
		System.Collections.IList resList  = (System.Collections.IList)Activator.CreateInstance(resListType);
		var list = value as List<object>;
		foreach(var val in list)
		{
			resList.Add(Convert.ChangeType(val, GetBaseType(type)));
		}
		return resList;
	}

	/// <summary>
	/// Branches are tried in order, so an exact type match wins before any conversion. A null
	/// value, or one that fits no branch, leaves the field unchanged.
	/// </summary>
	public static void SetProperValue(this ISerializable obj, FieldInfo field, object value)
	{
		if(value==null)
			return;

		object resvalue = null;
		Type type = field.FieldType;

		if(type == value.GetType())
		{
			resvalue = value;
		}
		else if(type == typeof(DateTime) && (value is string))
		{
			resvalue = Convert.ToDateTime(value);
		}
		else if(type.IsPrimitive)
		{
			// Accepts any convertible value, e.g. a long 5 into an int field or a double 0.5 into
			// a float field.
			resvalue = Convert.ChangeType(value, type);
		}
		else if(type == typeof(ObscuredInt) && (value is System.Int64 || value is int))
		{
			// Integral JSON numbers may arrive as Int64, so both long and int are accepted.
			ObscuredInt res = Convert.ToInt32(value);
			resvalue = res;
		}
		else if(type.IsEnum && (value is System.Int64 || value is int))
		{
			resvalue = Enum.ToObject(type, value);
		}
		else if(type==typeof(ObscuredFloat))
		{
			ObscuredFloat res = Convert.ToSingle(value);
			resvalue = res;
		}
		else if(type==typeof(ObscuredBool) && value is bool)
		{
			ObscuredBool res = (bool)value;
			resvalue = res;
		}
		else if(type==typeof(Vector3) && value is System.Collections.IList)
		{
			var list = (System.Collections.IList)value;
			// Expects x, y, z in list order, matching what SimpleSerialize writes.
			resvalue = new Vector3(Convert.ToSingle(list[0]), Convert.ToSingle(list[1]), Convert.ToSingle(list[2]));
		}
		else if(type==typeof(Quaternion) && value is System.Collections.IList)
		{
			var list = (System.Collections.IList)value;
			resvalue = new Quaternion(Convert.ToSingle(list[0]), Convert.ToSingle(list[1]), Convert.ToSingle(list[2]), Convert.ToSingle(list[3]));
		}

		else if(type.IsArray && value is System.Collections.IList)
		{
			var itemType = type.GetElementType();
			if(itemType.IsPrimitive || itemType == typeof(string))
			{
				var list = (System.Collections.IList)value;
				var arr = Array.CreateInstance(itemType, list.Count);
				for(int i=0;i<arr.Length;i++)
				{
					arr.SetValue(Convert.ChangeType(list[i], itemType), i);
				}
				resvalue = arr;
			}
			else if(typeof(ISerializable).IsAssignableFrom(itemType))
			{
				var list = (System.Collections.IList)value;
				var arr = new System.Collections.ArrayList();

				foreach(Dictionary<string, object> item in list)
				{
					if(item==null)
					{
						arr.Add(null);
					}
					else
					{
						// Needs a public parameterless constructor; each entry is filled through
						// Load, and null entries stay null.
						var element = (ISerializable)Activator.CreateInstance(itemType);
						element.Load(item);
						arr.Add(element);
					}
				}
				// ToArray(itemType) yields an array of the field's element type rather than
				// object[].
				resvalue = arr.ToArray(itemType);
			}
		}

		else if(type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
		{
			var inner = type.GetGenericArguments()[0];
			if(typeof(ISerializable).IsAssignableFrom(inner))
			{
				// A fresh list of the field's exact type is built; a value that is not a list
				// leaves the field alone.
				System.Collections.IList resList  = (System.Collections.IList)Activator.CreateInstance(type);
				var list = value as System.Collections.IList;
				if(list!=null)
				{
					foreach(Dictionary<string, object> dict in list)
					{
						if(dict==null)
						{
							resList.Add(null);
							continue;
						}
						var element = (ISerializable)Activator.CreateInstance(inner);
						element.Load(dict);
						resList.Add(element);
					}
					resvalue = resList;
				}
			}
			else if(value is List<object>)
			{
				resvalue = ConvertList(value, type);
			}
		}

		else if(typeof(ISerializable).IsAssignableFrom(type) && value is Dictionary<string, object>)
		{
			// Loaded in place: an existing instance is reused and one is created only when the
			// field is null. resvalue stays null, so the final assignment is skipped.
			var val = field.GetValue(obj);
			if(val==null)
			{
				var res = (ISerializable)Activator.CreateInstance(field.FieldType);
				field.SetValue(obj, res);
			}

			var serializable = field.GetValue(obj) as ISerializable;
			if(serializable!=null)
			{
				serializable.Load(value as Dictionary<string, object>);
			}
		}
		
		if(resvalue!=null)
			field.SetValue(obj,resvalue);
	}
}
