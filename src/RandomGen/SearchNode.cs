/*
 * One state of Graph's breadth-first search: the current node, the edges and nodes walked so far,
 * and the star edges not yet collected. The constructor copies every list, so sibling states never
 * share one.
 */
using System.Collections.Generic;


namespace RandomGen
{
    class SearchNode
    {
        public SearchNode(int location, List<int> path, List<int> node, List<int> objectPath)
        {
            this.location = location;
            walkPath = new List<int>(path);
            walkNode = new List<int>(node);
            leftObjectPath = new List<int>(objectPath);
        }
        public int location;
        public List<int> walkPath;
        public List<int> walkNode;
        public List<int> leftObjectPath;
    }

}
