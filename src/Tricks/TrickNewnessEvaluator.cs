/*
 * Keeps a list of logged tricks, duplicates allowed. IsNew returns false once any logged trick has
 * the same Name, ignores other fields, and logs nothing itself.
 */
using System.Collections.Generic;

namespace Tricks
{
    public class TrickNewnessEvaluator
    {
        private readonly List<Trick> _tricks = new List<Trick>();

        public void LogTrick(Trick trick)
        {
            _tricks.Add(trick);
        }

        public bool IsNew(Trick trick)
        {
            foreach (var t in _tricks)
            {
                if (t.Name == trick.Name)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
