using UnityEngine;

/// <summary>
/// Broadcast names of the treasure hunt.
/// </summary>
public class TreasureHunterEvents 
{
	/// <summary>
	/// BroadCast after collecting an item that is not the treasure
	/// </summary>
	public const string EVENT_AIR_COLLECTED = "AIR_COLLECTED";
	
	/// <summary>
	/// BroadCast after hitting the Deep Sea Sharks
	/// </summary>
	public const string SHARKS_FLEEING = "SHARKS_FLEEING";
}
