/*
 * Declares the SubHeader user control; its constructor only loads the component's markup.
 */
using TalmeRix.Receiver;
using SL_EAL;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;

namespace Concept
{
    public partial class SubHeader : UserControl
    {
        public SubHeader()
        {
            InitializeComponent();
        }
    }
}
