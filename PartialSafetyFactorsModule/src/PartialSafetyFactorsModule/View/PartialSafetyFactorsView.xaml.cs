/*
 * Window that runs the setup hook and instance check before loading its markup, then subscribes to
 * its view model's RequestClose event so the view model can close it.
 */
using System;
using PartialSafetyFactorsModule.ViewModel;
using System.Windows;
using System.Windows.Controls;
using static ObfuscatorRuntime.ProtectionHooks;

namespace PartialSafetyFactorsModule.View
{
    public partial class PartialSafetyFactorsView : Window
    {
        public PartialSafetyFactorsView()
        {
            InitializeProtection();
            CheckProtection(this);
            InitializeComponent();

            // DataContext must already be a PartialSafetyFactorsViewModel after
            // InitializeComponent; a null context or a different type throws here.
            PartialSafetyFactorsViewModel vm = (PartialSafetyFactorsViewModel)this.DataContext;
            vm.RequestClose += new EventHandler(OnRequestClose);
        }

        internal static void InitializeProtection()
        {
            PDPHLLHNKJMIDMCAEKLBNDDOBDBNNAPHNCKH.OOLGACIPNHKMMHEGJDGFLKCBAHHMBKHANPGO.SLV0fFIsptsZtjvFft17();
        }

        private void OnRequestClose(object sender, System.EventArgs e)
        {
            this.Close();
        }
    }
}
