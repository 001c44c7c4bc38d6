/*
 * Supplies the bitmaps the forms show for each state name, grouped by name prefix, through
 * read-only properties that all delegate to Blank. Nothing is cached: every property access
 * allocates and returns a new image. A form that assigns one of these to a picture box on each
 * status change therefore creates a new bitmap each time. The one it replaces is not freed until
 * it is disposed or collected.
 */
using System.Drawing;

namespace UtilityMenu.Properties
{
    /// <summary>
    /// Stand-in for the designer's image resources, which are not in the repository: each image
    /// is a blank placeholder.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Each call builds a new 64 by 64 bitmap, which GDI+ creates as 32-bit ARGB with every
        /// pixel zero, that is, fully transparent. Because the properties call this on every read,
        /// two reads never return the same object. Each returned bitmap holds an unmanaged handle
        /// until it is disposed.
        /// </summary>
        private static Bitmap Blank() => new Bitmap(64, 64);

        internal static Bitmap SD3_err1_0 => Blank();
        internal static Bitmap SD3_err1_1 => Blank();
        internal static Bitmap SD3_err2_0 => Blank();
        internal static Bitmap SD3_err2_1 => Blank();
        internal static Bitmap SD3_err3_0 => Blank();
        internal static Bitmap SD3_err3_1 => Blank();
        internal static Bitmap SD3_err4_0 => Blank();
        internal static Bitmap SD3_err4_1 => Blank();
        internal static Bitmap SD3_err5_0 => Blank();
        internal static Bitmap SD3_err5_1 => Blank();
        /// <summary>
        /// Each _0 and _1 pair returns identical images, so switching a picture box between the two
        /// shows no change.
        /// </summary>
        internal static Bitmap SD3_normal => Blank();
        internal static Bitmap SD3_off_0 => Blank();
        internal static Bitmap SD3_off_1 => Blank();
        internal static Bitmap SD3_wrn1_0 => Blank();
        internal static Bitmap SD3_wrn1_1 => Blank();
        internal static Bitmap SK4_err1_0 => Blank();
        internal static Bitmap SK4_err1_1 => Blank();
        internal static Bitmap SK4_err2_0 => Blank();
        internal static Bitmap SK4_err2_1 => Blank();
        internal static Bitmap SK4_err3_0 => Blank();
        internal static Bitmap SK4_err3_1 => Blank();
        internal static Bitmap SK4_err4_0 => Blank();
        internal static Bitmap SK4_err4_1 => Blank();
        internal static Bitmap SK4_err5_0 => Blank();
        internal static Bitmap SK4_err5_1 => Blank();
        internal static Bitmap SK4_normal => Blank();
        internal static Bitmap SK4_off_0 => Blank();
        internal static Bitmap SK4_off_1 => Blank();
        internal static Bitmap SK4_wrn1_0 => Blank();
        internal static Bitmap SK4_wrn1_1 => Blank();
        internal static Bitmap SK4_wrn2_0 => Blank();
        internal static Bitmap SK4_wrn2_1 => Blank();
        internal static Bitmap SK5_err1_0 => Blank();
        internal static Bitmap SK5_err1_1 => Blank();
        internal static Bitmap SK5_err2_0 => Blank();
        internal static Bitmap SK5_err2_1 => Blank();
        internal static Bitmap SK5_err3_0 => Blank();
        internal static Bitmap SK5_err3_1 => Blank();
        internal static Bitmap SK5_err4_0 => Blank();
        internal static Bitmap SK5_err4_1 => Blank();
        internal static Bitmap SK5_err5_0 => Blank();
        internal static Bitmap SK5_err5_1 => Blank();
        internal static Bitmap SK5_normal => Blank();
        internal static Bitmap SK5_off_0 => Blank();
        internal static Bitmap SK5_off_1 => Blank();
        internal static Bitmap SK5_wrn1_0 => Blank();
        internal static Bitmap SK5_wrn1_1 => Blank();
        internal static Bitmap SK5_wrn2_0 => Blank();
        internal static Bitmap SK5_wrn2_1 => Blank();
        internal static Bitmap SM4_21_err1_0 => Blank();
        internal static Bitmap SM4_21_err1_1 => Blank();
        internal static Bitmap SM4_21_err2_0 => Blank();
        internal static Bitmap SM4_21_err2_1 => Blank();
        internal static Bitmap SM4_21_err3_0 => Blank();
        internal static Bitmap SM4_21_err3_1 => Blank();
        internal static Bitmap SM4_21_normal => Blank();
        internal static Bitmap SM4_21_off_0 => Blank();
        internal static Bitmap SM4_21_off_1 => Blank();
        internal static Bitmap SM4_31_err1_0 => Blank();
        internal static Bitmap SM4_31_err1_1 => Blank();
        internal static Bitmap SM4_31_err2_0 => Blank();
        internal static Bitmap SM4_31_err2_1 => Blank();
        internal static Bitmap SM4_31_err3_0 => Blank();
        internal static Bitmap SM4_31_err3_1 => Blank();
        internal static Bitmap SM4_31_normal => Blank();
        internal static Bitmap SM4_31_off_0 => Blank();
        internal static Bitmap SM4_31_off_1 => Blank();
        /// <summary>
        /// The unprefixed names form the same set of state names as the prefixed groups. Since
        /// every group returns the same blank image, whichever group a caller picks, the result
        /// looks the same.
        /// </summary>
        internal static Bitmap err1_0 => Blank();
        internal static Bitmap err1_1 => Blank();
        internal static Bitmap err2_0 => Blank();
        internal static Bitmap err2_1 => Blank();
        internal static Bitmap err3_0 => Blank();
        internal static Bitmap err3_1 => Blank();
        internal static Bitmap err4_0 => Blank();
        internal static Bitmap err4_1 => Blank();
        internal static Bitmap err5_0 => Blank();
        internal static Bitmap err5_1 => Blank();
        internal static Bitmap label => Blank();
        internal static Bitmap normal => Blank();
        internal static Bitmap off_0 => Blank();
        internal static Bitmap off_1 => Blank();
        /// <summary>
        /// label and top_image follow the same rule as the status images: a new blank bitmap on
        /// each read, never cached.
        /// </summary>
        internal static Bitmap top_image => Blank();
        internal static Bitmap wrn1_0 => Blank();
        internal static Bitmap wrn1_1 => Blank();
        internal static Bitmap wrn2_0 => Blank();
        internal static Bitmap wrn2_1 => Blank();
    }
}
