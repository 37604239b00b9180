using Com.Google.Android.Gms.Common.Data;

namespace Com.Google.Android.Gms.Common.Api
{
	/// <summary>
	/// Represents the results of method invocation.
	/// </summary>
	/// <remarks>
	/// Represents the results of the method invocation.
	/// If a method has defined Result a subclass of this interface will be returned.
	/// 
	/// If the method invocation is asynchronous, this result will be passed in to
	/// a ResultCallback object via the onResult method once the asynchronous task completes.
	/// synchronous invocations will return the Result after the operation completes.</remarks>
	/// <example>public void onResult (T result)</example>
	public interface Result
	{
		/// Get the status for this Result.
		Status getStatus ();
	}
}
