// Stand-in for the After Effects player's event class, named by src/DataEventHandlerFunction_Delegate.cs only.
public class CEvent
{
}
