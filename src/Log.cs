/*
 * Thin static wrappers over Unity's Debug logging: debug and warning overloads print only when
 * Debug.isDebugBuild is true, while every error overload logs in all builds. Overloads taking a
 * UnityEngine.Object pass it on to Unity as the message's context object.
 */
using UnityEngine;
using System;



public class Log
{
	
	public static void LogD(string logMessage)
	{
		// Debug.isDebugBuild is also true inside the Editor, so these messages appear there too.
		if (Debug.isDebugBuild)
			Debug.Log(logMessage);
	}

	public static void LogD(object logMessage)
	{
		if (Debug.isDebugBuild)
			Debug.Log(logMessage);
	}

	public static void LogE(string logMessage){
		Debug.LogError(logMessage);
	}
	
	public static void LogW(string logMessage)
	{
		if (Debug.isDebugBuild)
			Debug.LogWarning(logMessage);
	}
	
	public static void LogE(Exception e)
	{
		Debug.LogException(e);
	}
	
	public static void LogE(object obj)
	{
		Debug.LogError(obj.ToString());
	}

	public static void LogE(string v, UnityEngine.Object obj)
	{
		Debug.LogError(v, obj);
	}

	public static void LogD(string v, UnityEngine.Object obj)
	{
		if (Debug.isDebugBuild)
			Debug.Log(v, obj);
	}

	public static void LogW(string v, UnityEngine.Object obj)
	{
		if (Debug.isDebugBuild)
			Debug.LogWarning(v, obj);
	}

}
