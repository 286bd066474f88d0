using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;

namespace AAWQT_TheSequel.Tests {
    /// <summary>
    /// Drives FormLongTermTest as Program starts it: controls are found by their designer names and
    /// clicked with PerformClick. The message boxes that a click shows are read and closed in turn.
    /// </summary>
    [TestFixture, RequiresSTA]
    public class FormLongTermTestTests {
        FormLongTermTest form;
        List<string> messages = new List<string>();     // the texts of the message boxes shown by the last click

        [SetUp]
        public void OpenForm() {
            form = new FormLongTermTest("tester");
            form.Show();
        }

        [TearDown]
        public void CloseForms() {
            foreach (Form open in new List<Form>(EnumerateOpenForms()))
                open.Close();
        }

        [Test]
        public void HelpBeforeAnyResultAsksForATest() {
            int openForms = new List<Form>(EnumerateOpenForms()).Count;
            Click("button_understand_results");
            CollectionAssert.AreEqual(new[] { "Please choose a test to examine." }, messages);
            Assert.AreEqual(openForms, new List<Form>(EnumerateOpenForms()).Count);
        }

        static IEnumerable<Form> EnumerateOpenForms() {
            foreach (Form open in Application.OpenForms)
                yield return open;
        }

        T Find<T>(string name) where T : Control {
            return (T)form.Controls.Find(name, true)[0];
        }

        // MessageBox.Show is modal: a timer that ticks inside its loop reads the box's text and closes it
        void Click(string buttonName) {
            FieldInfo text = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic)
                .GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            messages.Clear();
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate {
                foreach (Form open in new List<Form>(EnumerateOpenForms())) {
                    if (!text.DeclaringType.IsInstanceOfType(open)) continue;
                    messages.Add((string)text.GetValue(open));
                    open.Close();
                    if (messages.Contains("Exiting program...")) {
                        // the program is about to end the whole process: end it as a failure instead
                        Console.Error.WriteLine("the program exited: " + string.Join(" | ", messages.ToArray()));
                        Environment.Exit(1);
                    }
                }
            };
            timer.Start();
            Find<Button>(buttonName).PerformClick();
            timer.Stop();
        }
    }
}
