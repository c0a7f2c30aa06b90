/*
 * Watches application-wide mouse-move messages and hides the target form's full-screen album art
 * once the cursor really moves.
 */
using System.Drawing;
using System.Management;
using System.Media;
using System.Runtime.Versioning;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using VALSANO.DBQuery;
using KS.ErrorHandler;
using KS.FuzzyDupesNet;
using KS.GridMain;
using KS.VisualStyles;
using Un4seen.Bass.AddOn.Mix;
using WPFSoundVisualizationLib;

namespace SytaTix {
    public partial class frmMain : VistaWindow, IVisualStyleMenuHandler {
        private class MouseMoveMessageFilter : IMessageFilter {
            private Point LastPosition = new Point(-1, -1);
            private bool FirstCall = true;
            
            public Form TargetForm { get; set; }
            
            public bool PreFilterMessage(ref Message m) {
                if (m.Msg == 0x0200) // WM_MOUSEMOVE
                {
                    // The first mouse-move message only records the cursor position, so it never
                    // triggers hiding by itself.
                    if (FirstCall) {
                        FirstCall = false;
                        LastPosition = Control.MousePosition;
                    }
                    // Mouse-move messages with an unchanged cursor position are ignored.
                    // TargetForm must be a frmMain or the cast throws.
                    if (Control.MousePosition != LastPosition) {
                        LastPosition = Control.MousePosition;
                        ((frmMain)TargetForm).HideAlbumArtFullScreen();
                    }
                }
                // Returning false lets every message continue to normal dispatch.
                return false;
            }
        }
    }
} // SytaTix namespace
