namespace SerialKommunikationAgv
{
	partial class MapView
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

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "MapView";
			this.Size = new System.Drawing.Size(577, 491);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.MapView_Paint);
			this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MapView_MouseClick);
			this.ResumeLayout(false);
		}
	}
}
