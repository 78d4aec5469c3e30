/*
 * Enumerations for the SDK's environment, log level and JSON binary tags.
 */
using System;

namespace com.adjust.sdk
{
	public enum AdjustEnvironment
	{
		Sandbox,
		Production,
	}

	public enum AdjustLogLevel
	{
		/// <summary>
		/// Verbose starts at 1, so Debug through Suppress take 2 through 7.
		/// </summary>
		Verbose = 1,
		Debug,
		Info,
		Warn,
		Error,
		Assert,
		Suppress,
	}
	
	public enum JSONBinaryTag
	{
	        Array = 1,
	        Class = 2,
	        Value = 3,
	        IntValue = 4,
	        DoubleValue = 5,
	        BoolValue = 6,
	        FloatValue = 7,
	}
}
