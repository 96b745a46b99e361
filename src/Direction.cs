/// <summary>
/// Wave directions; values 0 to 3 index CtrlPlayerChar's arrays.
/// </summary>
public enum Direction { UP_RIGHT, UP_LEFT, DOWN_RIGHT, DOWN_LEFT, NONE, FAIL }
