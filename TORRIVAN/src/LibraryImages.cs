/*
 * Each getter builds a new Bitmap every time it is read, so each caller gets its own empty image
 * and nothing is cached or shared between reads. A new Bitmap with only a size has every pixel
 * transparent, so the images take up space in the tree and panels but show nothing.
 */
namespace TORRIVAN {
    using System.Drawing;
    
    /// <summary>
    ///   The library tree's 16x16 node images and the panels' button and header images: blank
    ///   placeholders made in code.
    /// </summary>
    internal class LibraryImages {
        
        internal LibraryImages() {
        }
        
        /// <summary>
        /// Unlike the square 16x16 node images, this one is 7x4.
        /// </summary>
        internal static Bitmap arrowdwnwht { get { return new Bitmap(7, 4); } }
        internal static Bitmap cabinet { get { return new Bitmap(16, 16); } }
        internal static Bitmap drawer { get { return new Bitmap(16, 16); } }
        internal static Bitmap folder { get { return new Bitmap(16, 16); } }
        internal static Bitmap folder_alert { get { return new Bitmap(16, 16); } }
        internal static Bitmap folder_group { get { return new Bitmap(16, 16); } }
        internal static Bitmap folder_ro { get { return new Bitmap(16, 16); } }
        internal static Bitmap folder_ro_alert { get { return new Bitmap(16, 16); } }
        /// <summary>
        /// This and search_head_back are strips one pixel wide, 27 and 32 pixels tall.
        /// </summary>
        internal static Bitmap head_back_grey { get { return new Bitmap(1, 27); } }
        internal static Bitmap i_minus { get { return new Bitmap(16, 16); } }
        internal static Bitmap i_plus { get { return new Bitmap(16, 16); } }
        internal static Bitmap library_archive_root { get { return new Bitmap(16, 16); } }
        internal static Bitmap library_root { get { return new Bitmap(16, 16); } }
        internal static Bitmap my_favourites { get { return new Bitmap(16, 16); } }
        internal static Bitmap my_folder { get { return new Bitmap(16, 16); } }
        internal static Bitmap my_telnetia { get { return new Bitmap(16, 16); } }
        internal static Bitmap search_head_back { get { return new Bitmap(1, 32); } }
        internal static Bitmap sending { get { return new Bitmap(16, 16); } }
        internal static Bitmap smart_folder { get { return new Bitmap(16, 16); } }
        internal static Bitmap smart_folder_root { get { return new Bitmap(16, 16); } }
        internal static Bitmap virtual_folder { get { return new Bitmap(16, 16); } }
        internal static Bitmap virtual_folder_root { get { return new Bitmap(16, 16); } }
    }
}
