/*
 * Forwards logging and newness checks to one private TrickNewnessEvaluator, so every caller of
 * this instance shares one trick history.
 */
using Tricks;

namespace Behaviours
{
    public class TrickNewnessEvaluatorBehaviour : LazySingleton<TrickNewnessEvaluatorBehaviour>
    {
        private TrickNewnessEvaluator _evaluator = new TrickNewnessEvaluator();
        public void LogTrick(Trick trick)
        {
            _evaluator.LogTrick(trick);
        }

        public bool IsNew(Trick trick)
        {
            return _evaluator.IsNew(trick);
        }
    }
}
