// Stand-in for the licence and order service: no licence server or shop is reached. Every check
// refuses and an order buys nothing, so the licence stays unpaid.
using System.Windows;

namespace Manowar
{
    public class ManowarWrapper
    {
        public bool IsLicensed()
        {
            return false;
        }

        public bool Activate(string serial)
        {
            return false;
        }

        public void OpenPayalPage(Window owner)
        {
            MessageBox.Show(owner, "Ordering is not available: no order service is reachable, so the licence stays unpaid.", "Jumbo Timer", MessageBoxButton.OK, MessageBoxImage.Information);
        }
    }
}
