using System;
using System.Drawing;
using System.Windows.Forms;

namespace LannoNix
{
    /// <summary>
    /// The message box shown inside this object's using block opens centred over the owner.
    /// It looks for the box among Application.OpenForms from the owner's message queue, which
    /// the box's modal loop keeps running.
    /// </summary>
    public class CenterWinDialog : IDisposable
    {
        private readonly Form owner;
        private int tries = 0;

        public CenterWinDialog(Form owner)
        {
            this.owner = owner;
            if (owner.IsHandleCreated) owner.BeginInvoke(new Action(findDialog));
        }

        private void findDialog()
        {
            if (tries < 0) return;
            foreach (Form form in Application.OpenForms)
            {
                if (form != owner && form.Modal)
                {
                    Rectangle r = owner.Bounds;
                    form.Location = new Point(r.Left + (r.Width - form.Width) / 2, r.Top + (r.Height - form.Height) / 2);
                    tries = -1;
                    return;
                }
            }
            if (++tries < 10) owner.BeginInvoke(new Action(findDialog));
        }

        public void Dispose()
        {
            tries = -1;
        }
    }
}
