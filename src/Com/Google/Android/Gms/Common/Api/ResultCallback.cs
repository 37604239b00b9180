namespace Com.Google.Android.Gms.Common.Api
{
	/// <summary>
	/// Used to receive the available response from a PendingResult as an available result callback.
	/// Additionally, a Status is associated with the result to denote the outcome of the result.
	/// </summary>
	/// <typeparam name="R">The type of the result.</typeparam>
	/// <example>public void onResult (R arg_Result_1)</example>
	/// <see cref="Com.Google.Android.Gms.Common.Api.PendingResult{R}">PendingResult&lt;R&gt;</see>
	public interface ResultCallback<R> where R : Result
	{
		/// <param name="result">R</param>
		void onResult (R arg_Result_1);
	}
}
