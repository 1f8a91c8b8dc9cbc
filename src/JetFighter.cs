/// <summary>
/// The player's planes are the selection pages 0 to 2. The rest name the enemy kinds and the store items.
/// </summary>
public enum JetFighter {
	M346 = 0,
	Drone = 1,
	Stealth = 2,
	F16A,
	Bomber,
	Fighter,
	MoreLives,
	noads
}
