// Stand-in for the protection runtime's check at the head of protected members. There is no
// protected code to check here, so it does nothing.
namespace rE4lpnT863QnijKQK5
{
    public static class hHEYokUTtehNq5ji0d
    {
        public static void Q14EQXKzm7Jnb()
        {
        }
    }
}
