/*
 * Builds every supported DocMeta once in a static jagged table and returns the entry for a page
 * size and spacing pair. Extract picks the row by (int)size and the column by (int)space. The row
 * order must therefore follow the numeric values of DocSize, and each row's order must follow
 * Spacings. The 3.25 by 7.5 and 9 by 12 rows hold two spacings each, and the 8.5 by 12 row holds
 * three.
 */
namespace ImageAnalysis
{
    // Dinamic Base Define

    internal static class MetaList
    {
        public static DocMeta Extract(DocSize size = DocSize.W850H1200, Spacings space = Spacings.InLine6H6V)
        {
            return SpaceForSize[(int)size][(int)space];
        }

        /// <summary>
        /// A static initializer, so the table is built before Extract first reads it.
        /// </summary>
        static private DocMeta[][] SpaceForSize = new DocMeta[][]
        {
                                         new DocMeta[] { //W325H750
                                                      new DocMeta(DocSize.W325H750,Spacings.InLine6H6V),
                                                      new DocMeta(DocSize.W325H750,Spacings.InLine6H5V),
                                                      },
                                         new DocMeta[] { //W850H1200
                                                      new DocMeta(DocSize.W850H1200,Spacings.InLine6H6V),
                                                      new DocMeta(DocSize.W850H1200,Spacings.InLine6H5V),
                                                      new DocMeta(DocSize.W850H1200,Spacings.InLine6H8V),
                                                      },
                                         new DocMeta[] { //W900H1200
                                                      new DocMeta(DocSize.W900H1200,Spacings.InLine6H6V),
                                                      new DocMeta(DocSize.W900H1200,Spacings.InLine6H5V),
                                                      },
        };
    }
}
