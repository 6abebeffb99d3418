/// <summary>
/// Parameterless yes-or-no check, shaped like the conditions CreateQuest tests before drawing.
/// </summary>
public delegate bool QuestConditionDelegate();
