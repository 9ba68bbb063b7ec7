/*
 * Reports the number of recorded tricks as an integer.
 */
namespace TrickList
{
    public interface ITrickRecordable
    {
        int GetTrickCount();
    }
}
