/*
 * NUnit tests that check FormLongTermTest's results against readings the fixture writes to the
 * database itself. AddUserAndReadings runs once before any test and inserts, through plain
 * SqlClient commands, a user and the readings whose averages and percentages the tests assert;
 * every test depends on those rows and on the userID set there. Each test then gets a fresh form
 * from OpenForm, fills in the radio button and text box, and clicks through Click, which gathers
 * message box texts into messages. CloseForms closes every open form afterwards, so no explanation
 * form is left over for the next test.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;

namespace AAWQT_TheSequel.Tests {
    /// <summary>
    /// Drives FormLongTermTest as Program starts it: controls are found by their designer names and
    /// clicked with PerformClick. The message boxes that a click shows are read and closed in turn.
    /// Each run adds a user of its own, with readings at addresses and zip codes that only it has.
    /// </summary>
    [TestFixture, RequiresSTA]
    public class FormLongTermTestTests {
        static readonly string connectionInfo = ConfigurationManager.ConnectionStrings["AAWQT_db_spr2"].ConnectionString;
        /// <summary>
        /// Thirty-two hex digits of a new GUID make this name differ from the users of earlier
        /// runs.
        /// </summary>
        string userName = "tester " + Guid.NewGuid().ToString("N");
        int userID;
        FormLongTermTest form;
        List<string> messages = new List<string>();     // the texts of the message boxes shown by the last click

        [TestFixtureSetUp]
        public void AddUserAndReadings() {
            // One above the highest userID in the table, or 1 when it is empty; every insert below
            // uses it.
            userID = NextID("userID", "UserTable");
            Run("insert into UserTable (userID, userName) values (@p0, @p1)", userID, userName);
            // Particulates 10, 14.5 and 12 average 36.5 / 3 = 12.17, above 12.0, which
            // ParticulatesForAnAddress expects to fail; they are inserted out of date order, so
            // the earliest and latest dates are not simply the first and last rows.
            AddAirReading(new DateTime(2026, 3, 5), "1 Air Street", 10.0);
            AddAirReading(new DateTime(2026, 1, 20), "1 Air Street", 14.5);
            AddAirReading(new DateTime(2026, 6, 30), "1 Air Street", 12.0);
            // Coliforms 0, 7 and 0 at zip 2135 average 7 / 3 = 2.33, at most 5, which
            // ColiformsForAZipCode expects to pass; only the 7 shows as positive.
            AddWaterReading(new DateTime(2026, 2, 1), "2 Water Road", 2135, 0, 0.1);
            AddWaterReading(new DateTime(2026, 4, 1), "2 Water Road", 2135, 7, 0.1);
            AddWaterReading(new DateTime(2026, 5, 1), "2 Water Road", 2135, 0, 0.1);
            // Turbidity 0.3 and 0.1: neither is above 0.3, so 0% are too cloudy.
            AddWaterReading(new DateTime(2026, 7, 1), "3 Clear Lane", 2136, 0, 0.3);
            AddWaterReading(new DateTime(2026, 7, 2), "3 Clear Lane", 2136, 0, 0.1);
            // Four readings on one date; 0.5 and 0.4 are above 0.3, so 2 of 4 = 50%, which fails.
            foreach (double turbidity in new[] { 0.1, 0.5, 0.2, 0.4 })
                AddWaterReading(new DateTime(2026, 8, 1), "4 Cloudy Lane", 2137, 0, turbidity);
        }

        [SetUp]
        public void OpenForm() {
            // A new form for each test, opened with the user name the way Program passes its first
            // argument.
            form = new FormLongTermTest(userName);
            form.Show();
        }

        [TearDown]
        public void CloseForms() {
            // Closes the form under test and any explanation form still open.
            foreach (Form open in OpenForms())
                open.Close();
        }

        [Test]
        public void HelpBeforeAnyResultAsksForATest() {
            // Counted before the click, so the last assertion shows that no explanation form
            // opened.
            int openForms = OpenForms().Count;
            Click("button_understand_results");
            CollectionAssert.AreEqual(new[] { "Please choose a test to examine." }, messages);
            Assert.AreEqual(openForms, OpenForms().Count);
        }

        [Test]
        public void ParticulatesForAnAddress() {
            Choose("radioButton_choose_address", "1 Air Street");
            Click("button_particulates");
            CollectionAssert.IsEmpty(messages);
            // Items[1] is the second of the four header lines that Readings skips.
            Assert.AreEqual("      *** Particulate Results ***", Find<ListBox>("listBox1").Items[1]);
            // Order is not checked; 10.0 and 12.0 show as 10 and 12, and dates as MM/dd/yy.
            CollectionAssert.AreEquivalent(new[] { "10 PPM\t03/05/26", "14.5 PPM\t01/20/26", "12 PPM\t06/30/26" }, Readings());
            Assert.AreEqual("January 20, 2026", Find<TextBox>("textBox_min_date").Text);
            Assert.AreEqual("June 30, 2026", Find<TextBox>("textBox_max_date").Text);
            Assert.AreEqual("3", Find<TextBox>("textBox_num_tests_taken").Text);
            Assert.AreEqual("NO", Find<TextBox>("textBox_within_parameters").Text);
            Assert.AreEqual("12.17, > 12.0% to pass", Find<TextBox>("textBox_pass_fail_result").Text);
        }

        [Test]
        public void ColiformsForAZipCode() {
            // The entered text 02135, with its leading zero, must find readings stored with zip
            // code 2135.
            Choose("radioButton_choose_zip", "02135");
            Click("button_coliforms");
            CollectionAssert.IsEmpty(messages);
            CollectionAssert.AreEquivalent(new[] { "negative\t02/01/26", "positive\t04/01/26", "negative\t05/01/26" }, Readings());
            Assert.AreEqual("3", Find<TextBox>("textBox_num_tests_taken").Text);
            Assert.AreEqual("YES", Find<TextBox>("textBox_within_parameters").Text);
            Assert.AreEqual("2.33%, <= 5% to pass", Find<TextBox>("textBox_pass_fail_result").Text);
        }

        [Test]
        public void TurbidityForAnAddress() {
            // a reading of exactly 0.3 is not above it
            Choose("radioButton_choose_address", "3 Clear Lane");
            Click("button_turbidity");
            CollectionAssert.IsEmpty(messages);
            CollectionAssert.AreEquivalent(new[] { "0.3 NTU\t07/01/26", "0.1 NTU\t07/02/26" }, Readings());
            Assert.AreEqual("YES", Find<TextBox>("textBox_within_parameters").Text);
            Assert.AreEqual("0%, < 5% to pass", Find<TextBox>("textBox_pass_fail_result").Text);

            // half of the readings are above 0.3
            Choose("radioButton_choose_address", "4 Cloudy Lane");
            Click("button_turbidity");
            Assert.AreEqual("NO", Find<TextBox>("textBox_within_parameters").Text);
            Assert.AreEqual("50%, >= 5%", Find<TextBox>("textBox_pass_fail_result").Text);
        }

        [Test]
        public void EntriesThatFindNoReadingsAreRefused() {
            Click("button_particulates");
            // Nothing has been chosen or entered in this test before this first click.
            StringAssert.StartsWith("Please choose either the zip code or the address", messages[0].Trim());

            Choose("radioButton_choose_zip", "21a5");
            Click("button_coliforms");
            Assert.AreEqual("21a5 is not a valid zip code", messages[0]);

            // the program goes on after an empty zip code and one too long for a number
            Choose("radioButton_choose_zip", "");
            Click("button_coliforms");
            Assert.AreEqual(" is not a valid zip code", messages[0]);
            Choose("radioButton_choose_zip", "12345678901");
            Click("button_coliforms");
            Assert.AreEqual("12345678901 is not a valid zip code", messages[0]);

            // the address has this user's air readings only
            Choose("radioButton_choose_address", "1 Air Street");
            Click("button_coliforms");
            CollectionAssert.AreEqual(new[] { "'1 Air Street' is not in your records.  Please try another address" }, messages);
            // No result is filled in when the address is refused.
            Assert.AreEqual("", Find<TextBox>("textBox_pass_fail_result").Text);
        }

        [Test]
        public void HelpAfterAResultExplainsTheTestShown() {
            string[] buttons = { "button_particulates", "button_coliforms", "button_turbidity" };
            Type[] explanations = { typeof(FormParticulatesExplanation), typeof(FormColiformExplanation), typeof(FormTurbidityExplanation) };
            for (int i = 0; i < buttons.Length; i++) {
                // The first pass shows particulates for 1 Air Street; the other two show coliforms
                // and turbidity for zip 2135.
                Choose(i == 0 ? "radioButton_choose_address" : "radioButton_choose_zip", i == 0 ? "1 Air Street" : "2135");
                Click(buttons[i]);
                Click("button_understand_results");
                // Every open form but the one under test; exactly one, of the matching explanation
                // type, must have opened.
                List<Form> opened = OpenForms().FindAll(open => open != form);
                Assert.AreEqual(1, opened.Count);
                Assert.IsInstanceOf(explanations[i], opened[0]);
                // Closed so the next pass counts only its own explanation form.
                opened[0].Close();
            }
        }

        // the list's lines after its four header lines, without their numbers
        List<string> Readings() {
            List<string> readings = new List<string>();
            ListBox list = Find<ListBox>("listBox1");
            // Index 4 is the first reading, numbered (1), hence i - 3.
            for (int i = 4; i < list.Items.Count; i++) {
                string line = (string)list.Items[i];
                StringAssert.StartsWith("(" + (i - 3) + ")  ", line);
                // Cuts after the first ')' and its two spaces: (1)  10 PPM, a tab, 03/05/26 gives
                // 10 PPM, a tab, 03/05/26.
                readings.Add(line.Substring(line.IndexOf(')') + 3));
            }
            return readings;
        }

        void AddAirReading(DateTime date, string address, double particulates) {
            // Every air reading is stored at zip code 1111, so the zip queries in these tests
            // never reach them.
            Run("insert into AirTestResult (userID, locationDateID, particulates) values (@p0, @p1, @p2)",
                userID, AddLocation(date, address, 1111), particulates);
        }

        void AddWaterReading(DateTime date, string address, int zipCode, int coliforms, double turbidity) {
            Run("insert into WaterTestResult (userID, locationDateID, coliforms, turbidity) values (@p0, @p1, @p2, @p3)",
                userID, AddLocation(date, address, zipCode), coliforms, turbidity);
        }

        int AddLocation(DateTime date, string address, int zipCode) {
            // Each reading gets its own location row, even at an address already used.
            int locationDateID = NextID("locationDateID", "TestDateAndLocation");
            Run("insert into TestDateAndLocation (locationDateID, _date, streetAddress, zipCode) values (@p0, @p1, @p2, @p3)",
                locationDateID, date, address, zipCode);
            return locationDateID;
        }

        static int NextID(string column, string table) {
            // coalesce turns the max of an empty table into 0, giving ID 1; column and table come
            // only from this class's literals.
            return Convert.ToInt32(Run(string.Format("select coalesce(max({0}), 0) + 1 from {1}", column, table)));
        }

        static object Run(string sql, params object[] values) {
            // A new connection for each statement and no transaction, so each insert is committed
            // on its own.
            using (SqlConnection database = new SqlConnection(connectionInfo)) {
                database.Open();
                SqlCommand command = new SqlCommand(sql, database);
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                // The first column of the first row; the inserts give null, which their callers
                // ignore.
                return command.ExecuteScalar();
            }
        }

        // a copy, so that forms can be closed while going through it
        static List<Form> OpenForms() {
            List<Form> forms = new List<Form>();
            foreach (Form open in Application.OpenForms)
                forms.Add(open);
            return forms;
        }

        void Choose(string radioButtonName, string entered) {
            // Checking one radio button clears the others in its container; the one text box
            // serves both address and zip code.
            Find<RadioButton>(radioButtonName).Checked = true;
            Find<TextBox>("textBox_user_entered_address_zip_code").Text = entered;
        }

        T Find<T>(string name) where T : Control {
            // Searches nested containers too; a name that is not found makes the index throw.
            return (T)form.Controls.Find(name, true)[0];
        }

        // MessageBox.Show is modal: a timer that ticks inside its loop reads the box's text and closes it
        void Click(string buttonName) {
            // The private type MessageBox shows as a form, and its private text field, used to
            // tell boxes from other open forms and to read them.
            FieldInfo text = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic)
                .GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            // Only the texts of this click's boxes are kept.
            messages.Clear();
            Timer timer = new Timer();
            timer.Interval = 50;
            // The tick runs on this thread, so it can fire only while a modal box's message loop
            // is running.
            timer.Tick += delegate {
                foreach (Form open in OpenForms()) {
                    if (!text.DeclaringType.IsInstanceOfType(open)) continue;
                    messages.Add((string)text.GetValue(open));
                    // Closing ends the modal Show, so the click handler goes on; a box shown after
                    // this one is caught by a later tick.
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
            // Stopped so that no tick fires during a later test.
            timer.Stop();
        }
    }
}
