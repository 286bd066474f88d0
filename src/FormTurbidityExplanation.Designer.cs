namespace AAWQT_TheSequel {
    partial class FormTurbidityExplanation {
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
            this.label_explanation.Text = "Turbidity is how cloudy water is, measured in nephelometric turbidity units (NTU). Cloudy water can hide germs and keeps disinfection from working well.\r\n\r\nA reading above 0.3 NTU is too cloudy. Your results are within AAWQT parameters when under 5% of all your readings at this place are above 0.3 NTU.";
            // 
            // FormTurbidityExplanation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 154);
            this.Controls.Add(this.label_explanation);
            this.Name = "FormTurbidityExplanation";
            this.Text = "Turbidity (water cloudiness)";
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.Label label_explanation;
    }
}
