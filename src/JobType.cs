/// <summary>
/// The minigames, each a job the player can take in the city.
/// </summary>
public enum JobType
{
	Swamp,
	TreasureHunter
}
