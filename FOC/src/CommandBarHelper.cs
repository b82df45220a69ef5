/*
 * Builds Office command bar menus and toolbar buttons, reusing any control or toolbar that already
 * has the same caption and creating it otherwise. Each creator looks the item up by caption and
 * adds a new one only when that lookup throws. Button images are turned into the COM picture type
 * Office expects, along with a black-and-white mask made from a key colour.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Office.Core;

namespace FOC
{
    public static class CommandBarHelper
    {
        /// <summary>
        /// Every control returned by the creator methods is appended here, including ones that were
        /// found rather than created, so repeated calls can store the same control more than once.
        /// </summary>
        static List<CommandBarControl> controlsStore = new List<CommandBarControl>();

        #region AccessAxHost //////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Subclasses AxHost only to reach its protected static GetIPictureDispFromPicture, which
        /// turns a managed Image into an OLE picture.
        /// </summary>
        private class AccessAxHost : AxHost
        {
            public AccessAxHost() : base("59EE46BA-677D-4d20-BF10-8D8067CB8B33")
            {
            }

            public static stdole.IPictureDisp AccessGetIPictureDispFromPicture(Image image)
            {
                return (stdole.IPictureDisp)AxHost.GetIPictureDispFromPicture(image);
            }
        }
        #endregion ////////////////////////////////////////////////////////////////////////////////////////

        public static CommandBarControl CreateMenuControl(CommandBarPopup parent, MsoControlType type, string tag, int position, string caption)
        {
            CommandBarControl c;
            try
            {
                // The caption indexer throws when no control has that caption, and that exception
                // is what leads into the creation branch.
                c = parent.Controls[caption];
            }
            catch (Exception)
            {
                object pos = Missing.Value;
                // A position past the end is ignored: with 3 controls, position 5 leaves pos as
                // Missing so the control is appended, while position 2 inserts it second.
                if (position < parent.Controls.Count + 1)
                {
                    pos = position;
                }
                c = parent.Controls.Add(type, Type.Missing, Type.Missing, pos);
                c.Caption = caption;
                c.Tag = tag;
            }
            controlsStore.Add(c);

            return c;
        }

        public static CommandBar CreateToolbar(CommandBars bars, string caption)
        {
            CommandBar toolbar;
            try
            {
                toolbar = bars[caption];
            }
            catch (Exception)
            {
                // Docked at the top, not a menu bar and not temporary; Visible is set only on a
                // newly created toolbar, so an existing one keeps its current visibility.
                toolbar = bars.Add(caption, MsoBarPosition.msoBarTop, false, false);
                toolbar.Visible = true;
            }

            return toolbar;
        }

        public static CommandBarButton CreateToolbarButton(CommandBar toolbar, string tag, int position, string caption)
        {
            CommandBarButton b;
            try
            {
                b = (CommandBarButton)toolbar.Controls[caption];
            }
            catch (Exception)
            {
                object pos = Missing.Value;
                // Unlike the menu variant, zero or negative positions also fall back to appending.
                if (position > 0 && position < toolbar.Controls.Count + 1)
                {
                    pos = position;
                }
                b = (CommandBarButton)toolbar.Controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing, pos);
                b.Caption = caption;
                b.Style = MsoButtonStyle.msoButtonIcon;
                b.Tag = tag;
            }
            controlsStore.Add(b);

            return b;
        }

        public static void LoadButtonImage(CommandBarButton button, Bitmap bitmap)
        {
            // The mask is disposed once both pictures have been assigned to the button.
            Bitmap mask = CreateMaskImage(bitmap, Color.Magenta);
            button.Picture = AccessAxHost.AccessGetIPictureDispFromPicture(bitmap);
            button.Mask = AccessAxHost.AccessGetIPictureDispFromPicture(mask);
            mask.Dispose();
        }

        public static Bitmap CreateMaskImage(Bitmap picture, Color transparent)
        {
            int width = picture.Width;
            int height = picture.Height;
            Bitmap result = new Bitmap(width, height);
            int transparentArgb = transparent.ToArgb();
            for (int i = 0; i < width; i++)
            {
                for (int j = 0; j < height; j++)
                {
                    // Full ARGB values are compared, so only an exact match turns white: an opaque
                    // (255,0,255) pixel becomes white, while (254,0,255) or a semi-transparent
                    // magenta becomes black.
                    result.SetPixel(i, j, picture.GetPixel(i, j).ToArgb() == transparentArgb ? Color.White : Color.Black);
                }
            }
            return result;
        }
    }
}
