namespace AAWQT_TheSequel {
    partial class FormParticulatesExplanation {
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
            this.label_explanation.Text = "Particulates are the tiny bits of dust, soot and smoke that hang in the air and make smog. Breathed in, they reach deep into the lungs.\r\n\r\nEach test gives the amount of particulates found in the air, in parts per million (PPM). Your results are within AAWQT parameters when the average of all your tests at this place is under 12.0.";
            // 
            // FormParticulatesExplanation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 154);
            this.Controls.Add(this.label_explanation);
            this.Name = "FormParticulatesExplanation";
            this.Text = "Particulates (smog)";
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.Label label_explanation;
    }
}
