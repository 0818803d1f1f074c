// Stand-in for the social sharing plugin's SocialNetworks: only the member the game calls.
// No share sheet here: the share is recorded and printed.
using System.Collections.Generic;
using UnityEngine;

public static class SocialNetworks
{
	public static List<string> Shared = new List<string>();

	public static void ShareURL(string title, string url)
	{
		Shared.Add(title + " " + url);
		Debug.Log("ShareURL: " + title + " " + url);
	}
}
