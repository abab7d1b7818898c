/*
 * Reduces a requested side to the sides that are allowed: a disallowed side becomes None, and Both
 * falls back to the remaining allowed side.
 */
namespace LorneTor
{
    public static class CheckSide
    { 
        public static Side Allowed(Side Side, bool LeftAllowed, bool RightAllowed)
        {
            // Both with neither side allowed becomes Right here and then None at the last test, so
            // the order of these tests matters.
            if (Side == Side.Both && !LeftAllowed)
            {
                Side = Side.Right;
            }

            if (Side == Side.Left && !LeftAllowed)
            {
                Side = Side.None;
            }

            if (Side == Side.Both && !RightAllowed)
            {
                Side = Side.Left;
            }

            if (Side == Side.Right && !RightAllowed)
            {
                Side = Side.None;
            }

            return Side;
        }
    }
}
