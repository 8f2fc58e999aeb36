/*
 * Keypad control that edits a number as text in a read-only display with ',' as the decimal mark,
 * chains +, -, * and / left to right in a Decimal accumulator, and on OK turns the display into a
 * value of the type given to the constructor. Every button goes to Buttons_Click, which acts on
 * the button caption. Digit and backspace handling rely on flags describing the display text, and
 * SetState rebuilds them after a number is written in. An operator key applies the pending
 * operator through ExecuteOperation, then becomes pending itself; the owner reads Value once
 * OnClickOK fires.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace PelnoNia.Reports
{
    /// <summary>
    /// Summary description for XLRCalculator.
    /// </summary>
    class XLRCalculator : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Pending operator applied by ExecuteOperation.
        /// </summary>
        private enum Operation
        {
            Divide,
            Multiply,
            Plus,
            Minus,
            None
        };

        /// <summary>
        /// Signature of OnClickOK, raised with this control as sender after an OK press.
        /// </summary>
        public delegate void XLRClickOK(object sender, EventArgs e);

        public event XLRClickOK OnClickOK;

        /// <summary>
        /// Longest display text: digit entry stops at 23 characters and results
        /// are cut to 23, their integer digits kept.
        /// </summary>
        private const int maxLength = 23;

        /// <summary>
        /// The display's decimal mark is ',' in every culture, so it is parsed and formatted with this.
        /// </summary>
        private static readonly NumberFormatInfo displayFormat = new NumberFormatInfo { NumberDecimalSeparator = ",", NumberGroupSeparator = " " };

        private XLRButton button7;
        private XLRButton button8;
        private XLRButton button9;
        private XLRButton buttonDiv;
        private XLRButton button6;
        private XLRButton button5;
        private XLRButton button4;
        private XLRButton button3;
        private XLRButton button2;
        private XLRButton button1;
        private XLRButton buttonPlusMinus;
        private XLRButton button0;
        private XLRButton buttonComma;
        private XLRButton buttonMultiply;
        private XLRButton buttonMinus;
        private XLRButton buttonPlus;
        private XLRButton buttonC;
        private XLRButton buttonCE;
        private XLRButton buttonEquals;
        private XLRButton buttonOK;
        private System.Windows.Forms.Button buttonBk;
        private System.Windows.Forms.TextBox textBoxDisplay;

        /// <summary>
        /// OK converts only to System.Int64, System.Double or System.Decimal, matched by full name;
        /// for other types a nonzero display leaves Value unchanged.
        /// </summary>
        private Type type;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Shortest display that backspace will shorten: 2 for "0,", and 3 for "-0," once a minus
        /// sign leads.
        /// </summary>
        private int minLength = 2;
        /// <summary>
        /// True once entry has moved past the decimal mark, so digits are appended after the ','
        /// instead of inserted before it.
        /// </summary>
        private bool isComma = false;
        /// <summary>
        /// Mirrors a leading '-' in the display.
        /// </summary>
        private bool isMinus = false;
        /// <summary>
        /// True until a digit, sign, comma or backspace key is pressed, so the first digit replaces
        /// the starting "0," or a value set through Value.
        /// </summary>
        private bool isInit = true;

        /// <summary>
        /// Result stored by the last OK, or whatever was set through Value; OK stores null for a
        /// zero display.
        /// </summary>
        private object currentValue = null;
        private Operation lastOperation = Operation.None;
        /// <summary>
        /// Running total that the operator keys and '=' fold the display into.
        /// </summary>
        private Decimal intermediateResult = 0;
        /// <summary>
        /// Set while the display shows a computed result, so the next digit or backspace starts a
        /// fresh entry instead of editing it.
        /// </summary>
        private bool isApply = false;

        public XLRCalculator(Type type)
        {
            InitializeComponent();
            this.type = type;
            this.Size = new Size(192, 155);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.button7 = new PelnoNia.Reports.XLRButton();
            this.button8 = new PelnoNia.Reports.XLRButton();
            this.button9 = new PelnoNia.Reports.XLRButton();
            this.buttonDiv = new PelnoNia.Reports.XLRButton();
            this.button6 = new PelnoNia.Reports.XLRButton();
            this.button5 = new PelnoNia.Reports.XLRButton();
            this.button4 = new PelnoNia.Reports.XLRButton();
            this.button3 = new PelnoNia.Reports.XLRButton();
            this.button2 = new PelnoNia.Reports.XLRButton();
            this.button1 = new PelnoNia.Reports.XLRButton();
            this.buttonComma = new PelnoNia.Reports.XLRButton();
            this.buttonPlusMinus = new PelnoNia.Reports.XLRButton();
            this.button0 = new PelnoNia.Reports.XLRButton();
            this.buttonMultiply = new PelnoNia.Reports.XLRButton();
            this.buttonMinus = new PelnoNia.Reports.XLRButton();
            this.buttonPlus = new PelnoNia.Reports.XLRButton();
            this.buttonC = new PelnoNia.Reports.XLRButton();
            this.buttonCE = new PelnoNia.Reports.XLRButton();
            this.buttonEquals = new PelnoNia.Reports.XLRButton();
            this.buttonOK = new PelnoNia.Reports.XLRButton();
            this.buttonBk = new System.Windows.Forms.Button();
            this.textBoxDisplay = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // button7
            // 
            this.button7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button7.Location = new System.Drawing.Point(8, 31);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(28, 24);
            this.button7.TabIndex = 1;
            this.button7.Text = "7";
            this.button7.Click += new System.EventHandler(this.Buttons_Click);
            // 
            // button8
            // 
            this.button8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button8.Location = new System.Drawing.Point(43, 31);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(28, 24);
            this.button8.TabIndex = 2;
            this.button8.Text = "8";
            this.button8.Click += new System.EventHandler(this.Buttons_Click);
            // 
            // button9
            // 
            this.button9.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button9.Location = new System.Drawing.Point(78, 31);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(28, 24);
            this.button9.TabIndex = 3;
            this.button9.Text = "9";
            this.button9.Click += new System.EventHandler(this.Buttons_Click);
            // 
            // buttonDiv
            // 
            this.buttonDiv.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDiv.Location = new System.Drawing.Point(113, 31);
            this.buttonDiv.Name = "buttonDiv";
            this.buttonDiv.Size = new System.Drawing.Size(28, 24);
            this.buttonDiv.TabIndex = 13;
            this.buttonDiv.Text = "/";
            this.buttonDiv.Click += new System.EventHandler(this.Buttons_Click);
            // 
            // button6
            // 
            this.button6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button6.Location = new System.Drawing.Point(78, 63);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(28, 24);
            this.button6.TabIndex = 6;
            this.button6.Text = "6";
            this.button6.Click += new System.EventHandler(this.Buttons_Click);
            // 
            // button5
            // 
            this.button5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button5.Location = new System.Drawing.Point(43, 63);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(28, 24);
            this.button5.TabIndex = 5;
            this.button5.Text = "5";
            this.button5.Click += new System.EventHandler(this.Buttons_Click);
            // 
            // button4
            // 
            this.button4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button4.Location = new System.Drawing.Point(8, 63);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(28, 24);
            this.button4.TabIndex = 4;
            this.button4.Text = "4";
            this.button4.Click += new System.EventHandler(this.Buttons_Click);
            // 
            // button3
            // 
            this.button3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button3.Location = new System.Drawing.Point(78, 95);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(28, 24);
            this.button3.TabIndex = 9;
            this.button3.Text = "3";
            this.button3.Click += new System.EventHandler(this.Buttons_Click);
            // 
            // button2
            // 
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.Location = new System.Drawing.Point(43, 95);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(28, 24);
            this.button2.TabIndex = 8;
            this.button2.Text = "2";
            this.button2.Click += new System.EventHandler(this.Buttons_Click);
            // 
            // button1
            // 
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Location = new System.Drawing.Point(8, 95);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(28, 24);
            this.button1.TabIndex = 7;
            this.button1.Text = "1";
            this.button1.Click += new System.EventHandler(this.Buttons_Click);
            // 
            // buttonComma
            // 
            this.buttonComma.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonComma.Location = new System.Drawing.Point(78, 127);
            this.buttonComma.Name = "buttonComma";
            this.buttonComma.Size = new System.Drawing.Size(28, 24);
            this.buttonComma.TabIndex = 12;
            this.buttonComma.Text = ",";
            this.buttonComma.Click += new System.EventHandler(this.Buttons_Click);
            // 
            // buttonPlusMinus
            // 
            this.buttonPlusMinus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonPlusMinus.Location = new System.Drawing.Point(43, 127);
            this.buttonPlusMinus.Name = "buttonPlusMinus";
            this.buttonPlusMinus.Size = new System.Drawing.Size(28, 24);
            this.buttonPlusMinus.TabIndex = 11;
            this.buttonPlusMinus.Text = "+/-";
            this.buttonPlusMinus.Click += new System.EventHandler(this.Buttons_Click);
            // 
            // button0
            // 
            this.button0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button0.Location = new System.Drawing.Point(8, 127);
            this.button0.Name = "button0";
            this.button0.Size = new System.Drawing.Size(28, 24);
            this.button0.TabIndex = 10;
            this.button0.Text = "0";
            this.button0.Click += new System.EventHandler(this.Buttons_Click);
            // 
            // buttonMultiply
            // 
            this.buttonMultiply.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonMultiply.Location = new System.Drawing.Point(113, 63);
            this.buttonMultiply.Name = "buttonMultiply";
            this.buttonMultiply.Size = new System.Drawing.Size(28, 24);
            this.buttonMultiply.TabIndex = 14;
            this.buttonMultiply.Text = "*";
            this.buttonMultiply.Click += new System.EventHandler(this.Buttons_Click);
            // 
            // buttonMinus
            // 
            this.buttonMinus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonMinus.Location = new System.Drawing.Point(113, 95);
            this.buttonMinus.Name = "buttonMinus";
            this.buttonMinus.Size = new System.Drawing.Size(28, 24);
            this.buttonMinus.TabIndex = 15;
            this.buttonMinus.Text = "-";
            this.buttonMinus.Click += new System.EventHandler(this.Buttons_Click);
            // 
            // buttonPlus
            // 
            this.buttonPlus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonPlus.Location = new System.Drawing.Point(113, 127);
            this.buttonPlus.Name = "buttonPlus";
            this.buttonPlus.Size = new System.Drawing.Size(28, 24);
            this.buttonPlus.TabIndex = 16;
            this.buttonPlus.Text = "+";
            this.buttonPlus.Click += new System.EventHandler(this.Buttons_Click);
            // 
            // buttonC
            // 
            this.buttonC.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonC.Location = new System.Drawing.Point(153, 31);
            this.buttonC.Name = "buttonC";
            this.buttonC.Size = new System.Drawing.Size(32, 24);
            this.buttonC.TabIndex = 17;
            this.buttonC.Text = "C";
            this.buttonC.Click += new System.EventHandler(this.Buttons_Click);
            // 
            // buttonCE
            // 
            this.buttonCE.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCE.Location = new System.Drawing.Point(153, 63);
            this.buttonCE.Name = "buttonCE";
            this.buttonCE.Size = new System.Drawing.Size(32, 24);
            this.buttonCE.TabIndex = 18;
            this.buttonCE.Text = "CE";
            this.buttonCE.Click += new System.EventHandler(this.Buttons_Click);
            // 
            // buttonEquals
            // 
            this.buttonEquals.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonEquals.Location = new System.Drawing.Point(153, 95);
            this.buttonEquals.Name = "buttonEquals";
            this.buttonEquals.Size = new System.Drawing.Size(32, 24);
            this.buttonEquals.TabIndex = 19;
            this.buttonEquals.Text = "=";
            this.buttonEquals.Click += new System.EventHandler(this.Buttons_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOK.Location = new System.Drawing.Point(153, 127);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(32, 24);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.Buttons_Click);
            // 
            // buttonBk
            // 
            this.buttonBk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBk.Location = new System.Drawing.Point(160, 5);
            this.buttonBk.Name = "buttonBk";
            this.buttonBk.Size = new System.Drawing.Size(25, 20);
            this.buttonBk.TabIndex = 0;
            this.buttonBk.Text = "<-";
            this.buttonBk.Click += new System.EventHandler(this.Buttons_Click);
            // 
            // textBoxDisplay
            // 
            this.textBoxDisplay.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxDisplay.Location = new System.Drawing.Point(8, 5);
            this.textBoxDisplay.Name = "textBoxDisplay";
            this.textBoxDisplay.ReadOnly = true;
            this.textBoxDisplay.Size = new System.Drawing.Size(150, 20);
            this.textBoxDisplay.TabIndex = 20;
            this.textBoxDisplay.TabStop = false;
            this.textBoxDisplay.Text = "0,";
            this.textBoxDisplay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxDisplay.WordWrap = false;
            // 
            // XLRCalculator
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.textBoxDisplay,
            this.buttonOK,
            this.buttonEquals,
            this.buttonCE,
            this.buttonC,
            this.buttonPlus,
            this.buttonMinus,
            this.buttonMultiply,
            this.buttonComma,
            this.buttonPlusMinus,
            this.button0,
            this.button3,
            this.button2,
            this.button1,
            this.button6,
            this.button5,
            this.button4,
            this.buttonDiv,
            this.button9,
            this.button8,
            this.buttonBk,
            this.button7});
            this.Name = "XLRCalculator";
            this.Size = new System.Drawing.Size(192, 155);
            this.ResumeLayout(false);

        }
        #endregion

        public object Value
        {
            get { return currentValue; }
            set
            {
                // A null value is stored but leaves the display and the flags as they were.
                currentValue = value;
                if (currentValue != null)
                {
                    // Formatting uses ',' as the decimal mark: 12.5 becomes "12,5", and SetState
                    // then marks the comma as entered.
                    textBoxDisplay.Text = Convert.ToString(currentValue, displayFormat);
                    SetState();
                }
            }
        }

        /// <summary>
        /// Brings the flags in line with text written by code: a whole number gets its trailing ','
        /// and stays in integer entry, a fraction sets isComma, and a leading '-' sets isMinus and
        /// minLength 3. Neither flag is cleared here.
        /// </summary>
        private void SetState()
        {
            if (textBoxDisplay.Text.IndexOf(",") == -1)
                textBoxDisplay.Text = textBoxDisplay.Text + ",";
            else
                isComma = true;
            if (textBoxDisplay.Text.IndexOf("-") == 0)
            {
                isMinus = true;
                minLength = 3;
            }
        }

        /// <summary>
        /// Applies the pending operator to the accumulator and the displayed value; with None it
        /// just loads the display. Formatting 15 gives "15", which SetState turns into
        /// "15,".
        /// </summary>
        private void ExecuteOperation()
        {
            try
            {
                // Example 2 + 3 * 4 =: '+' loads 2, '*' computes 2 + 3 = 5, '=' computes 5 * 4 =
                // 20; operators have no precedence.
                switch (lastOperation)
                {
                    case Operation.Divide:
                        intermediateResult /= Convert.ToDecimal(textBoxDisplay.Text, displayFormat);
                        break;
                    case Operation.Multiply:
                        intermediateResult *= Convert.ToDecimal(textBoxDisplay.Text, displayFormat);
                        break;
                    case Operation.Minus:
                        intermediateResult -= Convert.ToDecimal(textBoxDisplay.Text, displayFormat);
                        break;
                    case Operation.Plus:
                        intermediateResult += Convert.ToDecimal(textBoxDisplay.Text, displayFormat);
                        break;
                    case Operation.None:
                        intermediateResult = Convert.ToDecimal(textBoxDisplay.Text, displayFormat);
                        break;
                }
            }
            catch (ArithmeticException ex)
            {
                // Division by zero or a result beyond Decimal is shown, and the step is not
                // applied: the accumulator and the display stay as they were.
                MessageBox.Show(ex.Message, "XL Report.NET", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            String strDec = Convert.ToString(intermediateResult, displayFormat);
            // Results longer than maxLength lose fraction digits, cut, not rounded, and are reparsed
            // so the accumulator matches what is shown; integer digits are never cut.
            int integerLength = strDec.IndexOf(',') < 0 ? strDec.Length : strDec.IndexOf(',');
            if (strDec.Length > maxLength)
            {
                // Example: 1/3 formats as "0," followed by 28 threes, 30 characters; integerLength
                // is 1, so the first 23 characters are kept. A 25-digit whole result has
                // integerLength 25 and keeps all its digits.
                strDec = strDec.Substring(0, Math.Max(maxLength, integerLength));
                intermediateResult = Convert.ToDecimal(strDec, displayFormat);
            }
            textBoxDisplay.Text = strDec;
            SetState();
            isApply = true;
        }

        /// <summary>
        /// Dispatches on the caption of the clicked button, so changing a caption in
        /// InitializeComponent changes what that key does. Whole-number entry is held as digits
        /// plus a trailing ',', e.g. "12,"; fraction entry looks like "12,5".
        /// </summary>
        private void Buttons_Click(object sender, EventArgs e)
        {
            String number = (sender as Button).Text;
            if (number != null)
                switch (number)
                {
                    case "0":
                        // The first digit after construction or after a result starts from a clean
                        // "0," with every entry flag reset.
                        if (isInit || isApply)
                        {
                            textBoxDisplay.Text = "0,";
                            isInit = false;
                            isApply = false;
                            isComma = false;
                            isMinus = false;
                            minLength = 2;
                        }
                        // Entry stops growing at maxLength characters, sign and ',' included.
                        if (textBoxDisplay.Text.Length < maxLength)
                        {
                            if (isComma)
                                textBoxDisplay.Text = textBoxDisplay.Text + "0";
                            else
                            {
                                // Integer part without the trailing ','; a lone "0" is left as it
                                // is, so no leading zeros build up, while "12" becomes "120,".
                                string strText =
                                    textBoxDisplay.Text.Substring(0, textBoxDisplay.Text.Length - 1);
                                if (strText != "0") textBoxDisplay.Text = strText + "0,";
                            }
                        }
                        break;
                    case "1":
                    case "2":
                    case "3":
                    case "4":
                    case "5":
                    case "6":
                    case "7":
                    case "8":
                    case "9":
                        if (isInit || isApply)
                        {
                            textBoxDisplay.Text = "0,";
                            isInit = false;
                            isApply = false;
                            isComma = false;
                            isMinus = false;
                            minLength = 2;
                        }
                        if (textBoxDisplay.Text.Length < maxLength)
                        {
                            if (isComma)
                                textBoxDisplay.Text = textBoxDisplay.Text + number;
                            else
                            {
                                // The digit goes before the trailing ',': "12," with 3 becomes
                                // "123,", and "0," with 5 becomes "5,".
                                string strText = textBoxDisplay.Text.Substring(0, textBoxDisplay.Text.Length - 1);
                                if (strText == "0") textBoxDisplay.Text = number + ",";
                                else textBoxDisplay.Text = strText + number + ",";
                            }
                        }
                        break;
                    case "+/-":
                        isInit = false;
                        // Zero keeps no sign. Otherwise a '-' is added or stripped at the front
                        // and minLength follows it; isApply is untouched, so a sign-flipped result
                        // is still replaced by the next digit.
                        if (textBoxDisplay.Text != "0,")
                        {
                            isMinus = !isMinus;
                            if (isMinus)
                            {
                                textBoxDisplay.Text = "-" + textBoxDisplay.Text;
                                minLength = 3;
                            }
                            else
                            {
                                textBoxDisplay.Text = textBoxDisplay.Text.Substring(1, textBoxDisplay.Text.Length - 1);
                                minLength = 2;
                            }
                        }
                        break;
                    case ",":
                        isInit = false;
                        // Only switches to fraction entry; the ',' is already in the text, so the
                        // display does not change until the next digit.
                        if (!isComma) isComma = !isComma;
                        break;
                    // Each of the four operator keys first settles the pending operator with the
                    // displayed number, then becomes pending itself.
                    case "/":
                        ExecuteOperation();
                        lastOperation = Operation.Divide;
                        break;
                    case "*":
                        ExecuteOperation();
                        lastOperation = Operation.Multiply;
                        break;
                    case "-":
                        ExecuteOperation();
                        lastOperation = Operation.Minus;
                        break;
                    case "+":
                        ExecuteOperation();
                        lastOperation = Operation.Plus;
                        break;
                    // Clears the display, the accumulator and the pending operator; isApply and
                    // isInit are left as they are.
                    case "C":
                        textBoxDisplay.Text = "0,";
                        isMinus = false;
                        minLength = 2;
                        isComma = false;
                        intermediateResult = 0.0M;
                        lastOperation = Operation.None;
                        break;
                    // Clears only the current entry; the accumulator and the pending operator
                    // survive, so 5 + 7 CE 3 = gives 8.
                    case "CE":
                        textBoxDisplay.Text = "0,";
                        isMinus = false;
                        minLength = 2;
                        isComma = false;
                        break;
                    // Settles the pending operator and clears it, so a second '=' only reloads the
                    // display into the accumulator.
                    case "=":
                        ExecuteOperation();
                        lastOperation = Operation.None;
                        break;
                    case "<-":
                        isInit = false;
                        // Backspace on a result clears it to "0," instead of trimming its digits.
                        if (isApply)
                        {
                            textBoxDisplay.Text = "0,";
                            isApply = false;
                            isComma = false;
                            isMinus = false;
                            minLength = 2;
                        }
                        // Above minLength: in fraction entry the last fraction digit goes, or with
                        // none left the ',' flag is cleared so entry returns to the integer part;
                        // in integer entry the digit before the trailing ',' goes, e.g. "123,"
                        // becomes "12,".
                        if (textBoxDisplay.Text.Length > minLength)
                            if (isComma)
                                if (textBoxDisplay.Text[textBoxDisplay.Text.Length - 1] != ',')
                                    textBoxDisplay.Text =
										textBoxDisplay.Text.Substring(0,
										    textBoxDisplay.Text.Length - 1);
                                else
                                    isComma = !isComma;
                            else
                                textBoxDisplay.Text = textBoxDisplay.Text.Substring(0, textBoxDisplay.Text.Length - 2) + ",";
                        else
                            if (isComma)
                        {
                            // At or below minLength only a single integer digit is left; fraction
                            // entry is just exited, and a minus before a lone zero is dropped.
                            isComma = !isComma;
                            if (textBoxDisplay.Text == "-0,")
                            {
                                textBoxDisplay.Text = "0,";
                                isMinus = false;
                                minLength = 2;
                            }
                        }
                        else
                        {
                            // A single digit such as "5," or "-5," is removed by resetting to an
                            // unsigned "0,".
                            textBoxDisplay.Text = "0,";
                            isMinus = false;
                            minLength = 2;
                        }
                        break;
                    case "OK":
                        string strValue = textBoxDisplay.Text;
                        // The trailing ',' of whole-number entry is dropped, so "12," is converted
                        // as "12".
                        if (strValue[strValue.Length - 1] == ',') strValue = strValue.Substring(0, strValue.Length - 1);

                        // A zero display, "0,", yields a null Value for any target type.
                        if (strValue != "0")
                        {
                            switch (type.FullName)
                            {
                                case "System.Int64":
                                    // Fraction digits are cut, not rounded: "12,7" becomes 12, and
                                    // "0,5" becomes 0, which is stored as null.
                                    int nComma = strValue.IndexOf(",");
                                    if (nComma >= 0) strValue = strValue.Substring(0, nComma);
                                    long tmp;
                                    try
                                    {
                                        tmp = Convert.ToInt64(strValue);
                                    }
                                    catch (OverflowException ex)
                                    {
                                        // Beyond Int64: shown, and Value stays as it was.
                                        MessageBox.Show(ex.Message, "XL Report.NET", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        break;
                                    }
                                    if (tmp == 0) currentValue = null;
                                    else currentValue = tmp;
                                    break;
                                case "System.Double":
                                    // Parsed with ',' as the decimal mark, so "12,5" gives 12.5 in
                                    // every culture.
                                    currentValue = Convert.ToDouble(strValue, displayFormat);
                                    break;
                                case "System.Decimal":
                                    currentValue = Convert.ToDecimal(strValue, displayFormat);
                                    break;
                            }
                        }
                        else currentValue = null;
                        // Also raised after an Int64 overflow, since that break only leaves the
                        // inner switch; Value then keeps its previous content.
                        if(OnClickOK != null) OnClickOK(this, new EventArgs());
                        break;
                }
        }
    }
}
