/*
 * Declares the UtilConvBinary class, which holds only an empty parameterless constructor.
 */
namespace MireRia.Common
{
    public class UtilConvBinary
    {
        public UtilConvBinary()
        {
        }
    }
}
