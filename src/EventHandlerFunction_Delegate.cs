/// <summary>
/// Parameterless callback signature with no return value, for plain notifications.
/// </summary>
public delegate void EventHandlerFunction();
