/*
 * Condition that reports IsMet, raises Met, carries an integer resolution code, accepts
 * preconditions and can be cleaned up.
 */
using System;
namespace StagePresentation.Conditions
{
    public interface ICondition
    {
        event EventHandler<ConditionMetEventArgs> Met;
        bool IsMet{ get; }
        int ResolutionCode {get;set;}

        void AddPrecondition(ICondition precondition);
        void Cleanup();
    }
}
