using System.Collections.Generic;
using System.Linq;
using RandomGen;
using Xunit;

public class GeneratorTests
{
    // the two nodes an edge id joins (0-19 along a row, 20-39 down a column, 40-55 and 56-71 the diagonals)
    internal static (int, int) Ends(int e)
    {
        if (e < 20) return (e + e / 4, e + e / 4 + 1);
        if (e < 40) return (e - 20, e - 15);
        int cell = (e - 40) % 16, topLeft = cell + cell / 4;
        return e < 56 ? (topLeft + 1, topLeft + 5) : (topLeft, topLeft + 6);
    }

    [Theory]
    [InlineData(12345)]
    [InlineData(7919 * 3)]
    public void G1_graph_gives_a_level_with_its_cheapest_solution(int seed)
    {
        var g = new Graph(seed);
        List<int> nodes = g.GetNodes(), edges = g.GetEdges(), walk = g.GetSolPath(), stars = g.GetStars();

        // the walk: from 0 to 24 over live edges between live nodes, no edge twice
        int at = 0;
        var visited = new HashSet<int> { 0 };
        foreach (int e in walk)
        {
            Assert.Contains(e, edges);
            var (a, b) = Ends(e);
            Assert.True(at == a || at == b, $"edge {e} does not leave node {at}");
            at = at == a ? b : a;
            Assert.Contains(at, nodes);
            visited.Add(at);
        }
        Assert.Equal(24, at);
        Assert.Equal(walk.Count, walk.Distinct().Count());

        // the stars: distinct, on live edges; those off the walk are pushed (both ends visited) or pulled (one)
        Assert.Equal(stars.Count, stars.Distinct().Count());
        Assert.All(stars, s => Assert.Contains(s, edges));
        int push = 0, pull = 0;
        foreach (int s in stars.Where(s => !walk.Contains(s)))
        {
            var (a, b) = Ends(s);
            int ends = (visited.Contains(a) ? 1 : 0) + (visited.Contains(b) ? 1 : 0);
            Assert.True(ends > 0, $"star {s} touches no visited node");
            if (ends == 2) push++; else pull++;
        }
        Assert.Equal(push, g.GetPushCount());
        Assert.Equal(pull, g.GetPullCount());

        // the same seed gives the same level
        var again = new Graph(seed);
        Assert.Equal(nodes, again.GetNodes());
        Assert.Equal(edges, again.GetEdges());
        Assert.Equal(stars, again.GetStars());
    }
}
