using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Coroutine helpers.
/// </summary>
public static class CoroutineUtil {
	/// <summary>
	/// Calls the behaviour's method of that name, protected ones too, after that many seconds.
	/// </summary>
	public static void runWithDelay ( MonoBehaviour behaviour, float delay, string method ) {
		behaviour.StartCoroutine( delayed( behaviour, delay, method ) );
	}

	private static IEnumerator delayed ( MonoBehaviour behaviour, float delay, string method ) {
		yield return new WaitForSeconds( delay );
		behaviour.GetType( ).GetMethod( method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic ).Invoke( behaviour, null );
	}
}
