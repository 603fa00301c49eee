namespace DraraLin {
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using System.Security.Permissions;

    /// <summary>
    /// Reading Control.Handle creates the window if needed, so these methods also work before the
    /// list view is shown.
    /// </summary>
    public class ListViewHelper {
        //P/Invoke declarations
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern int SendMessage(IntPtr handle, int messg, int wparam, int lparam);

        //Private constructor. We don't need to create an instance of this...
        //... since we will have only static methods for working with ListView
        private ListViewHelper() {
        }

        //Set any of the extended styles 
        public static void SetExtendedStyle(Control control, ListViewExtendedStyles exStyle) {
            // The current styles are read first and the new ones OR-ed in, so existing styles are
            // kept and repeating a call has no further effect.
            ListViewExtendedStyles styles;
            //Read current styles, to be sure, that we don't overwrite
            //any existing styles
            styles =
                (ListViewExtendedStyles)SendMessage(control.Handle, (int)ListViewMessages.GetExtendedStyle,
                0, 0);
            //Adding new style...
            styles |= exStyle;
            //...and write the style back.
            SendMessage(control.Handle, (int)ListViewMessages.SetExtendedStyle, 0, (int)styles);
        }

        //Enable DoubleBuffer
        public static void EnableDoubleBuffer(Control control) {
            ListViewExtendedStyles styles;

            // Read the current style
            styles =
                (ListViewExtendedStyles)SendMessage(
                control.Handle, (int)ListViewMessages.GetExtendedStyle, 0, 0);

            // Enable the double buffer and border select styles by using the bitwise OR operator
            styles |= (ListViewExtendedStyles.DoubleBuffer | ListViewExtendedStyles.BorderSelect);

            // Write the new style
            SendMessage(control.Handle, (int)ListViewMessages.SetExtendedStyle, 0, (int)styles);
        }

        //Disable DoubleBuffer
        public static void DisableDoubleBuffer(Control control) {
            ListViewExtendedStyles styles;
            styles =
                (ListViewExtendedStyles)SendMessage(
                control.Handle, (int)ListViewMessages.GetExtendedStyle, 0, 0);
            //Clear the flags DoubleBuffer and BorderSelect if they are set
            styles -= (styles & ListViewExtendedStyles.DoubleBuffer);
            styles -= (styles & ListViewExtendedStyles.BorderSelect);
            // A zero wparam makes every bit come from lparam, so the full value read above must be
            // written back, not just the changed flags.
            SendMessage(control.Handle, (int)ListViewMessages.SetExtendedStyle, 0, (int)styles);
        }

    } //end class ListViewHelper
}
