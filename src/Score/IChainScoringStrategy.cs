/*
 * Computes one integer score for a whole list of tricks.
 */
using System.Collections.Generic;
using Tricks;
namespace Score 
{

    public interface IChainScoringStrategy 
    {
        int GetScore(List<Trick> tricks);
    }
}
