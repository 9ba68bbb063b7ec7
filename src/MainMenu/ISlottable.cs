/*
 * Item at an integer position that can scroll by an amount or snap to a destination.
 */
namespace MainMenu
{
    public interface ISlottable
    {
        int Position {get;}
        void Scroll(int amount);
        void Snap(int destination);
        bool IsActive { get; set; }
    }
}
