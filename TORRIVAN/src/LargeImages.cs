namespace TORRIVAN {
    using System.Drawing;
    
    /// <summary>
    ///   The 32x32 images beside the current view's title: blank placeholders made in code.
    /// </summary>
    internal class LargeImages {
        
        internal LargeImages() {
        }
        
        internal static Bitmap folder_32 { get { return new Bitmap(32, 32); } }
        internal static Bitmap search_32 { get { return new Bitmap(32, 32); } }
        internal static Bitmap smart_folder_32 { get { return new Bitmap(32, 32); } }
        internal static Bitmap virtual_folder_32 { get { return new Bitmap(32, 32); } }
    }
}
