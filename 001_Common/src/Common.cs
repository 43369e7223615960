/*
 * Declares an empty class whose constructor does nothing.
 */
namespace Common
{
    public class Common
    {
        public Common()
        {

        }
    }
}
