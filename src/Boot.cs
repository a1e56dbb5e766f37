/*
 * Shows frmNetBoot modally, then disposes it, since closing a dialog doesn't.
 */
using System.Windows.Forms;

namespace Quaridor.Client.eNetBoot
{
    public class Boot
    {
        public void OnShowNetBootForm()
        {
            frmNetBoot f = new frmNetBoot();
            f.ShowDialog();
            f.Dispose();
        }
    }
}
