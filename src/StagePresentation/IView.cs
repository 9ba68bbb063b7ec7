/*
 * View that can be shown and hidden, and that lists the conditions that end it.
 */
using System.Collections.Generic;
using StagePresentation.Conditions;

namespace StagePresentation {

    public interface IView 
    {
        List<ICondition> EndConditions { get; }
        void Show();
        void Hide();
    }
}
