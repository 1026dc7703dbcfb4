using System.Windows.Forms;

namespace TorvoTro
{
    /// <summary>
    /// Optimized list view that allows for double buffering, helps prevent flickering.  
    /// </summary>
    class ListViewOptimized : ListView
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ListViewOptimized()
        {
            // Double buffering with painting only in WM_PAINT lets the list view redraw without a
            // visible erase.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // EnableNotifyMessage is required for OnNotifyMessage to be called at all.
            this.SetStyle(ControlStyles.EnableNotifyMessage, true);
        }

        /// <summary>
        /// Override event to suppress callback of the erasebackground window message that is triggering the "flicker"
        /// </summary>
        /// <param name="m">Message sent</param>
        protected override void OnNotifyMessage(Message m)
        {
            // Filter out the WM_ERASEBKGND message
            if (m.Msg != 0x14)
            {
                base.OnNotifyMessage(m);
            }
        }
    }
}
