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
        public SearchNode(int loca, List<int> path, List<int> note, List<int> objectPath)
        {
            location = loca;
            walkPath = new List<int>(path);
            walkNote = new List<int>(note);
            leftObjectPath = new List<int>(objectPath);
        }
        public int location;
        public List<int> walkPath;
        public List<int> walkNote;
        public List<int> leftObjectPath;
    }

}
