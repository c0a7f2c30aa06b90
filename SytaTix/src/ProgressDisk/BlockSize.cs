/*
 * Six block sizes, numbered 0 (XSmall) to 5 (XXLarge).
 */
namespace ProgressDisk
{
    public enum BlockSize
    {
        XSmall = 0,
        Small = 1,
        Medium = 2,
        Large = 3,
        XLarge = 4,
        XXLarge = 5
    }
}
