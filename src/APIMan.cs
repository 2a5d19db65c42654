using System;
using System.Threading.Tasks;
using UnityEngine;

public class APIMan
{
	/// <summary>
	/// The credentials of the sign-in service.
	/// </summary>
	public static APICreds Creds { get; set; }

	/// <summary>
	/// Fetches the access token from the API.
	/// </summary>
	/// <returns>A Task representing the asynchronous operation with a boolean result indicating success or failure.</returns>
	public async Task<bool> FetchAccessToken()
	{
		
		return false;
	}

	/// <summary>
	/// Checks if the login token is valid by using it to access a protected resource.
	/// </summary>
	/// <returns>If the call succeeds, the token is verified.</returns>
	public async Task<bool> IsLoginValid()
	{
		// Refetch the access credentials if they are null or empty
		if (!await FetchAccessToken())
		{
			// Log an error if the access token fetching fails
			Debug.LogError("Failed to fetch access token");
			return false;
		}
		return true;
	}
}
