/*
 * Holds the cheapest walk Graph found, as a list of edge IDs with its push and pull counts. The
 * parameterless constructor marks "no solution" with a null path and both counts at -1.
 */
using System.Collections.Generic;


namespace RandomGen
{
    class Solution
    {
        private List<int> solPath;
        private int pushCount, pullCount;
        public int getPushCount()
        {
            return pushCount;
        }
        public int getPullCount()
        {
            return pullCount;
        }
        public List<int> getSolPath()
        {
            return solPath;
        }
        public Solution(List<int> solPath, int pushCount, int pullCount)
        {
            this.solPath = solPath;
            this.pushCount = pushCount;
            this.pullCount = pullCount;
        }
        public Solution()
        {
            solPath = null;
            pushCount = -1;
            pullCount = -1;
        }
    }
}
