/*
 * Window that only shows fixed text explaining particulate test results.
 */
using System.Windows.Forms;

namespace AAWQT_TheSequel {
    public partial class FormParticulatesExplanation : Form {
        public FormParticulatesExplanation() {
            InitializeComponent();
        }
    }
}
