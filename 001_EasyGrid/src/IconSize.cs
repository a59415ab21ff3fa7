/*
 * Names two icon sizes, Large as 0 and Small as 1.
 */
namespace EasyGrid
{
  internal enum IconSize:uint
  {
    Large,
    Small
  }
}
