/*
 * Produces the name string for a given trick.
 */
namespace Tricks {

    public interface ITrickNameStrategy {
        string GetName(Trick trick);
    }
}
