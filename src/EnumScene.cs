/// <summary>
/// LoadScene casts this to int as the scene build index: menu is 0, gpLevel is 1.
/// </summary>
public enum EnumScene {menu,gpLevel}
