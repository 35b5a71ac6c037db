using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Set of utilities
/// </summary>
public static class SystemExtensions
{
	/// <summary>
	/// Calls callback with given arguments
	/// </summary>
	public static void CallCallback<T>(this Action<T> callback, T result)
	{
		if (callback != null)
		{
			callback(result);
		}
	}
    
	/// <summary>
	/// Calls callback with given arguments
	/// </summary>
	public static void CallCallback<T1,T2>(this Action<T1,T2> callback, T1 result1, T2 result2)
	{
		if (callback != null)
		{
			callback(result1, result2);
		}
	}

	/// <summary>
	/// Calls callback without arguments
	/// </summary>
	public static void CallCallback(this Action callback)
	{
		if (callback != null)
		{
			callback();
		}
	}

	/// <summary>
	/// Gets currently enumerated type
	/// </summary>
	public static Type GetEnumeratedType<T>(this IEnumerable<T> e)
	{
		return typeof(T);
	}

	/// <summary>
	/// Returns random value from array
	/// </summary>
	public static T GetRandomValue<T>(this T[] array)
	{
		return array[Random.Range(0, array.Length)];
	}

	/// <summary>
	/// Returns random value index depending on the probability list
	/// </summary>
	public static int GetRandom(int[] probabilities)
	{
		int total = 0;

		foreach (int elem in probabilities)
		{
			total += elem;
		}

		int randomPoint = Random.Range(0, total);

		int sum = 0;
		for (int i = 0; i < probabilities.Length; i++)
		{
			sum += probabilities[i];
			if (randomPoint < sum)
			{
				return i;
			}
		}

		return probabilities.Length - 1;
	}

	/// <summary>
	/// Rounds float number to given presicion
	/// e.g. 145.326.Truncate(2) = 145.33
	/// </summary>
	public static float Truncate(this float number, int presicion)
	{
		int factor = (int)Mathf.Pow(10, presicion);
		return Mathf.Round(number * factor) / factor;
	}

	/// <summary>
	/// Sets time for DateTime object
	/// </summary>
	public static DateTime ChangeTime(this DateTime dateTime, int hours, int minutes, int seconds, int milliseconds)
	{
		return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, hours, minutes, seconds, milliseconds, dateTime.Kind);
	}

	/// <summary>
	/// Performs deep clone of object.
	/// </summary>
	public static T DeepClone<T>(this T obj)
	{
		using (var ms = new MemoryStream())
		{
			var formatter = new BinaryFormatter();
			formatter.Serialize(ms, obj);
			ms.Position = 0;

			return (T) formatter.Deserialize(ms);
		}
	}

	/// <summary>
	/// Replaces pattern with another string.
	/// </summary>
	public static string RegExpReplace(this string text, string pattern, string replace)
	{
		var regex = new Regex(pattern);

		return regex.Replace(text, replace);
	}
}
