/*
 * Builds a 5x5 grid level from a seed and searches it for the cheapest solution. ConstructorCall
 * reseeds System.Random and reruns InitNodes, InitEdges, RandomChooseABC and GenerateDistanceTable
 * until the last one succeeds. That method fills distanceTable with hop counts and chains shortest
 * routes 0->A->B->C->24, cutting used links and rebuilding the table between legs. It then places
 * stars, prunes spare links and unreachable nodes, and runs a breadth-first walk search scored by
 * length plus push and pull costs. All steps share nodes, edges and distanceTable, so their order
 * matters; the public getters read the finished state.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System;
namespace RandomGen
{
    class Graph
    {
        // initialize variable
        private const int probCountObjectMin = 43;
        private const int probCountObjectMax = 66;
        private const int probSpawnNext = 37;
        private const int probDropEdge = 54;
        private const int totalAbilities = 3;
        private const int pushCost = 1;
        private const int pullCost = 2;

        /// <summary>
        /// Upper bound on walk length for the search. It is set to the route's edge count plus 4
        /// before searching and lowered to each better rating found.
        /// </summary>
        int maxRating = 0;
        /// <summary>
        /// One flag per grid node, indexed row*5+col, with 0 the start and 24 the goal; pruning
        /// sets a flag false when that node leaves the level.
        /// </summary>
        bool[] nodes;
        /// <summary>
        /// One flag per link: 0-19 join node n to n+1 within a row, 20-39 join n to n+5, and 40-55
        /// and 56-71 are the two diagonals of each of the 16 cells, as mapped by helper_backtoedge
        /// and helper_backtonode.
        /// </summary>
        bool[] edges;
        System.Random randomObj;
        List<int> ABC, bEdges, cEdges, protectedPath, objectPath;    //nodeID A B C , B adjacent edge ID, C adjacent edge ID, protected path nodeID for build solution
        /// <summary>
        /// Cells hold -1 for no known route, 0 on the diagonal, 1 for a direct link, a hop count
        /// above 1 once helper_scanner fills them, and 100 for links on the protected route or
        /// carrying a star.
        /// </summary>
        int[,] distanceTable;                   //using for calculate distance between two node
        SearchNode solution, cursolution;       //using for finding optimal solution, current best and current search result
        Queue<SearchNode> BFSqueue;             //using for finding optimal solution, BFS queue
        Solution sol;
        /// <summary>
        /// Default seed; Graph(int) replaces it. Every random choice comes from randomObj, which is
        /// reseeded from this value.
        /// </summary>
        private int randomSeed = 220685159;    //set your seed to customize map
        // end for initialize

        List<int> solutionfordemo = new List<int>();

        /// <summary>
        /// The layer arrays group nodes by row plus column: layer3 holds the nodes where row+col is
        /// 2, up to layer7 where it is 6. Start 0 has 0 and goal 24 has 8.
        /// </summary>
        private static int[] layer3 = { 10, 6, 2 };
        private static int[] layer4 = { 15, 11, 7, 3 };
        private static int[] layer5 = { 20, 16, 12, 8, 4 };
        private static int[] layer6 = { 21, 17, 13, 9 };
        private static int[] layer7 = { 22, 18, 14 };

        public Graph()
        {
            ConstructorCall();
        }
        public Graph(int seed)          //set your seed to customize map
        {
            randomSeed = seed;
            ConstructorCall();
        }
        /// <summary>
        /// Retries level generation until GenerateDistanceTable returns true. Each attempt
        /// recreates randomObj from useSeed and rebuilds nodes, edges and ABC from scratch, so a
        /// failed attempt leaves nothing behind.
        /// </summary>
        void ConstructorCall()
        {
            int useSeed = randomSeed;              //store mapSeed can be used again
            bool done = false;
            while (done == false)
            {
                //set randomSeed, and initialize
                randomObj = new System.Random(useSeed);                 //set seed to init randon class

                // Times each attempt for the console log only; it does not limit the attempt.
                Stopwatch t = new Stopwatch();
                t.Start();

                InitNodes();
                InitEdges();
                RandomChooseABC();

                done = (GenerateDistanceTable(edges, ABC));
                if (!done)
                {
                    try
                    {
                        // A failed seed steps by 1874. Inside checked an overflow throws instead
                        // of wrapping, and the fallback subtracts 1000003 instead, e.g. 2147483000
                        // becomes 2146482997.
                        checked { useSeed += 1874; }        //increase Seed for generate
                    }
                    catch (OverflowException)
                    {
                        useSeed -= 1000003;                  //decrease Seed when operation overflow occur
                    }
                }

                t.Stop();
                Console.WriteLine("RunTime :" + t.ElapsedMilliseconds + "ms");
                //end for benchmark
            }
        }
        void InitNodes()    //node between 0-24, InitNodes can not run twice
        {
            nodes = new bool[25];                       //0 1 2 3 ... 23 24
            for (int i = 0; i < nodes.Length; i++)
            {
                nodes[i] = true;
            }
        }
        void InitEdges()   //if node 0 - 1 has any edge is always exist but randomly choose edge is it horizon or lift
                           //if node i - i+5 has any edge is not always exist,and may be lift up or down randomly choose face
        {
            edges = new bool[72];                       //72 = (5x4 + 5x4) + 4x4  + 4x4 edges
            // 0 - 19 straight horizon then 20 - 39 lift up.     from 40 to 71 are diagonal lift up - down
            for (int i = 0; i < 40; i++)                  //set 40 is edge
            {
                edges[i] = true;
            }
            for (int i = 0; i < 16; i++)      //set default by 1:1:1 chance (none:lift up:lift down)
            {
                // Cell i has top-left node i+i/4. Case 1 links its top-right and bottom-left nodes
                // (edge 40+i), case 2 links its top-left and bottom-right nodes (edge 56+i), so a
                // cell never gets both diagonals.
                int index = randomObj.Next(3);
                switch (index)
                {
                    case 1:
                        edges[40 + i] = true;
                        edges[56 + i] = false;
                        break;
                    case 2:
                        edges[40 + i] = false;
                        edges[56 + i] = true;
                        break;
                    default:
                        edges[40 + i] = false;
                        edges[56 + i] = false;
                        break;
                }
            }
        }
        void RandomChooseABC()       //A B can be any node but B is 1/3 distant from A and C is 2/3 distant from A
        {
            // A is drawn from the seven nodes with row+col 6 or 5, B from the seven with row+col 2
            // or 3, and C from the twelve with row+col 6, 5 or 4. The route therefore runs out
            // from the start, back toward it, then on to the goal.
            ABC = new List<int>();
            int index1, index2, index3;
            // Next(7) picks uniformly among the seven candidates: 0-2 index layer7 directly, and
            // 3-6 are shifted down by 3 into layer6.
            index1 = randomObj.Next(7);
            if (index1 < 3)
            {
                ABC.Add(layer7[index1]);
            }
            else
            {
                ABC.Add(layer6[index1 - 3]);
            }
            index2 = randomObj.Next(7);
            if (index2 < 3)
            {
                ABC.Add(layer3[index2]);
            }
            else
            {
                index2 = index2 - 3;
                ABC.Add(layer4[index2]);
            }
            // Next(12) spans layer7 (0-2), layer6 (3-6) and layer5 (7-11); e.g. 9 becomes
            // layer5[2], which is node 12.
            index3 = randomObj.Next(12);
            if (index3 == index1)
            {
                index3++;
            }
            if (index3 < 3)
            {
                ABC.Add(layer7[index3]);
            }
            else if (index3 < 7)
            {
                index3 = index3 - 3;
                ABC.Add(layer6[index3]);
            }
            else
            {
                index3 = index3 - 7;
                ABC.Add(layer5[index3]);
            }
        }

        /// <summary>
        /// generate table about distance between each two node
        /// -1 = cannot reach, 0 = original, 1 = reach, > 1 = reach but multi way 
        /// </summary>
        /// <param name="edges"></param>
        /// <param name="ABC"></param>
        /// <returns></returns>
        bool GenerateDistanceTable(bool[] edges, List<int> ABC)
        {
            //set all value = -1     
            distanceTable = new int[25, 25];
            for (int i = 0; i < 25; i++)
            {
                for (int j = 0; j < 25; j++)
                {
                    distanceTable[i, j] = -1;
                }
            }
            //set 0 point tor 0           0->0 = 0
            for (int k = 0; k < 25; k++)
            {
                distanceTable[k, k] = 0;
            }
            //set first 40 value for (0->1) = 1 and (1->2) = 1   eg: (0->5 = -1)
            for (int i = 0; i < 20; i++)      // first 40 edges is x+y 
            {
                if (edges[i])
                {
                    // Horizontal edge i sits in row i/4, so its left node is i+i/4; e.g. edge 5
                    // joins nodes 6 and 7. Vertical edge 20+i joins i and i+5.
                    int from = i / 4 + i;   //                                             //0         0/4+1
                    distanceTable[from, from + 1] = 1;         //eg: 0->1           0->2x       |     |      |   |      5/4+5 = 6
                    distanceTable[from + 1, from] = 1;         //eg: 1->0                           |     |      |   |          |
                                                               //                                   |     |      |   |          |     
                }                                              //                                   |     |      |   |          |
                if (edges[i + 20] == true)                     //                                   |     |      |   |          |
                {                                              //                                   |     |      |   |          |    
                    distanceTable[i, i + 5] = 1;               //eg: 5->10    0->5 = 1      5x    0     1x     2x   3x   4x        20+5 = 25
                    distanceTable[i + 5, i] = 1;               //eg: 10->5 
                }                                              //  0->10 = -1          |     |      |   |          |
            }
            for (int i = 0; i < 16; i++)                        //last 40 edges is above plus 
            {
                if (edges[i + 40])
                {
                    // For cell i, from is its top-left node: edge 40+i links from+1 and from+5,
                    // and edge 56+i links from and from+6. E.g. cell 5 (from 6) gives either 7-11
                    // or 6-12.
                    int from = i / 4 + i;
                    distanceTable[from + 1, from + 5] = 1;
                    distanceTable[from + 5, from + 1] = 1;
                }
                if (edges[i + 56])
                {
                    int from = i / 4 + i;
                    distanceTable[from, from + 6] = 1;
                    distanceTable[from + 6, from] = 1;
                }
            }
            // bEdges and cEdges record the node IDs adjacent to B and C. The loop cuts those links
            // so B and C are unreachable while the 0->A leg is planned; each is restored just
            // before the leg that ends at it.
            bEdges = new List<int>();
            cEdges = new List<int>();
            for (int i = 0; i < 25; i++)    //protect edge use by other
            {
                if (distanceTable[ABC[1], i] == 1) 
                {
                    bEdges.Add(i);
                    distanceTable[ABC[1], i] = -1;
                    distanceTable[i, ABC[1]] = -1;
                }
                if (distanceTable[ABC[2], i] == 1)
                {
                    cEdges.Add(i);
                    distanceTable[ABC[2], i] = -1;
                    distanceTable[i, ABC[2]] = -1;
                }
            }

            // Fills distances for every pair of other nodes by trying depths 2 to 9 in order. A
            // cell is written only while it is still -1, so it keeps the first depth
            // helper_scanner confirms, and pairs farther apart than 9 hops stay -1. Pairs
            // involving B or C are skipped.
            for (int j = 2; j < 10; j++)    //set graph by computer to "check point where and how far point"
            {
                for (int i = 0; i < 25; i++)
                {
                    for (int k = i + 1; k < 25; k++)
                    {
                        if (i != ABC[1] && i != ABC[2] && k != ABC[1] && k != ABC[2])
                        {
                            if (distanceTable[i, k] == -1)
                            {
                                distanceTable[i, k] = helper_scanner(i, k, distanceTable, j);
                                distanceTable[k, i] = distanceTable[i, k];
                            }
                        }
                    }
                }
            }
            //forming 0->A->B->C->24 path first mean draw to 24 must through A, B than C
            List<List<int>> OtoAAllRoute = new List<List<int>>();
            // Collects every shortest 0->A route as a node list starting at 0 and ending at A. If
            // A is unreachable the list is empty, help_randomchooseonepath returns null, and this
            // seed is rejected.
            help_buildpathXtoY(distanceTable, 0, ABC[0], ref OtoAAllRoute);   //0->A

            protectedPath = new List<int>();

            List<int> OtoA = help_randomchooseonepath(OtoAAllRoute);
            if (OtoA == null)
            {
                return false;
            }
            protectedPath.AddRange(OtoA);                 //init default path
            // Cuts the chosen route's links so later legs cannot reuse them. Only links are
            // removed, so later legs may still pass through the same nodes.
            help_removepaths(ref distanceTable, OtoA);

            // B's links come back only after the 0->A leg is fixed, so that leg avoided B. C stays
            // cut off until the A->B leg is chosen.
            foreach (int i in bEdges)
            {
                distanceTable[ABC[1], i] = 1;
                distanceTable[i, ABC[1]] = 1;
            }
            // IMPORTANT don't forget to rebuild!!!!!!!!!!!!!!!!!!!!!!!!
            help_rebuilddistancetable(ref distanceTable);

            // The rebuild above recomputes hop counts with the cut links gone and B's links
            // restored, so these A->B routes are shortest in the remaining graph.
            List<List<int>> AtoBAllRoute = new List<List<int>>();
            help_buildpathXtoY(distanceTable, ABC[0], ABC[1], ref AtoBAllRoute);   //A->B
            List<int> AtoB = help_randomchooseonepath(AtoBAllRoute);
            if (AtoB == null)
            {
                return false;
            }
            help_removepaths(ref distanceTable, AtoB);

            // Drops A, which already ends protectedPath, so the joined node list does not repeat a
            // checkpoint.
            AtoB.RemoveAt(0);
            protectedPath.AddRange(AtoB);

            // C's links are restored only after A->B is fixed, so that leg could not pass through
            // C.
            foreach (int i in cEdges)
            {
                    distanceTable[ABC[2], i] = 1;
                    distanceTable[i, ABC[2]] = 1;
            }
            // IMPORTANT don't forget to rebuild!!!!!!!!!!!!!!!!!!!!!!!!
            help_rebuilddistancetable(ref distanceTable);

            List<List<int>> BtoCAllRoute = new List<List<int>>();
            help_buildpathXtoY(distanceTable, ABC[1], ABC[2], ref BtoCAllRoute);   //B->C
            List<int> BtoC = help_randomchooseonepath(BtoCAllRoute);
            if (BtoC == null)
            {
                return false;
            }
            help_removepaths(ref distanceTable, BtoC);

            BtoC.RemoveAt(0);
            protectedPath.AddRange(BtoC);

            // rebuild!!!!!!!
            help_rebuilddistancetable(ref distanceTable);

            // The C->24 leg is not cut with help_removepaths; the marking loop below sets every
            // route link to 100 instead.
            List<List<int>> CtoEndAllRoute = new List<List<int>>();
            help_buildpathXtoY(distanceTable, ABC[2], 24, ref CtoEndAllRoute);   //C->End
            List<int> CtoEnd = help_randomchooseonepath(CtoEndAllRoute);
            if (CtoEnd == null)
            {
                return false;
            }

            CtoEnd.RemoveAt(0);
            protectedPath.AddRange(CtoEnd);

            objectPath = new List<int>();
            // The star budget is 43 to 65 percent of the route's node count, rounded down; e.g. 12
            // nodes and a roll of 50 give 12*50/100 = 6.
            int objectCount = protectedPath.Count() * randomObj.Next(probCountObjectMin, probCountObjectMax) / 100;
            bool lastAdded = false;
            // Every route link is marked 100 whether or not it gets a star, so later pruning never
            // drops it.
            for (int i = 0; i < protectedPath.Count - 1; i++)
            {
                bool allow = false;
                distanceTable[protectedPath[i], protectedPath[i + 1]] = 100;
                distanceTable[protectedPath[i + 1], protectedPath[i]] = 100;
                if (objectCount > 0)
                {
                    // After a link that got a star, the next link gets one only on a 37-in-100
                    // roll; after a link without one, the next always gets one while the budget
                    // lasts. E.g. budget 3 with rolls 10 then 80 puts stars on links 1, 2 and 4.
                    if (lastAdded == true)
                    {
                        allow = (randomObj.Next(100) < probSpawnNext);
                    }
                    else
                    {
                        allow = true;
                    }
                    if (allow == true)
                    {
                        lastAdded = true;
                        // Stars are stored as edge IDs, not node IDs.
                        objectPath.Add(helper_backtoedge(protectedPath[i], protectedPath[i + 1]));
                        objectCount--;

                    }
                    else
                    {
                        lastAdded = false;
                    }
                }
            }
            //object in the mid path have 2 direction it may be drawn
            //put 2 objects in different points.
            int starCount = 0, selectPath, selectNode;
            List<int> possiblePathNode = new List<int> { },
                possiblePathEdge = new List<int> { };
            ///purpose of bellow 2 lines is to store first and last index
            ///of protectedPath thus we can prevent generate star at first and last index
            while (starCount < 2)
            {
                // Picks a route index from 2 up to Count-3 when the route has five or more nodes,
                // keeping the two extra stars away from both ends of the route.
                selectPath = randomObj.Next(protectedPath.Count - 4);
                selectPath += 2;
                // Cleared for each pick because helper_getPossiblePath appends to the lists it is
                // given; otherwise a later pick could pair this node with another node's neighbour.
                possiblePathNode.Clear();
                possiblePathEdge.Clear();
                helper_getPossiblePath(protectedPath[selectPath],
                    ref possiblePathEdge, ref possiblePathNode);
                selectNode = randomObj.Next(possiblePathNode.Count);
                // Two extra stars go on links beside the route. A pick whose table cell is already
                // 100 is discarded and retried until two have been placed.
                if (distanceTable[protectedPath[selectPath], possiblePathNode[selectNode]] != 100)
                {
                    distanceTable[protectedPath[selectPath], possiblePathNode[selectNode]] = 100;
                    distanceTable[possiblePathNode[selectNode], protectedPath[selectPath]] = 100;
                    objectPath.Add(possiblePathEdge[selectNode]);
                    starCount++;
                }

            }

            // The search bound is the route's edge count plus 4; e.g. 12 route nodes give 11 + 4 =
            // 15, and the search lowers it later.
            maxRating = protectedPath.Count() - 1 + 4; //for sure may be smaller

            // GetStars returns this list in sorted order.
            objectPath.Sort();

            for (int i = 0; i < 25; i++)    //random delete lost horizon edges over protected path
            {
                for (int j1 = i + 1; j1 < 25; j1++)
                {
                    // Only plain links (cell value 1) can be dropped, each on a 54-in-100 roll.
                    // Route and star links hold 100 and survive this pruning, and edges is kept in
                    // step with the table.
                    if (distanceTable[i, j1] == 1)
                    {
                        //add probability (<100) here can reduce how many edges you'll have to search to get solution. 
                        if (randomObj.Next(100) < probDropEdge)
                        {
                            distanceTable[i, j1] = -1;
                            distanceTable[j1, i] = distanceTable[i, j1];
                            edges[helper_backtoedge(i, j1)] = false;
                        }
                    }
                }
            }
            /*
             * Erase nodes which is not adjacent to any node
             * and erase nodes recursively if erase begining node cause to dependently erase next node
             */
            int check = 0;
            bool isErase = true;
            while (isErase)     //until no more node's neighors =< 1
            {
                isErase = false;
                for (int i = 1; i < 24; i++)
                {
                    // Degree count for nodes 1-23, leaving start and goal alone: a plain link adds
                    // 1 and a route or star link adds 2, so any node touching the route or a star
                    // scores at least 2 and is kept.
                    check = 0;
                    for (int j1 = 0; j1 < 25; j1++)
                    {
                        if (distanceTable[i, j1] == 1)  //neighor adjacent situation
                        {
                            check++;
                        }
                        else if (distanceTable[i, j1] == 100)   //star adjacent situation
                        {
                            check += 2;
                        }
                    }
                    // A node with at most one plain link is removed along with its links. That can
                    // leave a neighbour with only one link, so the outer loop repeats until a full
                    // pass removes nothing.
                    if ((check <= 1) && (nodes[i]))
                    {
                        isErase = true;
                        nodes[i] = false;       //erase node 
                        for (int j1 = 0; j1 < 25; j1++)
                        {
                            if (distanceTable[i, j1] == 1)  //have neighor then erase edge
                            {
                                edges[helper_backtoedge(i, j1)] = false;
                                distanceTable[i, j1] = -1;
                                distanceTable[j1, i] = distanceTable[i, j1];
                            }
                            else if (distanceTable[i, j1] == 100)   //have star also revert back to normal
                            {                                       //with edge erased
                                nodes[i] = true;
                                isErase = false;        
                                //ignored because node have star is not invalid node.
                            }
                        }
                    }
                }
            }
            // A breadth-first flood from node 0 over the remaining edges; finalizedNode ends up
            // holding every node reachable from the start.
            Queue<int> randomErase = new Queue<int>();
            List<int> neighborEdge = new List<int>();
            List<int> neighborNode = new List<int>();
            List<int> finalizedNode = new List<int>();

            randomErase.Enqueue(0);
            while (randomErase.Count != 0)
            {
                int p = randomErase.Dequeue();
                neighborNode.Clear();
                helper_getPossiblePath(p,
                    ref neighborEdge, ref neighborNode);
                for (int i = 0; i < neighborNode.Count; i++)
                {
                    if (!finalizedNode.Contains(neighborNode[i]))
                    {
                        finalizedNode.Add(neighborNode[i]);
                        randomErase.Enqueue(neighborNode[i]);
                    }
                }
            }
            // Nodes 1-23 not reached from 0 lose their plain links in edges and leave the level.
            // distanceTable is not updated here; only edges and nodes feed the search below.
            for (int i = 1; i < 24; i++)
            {
                //if node not in finalized list then delete that route
                if (!finalizedNode.Contains(i))
                {
                    for (int j1 = 0; j1 < 25; j1++)
                    {
                        if (distanceTable[i, j1] == 1)
                        {
                            edges[helper_backtoedge(i, j1)] = false;              
                        }
                    }
                    nodes[i] = false;
                }
            }

            //start searching bfs
            solution = new SearchNode(0, new List<int>(), new List<int>(), objectPath);
            int tempSolutionPush = 0;
            int tempSolutionPull = 0;
            int tempSolutionRating = 0;
            
            //init BFS queue's element store random route, information, and path got star left yet
            cursolution = new SearchNode(0, new List<int>(), new List<int>(), objectPath);
            int tempPush = 0;
            int tempPull = 0;
            int path;
            int node;
            cursolution.walkNode.Add(0);
            BFSqueue = new Queue<SearchNode>();

            BFSqueue.Enqueue(cursolution);    
            List<int> visiblePathNode = new List<int>();
            List<int> visiblePathEdge = new List<int>();

            Stopwatch t1 = new Stopwatch();
            t1.Start();
            // Breadth-first search over walks that never reuse an edge but may revisit nodes. Each
            // child is one edge longer than its parent, so states leave the queue in nondecreasing
            // walk length.
            while (true)
            {
                // After five seconds the attempt fails, and ConstructorCall moves on to the next
                // seed.
                if (t1.ElapsedMilliseconds > 5000)  //if search too long then too complex need to be rolled back..
                {
                    return false;
                }
                if (!BFSqueue.Any())        // until BFS queue isEmpty!
                {
                    break;
                }
                cursolution = BFSqueue.Dequeue();   //candidate solution

                //until candidate solution count> max rating, may not overwrite "maxRating = protectedPath.Count() - 1 + 4; " 4~6
                if (cursolution.walkPath.Count >= maxRating)
                {
                    // Because states leave the queue in length order, every remaining state is at
                    // least this long, so none can beat the bound.
                    break;
                }
                //precondition is iterate to end then check if solution iterate to end and left all object
                if (cursolution.location == 24)
                {
                    //if cursolution contain all lost object 
                    if (cursolution.leftObjectPath.Count <= 3 && helper_possibleSolution(cursolution.leftObjectPath, cursolution.walkNode, ref tempPush, ref tempPull))
                    {
                        // A walk at the goal qualifies only with at most three uncollected stars,
                        // each touching a visited node. Its rating is walk length plus 1 per push
                        // and 2 per pull; e.g. 10 edges, one star with both ends visited and one
                        // with a single end visited give 10 + 1 + 2 = 13. A better rating also
                        // tightens maxRating.
                        if (cursolution.walkPath.Count + pushCost * tempPush + pullCost * tempPull < tempSolutionRating || tempSolutionRating == 0)
                        {
                            solution = cursolution;
                            tempSolutionPush = tempPush;
                            tempSolutionPull = tempPull;
                            tempSolutionRating = cursolution.walkPath.Count + pushCost * tempPush + pullCost * tempPull;
                            maxRating = tempSolutionRating;
                        }
                    }
                    // A walk that reaches the goal with every star collected ends the search; the
                    // states still queued are no shorter.
                    if (cursolution.leftObjectPath.Count == 0)
                    {
                        break;
                    }
                }
                // Cleared for each state because helper_getPossiblePath appends to the lists it is
                // given. A state at 24 is still expanded, so walks may pass through the goal and
                // return to it later.
                visiblePathNode.Clear();
                visiblePathEdge.Clear();

                //if node got star, go to path obtain star first.
                helper_getPossiblePath(cursolution.location,
                    ref visiblePathEdge, ref visiblePathNode);
                for (int i = 0; i < visiblePathEdge.Count; i++)
                {
                    // An edge already in walkPath is skipped, so each link is walked at most once
                    // per walk.
                    if (!cursolution.walkPath.Contains(visiblePathEdge[i]))
                    {
                        path = visiblePathEdge[i];
                        node = visiblePathNode[i];

                        //init current search solution for next search
                        SearchNode tempSolutionNode = new SearchNode(node, new List<int>(cursolution.walkPath), new List<int>(cursolution.walkNode),
                            new List<int>(cursolution.leftObjectPath));

                        tempSolutionNode.walkPath.Add(path);
                        tempSolutionNode.walkNode.Add(node);


                        // Walking a star edge collects it. The loop removes every copy of that ID,
                        // since List.Remove drops only the first one.
                        while (tempSolutionNode.leftObjectPath.Contains(path))       //1 edge not the same thing
                        {
                            tempSolutionNode.leftObjectPath.Remove(path);
                        }
                        BFSqueue.Enqueue(tempSolutionNode);
                    }
                }
            }


            // solutionfordemo is filled only here, on the single successful attempt, so it holds
            // just the chosen walk's edge IDs.
            foreach (var item in solution.walkPath)
            {
                solutionfordemo.Add(item);
            }
            // sol is the object the public getters read.
            sol = new Solution(solutionfordemo, tempSolutionPush, tempSolutionPull);
            Console.WriteLine("solution:");
            foreach (var item in solution.walkPath)
            {
                Console.WriteLine(item);
            }
            Console.WriteLine();
            Console.WriteLine(tempSolutionPush);
            Console.WriteLine(tempSolutionPull);
            return true;
        }
        /// <summary>
        /// Returns depth when some pair y, z with known cells forms a route i-&gt;z, z-&gt;y,
        /// y-&gt;j whose lengths add up to exactly depth; otherwise it returns -1. z may equal y,
        /// which reduces the check to a route through one node. E.g. with only links 0-1 and 1-2,
        /// scanning 0 to 2 at depth 2 finds y = z = 1 with 0 + 1 + 1 = 2.
        /// </summary>
        int helper_scanner(int i, int j, int[,] distanceTable, int depth)
        {
            for (int y = 0; y < 25; y++)
            {
                for (int z = y; z < 25; z++)
                {
                    if ((y != i) && (z != j) && (helper_checkvalid(y, z, i, j, distanceTable)))
                    {
                        if (distanceTable[y, z] + distanceTable[y, j] + distanceTable[i, z] == depth)
                        {
                            return depth;
                        }
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// True when all three cells that helper_scanner adds are known, so no -1 enters the sum.
        /// </summary>
        bool helper_checkvalid(int i, int j, int x, int y, int[,] distanceTable)
        {
            if ((distanceTable[i, j] == -1) || (distanceTable[x, j] == -1) || (distanceTable[i, y] == -1))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns every shortest route from start to end as node lists that leave out start and
        /// finish at end; e.g. links 0-1 and 1-2 with table[0,2] = 2 give [[1, 2]]. A neighbour i
        /// is followed only when 1 plus its distance to end equals the start's distance. Other
        /// neighbours leave temp empty, so prepending to it adds nothing, and an unreachable end
        /// (-1) yields an empty list.
        /// </summary>
        List<List<int>> help_recursive_route(int start, int end, int[,] distanceTable)
        {
            List<List<int>> result = new List<List<int>>();
            if (distanceTable[start, end] == 1)
            {
                List<int> tempList = new List<int>();
                tempList.Add(end);
                result.Add(tempList);
                return result;
            }
            for (int i = 0; i < 25; i++)
            {
                if (distanceTable[start, i] == 1)
                {
                    List<List<int>> temp = new List<List<int>>();
                    if (distanceTable[start, i] + distanceTable[i, end] == distanceTable[start, end])
                    {
                        if (distanceTable[i, end] == 1)
                        {
                            List<int> tempList = new List<int>();
                            tempList.Add(end);
                            temp.Add(tempList);
                        }
                        else
                        {
                            temp = help_recursive_route(i, end, distanceTable);
                        }
                    }
                    help_appendtohead(ref temp, i);
                    result.AddRange(temp);

                }
            }

            return result;
        }
        /// <summary>
        /// Inserts val at the front of every list in targetList, changing the lists in place. It
        /// returns false only if an exception interrupts the loop.
        /// </summary>
        bool help_appendtohead(ref List<List<int>> targetList, int val)
        {
            try
            {
                for (int i = 0; i < targetList.Count(); i++)
                {
                    targetList[i].Insert(0, val);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Appends the routes from help_recursive_route, then prefixes startpos to every list in
        /// allAvailablePath, including any it already held; callers pass a fresh list. On an
        /// exception it logs and returns false, and callers see whatever the list holds.
        /// </summary>
        bool help_buildpathXtoY(int[,] distanceTable, int startpos, int endpos, ref List<List<int>> allAvailablePath)
        {
            try
            {
                allAvailablePath.AddRange(help_recursive_route(startpos, endpos, distanceTable));
                help_appendtohead(ref allAvailablePath, startpos);
            }
            catch (Exception e)
            {
                Console.WriteLine("error = " + String.Format("{0}", e));
                return false;
            }

            return true;
        }
        /// <summary>
        /// Returns null when there are no routes, which makes GenerateDistanceTable reject the
        /// seed. Otherwise it returns one of the stored lists itself, so the caller's RemoveAt(0)
        /// changes it in place.
        /// </summary>
        List<int> help_randomchooseonepath(List<List<int>> allPaths)
        {
            if (allPaths.Count() == 0)
            {
                return null;
            }
            int random1way = randomObj.Next() % allPaths.Count();
            return allPaths[random1way];
        }
        /// <summary>
        /// Checks every consecutive pair first and returns false, changing nothing, if any pair is
        /// -1. Only then does it cut all the pairs, so a route is never half removed.
        /// </summary>
        bool help_removepaths(ref int[,] distanceTable, List<int> pathNodes)
        {
            for (int i = 0; i < pathNodes.Count() - 1; i++)
            {
                if (distanceTable[pathNodes[i], pathNodes[i + 1]] == -1 || distanceTable[pathNodes[i + 1], pathNodes[i]] == -1)
                {
                    return false;
                }
            }
            for (int i = 0; i < pathNodes.Count() - 1; i++)
            {
                distanceTable[pathNodes[i], pathNodes[i + 1]] = -1;
                distanceTable[pathNodes[i + 1], pathNodes[i]] = -1;
            }
            return true;
        }
        /// <summary>
        /// Forgets every derived hop count (cells above 1) while keeping direct links (1) and the
        /// diagonal (0). It then recomputes as the first fill does, but over depths 2 to 24 and for
        /// all pairs, B and C included, so cut links are routed around. Cells of 100 also count as
        /// above 1; route marking runs only after the last rebuild.
        /// </summary>
        bool help_rebuilddistancetable(ref int[,] distanceTable)
        {
            for (int i = 0; i < 25; i++)
            {
                for (int j = 0; j < 25; j++)
                {
                    if (distanceTable[i, j] > 1)
                    {
                        distanceTable[i, j] = -1;
                    }
                }
            }
            for (int j = 2; j < 25; j++)
            {
                for (int i = 0; i < 25; i++)
                {
                    for (int k = 0; k < 25; k++)
                    {
                        if (distanceTable[i, k] == -1)
                        {
                            distanceTable[i, k] = helper_scanner(i, k, distanceTable, j);
                            distanceTable[k, i] = distanceTable[i, k];
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Maps two grid-adjacent nodes to an edge ID from their difference alone; e.g. 5 to 6
        /// gives 5 - 1 = 4, 1 to 5 gives 1 - 0 + 39 = 40, and 6 to 12 gives 6 - 1 + 56 = 61. Row
        /// wrap is not checked, so callers pass only true neighbours; any other difference returns
        /// -1.
        /// </summary>
        int helper_backtoedge(int from, int to)
        {
            switch (to - from)
            {
                case 1:
                    return from - from / 5;             //+1 edges
                case -1:
                    return from - from / 5 - 1;         //-1 edges
                case 4:
                    return from - from / 5 + 39;        //+4 edges 
                case -4:
                    return from - from / 5 + 36;        //-4 edges
                case 5:
                    return from + 20;                   //+5 edges
                case -5:                                //-5 edges
                    return from + 15;
                case 6:
                    return from - from / 5 + 56;        //+6 edges
                case -6:
                    return from - from / 5 + 51;        //-6 edges
                default:                                //other value
                    return -1;
            }
        }
        /// <summary>
        /// Inverse of helper_backtoedge, writing the smaller node to nodeA; e.g. edge 4 gives 5 and
        /// 6, edge 25 gives 5 and 10, edge 40 gives 1 and 5, and edge 61 gives 6 and 12.
        /// </summary>
        void helper_backtonode(int edge, ref int nodeA, ref int nodeB)
        {
            if (edge < 20)
            {
                nodeA = edge + edge / 4;
                nodeB = edge + edge / 4 + 1;
            }
            else if (edge < 40)
            {
                nodeA = edge - 20;
                nodeB = edge - 15;
            }
            else if (edge < 56)
            {
                nodeA = edge - 39 + (edge - 40) / 4;
                nodeB = edge - 35 + (edge - 40) / 4;
            }
            else
            {
                nodeA = edge - 56 + (edge - 56) / 4;
                nodeB = edge - 50 + (edge - 56) / 4;
            }
        }
        /// <summary>
        /// Appends to path and newLocation, without clearing them, every existing edge from location
        /// and the node it leads to. The eight directions run clockwise from -6 (row above, column
        /// to the left), and each grid side masks the three that would leave it; on corner 0 only
        /// +1, +6 and +5 remain.
        /// </summary>
        void helper_getPossiblePath(int location, ref List<int> path,
            ref List<int> newLocation)
        {
            bool[] onAir = new bool[8] { true, true, true,
                true, true, true, true, true };
            if (location < 5)
            {
                onAir[0] = false;
                onAir[1] = false;
                onAir[2] = false;
            }
            if (location % 5 == 4)
            {
                onAir[2] = false;
                onAir[3] = false;
                onAir[4] = false;
            }
            if (location > 19)
            {
                onAir[4] = false;
                onAir[5] = false;
                onAir[6] = false;
            }
            if (location % 5 == 0)
            {
                onAir[6] = false;
                onAir[7] = false;
                onAir[0] = false;
            }



            for (int i = 0; i < onAir.Count(); i++)
            {
                int newNode = 0;
                if (onAir[i])
                {
                    switch (i)
                    {
                        case 0:
                            newNode = location - 6;
                            break;
                        case 1:
                            newNode = location - 5;
                            break;
                        case 2:
                            newNode = location - 4;
                            break;
                        case 3:
                            newNode = location + 1;
                            break;
                        case 4:
                            newNode = location + 6;
                            break;
                        case 5:
                            newNode = location + 5;
                            break;
                        case 6:
                            newNode = location + 4;
                            break;
                        case 7:
                            newNode = location - 1;
                            break;
                    }
                    int newEdge = helper_backtoedge(location, newNode);
                    if (edges[newEdge])
                    {
                        path.Add(newEdge);
                        newLocation.Add(newNode);
                    }
                }
            }
        }

        /// <summary>
        /// Checks each uncollected star edge against the visited nodes: both ends visited adds a
        /// push, one end adds a pull, and neither rejects the walk. push and pull are reset first;
        /// e.g. walkNode {0, 1, 6} with star edge 0 (nodes 0 and 1) adds one push.
        /// </summary>
        bool helper_possibleSolution(List<int> path, List<int> walkNode, ref int push, ref int pull)
        {
            push = 0;
            pull = 0;
            int nodeA = 0, nodeB = 0;
            for (int i = 0; i < path.Count; i++)
            {
                helper_backtonode(path[i], ref nodeA, ref nodeB);
                if (walkNode.Contains(nodeA) && walkNode.Contains(nodeB))
                {
                    push += 1;
                }
                else if (walkNode.Contains(nodeA) || walkNode.Contains(nodeB))
                {
                    pull++;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Returns the live nodes array, not a copy.
        /// </summary>
        public bool[] GetNodesArray()
        {
            return nodes;
        }
        /// <summary>
        /// Lists the indexes of nodes still in the level after pruning.
        /// </summary>
        public List<int> GetNodes()
        {
            List<int> result = new List<int>();
            for (int i = 0; i < nodes.Length; i++)
            {
                if (nodes[i])
                {
                    result.Add(i);
                }
            }
            return result;
        }
        /// <summary>
        /// Returns the live edges array, not a copy.
        /// </summary>
        public bool[] GetEdgesArray()
        {
            return edges;
        }
        public List<int> GetEdges()
        {
            List<int> result = new List<int>();
            for (int i = 0; i < edges.Length; i++)
            {
                if (edges[i])
                {
                    result.Add(i);
                }
            }
            return result;
        }
        /// <summary>
        /// sol is set before the constructor returns, since ConstructorCall loops until an attempt
        /// succeeds.
        /// </summary>
        public Solution GetFullSolution()
        {
            return sol;
        }
        public List<int> GetSolPath()
        {
            return sol.getSolPath();
        }
        public int GetPullCount()
        {
            return sol.getPullCount();
        }
        public int GetPushCount()
        {
            return sol.getPushCount();
        }
        public int GetSolLen()
        {
            return GetSolPath().Count();
        }
        /// <summary>
        /// Sorted star edge IDs: the stars on the route plus the two extra ones beside it.
        /// </summary>
        public List<int> GetStars()
        {
            return (objectPath);
        }
    }
}
