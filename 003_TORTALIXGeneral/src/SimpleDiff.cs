using System;
using System.Collections.Generic;

namespace TORTALIX.General
{
    /// <summary>
    /// Finds the fewest lines to delete from one text and insert from another to turn the first
    /// into the second (Myers' O(ND) shortest edit script), as a list of changed blocks.
    /// </summary>
    public static class SimpleDiff
    {
        /// <summary>
        /// One changed block: DeletedA lines from StartA in the first text are replaced by InsertedB
        /// lines from StartB in the second. Line numbers are 0 based.
        /// </summary>
        public struct Item
        {
            public int StartA;
            public int StartB;
            public int deletedA;
            public int insertedB;
        }

        /// <summary>
        /// Compares two lists of lines and returns the changed blocks in order. Lines are compared
        /// after expanding tabs, trimming leading and trailing space, removing all white space, or
        /// ignoring case, as asked.
        /// </summary>
        public static Item[] DiffTextLines(string[] LinesA, string[] LinesB, bool TrimSpace, bool IgnoreSpace, bool IgnoreCase, bool ExpandTabs, int[] TabStops)
        {
            Dictionary<string, int> Codes = new Dictionary<string, int>();
            int[] A = LineCodes(LinesA, Codes, TrimSpace, IgnoreSpace, IgnoreCase, ExpandTabs, TabStops);
            int[] B = LineCodes(LinesB, Codes, TrimSpace, IgnoreSpace, IgnoreCase, ExpandTabs, TabStops);
            bool[] ModifiedA = new bool[A.Length];
            bool[] ModifiedB = new bool[B.Length];
            MarkEdits(A, B, ModifiedA, ModifiedB);
            return MakeItems(ModifiedA, ModifiedB);
        }

        private static int[] LineCodes(string[] Lines, Dictionary<string, int> Codes, bool TrimSpace, bool IgnoreSpace, bool IgnoreCase, bool ExpandTabs, int[] TabStops)
        {
            int[] Result = new int[Lines.Length];
            for (int i = 0; i < Lines.Length; i++)
            {
                string Line = Lines[i] ?? string.Empty;
                if (ExpandTabs)
                    Line = StrTools.ExpandTabs(Line, TabStops);
                if (TrimSpace)
                    Line = Line.Trim();
                if (IgnoreSpace)
                {
                    System.Text.StringBuilder NoSpace = new System.Text.StringBuilder(Line.Length);
                    foreach (char C in Line)
                        if (!char.IsWhiteSpace(C))
                            NoSpace.Append(C);
                    Line = NoSpace.ToString();
                }
                if (IgnoreCase)
                    Line = Line.ToLower();
                int Code;
                if (!Codes.TryGetValue(Line, out Code))
                {
                    Code = Codes.Count;
                    Codes.Add(Line, Code);
                }
                Result[i] = Code;
            }
            return Result;
        }

        /// <summary>
        /// Marks the lines of A deleted and the lines of B inserted by a shortest edit script.
        /// </summary>
        private static void MarkEdits(int[] A, int[] B, bool[] ModifiedA, bool[] ModifiedB)
        {
            int N = A.Length;
            int M = B.Length;
            int Max = N + M;
            int Offset = Max + 1;
            int[] V = new int[2 * Max + 3];
            List<int[]> Trace = new List<int[]>();
            int FinalD = -1;

            for (int D = 0; D <= Max && FinalD < 0; D++)
            {
                for (int K = -D; K <= D; K += 2)
                {
                    int X;
                    if (K == -D || (K != D && V[Offset + K - 1] < V[Offset + K + 1]))
                        X = V[Offset + K + 1];
                    else
                        X = V[Offset + K - 1] + 1;
                    int Y = X - K;
                    while (X < N && Y < M && A[X] == B[Y])
                    {
                        X++;
                        Y++;
                    }
                    V[Offset + K] = X;
                    if (X >= N && Y >= M)
                    {
                        FinalD = D;
                        break;
                    }
                }
                // Keep V for diagonals -D..D, needed to walk back.
                int[] Snapshot = new int[2 * D + 1];
                Array.Copy(V, Offset - D, Snapshot, 0, 2 * D + 1);
                Trace.Add(Snapshot);
            }

            int PosX = N;
            int PosY = M;
            for (int D = FinalD; D > 0; D--)
            {
                int[] Previous = Trace[D - 1];
                int K = PosX - PosY;
                int PrevK;
                if (K == -D || (K != D && Previous[K - 1 + (D - 1)] < Previous[K + 1 + (D - 1)]))
                    PrevK = K + 1;
                else
                    PrevK = K - 1;
                int PrevX = Previous[PrevK + (D - 1)];
                int PrevY = PrevX - PrevK;
                if (PrevK == K + 1)
                    ModifiedB[PrevY] = true;
                else
                    ModifiedA[PrevX] = true;
                PosX = PrevX;
                PosY = PrevY;
            }
        }

        private static Item[] MakeItems(bool[] ModifiedA, bool[] ModifiedB)
        {
            List<Item> Items = new List<Item>();
            int LineA = 0;
            int LineB = 0;
            int N = ModifiedA.Length;
            int M = ModifiedB.Length;
            while (LineA < N || LineB < M)
            {
                if (LineA < N && !ModifiedA[LineA] && LineB < M && !ModifiedB[LineB])
                {
                    LineA++;
                    LineB++;
                    continue;
                }
                int StartA = LineA;
                int StartB = LineB;
                while (LineA < N && (LineB >= M || ModifiedA[LineA]))
                    LineA++;
                while (LineB < M && (LineA >= N || ModifiedB[LineB]))
                    LineB++;
                if (StartA < LineA || StartB < LineB)
                    Items.Add(new Item() { StartA = StartA, StartB = StartB, deletedA = LineA - StartA, insertedB = LineB - StartB });
            }
            return Items.ToArray();
        }
    }
}
