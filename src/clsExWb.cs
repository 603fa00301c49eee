/*
 * Extends the WinForms WebBrowser so that it serves as its own OLE client site and answers the
 * browser's query for ambient property -5512. Before each navigation, OnNavigating sets this
 * instance as the client site of the underlying ActiveX object and then signals that the property
 * changed, so the browser reads it from IDispatch_Invoke_Handler. The IOleClientSite members do no
 * work beyond reporting success, and GetMoniker and GetContainer hand back this instance.
 */
namespace DraraLin {
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// Provides access to the ActiveX version of the control.
    /// </summary>
    [ComVisible(true)]
    public class clsExWb : WebBrowser, IOleClientSite {

        //Constants
        //-------------------------------------------------------------
        private const uint DLCTL_DLIMAGES = 0x00000010;
        private const uint DLCTL_VIDEOS = 0x00000020;
        private const uint DLCTL_BGSOUNDS = 0x00000040;
        private const uint DLCTL_NO_SCRIPTS = 0x00000080;
        private const uint DLCTL_NO_JAVA = 0x00000100;
        private const uint DLCTL_NO_RUNACTIVEXCTLS = 0x00000200;
        private const uint DLCTL_NO_DLACTIVEXCTLS = 0x00000400;
        private const uint DLCTL_DOWNLOADONLY = 0x00000800;
        private const uint DLCTL_NO_FRAMEDOWNLOAD = 0x00001000;
        private const uint DLCTL_RESYNCHRONIZE = 0x00002000;
        private const uint DLCTL_PRAGMA_NO_CACHE = 0x00004000;
        private const uint DLCTL_NO_BEHAVIORS = 0x00008000;
        private const uint DLCTL_NO_METACHARSET = 0x00010000;
        private const uint DLCTL_URL_ENCODING_DISABLE_UTF8 = 0x00020000;
        private const uint DLCTL_URL_ENCODING_ENABLE_UTF8 = 0x00040000;
        private const uint DLCTL_NOFRAMES = 0x00080000;
        private const uint DLCTL_FORCEOFFLINE = 0x10000000;
        private const uint DLCTL_NO_CLIENTPULL = 0x20000000;
        private const uint DLCTL_SILENT = 0x40000000;
        private const uint DLCTL_OFFLINEIFNOTCONNECTED = 0x80000000;
        private const uint DLCTL_OFFLINE = 0x80000000;
        //-------------------------------------------------------------
        public int SaveObject() {
            // Each IOleClientSite method returns 0, which COM reads as S_OK, so the control treats
            // every request as handled.
            return 0;
        }
        public int GetMoniker(int dwAssign, int dwWhichMoniker, out object moniker) {
            moniker = this;
            return 0;
        }
        public int GetContainer(out object container) {
            container = this;
            return 0;
        }
        public int ShowObject() {
            return 0;
        }
        public int OnShowWindow(int fShow) {
            return 0;
        }
        public int RequestNewObjectLayout() {
            return 0;
        }

        /// <summary>
        /// The DispId attribute binds this method to dispatch id -5512, so when the browser asks
        /// its client site for that ambient property through IDispatch, the returned int is the
        /// value it receives.
        /// </summary>
        [DispId(-5512)]
        public virtual int IDispatch_Invoke_Handler() {
            return -17;
        }

        protected override void OnNavigating(WebBrowserNavigatingEventArgs e) {
            // The site is set first so that the change notification below is routed to this class.
            IOleObject oleObject = (IOleObject)ActiveXInstance;
            oleObject.SetClientSite(this);
            IOleControl oleControl = (IOleControl)ActiveXInstance;

            // Tells the control that ambient property -5512 changed, prompting it to read the
            // value again before the navigation goes on.
            oleControl.OnAmbientPropertyChange(-5512);

            // Calling the base last raises the Navigating event only after the site is in place.
            base.OnNavigating(e);
        }

    }
}
