/*
 * Drives the long-term results window. The user picks address or zip, types a value, then presses
 * one of three test buttons. The button sets testFlag (0 particulates, 1 coliforms, 2 turbidity)
 * and calls anyButtonPress. That method confirms the entry has results for this user, fetches the
 * last and first test dates, lists every result between them, computes an average and shows pass
 * or fail against a limit for that test. Each database helper first refreshes userID from
 * currUser, opens its own connection and serializable transaction, and runs SQL from a builder
 * that reads the shared fields userID, userEnteredData, firstTest and lastTest. Any database or
 * conversion error shows a message and ends the process through exit.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Windows.Forms;

namespace AAWQT_TheSequel {
    public partial class FormLongTermTest : Form {
        /// <summary>
        /// Read once in the constructor; every open_database call builds a fresh connection from
        /// this string.
        /// </summary>
        string connectionInfo = "";     // this gets loaded in the constructor from App.config |DataDirectory| is the path \bin\debug
        /// <summary>
        /// getUserID looks this name up before every query, so a name with no UserTable row ends
        /// the process at the first database call.
        /// </summary>
        string currUser = "";           // receives the user name from the previous session (from logging in)
        /// <summary>
        /// The query builders and zipCodeIsNotAnumber read this field rather than the text box, so
        /// it must be copied from the box before any of them run.
        /// </summary>
        string userEnteredData = "";    // this is the data the user enters in the text box -- either an address or a zip code
        string message = "";            // used for display purposes
        string sql = "";                // used for sql queries
        int numTestsTaken = 0;          // the number of tests taken over the time specified   
        /// <summary>
        /// Overwritten by getUserID at the start of each database helper. The SQL builders format
        /// this field straight into the query text, so a builder gives the right user only after
        /// that lookup has run.
        /// </summary>
        int userID = 0;                 // the user ID of the user logged in
        /// <summary>
        /// 0 is particulates, 1 is coliforms, and any other value is treated as turbidity. The
        /// field keeps the last button pressed, so button_understand_results_Click can pick the
        /// matching explanation form.
        /// </summary>
        int testFlag = 0;               // there can only be one of 3 tests taken at a time (the flag lets us know which test this page refers to)
        bool addressOrZipFlag = true;  // if this flag is true then it's addy, if flag is false, the it's zip
        /// <summary>
        /// true asks for max(_date), which anyButtonPress stores in lastTest; false asks for
        /// min(_date), which goes into firstTest.
        /// </summary>
        bool getMinMax = true;          // getMinMax conveys whether to look for the min or max date (since it uses the same SQL)
        /// <summary>
        /// For particulates and coliforms this holds the SQL avg. For turbidity it holds the
        /// percentage of readings above 0.3.
        /// </summary>
        double average = 0;             // the average (of tests taken) of whatever test is specified
        /// <summary>
        /// getResultsListSql reads firstTest and lastTest directly to bound the result list, so
        /// both must be set before getTestResults runs.
        /// </summary>
        DateTime firstTest;             // the min date of the tests taken (based on the testFlag & addressOrZipFlag)
        DateTime lastTest;              // the max date of the tests taken (based on the testFlag & addressOrZipFlag)

        /***** END OF VARIABLE DECLARATION/INSTANTIATION *****/

        public FormLongTermTest(string passedCurrUser) {
            InitializeComponent();
            currUser = passedCurrUser;
            // ConfigurationManager returns null for a connection string name it doesn't find, so
            // reading ConnectionString would throw here in the constructor, before the form is
            // shown.
            connectionInfo = System.Configuration.ConfigurationManager.ConnectionStrings["AAWQT_db_spr2"].ConnectionString;
        }

        private void FormLongTermTest_Load(object sender, System.EventArgs e) {
        }
        /// <summary>
        /// Each of the three handlers stores its code in the testFlag field before calling
        /// anyButtonPress, so the help button later opens the explanation for the same test.
        /// </summary>
        private void button_particulates_Click(object sender, System.EventArgs e) {
            testFlag = 0;
            anyButtonPress(testFlag);
        }

        private void button_coliforms_Click(object sender, System.EventArgs e) {
            testFlag = 1;
            anyButtonPress(testFlag);
        }

        private void button_turbidity_Click(object sender, System.EventArgs e) {
            testFlag = 2;
            anyButtonPress(testFlag);
        }
        /// <summary>
        /// Runs one full lookup for the chosen test. The parameter shadows the field of the same
        /// name, but every click handler passes the field's value, so the two agree. The steps must
        /// run in this order because later queries depend on fields set by earlier ones.
        /// </summary>
        private void anyButtonPress(int testFlag) {             // takes in 1 of 3 flags -- particulates, coliforms or turbidity
            // Only the list is cleared here. The date, count and pass/fail boxes keep their
            // earlier text until this run overwrites them, and that happens only when the entry is
            // found.
            listBox1.Items.Clear();

            // Neither radio button starts checked, so this guard stops a lookup with no mode. Once
            // one is checked, a false from whichRadioButton can only mean zip.
            if (!radioButton_choose_zip.Checked && !radioButton_choose_address.Checked) {
                message = @"
                Please choose either the zip code or the address, 
                then provide that data in the text field.";
                MessageBox.Show(message);
                return;
            }
            addressOrZipFlag = whichRadioButton();

            // Captured before the existence check, because the zip digit test and every query
            // parameter read userEnteredData.
            userEnteredData = textBox_user_entered_address_zip_code.Text;
            // A zip that isn't all digits gets its own message inside the check and then a false
            // result. The user therefore sees two messages: the invalid-zip one and then the 'not
            // in your records' one.
            if (!addressOrZipIsInDatabase(addressOrZipFlag, testFlag)) {
                if (addressOrZipFlag)
                    message = string.Format("'{0}' is not in your records.  Please try another address", userEnteredData);
                else
                    message = string.Format("'{0}' is not in your records.  Please try another zip code", userEnteredData);
                MessageBox.Show(message);
            }
            else {
                // One helper serves both bounds. true fetches the max date into lastTest, then
                // false fetches the min date into firstTest. Both must be set before
                // getTestResults, whose SQL builder reads the fields.
                getMinMax = true;
                lastTest = getFirstLastTestDate(testFlag, addressOrZipFlag, getMinMax);
                getMinMax = false;
                firstTest = getFirstLastTestDate(testFlag, addressOrZipFlag, getMinMax);
                displayDates(firstTest, lastTest);

                // The range runs from the entry's own first test to its last, so the count is
                // normally every result recorded for this entry and test.
                numTestsTaken = getTestResults(firstTest, lastTest, testFlag, addressOrZipFlag);
                textBox_num_tests_taken.Text = System.Convert.ToString(numTestsTaken);

                // Particulates and coliforms can be averaged directly in SQL. Turbidity needs a
                // threshold check on each reading, so it goes through getTurbidityAverage instead.
                if (testFlag == 0 || testFlag == 1)
                    average = getParticulateOrColiformAverage(testFlag, addressOrZipFlag);
                else
                    average = getTurbidityAverage(addressOrZipFlag);
                // This is the only call that fills textBox_pass_fail_result, and the help button
                // depends on that box being non-empty.
                displayPassOrFailData(average, testFlag);
            }
        }

        private void button_understand_results_Click(object sender, System.EventArgs e) {
            if (textBox_pass_fail_result.Text == "") {    // have any results been displayed?
                MessageBox.Show("Please choose a test to examine.");
                return;
            }

            // testFlag still holds the code of the last button pressed, so the explanation matches
            // the results on screen. Show opens each form modeless, so several explanation forms
            // can be open at once.
            if (testFlag == 0) {
                FormParticulatesExplanation explainForm = new FormParticulatesExplanation();
                explainForm.Show();
            }
            else if (testFlag == 1) {
                FormColiformExplanation explainForm = new FormColiformExplanation();
                explainForm.Show();
            }
            else {
                FormTurbidityExplanation explainForm = new FormTurbidityExplanation();
                explainForm.Show();
            }
        }


        /// <summary>
        /// Rounds to two places before comparing. For example, an average of 11.996 becomes 12.0
        /// and fails the particulate test, while 11.994 becomes 11.99 and passes. The rounded value
        /// is also the one printed.
        /// </summary>
        private void displayPassOrFailData(double average, int testFlag) {
            average = System.Math.Round(average, 2);
            if (testFlag == 0) {
                // Particulates pass only when strictly below 12.0.
                if (average < 12.0) {
                    textBox_within_parameters.Text = "YES";
                    message = string.Format("{0}%, < 12.0% to pass",average);
                }
                else {
                    textBox_within_parameters.Text = "NO";
                    message = string.Format("{0}, > 12.0% to pass",average);
                }
            }
            else if (testFlag == 1) {
                // Coliforms pass at or below 5.0, so an exact 5.0 passes here. The turbidity
                // branch below fails an exact 5.0.
                if (average <= 5.0) {
                    textBox_within_parameters.Text = "YES";
                    message = string.Format("{0}%, <= 5% to pass",average);
                }
                else {
                    textBox_within_parameters.Text = "NO";
                    message = string.Format("{0}, > 5% to pass",average);
                }
            }
            else {
                // Here average is the percentage of turbidity readings above 0.3, as returned by
                // determineTurbidityAverage. Fewer than 5% over passes.
                if (average < 5.0) {
                    textBox_within_parameters.Text = "YES";
                    message = string.Format("{0}%, < 5% to pass", average);
                }
                else {
                    textBox_within_parameters.Text = "NO";
                    message = string.Format("{0}%, >= 5%", average);
                }
            }
            // One text box holds the pass/fail line for every test. Its being non-empty is what
            // lets button_understand_results_Click open an explanation.
            textBox_pass_fail_result.Text = message;
        }

        /// <summary>
        /// Returns the percentage of this user's turbidity readings for the address or zip that are
        /// above 0.3. Two queries are used: one for the count, then one for the readings.
        /// </summary>
        private double getTurbidityAverage(bool radioButtonFlag) {      // the turbidity average is a special case
                                                                        // because need to get the number of guys above .3 and below .3
            int numTurbidityResults = getNumberOfTurbidityResults(radioButtonFlag);
            
            // Sized from the count query above. The readings query below uses the same join and
            // filters, so the fill step writes that many entries.
            double[] turbidityResultArray = new double[numTurbidityResults];
            // Refreshes the userID field, which getTurbidityResultsSQL formats into the query
            // text.
            userID = getUserID();
            SqlConnection database = open_database();
            // Serializable isolation keeps range locks on what this read touches until Commit or
            // Rollback.
            SqlTransaction transaction = create_transaction(database);
            try {
                SqlCommand command = new SqlCommand();
                command.Connection = database;
                sql = getTurbidityResultsSQL(radioButtonFlag);
                // The adapter keeps a reference to this command, so the Transaction and
                // CommandText set below still apply when Fill runs.
                SqlDataAdapter da = new SqlDataAdapter(command);
                DataSet ds = new DataSet();
                // SqlCommand requires its Transaction property to be set while its connection has
                // a pending local transaction; without it, executing the command throws.
                command.Transaction = transaction;
                command.CommandText = sql;
                command.Parameters.AddWithValue("@userEnteredData", userEnteredData);
                da.Fill(ds);

                // Fill names its first table "Table". DataSet falls back to a case-insensitive
                // name match, so looking it up as "TABLE" finds the same table.
                DataTable datatable = ds.Tables["TABLE"];
                turbidityResultArray = fillTurbidityResultArrayWithResults(datatable, numTurbidityResults);
            }
            catch (SqlException except) {
                message = string.Format("sql error: getting turbidity result: {0}", except.Message);
                MessageBox.Show(message);
                transaction.Rollback();
                database.Close();
                exit();
            }
            catch (System.Exception except) {
                message = string.Format("non-sql error: getting turbidity result: {0}", except.Message);
                MessageBox.Show(message);
                transaction.Rollback();
                database.Close();
                exit();
            }
            transaction.Commit();
            database.Close();

            // The pass rate is computed from the array after the connection is closed; this step
            // needs no database.
            return determineTurbidityAverage(turbidityResultArray, numTurbidityResults);
        }
        /// <summary>
        /// Marks each of the first numTurbidityResults readings 1 if it is above 0.3 and 0
        /// otherwise, then returns the count of 1s as a percentage of numTurbidityResults. A
        /// reading of exactly 0.3 counts as 0.
        /// </summary>
        private double determineTurbidityAverage(double[] turbidityResultArray, int numTurbidityResults) {
            int[] turbidityResultArrayPassFail = new int[numTurbidityResults];
            int numTurbResultsOverThreeTenths;
            for (int i = 0; i < numTurbidityResults; i++) {
                if (turbidityResultArray[i] > 0.3)
                    turbidityResultArrayPassFail[i] = 1;
                else
                    turbidityResultArrayPassFail[i] = 0;
            }
            // With a count of 0, both loops do nothing and 0.0 / 0 gives NaN in double arithmetic.
            // NaN < 5.0 is false, so displayPassOrFailData would show NO.
            numTurbResultsOverThreeTenths = 0;
            for (int i = 0; i < numTurbidityResults; i++)
                numTurbResultsOverThreeTenths += turbidityResultArrayPassFail[i];

            // Turbidity's "average" is the percentage of readings above 0.3, not their mean. For
            // example, readings 0.1, 0.5, 0.2 and 0.4 give 2 over 0.3, and 2 / 4 = 50%. That
            // percentage is what displayPassOrFailData compares against 5.0.
            return ((double)numTurbResultsOverThreeTenths / numTurbidityResults) * 100;
        }
        /// <summary>
        /// Stores readings in the order the rows arrive, one per row. A table with more rows than
        /// numResults would index past the array and throw, which the caller's general catch turns
        /// into an exit.
        /// </summary>
        private double[] fillTurbidityResultArrayWithResults(DataTable datatable, int numResults) {
            double[] turbidityResultArray = new double[numResults];
            int index = 0;
            foreach (DataRow dataRow in datatable.Rows) {
                string turbString = string.Format("{0}",dataRow["turbidity"]);
                turbidityResultArray[index++] = System.Convert.ToDouble(turbString);
            }
            return turbidityResultArray;
        }
        /// <summary>
        /// Runs in its own connection and transaction before the readings query, and only sizes the
        /// array that getTurbidityAverage fills.
        /// </summary>
        private int getNumberOfTurbidityResults(bool radioButtonFlag) {
            int numEntries = 0;
            userID = getUserID();
            SqlConnection database = open_database();
            SqlTransaction transaction = create_transaction(database);
            try {
                SqlCommand command = new SqlCommand();
                command.Connection = database;
                sql = getNumberOfTurbidityResultsSql(radioButtonFlag);
                command.CommandText = sql;
                command.Parameters.AddWithValue("@userEnteredData", userEnteredData);
                command.Transaction = transaction;
                object returnValue = command.ExecuteScalar();     // a scalar is used when only 1 item is returned
                // Convert.ToString gives an empty string for both null and DBNull, so this one
                // test covers both a missing row and an SQL NULL.
                if (System.Convert.ToString(returnValue) == "") nullAverageError();
                numEntries = System.Convert.ToInt32(returnValue);
            }
            catch (SqlException except) {
                message = string.Format("sql error: getting number of air test results: {0}", except.Message);
                MessageBox.Show(message);
                transaction.Rollback();
                database.Close();
                exit();
            }
            catch (System.Exception except) {
                message = string.Format("non-sql error: getting number of air test results: {0}", except.Message);
                MessageBox.Show(message);
                transaction.Rollback();
                database.Close();
                exit();
            }
            transaction.Commit();
            database.Close();

            return numEntries;
        }

        /// <summary>
        /// Writes the shared average field as well as returning it. The where clause has no date
        /// bound, so the average covers every matching test. avg over no rows is NULL, which
        /// triggers nullAverageError and an exit.
        /// </summary>
        private double getParticulateOrColiformAverage(int testFlag, bool radioButtonFlag) {
            userID = getUserID();
            SqlConnection database = open_database();
            SqlTransaction transaction = create_transaction(database);
            try {
                SqlCommand command = new SqlCommand();
                command.Connection = database;
                sql = getParticulateOrColiformAverageSql(testFlag, radioButtonFlag);
                command.CommandText = sql;
                command.Parameters.AddWithValue("@userEnteredData", userEnteredData);
                command.Transaction = transaction;
                object returnValue = command.ExecuteScalar();
                if (System.Convert.ToString(returnValue) == "") nullAverageError();
                average = System.Convert.ToDouble(returnValue);
            }
            catch (SqlException except) {
                message = string.Format("sql error: getting for part or col avg: {0}", except.Message);
                MessageBox.Show(message);
                transaction.Rollback();
                database.Close();
                exit();
            }
            catch (System.Exception except) {
                message = string.Format("non-sql error: getting for part or col avg: {0}", except.Message);
                MessageBox.Show(message);
                transaction.Rollback();
                database.Close();
                exit();
            }
            transaction.Commit();
            database.Close();

            return average;
        }

        /// <summary>
        /// Lists each result for the entry into listBox1 and returns how many rows were listed. The
        /// date range comes from the firstTest and lastTest fields, which getResultsListSql reads
        /// when building its query.
        /// </summary>
        private int getTestResults(DateTime firstTest, DateTime lastTest, int testFlag, bool radioButtonFlag) {
            userID = getUserID();
            int testsTaken = 0;       // the number of sentences that were derived from the displayTestsInListbox Function
            SqlConnection database = open_database();
            SqlTransaction transaction = create_transaction(database);
            try {
                SqlCommand command = new SqlCommand();
                command.Connection = database;
                // In zip mode, the zip text goes into this SQL as typed. It only gets here after
                // addressOrZipIsInDatabase has checked that it is all digits.
                sql = getResultsListSql(testFlag, radioButtonFlag);
                SqlDataAdapter da = new SqlDataAdapter(command);
                DataSet ds = new DataSet();
                command.Transaction = transaction;
                command.CommandText = sql;
                command.Parameters.AddWithValue("@userEnteredData", userEnteredData);
                da.Fill(ds);

                DataTable datatable = ds.Tables["TABLE"];
                testsTaken = displayTestsInListbox(datatable, testFlag);
            }
            catch (SqlException except) {
                message = string.Format("sql error displaying result list: {0}", except.Message);
                MessageBox.Show(message);
                transaction.Rollback();
                database.Close();
                exit();
            }
            catch (System.Exception except) {
                message = string.Format("non-sql error displaying result list: {0}", except.Message);
                MessageBox.Show(message);
                transaction.Rollback();
                database.Close();
                exit();
            }
            // The query only reads, so ending with Rollback leaves the data as it was. For a read,
            // this has the same effect as the Commit used by the other helpers.
            transaction.Rollback();
            database.Close();
            return testsTaken;
        }

        // returns the number of lines that were written out to the display -- that's the number of tests taken
        private int displayTestsInListbox(DataTable datatable, int testFlag) {
            // index counts only data rows; the four lines added by displayHeader are not included.
            // For example, three result rows fill the list with seven lines and return 3.
            int index = 0;
            displayHeader(testFlag);
            if (testFlag == 0) {
                foreach (DataRow dataRow in datatable.Rows) {
                    // The custom '/' in MM/dd/yy is replaced by the current culture's date
                    // separator, so the shown separator can differ by machine.
                    DateTime testDate = System.Convert.ToDateTime(dataRow["_date"]);
                    string ds = testDate.ToString("MM/dd/yy");
                    // index+=1 inside the Format call both numbers the line starting at 1 and
                    // advances the count this method returns.
                    message = string.Format("({0})  {1} PPM\t{2}", index+=1, dataRow["particulates"], ds);
                    listBox1.Items.Add(message);
                }
            }
            else if (testFlag == 1) {
                foreach (DataRow dataRow in datatable.Rows) {
                    string conv = "";
                    // A stored 0 shows as negative; any other value shows as positive.
                    if (System.Convert.ToInt32(dataRow["coliforms"]) == 0)
                        conv = "negative";
                    else
                        conv = "positive";
                    DateTime testDate = System.Convert.ToDateTime(dataRow["_date"]);
                    string ds = testDate.ToString("MM/dd/yy");
                    message = string.Format("({0})  {1}\t{2}", index+=1, conv, ds);
                    listBox1.Items.Add(message);
                }
            }
            else {
                foreach (DataRow dataRow in datatable.Rows) {
                    DateTime testDate = System.Convert.ToDateTime(dataRow["_date"]);
                    string ds = testDate.ToString("MM/dd/yy");
                    message = string.Format("({0})  {1} NTU\t{2}", index+=1, dataRow["turbidity"], ds);
                    listBox1.Items.Add(message);
                }
            }
            return index;
        }

        // this function computest the min(first) or max(last) date given the passed parameters

        private DateTime getFirstLastTestDate(int testFlag, bool radioButtonFlag, bool getMinMax) {
            // This default DateTime is returned only if the try block set nothing. Every failure
            // path, including an empty result, calls exit first, so callers get the date from the
            // query.
            DateTime dt = new DateTime();
            userID = getUserID();
            SqlConnection database = open_database();
            SqlTransaction transaction = create_transaction(database);
            try {
                SqlCommand command = new SqlCommand();
                command.Connection = database;
                // getMinMax true builds a max(_date) query and false builds min(_date).
                // anyButtonPress maps these to lastTest and firstTest.
                sql = getMinMaxDateSql(testFlag, radioButtonFlag, getMinMax);
                command.CommandText = sql;
                command.Parameters.AddWithValue("@userEnteredData", userEnteredData);
                command.Transaction = transaction;
                object returnValue = command.ExecuteScalar();
                // min or max over no matching rows returns NULL, which Convert.ToString renders as
                // an empty string.
                if (System.Convert.ToString(returnValue) == "") {
                    MessageBox.Show("Error getting min/max date -- no result");
                    exit();
                }
                dt = System.Convert.ToDateTime(returnValue);
            }
            catch (SqlException except) {
                message = string.Format("sql error getting min date: {0}", except.Message);
                MessageBox.Show(message);
                transaction.Rollback();
                database.Close();
                exit();
            }
            catch (System.Exception except) {
                message = string.Format("non-sql error getting min date: {0}", except.Message);
                MessageBox.Show(message);
                transaction.Rollback();
                database.Close();
                exit();
            }
            transaction.Commit();
            database.Close();
            return dt;
        }

        /// <summary>
        /// Runs without a transaction. When no row matches the name, ExecuteScalar returns null and
        /// Convert.ToInt32 turns it into 0. That 0 shows the message and exits, so any userID of 0
        /// is handled the same way as a missing one.
        /// </summary>
        private int getUserID() {
            int foundUserID = 0;
            SqlConnection database = open_database();
            try {
                SqlCommand command = new SqlCommand();
                command.Connection = database;
                sql = @"select userID from UserTable where userName = @userName;";
                command.CommandText = sql;
                command.Parameters.AddWithValue("@userName", currUser);
                object returnValue = command.ExecuteScalar();
                foundUserID = System.Convert.ToInt32(returnValue);
                if (foundUserID == 0) {
                    MessageBox.Show("Error with password check -- returned no string");
                    exit();
                }
            }
            catch (SqlException except) {
                message = string.Format("sql error looking up userID: {0}", except.Message);
                MessageBox.Show(message);
                exit();
            }
            catch (System.Exception except) {
                message = string.Format("non-sql error looking up userID: {0}", except.Message);
                MessageBox.Show(message);
                exit();
            }
            // Reached only when the lookup succeeded, since every failure path above exits first.
            database.Close();
            return foundUserID;
        }
        private bool addressOrZipIsInDatabase(bool addressOrZipFlag, int testFlag) {
            // Only zip entries get the digit check; an address skips it.
            if (!addressOrZipFlag && zipCodeIsNotAnumber()) {
                message = string.Format("{0} is not a valid zip code",userEnteredData);
                MessageBox.Show(message);
                return false;
            }

            // Refreshes the userID field before addressOrZipIsInDatabaseGetSQL formats it into the
            // existence query.
            userID = getUserID();
            SqlConnection database = open_database();
            SqlTransaction transaction = create_transaction(database);
            try {
                SqlCommand command = new SqlCommand();
                command.Connection = database;
                // Particulates check AirTestResult and any other test checks WaterTestResult, so
                // coliforms and turbidity share one existence check.
                sql = addressOrZipIsInDatabaseGetSQL(testFlag, addressOrZipFlag);
                command.CommandText = sql;
                command.Parameters.AddWithValue("@userEnteredData", userEnteredData);
                command.Transaction = transaction;
                object returnValue = command.ExecuteScalar();   // If ExecuteScalar can't find any rows, null is returned
                if (returnValue == null) return false;
            }
            catch (SqlException except) {
                message = string.Format("sql error checking if the user " +
                    "entered string (either zip code or address) is in the database: {0}", except.Message);
                MessageBox.Show(message);
                transaction.Rollback();
                database.Close();
                exit();
            }
            catch (System.Exception except) {
                message = string.Format("non-sql error checking if the user " +
                    "entered string (either zip code or address) is in the database: {0}", except.Message);
                MessageBox.Show(message);
                transaction.Rollback();
                database.Close();
                exit();
            }
            transaction.Commit();
            database.Close();
            return true;
        }
        /// <summary>
        /// int.TryParse alone accepts text such as " 123" or "-123", so the loop also rejects any
        /// character outside 0 to 9. Empty text, and numbers too large for an int, fail TryParse.
        /// For example, "90210" passes both checks and returns false.
        /// </summary>
        private bool zipCodeIsNotAnumber() {
            int zipCode;
            if (!int.TryParse(userEnteredData, out zipCode)) return true;
            for (int index=0; index < userEnteredData.Length; index++)
                if (userEnteredData[index] < '0' || userEnteredData[index] > '9')
                    return true;
            return false;
        }

        private void displayDates(DateTime firstTest, DateTime lastTest) {
            // MMMM gives the full month name, followed by a two-digit day and a four-digit year,
            // using the current culture's month names.
            textBox_min_date.Text = firstTest.ToString(@"MMMM dd, yyyy");
            textBox_max_date.Text = lastTest.ToString(@"MMMM dd, yyyy");
        }

        // There are two radio buttons - addy or zip -  that the user checks, 
        // here we return TRUE if they checked the button for address, 
        // otherwise it's zip and we return FALSE
        private bool whichRadioButton() {
            if (radioButton_choose_address.Checked) return true;
            return false;
        }

        // if the user selects an address, get me the date of their first test taken (min date);
        // if the user selects an address, get me the date of their last test taken (max date);
        // if the user selects a zip, get me the date of their first test taken (min date);
        // if the user selects a zip, get me the date of their last test taken (max date);
        private string getMinMaxDateSql(int testFlag, bool radioButtonFlag, bool getMinMax) {
            // Chooses among eight query texts. testFlag 0 reads AirTestResult and any other value
            // reads WaterTestResult. An address is matched through the @userEnteredData parameter,
            // while a zip is formatted in after Convert.ToInt32. That conversion can't fail here,
            // because zip mode only reaches this after the digit check.
            string sqlQuery;
            if (testFlag == 0)      // particulates - Air (goes into the AirTestResult table)
            {
                if (radioButtonFlag == true)        // choose ADDRESS
                {
                    if (getMinMax == true)      // get me the most recent(max) date
                    {
                        sqlQuery = string.Format(
                            @"
                        select max(_date) from TestDateAndLocation
                        inner join
                        (
                            select * from AirTestResult
                        )T
                        on TestDateAndLocation.locationDateID = T.locationDateID
                        where TestDateAndLocation.streetAddress = @userEnteredData
                        and T.userID = {0};", userID);
                    }
                    else {                             // get me the oldest(min) date
                        sqlQuery = string.Format(
                             @"
                        select min(_date) from TestDateAndLocation
                        inner join
                        (
                            select * from AirTestResult
                        )T
                        on TestDateAndLocation.locationDateID = T.locationDateID
                        where TestDateAndLocation.streetAddress = @userEnteredData
                        and T.userID = {0};", userID);
                    }
                }
                else {      // choose zip - look up the dates involved with this zip code(min, max)
                    if (getMinMax == true) {
                        sqlQuery = string.Format(
                            @"
                        select max(_date) from TestDateAndLocation
                        inner join
                        (
                            select * from AirTestResult
                        )T
                        on TestDateAndLocation.locationDateID = T.locationDateID
                        where TestDateAndLocation.zipCode = '{0}'
                        and T.userID = {1};", System.Convert.ToInt32(userEnteredData), userID);

                    }
                    else {                                    // get me the min date of the zip
                        sqlQuery = string.Format(
                             @"
                        select min(_date) from TestDateAndLocation
                        inner join
                        (
                            select * from AirTestResult
                        )T
                        on TestDateAndLocation.locationDateID = T.locationDateID
                        where TestDateAndLocation.zipCode = '{0}'
                        and T.userID = {1};", System.Convert.ToInt32(userEnteredData), userID);
                    }

                }
            }
            else     // (testFlag == 1)    -------------------------------> WATER - this code just like above with the WaterTestResult
            {
                if (radioButtonFlag == true) {       // choose ADDRESS
                    if (getMinMax == true) {                          // get me the most recent(max) date
                        sqlQuery = string.Format(
                        @"
                        select max(_date) from TestDateAndLocation
                        inner join
                        (
                            select * from WaterTestResult
                        )T
                        on TestDateAndLocation.locationDateID = T.locationDateID
                        where TestDateAndLocation.streetAddress = @userEnteredData
                        and T.userID = {0};", userID);
                    }
                    else {                                                     // get me the oldest(min) date
                        sqlQuery = string.Format(
                        @"
                        select min(_date) from TestDateAndLocation
                        inner join
                        (
                            select * from WaterTestResult
                        )T
                        on TestDateAndLocation.locationDateID = T.locationDateID
                        where TestDateAndLocation.streetAddress = @userEnteredData
                        and T.userID = {0};", userID);
                    }
                }
                else {                                      // choose zip - look up the dates involved with this zip code(min, max)
                    if (getMinMax == true) {                               // get me the max date of the zip
                        sqlQuery = string.Format(
                        @"
                        select max(_date) from TestDateAndLocation
                        inner join
                        (
                            select * from WaterTestResult
                        )T
                        on TestDateAndLocation.locationDateID = T.locationDateID
                        where TestDateAndLocation.zipCode = '{0}'
                        and T.userID = {1};", System.Convert.ToInt32(userEnteredData), userID);
                    }
                    else {                 // get me the min date of the zip
                        sqlQuery = string.Format(
                        @"
                        select min(_date) from TestDateAndLocation
                        inner join
                        (
                            select * from WaterTestResult
                        )T
                        on TestDateAndLocation.locationDateID = T.locationDateID
                        where TestDateAndLocation.zipCode = '{0}'
                        and T.userID = {1};", System.Convert.ToInt32(userEnteredData), userID);
                    }
                }
            }
            return sqlQuery;
        }

        /// <summary>
        /// Writes the shared sql field as well as returning it. It reads the firstTest and lastTest
        /// fields, so both date lookups in anyButtonPress must run before this.
        /// </summary>
        private string getResultsListSql(int testFlag, bool radioButtonFlag) {
            // ISO form with milliseconds reads the same in every culture and keeps the last test in range
            string firstDate = firstTest.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture);
            string lastDate = lastTest.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture);
            if (testFlag == 0) {        // 0 is for particulates
                if (radioButtonFlag == true) {      // looking up address
                    // The address stays a parameter, while the two date bounds go in as quoted
                    // literals. between includes both ends, so tests dated exactly on the first
                    // and last dates are listed.
                    sql = string.Format(                        // TFL for particulates & address
                    @"
                        select T.particulates, TestDateAndLocation._date from TestDateAndLocation
                        inner join
                        (
	                       select AirTestResult.particulates, 
                                  AirTestResult.locationDateID, 
                                  AirTestResult.userID from AirTestResult
                        )T
                        on TestDateAndLocation.locationDateID = T.locationDateID 
                        where 
                        T.userID = {0} and
                        TestDateAndLocation.streetAddress = @userEnteredData and
                        TestDateAndLocation._date between '{1}' and '{2}';",
                userID, firstDate, lastDate);
                }
                else {                                          // TFL for particulates & zip
                    // The zip is inserted as the typed text, quoted. At this point it has already
                    // passed the digit check in addressOrZipIsInDatabase.
                    sql = string.Format(
                    @"
                        select T.particulates, TestDateAndLocation._date from TestDateAndLocation
                        inner join
                        (
	                       select AirTestResult.particulates, 
                                  AirTestResult.locationDateID, 
                                  AirTestResult.userID from AirTestResult
                        )T
                        on TestDateAndLocation.locationDateID = T.locationDateID 
                        where 
                        T.userID = {0} and
                        TestDateAndLocation.zipCode = '{1}' and
                        TestDateAndLocation._date between '{2}' and '{3}';",
                userID, userEnteredData, firstDate, lastDate);
                }
            }
            else if (testFlag == 1) {   // 1 is for coliforms
                if (radioButtonFlag == true) {      // looking up address
                    sql = string.Format(                        // TFL for coliforms & address
                    @"
                        select T.coliforms, TestDateAndLocation._date from TestDateAndLocation
                        inner join
                        (
	                       select WaterTestResult.coliforms, 
                                  WaterTestResult.locationDateID, 
                                  WaterTestResult.userID from WaterTestResult
                        )T
                        on TestDateAndLocation.locationDateID = T.locationDateID 
                        where 
                        T.userID = {0} and
                        TestDateAndLocation.streetAddress = @userEnteredData and
                        TestDateAndLocation._date between '{1}' and '{2}';",
                userID, firstDate, lastDate);
                }
                else {                                          // TFL for coliforms & zip
                    sql = string.Format(
                    @"
                        select T.coliforms, TestDateAndLocation._date from TestDateAndLocation
                        inner join
                        (
	                       select WaterTestResult.coliforms, 
                                  WaterTestResult.locationDateID, 
                                  WaterTestResult.userID from WaterTestResult
                        )T
                        on TestDateAndLocation.locationDateID = T.locationDateID 
                        where 
                        T.userID = {0} and
                        TestDateAndLocation.zipCode = '{1}' and
                        TestDateAndLocation._date between '{2}' and '{3}';",
                userID, userEnteredData, firstDate, lastDate);
                }
            }
            else {                      // else must be turbidity
                if (radioButtonFlag == true) {      // looking up address
                    sql = string.Format(              // TFL for turbidity & address           
                    @"
                        select T.turbidity, TestDateAndLocation._date from TestDateAndLocation
                        inner join
                        (
	                       select WaterTestResult.turbidity, 
                                  WaterTestResult.locationDateID, 
                                  WaterTestResult.userID from WaterTestResult
                        )T
                        on TestDateAndLocation.locationDateID = T.locationDateID 
                        where 
                        T.userID = {0} and
                        TestDateAndLocation.streetAddress = @userEnteredData and
                        TestDateAndLocation._date between '{1}' and '{2}';",
                userID, firstDate, lastDate);
                }
                else {                                          // TFL for turbidity & zip
                    sql = string.Format(
                    @"
                        select T.turbidity, TestDateAndLocation._date from TestDateAndLocation
                        inner join
                        (
	                       select WaterTestResult.turbidity, 
                                  WaterTestResult.locationDateID, 
                                  WaterTestResult.userID from WaterTestResult
                        )T
                        on TestDateAndLocation.locationDateID = T.locationDateID 
                        where 
                        T.userID = {0} and
                        TestDateAndLocation.zipCode = '{1}' and
                        TestDateAndLocation._date between '{2}' and '{3}';",
                userID, userEnteredData, firstDate, lastDate);
                }
            }
            return sql;
        }

        private string getParticulateOrColiformAverageSql(int testFlag, bool radioButtonFlag) {
            string SQLQuery;
            // Particulates average the raw column, filtered only by this user and the entry. The
            // zip goes in unquoted after Convert.ToInt32.
            if (testFlag == 0)      // particulates get their data from the AirTestResult table
            {
                if (radioButtonFlag == true) {      // this if --> TFL for addies
                    SQLQuery = string.Format(
                    @"
                        select avg(particulates) from AirTestResult
                        inner join
                        (
                            select * from TestDateAndLocation
                        )T
                        on AirTestResult.locationDateID = T.locationDateID
                        where AirTestResult.userID = {0} and
                        T.streetAddress = @userEnteredData;", userID);
                }
                else               // this else --> TFL for zip codes
                {
                    SQLQuery = string.Format(               // TFL
                    @"
                        select avg(particulates) from AirTestResult
                        inner join
                        (
                            select * from TestDateAndLocation
                        )T
                        on AirTestResult.locationDateID = T.locationDateID
                        where AirTestResult.userID = {0} and
                        T.zipCode = {1};", userID, System.Convert.ToInt32(userEnteredData));
                }
            }
            else     // otherwise, the testFlag must be for coliforms ------> the WaterTestResult table for this
            {
                if (radioButtonFlag == true) {    // this if --> TFL for addies
                    // In SQL Server, avg over an integer column returns an integer, so casting to
                    // float keeps the fraction. For example, stored values 0, 1 and 1 average to
                    // about 0.667 rather than 0.
                    SQLQuery = string.Format(               // TFL -- coliforms
                    @"
                        select avg(cast(coliforms as float)) from WaterTestResult
                        inner join
                        (
                        select * from TestDateAndLocation
                        )T
                        on WaterTestResult.locationDateID = T.locationDateID
                        where WaterTestResult.userID = {0} and
                        T.streetAddress = @userEnteredData;", userID);
                }
                else                // else --> TFL for zip codes
                {
                    SQLQuery = string.Format(       // TFL -- coliforms
                    @"
                        select avg(cast(coliforms as float)) from WaterTestResult
                        inner join
                        (
                        select * from TestDateAndLocation
                        )T
                        on WaterTestResult.locationDateID = T.locationDateID
                        where WaterTestResult.userID = {0} and
                        T.zipCode = {1};", userID, System.Convert.ToInt32(userEnteredData));
                }
            }
            return SQLQuery;
        }

        /// <summary>
        /// count(*) returns 0, not NULL, when nothing matches, so getNumberOfTurbidityResults gets
        /// a number even for an entry with no water results.
        /// </summary>
        private string getNumberOfTurbidityResultsSql(bool radioButtonFlag) {
            string SQLQuery;
            if (radioButtonFlag == true)      // this if --> TFL for addies
            {
                SQLQuery = string.Format(
                @"
                    select count(*) from WaterTestResult
                    inner join
                    (
	                    select * from TestDateAndLocation
                    )T
                    on WaterTestResult.locationDateID = T.locationDateID
                    where WaterTestResult.userID = {0}
                    and T.streetAddress = @userEnteredData;", userID);
            }
            else                // else this else is for the TFL for zip codes
            {
                SQLQuery = string.Format(
                @"
                    select count(*) from WaterTestResult
                    inner join
                    (
	                    select * from TestDateAndLocation
                    )T
                    on WaterTestResult.locationDateID = T.locationDateID
                    where WaterTestResult.userID = {0}
                    and T.zipCode = {1};", userID, System.Convert.ToInt32(userEnteredData));
            }
            return SQLQuery;
        }

        /// <summary>
        /// Selects only the turbidity column, which fillTurbidityResultArrayWithResults reads by
        /// that name. Row order doesn't matter, because only the count of readings above 0.3 is
        /// used.
        /// </summary>
        private string getTurbidityResultsSQL(bool radioButtonFlag) {
            string SQLQuery = "";
            if (radioButtonFlag == true)      // this if --> TFL for addies
            {
                SQLQuery = string.Format(
                @"
                        select WaterTestResult.turbidity from WaterTestResult
                        inner join
                        (
	                        select * from TestDateAndLocation
                        )T
                        on WaterTestResult.locationDateID = T.locationDateID
                        where WaterTestResult.userID = {0}
                        and T.streetAddress = @userEnteredData;", userID);
            }
            else      // this else --> TFL for zip code
            {
                SQLQuery = string.Format(
                @"
                        select WaterTestResult.turbidity from WaterTestResult
                        inner join
                        (
	                        select * from TestDateAndLocation
                        )T
                        on WaterTestResult.locationDateID = T.locationDateID
                        where WaterTestResult.userID = {0}
                        and T.zipCode = {1};", userID, System.Convert.ToInt32(userEnteredData));
            }
            return SQLQuery;
        }

        /// <summary>
        /// The selected columns only serve an existence check: the caller treats a null scalar,
        /// meaning no rows, as not found and anything else as found.
        /// </summary>
        private string addressOrZipIsInDatabaseGetSQL(int testFlag, bool addressOrZipFlag) {
            string SQLQuery = "";
            if (addressOrZipFlag == true)      // this if --> TFL for addies
            {
                if (testFlag == 0)    // either particulates
                {
                    SQLQuery = string.Format(
                    @"
                        select * from AirTestResult
                        inner join
                        (
	                        select * from TestDateAndLocation
                        )T
                        on AirTestResult.locationDateID = T.locationDateID
                        where AirTestResult.userID = {0} and
                        T.streetAddress = @userEnteredData;", userID);
                }
                else                  // else, it's coliforms
                {
                    SQLQuery = string.Format(
                    @"
                        select * from WaterTestResult
                        inner join
                        (
	                        select * from TestDateAndLocation
                        )T
                        on WaterTestResult.locationDateID = T.locationDateID
                        where WaterTestResult.userID = {0} and
                        T.streetAddress = @userEnteredData;", userID);
                }
            }
            else                // else this else is for the zip code
            {
                if (testFlag == 0)    // either particulates
                {
                    SQLQuery = string.Format(
                    @"
                        select * from AirTestResult
                        inner join
                        (
	                        select * from TestDateAndLocation
                        )T
                        on AirTestResult.locationDateID = T.locationDateID
                        where AirTestResult.userID = {0} and
                        T.zipCode = '{1}';", userID, System.Convert.ToInt32(userEnteredData));
                }
                else  // else it's coliforms
                {
                    SQLQuery = string.Format(
                    @"
                        select * from WaterTestResult
                        inner join
                        (
	                        select * from TestDateAndLocation
                        )T
                        on WaterTestResult.locationDateID = T.locationDateID
                        where WaterTestResult.userID = {0} and
                        T.zipCode = '{1}';",
                    userID, System.Convert.ToInt32(userEnteredData));
                }
            }
            return SQLQuery;
        }

        /// <summary>
        /// Adds a blank line, the title for the chosen test, another blank line and the column
        /// heading, in that order, before any result rows.
        /// </summary>
        private void displayHeader(int testFlag) {
            message = "";
            listBox1.Items.Add(message);
            if (testFlag == 0) {
                message = "      *** Particulate Results ***";
                listBox1.Items.Add(message);
            }
            else if (testFlag == 1) {
                message = "        *** Coliforms Results ***";
                listBox1.Items.Add(message);
            }
            else {
                message = "        *** Turbidity Results ***";
                listBox1.Items.Add(message);
            }
            message = "";
            listBox1.Items.Add(message);
            message = "      test result             date taken";
            listBox1.Items.Add(message);
        }

        /// <summary>
        /// Callers run this when a scalar came back empty. Because it exits, the conversion that
        /// follows the call in those callers never sees the empty value.
        /// </summary>
        private void nullAverageError() {
            MessageBox.Show("Error getting the average -- it returned NULL, which is impossible.  To enter either a zip code or an address, you have to perform a test, which HAS to return a number (including zero).");
            exit();
        }
        /// <summary>
        /// Serializable keeps the read range locks for the life of the transaction. If the
        /// transaction can't begin, this exits, so callers never receive the null.
        /// </summary>
        private SqlTransaction create_transaction(SqlConnection database) {
            SqlTransaction transaction = null;
            try {
                transaction = database.BeginTransaction(System.Data.IsolationLevel.Serializable);
            }
            catch (System.Exception except) {
                string message = string.Format("Problem beginning the transaction: {0}'", except.Message);
                MessageBox.Show(message);
                exit();
            }
            return transaction;
        }
        /// <summary>
        /// Each call returns a newly opened connection that the caller is expected to Close. If the
        /// open fails, this exits instead of returning.
        /// </summary>
        private SqlConnection open_database() {
            SqlConnection database = new SqlConnection(connectionInfo);
            try {
                database = new SqlConnection(connectionInfo);
                database.Open();
            }
            catch (System.Exception except) {
                string message = string.Format("Error opening the database: '{0}'", except.Message);
                MessageBox.Show(message);
                exit();
            }
            return database;
        }

        // if there is a problem, exit can be called to end the program.
        private void exit() {
            // Environment.Exit(0) ends the whole process with exit code 0. No code after a call to
            // exit() runs, which is why callers can place Commit after their catch blocks.
            MessageBox.Show("Exiting program...");
            System.Environment.Exit(0);
        }
    }
}
