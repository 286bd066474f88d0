/*
 * Window that only shows fixed text explaining turbidity test results.
 */
using System.Windows.Forms;

namespace AAWQT_TheSequel {
    public partial class FormTurbidityExplanation : Form {
        public FormTurbidityExplanation() {
            InitializeComponent();
        }
    }
}
