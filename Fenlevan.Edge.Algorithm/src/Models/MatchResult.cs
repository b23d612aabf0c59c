/*
 * The matcher's output: Matches pairs each query item (Item1) with a train item (Item2), along
 * with distance statistics.
 */
namespace Fenlevan.Edge.Algorithm.Models;

public class MatchResult<TQuery, TTrain>
{
    public bool Success { get; set; }
    public List<(TQuery, TTrain)> Matches { get; } = [];
    public float AverageScore { get; set; }

    public float MinDistance { get; set; }
    public float MaxDistance { get; set; }
}
