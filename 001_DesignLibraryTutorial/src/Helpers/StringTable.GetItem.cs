/*
 * Returns the row of Items stored at the given position.
 */
namespace DesignLibrary_Tutorial.Helpers
{
    public partial class StringList
    {
        public string[] GetItem(int position)
        {
            return Items[position];
        }
    }
}
