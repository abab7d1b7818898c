using System;
using System.Linq;

namespace TORTALIX.General
{
    /// <summary>
    /// For miscellaneous mathematical tasks and calculations
    /// </summary>
    public static class MathTools
    {
        /// <summary>
        /// Round up a floating point value
        /// </summary>
        /// <param name="Value">
        /// The value to round up
        /// </param>
        /// <returns>
        /// The result
        /// </returns>
        public static int RoundUp(double Value)
        {
            // The ceiling is cast to int, so values beyond the int range do not convert to a
            // usable result.
            return (int)Math.Ceiling(Value);
        }

        /// <summary>
        /// Calculate a percentage of a value
        /// </summary>
        /// <param name="Total">
        /// The total value
        /// </param>
        /// <param name="Value">
        /// The value of the total
        /// </param>
        /// <returns>
        /// Percentage e.g. 4 (for 4%)
        /// </returns>
        public static double PercentageOf(double Total, double Value)
        {
            // A zero total gives 0 instead of dividing by zero.
            if (Total == 0) {
                return 0;
            }
            else if (Value == 0) {
                return 0;
            }
            // Same as Value * 100 / Total, e.g. Total 50 and Value 2 give 4.
            return 100 / (Total / Value);
        }

        /// <summary>
        /// Calculate a percentage of a value
        /// </summary>
        /// <param name="Total">
        /// The total value
        /// </param>
        /// <param name="Value">
        /// The value of the total
        /// </param>
        /// <returns>
        /// Percentage e.g. 4 (for 4%)
        /// </returns>
        public static double PercentageOf(decimal Total, decimal Value)
        {
            return PercentageOf((double)Total, (double)Value);
        }

        /// <summary>
        /// Calculate a percentage of a value
        /// </summary>
        /// <param name="Total">
        /// The total value
        /// </param>
        /// <param name="Value">
        /// The value of the total
        /// </param>
        /// <returns>
        /// Percentage e.g. 4 (for 4%)
        /// </returns>
        public static int PercentageOf(int Total, int Value)
        {
            // The cast truncates toward zero, so 2 of 3 gives 66, not 67.
            return (int)PercentageOf((double)Total, (double)Value);
        }

        /// <summary>
        /// Calculate a percentage of a value
        /// </summary>
        /// <param name="Total">
        /// The total value
        /// </param>
        /// <param name="Value">
        /// The value of the total
        /// </param>
        /// <returns>
        /// Percentage e.g. 4 (for 4%)
        /// </returns>
        public static int PercentageOf(long Total, long Value)
        {
            return (int)PercentageOf((double)Total, (double)Value);
        }

        /// <summary>
        /// Calculate the number of whole numbers in a number
        /// </summary>
        /// <param name="Amount">THe number to check</param>
        /// <returns>The number of whole numbers</returns>
        public static int WholeNumberCount(decimal Amount)
        {
            // Leading zeros are trimmed, so 0.5 counts 0 whole digits; a minus sign is counted as
            // a character.
            return StrTools.TextBeforeItem(Amount.ToString("G").TrimStart('0'), ".", true).Length;
        }

        /// <summary>
        /// Calculate the number of whole numbers in a number
        /// </summary>
        /// <param name="Amount">THe number to check</param>
        /// <returns>The number of whole numbers</returns>
        public static int WholeNumberCount(double Amount)
        {
            // F20 avoids exponent notation for large or tiny doubles, which "G" could produce.
            return StrTools.TextBeforeItem(Amount.ToString("F20").TrimStart('0'), ".", true).Length;
        }

        /// <summary>
        /// Calculate the number of decimal places in a number
        /// </summary>
        /// <param name="Amount">The number to check</param>
        /// <returns>The number of decimal places</returns>
        public static int DecimalPlacesCount(decimal Amount)
        {
            return StrTools.TextAfterItem(Amount.ToString("G"), ".", false).Length;
        }

        /// <summary>
        /// Calculate the number of decimal places in a number
        /// </summary>
        /// <param name="Amount">THe number to check</param>
        /// <returns>The number of decimal places</returns>
        public static int DecimalPlacesCount(double Amount)
        {
            // A custom format avoids exponent notation and rounds away binary digits, so 0.1
            // gives 1; any trailing zeros are trimmed here.
            return StrTools.TextAfterItem(Amount.ToString("0.####################"), ".", false).TrimEnd('0').Length;
        }

        /// <summary>
        /// Evaluate which value in a series is true
        /// </summary>
        /// <param name="Values">
        /// The values to evaluate
        /// </param>
        /// <returns>
        /// Whether or not one of the values was true.
        /// </returns>
        public static bool Xor(params bool[] Values)
        {
            // Returns true only when exactly one value is true; an empty array gives false.
            return Enumerable.Count(Enumerable.Where(Values, v => v)) == 1;
        }

        /// <summary>
        /// Calculate the number of elements in a repeated cycle that would be included
        /// Calculations are based on an 'ElementStart' being the first element in the cycle
        /// </summary>
        /// <param name="CycleLength">
        /// The length of the cycle
        /// </param>
        /// <param name="ElementStart">
        /// The element offset start position of the repeating cycle - so a value of 1 indicates
        /// to start counting a number of elements from the first position. 2 indicates
        /// to start from the second position.
        /// </param>
        /// <param name="TotalNoOfElements">
        /// Total number of elements of a block that are being repeatedly cycled through
        /// </param>
        /// <param name="ElementToCount">
        /// The element count offset position of the repeating cycle - so a value of 1 indicates
        /// to calculate a number of elements only from the element count offset position.
        /// 2 indicates to calculate from the second count offset position.
        /// So if ElementStart is 2 and ElementTostart is 3 then the elements would start
        /// counting from the third position from the second element in each cycle.
        /// </param>
        /// <returns>
        /// The number of elements in the offset repetive cycle
        /// </returns>
        /// <remarks>
        /// Examples:
        /// 
        /// Say you have a block of 20 elements and you want to see how many elements you can
        /// expect to find for different positions over a cycle of 3
        /// 
        /// NoOfElementsInRepeatedCycle(3, 1, 20, 1) = 7
        /// NoOfElementsInRepeatedCycle(3, 1, 20, 2) = 7
        /// NoOfElementsInRepeatedCycle(3, 1, 20, 3) = 6
        /// </remarks>
        public static int NoOfElementsInRepeatedCycle(
            int CycleLength, int ElementStart, int TotalNoOfElements, int ElementToCount)
        {
            // ElementStart must not exceed CycleLength; with CycleLength 3, start 4 is rejected.
            if (ElementStart > CycleLength) {
                throw new Exception("ElementStart too high");
            }

            if (ElementToCount > CycleLength) {
                throw new Exception("ElementToCount too high");
            }

            // Re-bases the counted position to the start offset, wrapping into 1..CycleLength,
            // e.g. cycle 3, start 2, count 1 gives 3.
            ElementToCount -= (ElementStart - 1);
            if (ElementToCount <= 0) {
                ElementToCount += CycleLength;
            }

            int Answer;
            Answer = TotalNoOfElements / CycleLength;
            // The remainder tail holds positions 1..remainder, e.g. 20 by 3 leaves 2, so positions
            // 1 and 2 get one extra (7) and 3 stays at 6.
            if ((TotalNoOfElements % CycleLength) >= ElementToCount) {
                Answer++;
            }

            return Answer;
        }
    }
}
