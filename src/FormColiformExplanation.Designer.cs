namespace AAWQT_TheSequel {
    partial class FormColiformExplanation {
        System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            this.label_explanation = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label_explanation
            // 
            this.label_explanation.Location = new System.Drawing.Point(12, 12);
            this.label_explanation.Name = "label_explanation";
            this.label_explanation.Size = new System.Drawing.Size(360, 130);
            this.label_explanation.TabIndex = 0;
            this.label_explanation.Text = "Coliforms are bacteria that live in soil and in the gut of animals. Finding them in water is a sign that it may have been fouled and may carry germs that make people sick.\r\n\r\nEach test is either negative (no coliforms found) or positive. Your results are within AAWQT parameters when the average of all your tests at this place is 5 or less.";
            // 
            // FormColiformExplanation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 154);
            this.Controls.Add(this.label_explanation);
            this.Name = "FormColiformExplanation";
            this.Text = "Coliforms (bacteria)";
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.Label label_explanation;
    }
}
