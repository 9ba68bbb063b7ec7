/// <summary>
/// Callback signature that takes one CEvent and returns nothing.
/// </summary>
public delegate void DataEventHandlerFunction(CEvent e);
