using System;

namespace TORTALIX.General
{
    // Data on one input file being compared.  
    internal class DiffData
    {
        internal int Length;        // Number of elements (lines).

        internal int[] data;        // Buffer of numbers that will be compared.

        // Array of booleans that flag for modified data.
        // This is the result of the diff.
        // This means deletedA in the first Data class or inserted in the second Data class.
        internal bool[] modified;   // Initialized to all false.

        // Initialize the Diff-Data buffer.
        internal DiffData(int[] initData)
        {
            // The array is kept by reference, not copied. A null initData throws when its Length
            // is read.
            data = initData;
            Length = initData.Length;

            // We want to base the modified object number from  [0dataLength+1], 
            // so we make 2 extra in the array.
            modified = new bool[Length + 2];
        }
    }
}
