/*
 * Carries either a value or an error message, and can pass its error on to a callback expecting a
 * differently typed Result.
 */
using UnityEngine;
using System;

/// <summary>
/// This class used to handle sync or async results
/// </summary>
public class Result<T>
{
	public T value;
	public string error;

	public Result(T value, string error=null)
	{
		this.value = value;
		this.error = error;
	}

	private Result(string error)
	{
		this.error = error;
	}

	public bool HasError
	{
		get
		{
			// A null value counts as an error even when no message is set.
			return !string.IsNullOrEmpty(error) || value == null;
		}
	}

	public static Result<T> RaiseError(string error)
	{
		return new Result<T>(error);
	}

	public bool HandleError<T0>(Action<Result<T0>> callback)
	{
		if(HasError)
		{
			callback.CallCallback(Result<T0>.RaiseError(error));
			return true;
		}
		return false;
	}
}
