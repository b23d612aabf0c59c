/*
 * Declares a matcher that receives a train feature list through Initialize, then matches query
 * lists against it in FindGoodMatches with two tunable thresholds.
 */
using Fenlevan.Edge.Algorithm.Models;
using System.Collections.Generic;

namespace Fenlevan.Edge.Algorithm.Interfaces
{
    public interface IFeatureMatcher<TQuery, TTrain> 
        where TQuery : IFeature 
        where TTrain : IFeature
    {
        void Initialize(IReadOnlyList<TTrain> train);

        MatchResult<TQuery, TTrain> FindGoodMatches(
            IReadOnlyList<TQuery> query,
            float ratioThreshold = 0.65f,
            float acceptableDistance = 0.5f);
    }
}
