namespace TORRIVAN {
    using System.Drawing;
    
    /// <summary>
    ///   Grid and panel button images: blank placeholders made in code.
    /// </summary>
    internal class GridImages {
        
        internal GridImages() {
        }
        
        internal static Bitmap delete { get { return new Bitmap(16, 16); } }
    }
}
