/*
 * Window that only shows fixed text explaining coliform test results.
 */
using System.Windows.Forms;

namespace AAWQT_TheSequel {
    public partial class FormColiformExplanation : Form {
        public FormColiformExplanation() {
            InitializeComponent();
        }
    }
}
