/// <summary>
/// Chooses whether CharSystem waves the player character or the crowd.
/// </summary>
public enum EnumActionTurn { player, ai }
