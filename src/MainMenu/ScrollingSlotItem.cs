/*
 * Minimal ISlottable: Scroll and Snap both just overwrite Position with the absolute value given,
 * so neither animates nor accumulates.
 */
namespace MainMenu
{
    public class ScrollingSlotItem : ISlottable
    {
        public bool IsActive { get; set; }
        public int Position { get; private set; }

        public void Scroll(int amount)
        {
            Position = amount;
        }

        public void Snap(int destination)
        {
            Position = destination;
        }
    }
}
