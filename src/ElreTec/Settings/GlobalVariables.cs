using System.Collections.Generic;
using System;

namespace ElreTec.Settings
{

/// This class is used to keep track of all the global variables in the game. At anytime any
/// script can add keys or change variables in this class. When scene levels are changed
/// within the proxy, this class will never be deleted nor will the variables ever be reset.
/// Example of use: If the player has bought 2 of particular upgrade in the store, a value
/// can be set here so when the player plays any level they will get those upgrades.
public class GlobalVariables
{
	private Dictionary<string, System.Object> variables = new Dictionary<string, System.Object>();
	/// <summary>
	/// One shared store held in a static field, so its values outlive scene loads and are seen by
	/// every caller.
	/// </summary>
	static readonly GlobalVariables instance = new GlobalVariables();

	public GlobalVariables()
	{
	}


	/// <summary>
	/// Determines whether this instance has the specified key.
	/// </summary>
	/// <returns>true if found, otherwise false</returns>
	/// <param name="key">Key.</param>
	public static bool HasKey( string key )
	{
	     if( instance.variables.ContainsKey(key) == true ) { return true;}
		return false;
	}

	public static float GetFloat( string key, float defaultValue = 0.0f )
	{
	     if( instance.variables.ContainsKey(key) == true ) 
		 { 
		    // Values are converted, not cast, so an int stored under the key reads back as a
		    // float. A value that cannot be converted returns defaultValue instead of throwing.
		    try { return Convert.ToSingle(instance.variables[key]); }
			catch(Exception ex)
			{
				return defaultValue;
			}
		 }
		 return defaultValue;
	}
	
	public static int GetInt(string key, int defaultValue = 0)
	{
	     if( instance.variables.ContainsKey(key) == true ) 
		 { 
		    try { return Convert.ToInt32(instance.variables[key]); }
			catch(Exception ex)
			{
				return defaultValue;
			}
		 }
		 return defaultValue;
	}

	public static string GetString(string key, string defaultValue = "")
	{
	     if( instance.variables.ContainsKey(key) == true ) 
		 { 
		    try { return Convert.ToString(instance.variables[key]); }
			catch(Exception ex)
			{
				return defaultValue;
			}
		 }
		 return defaultValue;
	}

	public static bool GetBool(string key, bool defaultValue = false)
	{
	     if( instance.variables.ContainsKey(key) == true ) 
		 { 
		    try { return Convert.ToBoolean(instance.variables[key]); }
			catch(Exception ex)
			{
				return defaultValue;
			}
		 }
		 return defaultValue;
	}
	
	/// <summary>
	/// A second Set on the same key replaces the value, and the stored type may change between
	/// calls.
	/// </summary>
	public static void Set<T>( string key, T value ) // saves new variable and value pairs --- saves ongoing stats
	{
		if(instance.variables.ContainsKey(key))
		{
		   instance.variables[key] = value;
		}
		else
		{
			instance.variables.Add(key, value);
		}
	}
	
	/// <summary>
	/// Clears the values for every caller, not just the current scene.
	/// </summary>
	public static void DeleteAll() //removes all variables
	{
		instance.variables.Clear();
	}
	
	public static void DeleteKey(string key) //removes key and value
	{
		if( instance.variables.ContainsKey(key) == true ) 
		{
		   instance.variables.Remove(key);
		}
	}
	
	
}

} //end namespace
