using System;
using UnityEngine;

namespace com.adjust.sdk.purchase
{
	/*	ADJPEnvironment represents current environment where application is running.
	 */
	public enum ADJPEnvironment
	{
	    Sandbox = 0,
	    Production = 1,
	}
	
	/*	ADJPLogLevel represents how much information will be enabled in SDK logs.
	 */
	public enum ADJPLogLevel
	{
		/// <summary>
		/// Starts at 1, so Assert is 6; unlike AdjustLogLevel, there is no Suppress level.
		/// </summary>
		Verbose = 1,
		Debug,
		Info,
		Warn,
		Error,
		Assert,
	}
	
	/// <summary>
	/// Same values as com.adjust.sdk.JSONBinaryTag, but it is a separate type, so one needs a cast
	/// to be used as the other.
	/// </summary>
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
	
	/*	ADJPVerificationState represents the state of verification.
	 */
	public enum ADJPVerificationState
	{
		ADJPVerificationStatePassed = 0,	// Purchase validation results success
		ADJPVerificationStateFailed = 1,	// Purchase validation results failure
		ADJPVerificationStateUnknown = 2,	// Purchase validation results inconsistent/inconclusive
		ADJPVerificationStateNotVerified = 3 // Purchase verification not completed
	}
}
