namespace TORRIVAN {
    using System.Drawing;
    
    /// <summary>
    ///   The tray icon and its transfer animation frames: one blank 16x16 placeholder icon, made in code.
    /// </summary>
    internal class TrayIcons {
        
        internal TrayIcons() {
        }
        
        private static Icon blank;
        
        private static Icon Blank {
            get {
                if (object.ReferenceEquals(blank, null)) {
                    blank = Icon.FromHandle(new Bitmap(16, 16).GetHicon());
                }
                return blank;
            }
        }
        
        internal static Icon anim_1 { get { return Blank; } }
        internal static Icon anim_2 { get { return Blank; } }
        internal static Icon anim_3 { get { return Blank; } }
        internal static Icon disabled { get { return Blank; } }
        internal static Icon enabled { get { return Blank; } }
    }
}
