// Stand-in for the web version's cloud save service: keeps strings by key for the run.
using System.Collections.Generic;

/// <summary>
/// The cloud save that Persistance.SaveLevels uploads to and LoadSave reads back from.
/// </summary>
public static class CloudSave {

	private static readonly Dictionary<string, string> values = new Dictionary<string, string>( );

	public static void Set ( string key, string value ) {
		values[ key ] = value;
	}
	/// <summary>
	/// The value under that key, null when there is none.
	/// </summary>
	public static string Get ( string key ) {
		return values.TryGetValue( key, out string value ) ? value : null;
	}
}
