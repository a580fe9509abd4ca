namespace PLC1x.Parameters
{
    partial class ParBlockJog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.labSpeed = new System.Windows.Forms.Label();
            this.txtSpeed = new System.Windows.Forms.TextBox();
            this.labAccel = new System.Windows.Forms.Label();
            this.txtAccel = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // labSpeed
            // 
            this.labSpeed.AutoSize = true;
            this.labSpeed.Location = new System.Drawing.Point(16, 22);
            this.labSpeed.Name = "labSpeed";
            this.labSpeed.Size = new System.Drawing.Size(55, 13);
            this.labSpeed.TabIndex = 0;
            this.labSpeed.Text = "Скорость";
            // 
            // txtSpeed
            // 
            this.txtSpeed.Location = new System.Drawing.Point(110, 19);
            this.txtSpeed.Name = "txtSpeed";
            this.txtSpeed.Size = new System.Drawing.Size(100, 20);
            this.txtSpeed.TabIndex = 1;
            this.txtSpeed.TextChanged += new System.EventHandler(this.txtParam_TextChanged);
            // 
            // labAccel
            // 
            this.labAccel.AutoSize = true;
            this.labAccel.Location = new System.Drawing.Point(16, 52);
            this.labAccel.Name = "labAccel";
            this.labAccel.Size = new System.Drawing.Size(65, 13);
            this.labAccel.TabIndex = 2;
            this.labAccel.Text = "Ускорение";
            // 
            // txtAccel
            // 
            this.txtAccel.Location = new System.Drawing.Point(110, 49);
            this.txtAccel.Name = "txtAccel";
            this.txtAccel.Size = new System.Drawing.Size(100, 20);
            this.txtAccel.TabIndex = 3;
            this.txtAccel.TextChanged += new System.EventHandler(this.txtParam_TextChanged);
            // 
            // ParBlockJog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labSpeed);
            this.Controls.Add(this.txtSpeed);
            this.Controls.Add(this.labAccel);
            this.Controls.Add(this.txtAccel);
            this.Name = "ParBlockJog";
            this.Size = new System.Drawing.Size(420, 480);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labSpeed;
        private System.Windows.Forms.TextBox txtSpeed;
        private System.Windows.Forms.Label labAccel;
        private System.Windows.Forms.TextBox txtAccel;
    }
}
