namespace LPrinterTest
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.btnPrinter = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.txtPrinter = new System.Windows.Forms.TextBox();
            this.btnBmp = new System.Windows.Forms.Button();
            this.txtBmp = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnPrinter
            // 
            this.btnPrinter.Location = new System.Drawing.Point( 12, 35 );
            this.btnPrinter.Name = "btnPrinter";
            this.btnPrinter.Size = new System.Drawing.Size( 89, 24 );
            this.btnPrinter.TabIndex = 0;
            this.btnPrinter.Text = "Choose printer";
            this.btnPrinter.UseVisualStyleBackColor = true;
            this.btnPrinter.Click += new System.EventHandler( this.btnPrinter_Click );
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point( 293, 134 );
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size( 122, 35 );
            this.btnPrint.TabIndex = 1;
            this.btnPrint.Text = "Print!";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler( this.btnPrint_Click );
            // 
            // txtPrinter
            // 
            this.txtPrinter.Location = new System.Drawing.Point( 12, 13 );
            this.txtPrinter.Name = "txtPrinter";
            this.txtPrinter.Size = new System.Drawing.Size( 403, 20 );
            this.txtPrinter.TabIndex = 2;
            this.txtPrinter.Text = global::LPrinterTest.Properties.Settings.Default.PrinterName;
            // 
            // btnBmp
            // 
            this.btnBmp.Location = new System.Drawing.Point( 12, 105 );
            this.btnBmp.Name = "btnBmp";
            this.btnBmp.Size = new System.Drawing.Size( 89, 24 );
            this.btnBmp.TabIndex = 3;
            this.btnBmp.Text = "Choose bitmap";
            this.btnBmp.UseVisualStyleBackColor = true;
            this.btnBmp.Click += new System.EventHandler( this.btnBmp_Click );
            // 
            // txtBmp
            // 
            this.txtBmp.Location = new System.Drawing.Point( 12, 81 );
            this.txtBmp.Name = "txtBmp";
            this.txtBmp.Size = new System.Drawing.Size( 403, 20 );
            this.txtBmp.TabIndex = 4;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 427, 173 );
            this.Controls.Add( this.txtBmp );
            this.Controls.Add( this.btnBmp );
            this.Controls.Add( this.txtPrinter );
            this.Controls.Add( this.btnPrint );
            this.Controls.Add( this.btnPrinter );
            this.Name = "Form1";
            this.Text = "Form1";
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnPrinter;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.TextBox txtPrinter;
        private System.Windows.Forms.Button btnBmp;
        private System.Windows.Forms.TextBox txtBmp;
    }
}
