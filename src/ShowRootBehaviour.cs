/// <summary>
/// Concrete show-root behaviour that adds nothing to its generic base.
/// </summary>
public class ShowRootBehaviour : AbstractShowRootBehaviour<ShowRootBehaviour>
{
}
