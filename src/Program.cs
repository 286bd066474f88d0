using System;
using System.Windows.Forms;

namespace AAWQT_TheSequel {
    static class Program {
        // logging in is not part of this program: the user name it hands on is the first argument
        [STAThread]
        static void Main(string[] args) {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormLongTermTest(args[0]));
        }
    }
}
