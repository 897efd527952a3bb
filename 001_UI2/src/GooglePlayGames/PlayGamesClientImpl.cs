namespace GooglePlayGames
{
	using System;
	using GooglePlayGames.BasicApi;
	using UnityEngine;

	/// <summary>
	/// Progress is a double, and the outcome arrives asynchronously through the bool callback.
	/// </summary>
	internal delegate void ReportProgress(string id, double progress, Action<bool> callback);

	internal interface IClientImpl
	{
		/// <summary>
		/// Creates the platform configuration.
		/// </summary>
		/// <returns>The platform configuration.</returns>
		/// <param name="clientConfig">Client config.</param>
		PlatformConfiguration CreatePlatformConfiguration(
			PlayGamesClientConfiguration clientConfig);

		/// <summary>
		/// Creates the token client.
		/// </summary>
		/// <returns>The token client.</returns>
		/// <param name="reset">If set to <c>true</c> reset.</param>
		TokenClient CreateTokenClient(bool reset);

		/// <summary>
		/// Takes a raw native api client pointer; the result comes back through the callback
		/// together with a status code.
		/// </summary>
		void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);

		void SetGravityForPopups(IntPtr apiClient, Gravity gravity);
	}
}
