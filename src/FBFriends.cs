using System.Collections.Generic;

/// <summary>
/// Facebook friends to invite: Facebook number to name.
/// </summary>
public class FBFriends
{
	public Dictionary<long, string> fbbuddy = new Dictionary<long, string>();
}
