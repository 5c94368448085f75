/*
 * Debug-only helpers that show an image in a window or write it next to a given path. Because of
 * the Conditional attributes, every call to them is dropped unless DEBUG_VIEW or
 * DEBUG_PIXEL_WRITE_UP is defined.
 */
using System.Diagnostics;
using System.IO;
using OpenCvSharp;

namespace ImageAnalysis {
    internal class ImTools {

        [Conditional( "DEBUG_VIEW" )]
        public static void ShowImg( string title, Mat imagex ) {
            using( new Window( title, imagex ) ) {
                // Blocks until a key is pressed, then the using block disposes the window.
                Cv2.WaitKey( 0 );
            }
        }
        [Conditional( "DEBUG_VIEW" )]
        public static void ShowIm025( string title, Mat imagex ) {
            using( var por = new Mat() ) {
                // An empty size lets the 0.25 scale factors decide the output size.
                Cv2.Resize( imagex, por, dsize: new Size(), fx: 0.25, fy: 0.25, interpolation: InterpolationFlags.Lanczos4 );
                using( new Window( title, por ) ) {
                    Cv2.WaitKey( 0 );
                }
            }
        }


        [Conditional( "DEBUG_PIXEL_WRITE_UP" )]
        public static void WriteMatFolderOneLevelUp( Mat matWrite, string fileName ) {
            // Writes into the parent folder using backslash separators; e.g. "C:\out\a.png"
            // becomes "C:\out\..\a.png".
            var bltFileName = Path.GetDirectoryName( fileName ) + "\\..\\" + Path.GetFileName( fileName );
            matWrite.ImWrite( bltFileName, (int[]) null );
            }

        [Conditional( "DEBUG_PIXEL_WRITE_UP" )]
        public static void WriteMatUnderBar( Mat matWrite, string fileName ) {
            // Same folder with a "__" prefix; e.g. "C:\out\a.png" becomes "C:\out\__a.png".
            var bltFileName = Path.GetDirectoryName( fileName ) + "\\__" + Path.GetFileName( fileName );
            matWrite.ImWrite( bltFileName, (int[]) null );
        }
    }
}
