/// <summary>
/// The fishing session's states, set by GameManager and by the fish on the line.
/// </summary>
public enum GameState
{
	cast,
	reeling,
	bite,
	fishon,
	result,
	tackle,
	timeup
}
